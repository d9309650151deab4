namespace NormeTo.Core
{
	/// <summary>
	/// Marker for everything a batch job returns (accounts, movements, orders, templates, holdings, counts, ...).
	/// Consumers pick the kinds they need with OfType&lt;T&gt;().
	/// </summary>
	public interface IBatchJobResultItem
	{
	}
}
