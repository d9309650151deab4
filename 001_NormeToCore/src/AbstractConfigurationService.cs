using System.Collections.Generic;

namespace NormeTo.Core
{
    /// <summary>
    /// Settings shared by all builds. Build-specific values such as backend URLs, certificate pins
    /// and library keys come from subclasses.
    /// </summary>
    public abstract class AbstractConfigurationService : IConfigurationService
    {
        public bool UseDebugMessagesInExceptionAlerts
        {
            get
            {
                var config = BuildConfig;

                // Debug details in exception alerts are used only for Develop builds.
                return (config == AppBuildConfig.Develop);
            }
        }

        public bool UseMockImplementationsForServices
        {
            get
            {
                // If enabled, mock implementations of services
                // (e.g. for offline testing/demonstrating) are used.
                return false;
            }
        }

        public string DravavanHotlinePhoneNumber
        {
            get
            {
                return "+490000000000";
            }
        }

        public string DravavanForeignCountriesHotlinePhoneNumber
        {
            get
            {
                return "+4900000000001";
            }
        }

        public static PointOfInterestType NativeCashBranchType
        {
            get
            {
                return PointOfInterestType.DravavanBank;
            }
        }

        public bool UseDatabaseLogging
        {
            get
            {
                return false;
            }
        }

        public string DefaultBackendUrl
        {
            get
            {
                // The first entry of BackendUrls is the default. Subclasses must return at least
                // one URL, otherwise this getter throws.
                return BackendUrls[0];
            }
        }

        /// <summary>
        /// Minimum is -360, which equals roughly one year; -180 equals fine
        /// grain filter possibilies up to 180 days in the past.
        ///
        /// Note: we could specify 1095, too (roughly three years into the past),
        /// but mobile device data plans are limited, so downloading huge quanties
        /// of data doesn’t sound reasonable at this time.
        ///
        /// On the other hand, using fine grain temporal filtering for past
        /// movements (e.g. last quarter of 2016) might not make sense for the
        /// end users, so we might just use -180, but split the processing into
        /// batches of 60 days internally.
        /// </summary>
        public int PastAccountMovementsInDays { get { return -180; } }

        public int RadaeePDFLicenseType { get { return 0; /* free */ } }

        public abstract AppBuildConfig BuildConfig { get; }
        public abstract string[] BackendUrls { get; }

        public abstract string RadaeePDFCompanyName { get; }
        public abstract string RadaeePDFCompanyEmail { get; }
        public abstract string RadaeePDFProductKey { get; }

        public abstract string EldarelVisionClientId { get; }
        public abstract string EldarelVisionClientSecret { get; }
        public abstract string EldarelVisionEmailDomain { get; }

        public abstract IList<CertificatePin> BasicCertificatePins { get; }
    }
}
