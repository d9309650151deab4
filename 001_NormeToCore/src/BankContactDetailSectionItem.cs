/*
 * Pairs a section title with its list of bank contact rows; both are plain fields, so bindings are
 * not told when either is replaced.
 */
using System.Collections.Generic;

namespace NormeTo.Core
{
	public class BankContactDetailSectionItem
	{
		private string title;
		private IList<BankContactDetailItem> bankContactDetailItems;

		public string Title
		{
			get { return title; }
			set { title = value; }
		}

		public IList<BankContactDetailItem> BankContactDetailItems
		{
			get { return bankContactDetailItems; }
			set { bankContactDetailItems = value; }
		}
	}
}
