/*
 * Pairs a section title with its list of account detail rows; both are plain fields, so bindings
 * are not told when either is replaced.
 */
using System.Collections.Generic;

namespace NormeTo.Core
{
	public class AccountDetailSectionItem
	{
		private string title;
		private IList<AccountDetailItem> accountDetailItems;

		public string Title
		{
			get { return title; }
			set { title = value; }
		}

		public IList<AccountDetailItem> AccountDetailItems
		{
			get { return accountDetailItems; }
			set { accountDetailItems = value; }
		}
	}
}
