/*
 * Groups address detail rows under a section title; both properties are plain fields without
 * change notification.
 */
using System.Collections.Generic;

namespace NormeTo.Core
{
	public class AddressDetailsSectionItem
	{
		private string _title;
		private IList<AddressDetailsItem> _addressDetailsItems;

		public string Title
		{
			get => this._title;
			set => this._title = value;
		}

		public IList<AddressDetailsItem> AddressDetailsItems
		{
			get => this._addressDetailsItems;
			set => this._addressDetailsItems = value;
		}
	}
}
