/*
 * Loads the raw bytes of a cash logo given its URL.
 */
namespace NormeTo.Core
{
	using System.Threading.Tasks;

	public interface ICashLogoService
	{
		Task<byte[]> GetLogo(string logoUrl);
	}
}
