/*
 * Holds one bank contact row, a title and a value; only the value setter raises a change
 * notification, through the inherited helper.
 */
using System.Windows.Input;
using System.Linq.Expressions;

namespace NormeTo.Core
{
	public class BankContactDetailItem : ViewItem
	{
		private string title;
		private string value;
		private ICommand command;

		public string Title
		{
			get { return title; }
			set { title = value; }
		}

		public string Value
		{
			get { return value; }
			set
			{
				this.value = value;
				RaisePropertyChanged(() => Value);
			}
		}

		/// <summary>
		/// Not stored: a row counts as editable exactly when a command has been assigned.
		/// </summary>
		public bool Editable
		{
			get { return Command != null; }
		}

		public ICommand Command
		{
			get { return command; }
			set { command = value; }
		}
	}
}
