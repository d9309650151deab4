/*
 * Event-argument contract giving the long-tapped item together with its int index.
 */
using System;

namespace NormeTo.Core
{
	public interface IItemLongTappedItemAndIndexArgs<TItem>
	{
		TItem Item { get; }

		int Index { get; }
	}
}
