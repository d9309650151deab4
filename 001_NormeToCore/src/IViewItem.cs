namespace NormeTo.Core
{
	/// <summary>
	/// Marks the items that view models hand to their views.
	/// </summary>
	public interface IViewItem
	{
	}
}
