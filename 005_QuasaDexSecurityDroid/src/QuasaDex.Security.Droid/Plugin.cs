/*
 * MvvmCross plugin entry point that registers the Android security implementations in the IoC
 * container when Load is called. Most services are lazy singletons, built on first resolve and
 * then shared. The crypto hash, secure user preferences and fingerprint services are registered as
 * types, so each resolve builds a new instance.
 */
using QuasaDex.Data;
using QuasaDex.Misc;
using QuasaDex.Security.Core.Certificates;
using QuasaDex.Security.Core.Fingerprint;
using QuasaDex.Security.Core.Hashes;
using QuasaDex.Security.Core.SecureStorage;
using QuasaDex.Security.Droid.Bootstrap;
using QuasaDex.Security.Droid.Certificates;
using QuasaDex.Security.Droid.Encryption;
using QuasaDex.Security.Droid.Fingerprint;
using QuasaDex.Security.Droid.SecureStorage;
using QuasaDex.Security.Shared;
using QuasaDex.Security.Shared.Certificates;
using QuasaDex.Security.Shared.Hashes;
using MvvmCross.Platform;
using MvvmCross.Platform.IoC;
using MvvmCross.Platform.Plugins;


namespace QuasaDex.Security.Droid
{
	public class Plugin : IMvxPlugin
	{
		public void Load()
		{
			Mvx.LazyConstructAndRegisterSingleton<INMHostNameVerifier, NMHostNameVerifier>();
			// One lazy creator backs two interfaces, so resolving either one returns the same
			// NMSelfSignedCertificateValidationService instance, built on first use.
			MvxLazySingletonCreator selfSignedCertificateServiceCreator = new MvxLazySingletonCreator (typeof(NMSelfSignedCertificateValidationService));
			Mvx.RegisterSingleton<INMSelfSignedCertificateValidationService>(() => selfSignedCertificateServiceCreator.Instance as INMSelfSignedCertificateValidationService);
			Mvx.RegisterSingleton<INMSelfSignedCertificateValidationServiceEx>(() => selfSignedCertificateServiceCreator.Instance as INMSelfSignedCertificateValidationServiceEx);

			Mvx.LazyConstructAndRegisterSingleton<INMCertificateLoaderService, NMCertificateLoaderService>();

			Mvx.RegisterType<INMCryptoHashService, NMCryptoHashService>();

			Mvx.LazyConstructAndRegisterSingleton<INMKeystoreService, NMKeystoreService>();
			// Each resolve runs the constructor again, which rereads the tracked key list and
			// tries to resolve the keystore service anew.
			Mvx.RegisterType<INMSecureUserPreferencesService, NMSecureUserPreferencesService> ();
			Mvx.LazyConstructAndRegisterSingleton<INMFingerprintUiServiceAndroid, NMFingerprintUiServiceAndroid> ();
			Mvx.RegisterType<INMFingerprintService, NMFingerprintService>();
			Mvx.LazyConstructAndRegisterSingleton<INMFingerprintKeystoreService, NMFingerprintKeystoreService>();
			Mvx.LazyConstructAndRegisterSingleton<INMFingerprintKeychainService, NMFingerprintKeychainService>();
		}
	}
}
