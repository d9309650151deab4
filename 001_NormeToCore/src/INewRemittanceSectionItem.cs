/*
 * Groups remittance items under a title; both the title and the item list are settable.
 */
using System.Collections.Generic;

namespace NormeTo.Core
{
	public interface INewRemittanceSectionItem
	{
		string Title { get; set; }
		IList<INewRemittanceItem> RemittanceItems { get; set; }
	}
}
