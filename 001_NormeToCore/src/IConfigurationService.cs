/*
 * Read-only app settings: build mode, debug and mock switches, hotline numbers, backend URLs,
 * movement history length, PDF and vision client keys, and built-in certificate pins.
 */
namespace NormeTo.Core
{
	using System.Collections.Generic;

	public interface IConfigurationService
	{
		AppBuildConfig BuildConfig { get; }

		bool UseDebugMessagesInExceptionAlerts { get; }

		bool UseMockImplementationsForServices { get; }

		string DravavanHotlinePhoneNumber { get; }

		string DravavanForeignCountriesHotlinePhoneNumber { get; }

		bool UseDatabaseLogging { get; }

		string DefaultBackendUrl { get; }

		string[] BackendUrls { get; }

		/// <summary>
		/// A number of days, reaching back into past account movements.
		/// </summary>
		int PastAccountMovementsInDays { get; }

		int RadaeePDFLicenseType { get; }

		string RadaeePDFCompanyName { get; }

		string RadaeePDFCompanyEmail { get; }

		string RadaeePDFProductKey { get; }

		string EldarelVisionClientId { get; }

		string EldarelVisionClientSecret { get; }

		string EldarelVisionEmailDomain { get; }

		IList<CertificatePin> BasicCertificatePins { get; }
	}
}
