/*
 * Holds one telephone banking topic for display: its title, phone number, info text and service
 * id, two flags that decide whether the Schufa and call-recording options are offered, the user's
 * choice for each option, and commands that the owner assigns. Only the two choice properties call
 * RaisePropertyChanged, so later changes to any other value are not announced to a bound view.
 * ChangeUserSelectedOption passes the item itself to the assigned command, so one handler can
 * serve many items.
 */
using MvvmCross.Core.ViewModels;
using QuasaDex.Resources.Core;

namespace NormeTo.Core
{
    public class TelephoneBankingViewItem : ViewItem
    {
        private string _topicId;
        private string _title;
        private string _phoneNumber;
        private string _info;
        private string _serviceId;
        /// <summary>
        /// Whether the Schufa option is offered at all. This is kept apart from _schufaSelected,
        /// which records the user's choice.
        /// </summary>
        private bool _showSchufa;
        private bool _showCallRecording;
        private bool _callRecordingSelected;
        private bool _schufaSelected;
        /// <summary>
        /// All four commands stay null until the owner assigns them, and nothing here creates them.
        /// </summary>
        private IMvxCommand _startCallCommand;
        private IMvxCommand _showShufaInfoCommand;
        private IMvxCommand _showCallRecordingInfoCommand;
        private IMvxCommand _changeUserSelectedOptionCommand;

        public string TopicId
        {
            get
            {
                return _topicId;
            }

            set
            {
                _topicId = value;
            }
        }

        public string Title
        {
            get
            {
                return _title;
            }

            set
            {
                _title = value;
            }
        }

        public string PhoneNumber
        {
            get
            {
                return _phoneNumber;
            }

            set
            {
                _phoneNumber = value;
            }
        }

        public string Info
        {
            get
            {
                return _info;
            }

            set
            {
                _info = value;
            }
        }

        public string ServiceId
        {
            get
            {
                return _serviceId;
            }

            set
            {
                _serviceId = value;
            }
        }

        public bool ShouldShowSchufa
        {
            get
            {
                return _showSchufa;
            }

            set
            {
                _showSchufa = value;
            }
        }

        public bool ShouldShowCallRecording
        {
            get
            {
                return _showCallRecording;
            }

            set
            {
                _showCallRecording = value;
            }
        }

        public bool IsCallRecordingSelected
        {
            get
            {
                return _callRecordingSelected;
            }

            set
            {
                // The field is stored before the notification so that listeners reading the
                // property get the new value. The notification is raised even when the value did
                // not change.
                _callRecordingSelected = value;

                RaisePropertyChanged("IsCallRecordingSelected");
            }
        }

        public bool IsSchufaSelected
        {
            get
            {
                return _schufaSelected;
            }

            set
            {
                // Follows the same store-then-notify order as IsCallRecordingSelected.
                _schufaSelected = value;

                RaisePropertyChanged("IsSchufaSelected");
            }
        }

        public string CallRecordingTitle
        {
            get
            {
                // Fetched from the resources on every read rather than cached. The same holds for
                // AllowSchufaTitle.
                return NMResources.GetString("telephone_banking_view_topic_item_call_recording_label");
            }
        }

        public string AllowSchufaTitle
        {
            get
            {
                return NMResources.GetString("telephone_banking_view_topic_item_schufa_label");
            }
        }

        public IMvxCommand StartCallCommand
        {
            get
            {
                return _startCallCommand;
            }

            set
            {
                _startCallCommand = value;
            }
        }

        public IMvxCommand ShowShufaConsentInfoCommand
        {
            get
            {
                return _showShufaInfoCommand;
            }

            set
            {
                _showShufaInfoCommand = value;
            }
        }
        public IMvxCommand ShowCallRecordingInfoCommand
        {
            get
            {
                return _showCallRecordingInfoCommand;
            }

            set
            {
                _showCallRecordingInfoCommand = value;
            }
        }
        public IMvxCommand ChangeUserSelectedOptionCommand
        {
            get
            {
                return _changeUserSelectedOptionCommand;
            }

            set
            {
                _changeUserSelectedOptionCommand = value;
            }
        }

        /// <summary>
        /// Lets a view report a toggle without holding the command itself. It does nothing if no
        /// command has been assigned.
        /// </summary>
        public void ChangeUserSelectedOption()
        {
            if (ChangeUserSelectedOptionCommand != null)
            {
                // Passes this item as the parameter, so the handler can tell which topic's option
                // changed.
                ChangeUserSelectedOptionCommand.Execute(this);
            }
        }
    }
}
