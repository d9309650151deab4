using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using QuasaDex.Core.Core;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Resources.Core;

namespace NormeTo.Core
{
	/// <summary>
	/// View model for items on legal view model.
	/// </summary>
	public class LegalViewModel : NMViewModel
	{
		private const string ResourceIdPrefix = "legal_view_item_title_";
		private readonly IWebserviceResourcesProcessService WebserviceResourcesProcessService;
		private IList<LegalViewItem> items;

		/// <summary>
		/// Initializes a new instance of the <see cref="NormeTo.Core.LegalViewModel"/> class.
		/// </summary>
		public LegalViewModel(IWebserviceResourcesProcessService webserviceResourcesProcessService)
		{
			WebserviceResourcesProcessService = webserviceResourcesProcessService;
			// Starts with an empty list, so bindings never see null before loading finishes.
			Items = new List<LegalViewItem>();
		}

		/// <summary>
		/// Init the items.
		/// </summary>
		public async void Init()
		{
			await LoadItems();
		}

		/// <summary>
		/// Loads the info texts and builds the items from them.
		/// </summary>
		private async Task LoadItems()
		{
			List<LegalViewItem> legalViewItems = new List<LegalViewItem>();

			// Fallback texts show their own Name. Other texts appear only when a translated title
			// exists, so texts without a resource are left out.
			foreach(InfoText infoText in await WebserviceResourcesProcessService.GetAllInfoTexts())
			{
				if(infoText.IsFallbackInfoText)
				{
					legalViewItems.Add(new LegalViewItem(infoText, infoText.Name));
				}
				else
				{
					string infoTextTitle = TitleForInfoText(infoText);

					if(infoTextTitle != null)
					{
						legalViewItems.Add(new LegalViewItem(infoText, infoTextTitle));
					}
				}
			}

			// The list is replaced in one assignment, so the view gets a single Items change
			// notification.
			Items = legalViewItems;
		}

		/// <summary>
		/// Gets or sets the items.
		/// </summary>
		/// <value>The items.</value>
		public IList<LegalViewItem> Items {
			get
			{
				return items;
			}
			set
			{
				items = value;
				RaisePropertyChanged("Items");
			}
		}

		/// <summary>
		/// Gets the show abstract web view view model command.
		/// </summary>
		/// <value>The show abstract web view view model command.</value>
		public IMvxCommand ShowAbstractWebViewViewModelCommand
		{
			get {
				// A new command is created on every read.
				return new MvxCommand<LegalViewItem>(ShowAbstractWebViewViewModel);
			}
		}

		/// <summary>
		/// Gets an translated title from I18N, if not resource exists for the given infoText, returns null.
		/// </summary>
		/// <returns>The infoText´s title.</returns>
		/// <param name="infoText">The InfoText.</param>
		private string TitleForInfoText(InfoText infoText)
		{
			string resId = string.Format("{0}{1}", ResourceIdPrefix, infoText.BackendId);
			string translatedTitle = NMResources.GetString(resId);

			// A result equal to the id is taken as "no resource". Example: BackendId 7 looks up
			// legal_view_item_title_7, and getting that same string back means no title.
			if(translatedTitle.Equals(resId))
			{
				return null;
			}
			else
			{
				return translatedTitle;
			}
		}

		/// <summary>
		/// Shows the abstract web view view model.
		/// </summary>
		private void ShowAbstractWebViewViewModel(LegalViewItem input)
		{
			WebViewViewModel.Input webViewData = new WebViewViewModel.Input(input.Name, null, input.Content);

			var requestService = Mvx.Resolve<INMDeviceInfoService>();
			ShowViewModel<WebViewViewModel> (webViewData);
		}
	}
}
