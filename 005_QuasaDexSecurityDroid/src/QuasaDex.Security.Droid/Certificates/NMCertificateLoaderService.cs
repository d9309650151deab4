/*
 * Reads a named file from the Android application's assets into a byte array, using the
 * application context resolved through MvvmCross.
 */
using System.IO;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid;
using QuasaDex.Security.Core.Certificates;

namespace QuasaDex.Security.Droid.Certificates
{
	/// <summary>
	/// Loads certificates shipped in the app's Android assets.
	/// </summary>
	public class NMCertificateLoaderService : INMCertificateLoaderService
	{
		#region Implementation of INMCertificateLoaderService

		public byte[] LoadCertificateFromFile(string fileName)
		{
			var applicationContext = Mvx.Resolve<IMvxAndroidGlobals>().ApplicationContext;

			using (var assetStream = applicationContext.Assets.Open(fileName))
			using (var memoryStream = new MemoryStream())
			{
				// Both streams are disposed when the using blocks end, after ToArray has already
				// taken a copy of the bytes.
				assetStream.CopyTo(memoryStream);

				return memoryStream.ToArray();
			}
		}

		#endregion
	}
}
