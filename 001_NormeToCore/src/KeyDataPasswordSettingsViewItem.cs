/*
 * Holds one titled on/off setting row; the title and value setters both raise change
 * notifications, and whether the row can be edited depends on its command.
 */
using System.Windows.Input;
using System.Linq.Expressions;

namespace NormeTo.Core
{
	public class KeyDataPasswordSettingsViewItem : ViewItem
	{	
		private string title;
		private bool value;
		private ICommand command;

		public KeyDataPasswordSettingsViewItem() {}

		public string Title
		{
			get { return title; }
			set
			{
				title = value;
				RaisePropertyChanged(() => Title);
			}
		}

		public bool Value
		{
			get { return value; }
			set
			{
				this.value = value;
				RaisePropertyChanged(() => Value);
			}
		}

		/// <summary>
		/// Derived rather than stored: true only while Command is non-null, so the row is read-only
		/// until a command is assigned.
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
