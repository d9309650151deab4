/*
 * Holds a title and an already formatted balance string for display; both are plain properties
 * that raise no change notification.
 */
namespace NormeTo.Core
{
    public class AccountBalanceItem
    {
        private string _accountBalanceDisplayString;
        public string AccountBalanceDisplayString
        {
            get { return _accountBalanceDisplayString; }
            set { _accountBalanceDisplayString = value; }
        }

        private string _title;
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }
    }
}
