/*
 * Android support-library dialog fragment with a fingerprint icon, a status text and a cancel
 * button, which reports its closing through the Dismissed event. The icon and status views are
 * looked up in the inflated layout on each access, so they are null before OnCreateView runs. The
 * cancel button only dismisses; OnDismiss is where Dismissed is raised.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Content;
using Android.Support.V4.App;

namespace QuasaDex.Security.Droid.Fingerprint
{
	public class NMFingerprintAuthenticationDialogFragment : DialogFragment
    {
        public event EventHandler Dismissed;

        private Button _cancelButton;

        public ImageView FingerprintIconImageView => View?.FindViewById<ImageView>(Resource.Id.fingerprint_icon);
        public TextView StatusTextView => View?.FindViewById<TextView>(Resource.Id.fingerprint_status);

        public override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);

			// Do not destroy this fragment when the orientation changes.
			RetainInstance = true;
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
            var view = inflater.Inflate (Resource.Layout.NMFingerprintAuthenticationDialogFragment, container, false);

            _cancelButton = (Button) view.FindViewById (Resource.Id.cancel_button);
            _cancelButton.Text = _cancelButton.Resources.GetString(Resource.String.FingerprintDialogCancelButton);
            _cancelButton.Click += (sender, e) => Dismiss ();

			return view;
		}

		public override void OnDismiss(IDialogInterface dialog)
		{
			base.OnDismiss (dialog);

            // Raised after the base handling, whether the cancel button or something else closed
            // the dialog.
            Dismissed?.Invoke(this, EventArgs.Empty);
        }
	}
}
