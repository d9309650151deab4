/*
 * A list row pairing a fixed title with a value that notifies bindings when set, plus an optional
 * command that marks the row editable.
 */
using MvvmCross.Core.ViewModels;
using System.Windows.Input;

namespace NormeTo.Core
{
	public class AccountDetailItem : ViewItem  
	{
		private string _title;
		public string Title {get{return _title;}set{_title=value;}}

		private  string _value;	
		public string Value {get{return _value;} set{_value=value; RaisePropertyChanged("Value");}}

		/// <summary>
		/// Editable is derived from Command, so assigning a command is the only way to make the row
		/// editable.
		/// </summary>
		public bool Editable{get{return Command!=null;}}

		private ICommand _command;
		public ICommand Command {get{return _command;} set{_command = value;}}
	}
}
