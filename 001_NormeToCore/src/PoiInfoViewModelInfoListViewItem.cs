/*
 * A view item that groups a titled list of child view items with an image; its setters raise no
 * change notification.
 */
using System.Collections.Generic;

namespace NormeTo.Core
{
	public class PoiInfoViewModelInfoListViewItem  : ViewItem
	{
		string title;
		IList<ViewItem> items;
		ImageResource image;

		public string Title {
			get { return title; }
			set { title = value;
			}
		}

		public IList<ViewItem> Items
		{
			get { return items; }
			set { items = value;
			}
		}

		public ImageResource Image { 
			get { return image; } 
		    set { 
				image = value;
			}
		}
			
			
	}
}
