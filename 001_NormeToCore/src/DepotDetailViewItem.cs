/*
 * Holds one labelled row of a detail view: a title, a value, an optional hint and an optional
 * command. Setting Value raises a property-changed notification for "Value" and then passes the
 * new value to ValueChanged through the SaveCall extension, so bound views update before event
 * listeners run. IsEditable and HasAction both turn on whether a command was supplied.
 */
using System;
using System.Windows.Input;

using MvvmCross.Core.ViewModels;

namespace NormeTo.Core
{
    public class DepotDetailViewItem: MvxNotifyPropertyChanged
    {
        #region Private members

        private String   _value;
        private String   _title;
        private String   _hint;
        private ICommand _command;

        #endregion

        #region Constructors

        public DepotDetailViewItem(String title, String value, ICommand command = null, String hint = null)
        {
            Title = title;
            // Writes the field rather than Value, so building the item raises neither
            // PropertyChanged nor ValueChanged.
            _value = value;
            Command = command;
            Hint = hint;
        }

        #endregion

        #region Event handler & executors

        /// <summary>
        /// Receives the new value string after every Value assignment, including one that repeats
        /// the current value, since the setter has no equality check.
        /// </summary>
        public event EventHandler<String> ValueChanged;

        #endregion

        #region Public properties

        public String Title
        {
            get
            {
                return _title;
            }
            private set
            {
                _title = value;
            }
        }

        public String Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
                RaisePropertyChanged("Value");

                SaveCall();
            }
        }

        /// <summary>
        /// True only when a command was given to the constructor, which is the same condition
        /// HasAction uses.
        /// </summary>
        public Boolean IsEditable
        {
            get
            {
                return Command != null;
            }
        }

        public String Hint
        {
            get
            {
                return _hint;
            }
            private set
            {
                _hint = value;
            }
        }

        public Boolean HasAction
        {
            get
            {
                return Command != null;
            }
        }

        public ICommand Command
        {
            get
            {
                return _command;
            }
            private set
            {
                _command = value;
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Hands the event, this item as sender and the current Value to the SaveCall extension.
        /// </summary>
        private void SaveCall()
        {
            ValueChanged.SaveCall(this, Value);
        }

        #endregion
    }
}
