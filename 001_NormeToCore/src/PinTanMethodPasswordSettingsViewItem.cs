/*
 * Holds one boolean setting and its title for a bindable view; Title and Value announce changes by
 * name, and editability follows from whether a command is set.
 */
namespace NormeTo.Core
{
    using System;
    using System.Windows.Input;

    public class PinTanMethodPasswordSettingsViewItem : ViewItem
    {

        private String title;

        public String Title
        {
            get
            {
                return this.title;
            }

            set
            {
                this.title = value;
                this.RaisePropertyChanged("Title");
            }
        }

        private Boolean value;

        public Boolean Value
        {
            get
            {
                return this.value;
            }

            set
            {
                this.value = value;
                this.RaisePropertyChanged("Value");
            }
        }

        public Boolean Editable
        {
            get
            {
                // Derived on each read: true only while Command is non-null.
                return null != this.Command;
            }
        }

        private ICommand command;

        public ICommand Command
        {
            get
            {
                return this.command;
            }

            set
            {
                // No change is raised here, so listeners are not told that Command or Editable
                // changed.
                this.command = value;
            }
        }
    }
}
