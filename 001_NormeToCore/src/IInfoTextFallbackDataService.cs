/*
 * Supplies a fallback InfoText, looked up asynchronously by a string id.
 */
using System.Threading.Tasks;

namespace NormeTo.Core
{
	public interface IInfoTextFallbackDataService
	{
		Task<InfoText> GetFallbackInfoText(string id);
	}
}
