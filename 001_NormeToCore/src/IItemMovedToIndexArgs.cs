/*
 * Event-argument contract giving a moved item and the index it was moved to.
 */
namespace NormeTo.Core
{
	public interface IItemMovedToIndexArgs<TItem>
	{
		TItem Item { get; }
		int DestinationIndex { get; }
	}
}
