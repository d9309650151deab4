/*
 * A view model for a detail screen that shows passed-in text under a localized title, with a
 * localized OK button. Init stores the text, each OnViewModelWillAppear copies it into
 * Description, which raises a change notification, and OkCommand closes this view model.
 */
using DDBAC.Net.Services;
using QuasaDex.Core.Core;
using QuasaDex.Resources.Core;
using MvvmCross.Core.ViewModels;

namespace NormeTo.Core
{
	public class PhoneOpeningsDetailViewModel : NMViewModel
	{
		string phoneOpeningsDetail;
        string description;

        public PhoneOpeningsDetailViewModel()
		{
		}

		public void Init(string phoneOpeningsDetail)
		{
			this.phoneOpeningsDetail = phoneOpeningsDetail;
		}
        public override void Start()
        {
            base.Start();
        }
		public override void OnViewModelWillAppear() {

			base.OnViewModelWillAppear();
			// Copying here rather than in Init sets Description each time the view appears, so
			// bound views get a notification then.
			Description = phoneOpeningsDetail;
		}

		public string Title
		{
			get
			{
				return NMResources.GetString("phone_openings_detail_view_title");
			}
		}

		public string OkButtonTitle
		{
			get
			{
				return NMResources.GetString("phone_openings_detail_view_ok_button_title");
			}
		}

	   
		public string Description
		{
			get
			{
				return description;
			}
			set
			{
				description = value;
				RaisePropertyChanged(() => Description);
			}
		}

		public IMvxCommand OkCommand
		{
			get
			{
				// Each get builds a new command instance.
				return new MvxCommand(() => Close(this));
			}
		}

	}
}
