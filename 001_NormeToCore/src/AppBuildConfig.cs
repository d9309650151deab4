/*
 * Names the two build configurations that IConfigurationService.BuildConfig reports.
 */
namespace NormeTo.Core
{
	public enum AppBuildConfig
	{
		Develop,
		Distribution
	}
}
