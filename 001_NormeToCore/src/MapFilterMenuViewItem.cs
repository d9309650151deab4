using MvvmCross.Core.ViewModels;
using QuasaDex.Core.Core;
using QuasaDex.Data.Core;
using QuasaDex.Misc.Core;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;


namespace NormeTo.Core
{
	/// <summary>
	/// FilterMenu view item.
	/// </summary>
	public class FilterMenuViewItem :ViewItem
	{
		int id;
		public int Id
		{
			get
			{
				return this.id; 
			}
			set 
			{
				this.id = value;
			}
		}

		string title;
		public string Title
		{
			get
			{
				return this.title; 
			}
			set 
			{
				this.title = value;
			}
		}

		/// <summary>
		/// These setters raise no change notification, so the view model replaces the whole list
		/// instead of toggling items in place.
		/// </summary>
		private bool isSelected;
		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="NormeTo.Core.FilterMenuViewItem"/> is selected.
		/// </summary>
		/// <value><c>true</c> if is selected; otherwise, <c>false</c>.</value>
		public bool IsSelected
		{
			get
			{
				return this.isSelected; 
			}
			set 
			{
				this.isSelected = value;
			}
		}

		MapFilterType _filterType;
		public MapFilterType filterType
		{
			get
			{
				return _filterType;
			}
			set
			{
				_filterType = value;
			}
		}




	}
}
