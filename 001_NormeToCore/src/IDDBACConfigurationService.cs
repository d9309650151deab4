/*
 * Configures the DDBAC library and supplies application names for DDBAC and XKOLB plus a version.
 */
namespace NormeTo.Core
{
	using System.Threading.Tasks;

	public interface IDDBACConfigurationService
	{
		Task ConfigureDDBAC();
		Task<string> GetApplicationNameForDDBAC();
		Task<string> GetApplicationNameForXKOLB();
		Task<string> GetApplicationVersionForDDBAC();
	}
}
