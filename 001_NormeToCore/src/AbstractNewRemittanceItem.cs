/*
 * Base for new-remittance items that raise ValueChanged when a subclass calls RaiseValueChanged
 * after changing its value.
 */
using System;

using NormeTo.Core;
using MvvmCross.Core.ViewModels;

namespace NormeTo.Core
{
	public abstract class AbstractNewRemittanceItem : MvxNavigatingObject, INewRemittanceItem
	{
		private EventHandler _valueChanged;

		public event EventHandler ValueChanged
		{
			// Lock-free subscribe: it retries CompareExchange until no other thread has replaced
			// the handler list between the read and the swap.
			add { EventHandler handler; do { handler = _valueChanged; } while (System.Threading.Interlocked.CompareExchange(ref _valueChanged, (EventHandler)Delegate.Combine(handler, value), handler) != handler); }
			remove { EventHandler handler; do { handler = _valueChanged; } while (System.Threading.Interlocked.CompareExchange(ref _valueChanged, (EventHandler)Delegate.Remove(handler, value), handler) != handler); }
		}

		protected void RaiseValueChanged()
		{
			if (_valueChanged != null)
				_valueChanged(this, EventArgs.Empty);
		}
	}
}
