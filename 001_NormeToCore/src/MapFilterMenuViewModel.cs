/*
 * Builds the map filter options for a filter menu and reports the option the user picks. Setting
 * SelectedFilterType rebuilds the whole list, marks the entry whose Id equals the type's integer
 * value, then notifies bindings. The constructor sets it, so the list is filled from the start.
 * SelectFilterCommand applies a tapped item, publishes a filter change message, then closes this
 * view model after a short delay.
 */
using System;
using MvvmCross.Core.ViewModels;
using QuasaDex.Core.Core;
using System.Collections.Generic;
using System.Threading.Tasks;
using MvvmCross.Platform.Core;
using QuasaDex.Resources.Core;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;

namespace NormeTo.Core
{
	public class MapFilterMenuViewModel : NMViewModel
	{
		private IList<FilterMenuViewItem> _filterMenuList;
		private MapFilterType _selectedfilterType;

		public MapFilterMenuViewModel (MapFilterType filterType)
		{
			SelectedFilterType = filterType;
		}

		public IList<FilterMenuViewItem> FilterMenuList {
			get {
				return _filterMenuList;
			}

			set {
				_filterMenuList = value;
				RaisePropertyChanged (() => FilterMenuList);
			}
		}

		public MapFilterType SelectedFilterType {
			get {
				return this._selectedfilterType;
			}

			set {
				this._selectedfilterType = value;
				// The list is rebuilt before the notification is raised. For example, a value
				// whose integer is 2 marks only the item with Id 2.
				SetFilterTypeList((int)value);
				RaisePropertyChanged (() => SelectedFilterType);
			}
		}

		private void SetFilterTypeList(int SelectedTypeID)
		{
			var filterMenuItems = new List<FilterMenuViewItem> ();

			// Ids 0 to 4 are compared with the incoming integer, so a value outside that range
			// leaves every entry unselected.
			filterMenuItems.Add (new FilterMenuViewItem () {
				Id = 0,
				Title = NMResources.GetString ("FilterMenuViewModel_filterType_All"),
				IsSelected = SelectedTypeID == 0,
				filterType = MapFilterType.All
			});

			filterMenuItems.Add (new FilterMenuViewItem () {
				Id = 1,
				Title = NMResources.GetString ("FilterMenuViewModel_filterType_DRAVAVANBranch"),
				IsSelected = SelectedTypeID == 1,
				filterType = MapFilterType.DRAVAVANBranch
			});

			filterMenuItems.Add (new FilterMenuViewItem () {
				Id = 2,
				Title = NMResources.GetString ("FilterMenuViewModel_filterType_ATM"),
				IsSelected = SelectedTypeID == 2,
				filterType = MapFilterType.ATM
			});

			filterMenuItems.Add (new FilterMenuViewItem () {
				Id = 3,
				Title = NMResources.GetString ("FilterMenuViewModel_filterType_CashDepositMachine"),
				IsSelected = SelectedTypeID == 3,
				filterType = MapFilterType.CashDepositMachine
			});

			filterMenuItems.Add (new FilterMenuViewItem () {
				Id = 4,
				Title = NMResources.GetString ("FilterMenuViewModel_filterType_DRAVAVANCashBranch"),
				IsSelected = SelectedTypeID == 4,
				filterType = MapFilterType.DRAVAVANCashBranch
			});

			FilterMenuList = filterMenuItems;
		}

		/// <summary>
		/// Gets the select filter command.
		/// </summary>
		/// <value>The select filter command.</value>
		public IMvxCommand SelectFilterCommand {
			get {
				// A new command instance is created on every read of this property.
				return new MvxCommand<FilterMenuViewItem>(async (filterMenuViewItem) => 
					{	
						// Assigning here rebuilds FilterMenuList before the message carrying the
						// new type is published.
						SelectedFilterType = filterMenuViewItem.filterType;
						Mvx.Resolve<IMvxMessenger>().Publish(new PointOfInterestFilterSearchOptionChangeMessage(this,SelectedFilterType));
						await Task.Delay(100);
						Close(this);

					});

			}
		}
	}
}
