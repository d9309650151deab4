/*
 * Holds the display state for one item: a title, highlight and arrow-image flags, a command for
 * selection and a selected flag. Only IsSelected raises a change notification, through the
 * inherited RaisePropertyChanged, so bound views see later changes to it but not to the other
 * plain fields.
 */
using MvvmCross.Core.ViewModels;

namespace NormeTo.Core
{
    public class MoreViewModelItem:ViewItem
    {
        public MoreViewModelItem ()
        {
            
        }

        string _title;
        public string Title {
            get{ return _title; }
            set{ _title = value; }
        }

        bool _isHighlighted;
        public bool IsHighlighted {
            get{ return _isHighlighted; }
            set{ _isHighlighted = value; }

        }

        public bool HasArrowImage { get; set; }

        private IMvxCommand _selectCommand;

        /// <summary>
        /// Assigned from outside; nothing in this class invokes it.
        /// </summary>
        public IMvxCommand SelectCommand
        {
            get { return _selectCommand; }
            set { _selectCommand = value; }
        }

        private bool _isSelected;

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                RaisePropertyChanged(()=>IsSelected);
            }
        }
    }
}
