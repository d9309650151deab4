/*
 * Holds one titled row of address details. Only Value raises a change notification; Editable is
 * true exactly when a Command is set.
 */
using System.Linq.Expressions;
using System.Windows.Input;
using MvvmCross.Core.ViewModels;

namespace NormeTo.Core
{
	public class AddressDetailsItem : ViewItem
	{
		private string _title;
		private string _value;
		private ICommand _command;

		public string Title
		{
			get => this._title;
			set => this._title = value;
		}

		public string Value
		{
			get => this._value;
			set
			{
				this._value = value;
				this.RaisePropertyChanged(() => this.Value);
			}
		}

		public bool Editable => Command != null;

		public ICommand Command
		{
			get => this._command;
			set => this._command = value;
		}
	}
}
