/*
 * Text item for a new remittance that notifies on every Value change and counts as changed once
 * Value is non-empty; Reset clears it.
 */
using System;

using NormeTo.Core;

namespace NormeTo.Core
{
	public class InstantPaymentHintItem : AbstractNewRemittanceItem, IResettable
	{
		private string _value;

		public InstantPaymentHintItem()
		{
			_value = String.Empty;
		}

		public bool HasValueChanged
		{
			get { return !String.IsNullOrEmpty(Value); }
		}

		public string Value
		{
			get { return _value; }

			set
			{
				_value = value;

				RaisePropertyChanged("Value");
				RaiseValueChanged();
			}
		}

		public void Reset()
		{
			Value = String.Empty;
		}
	}
}
