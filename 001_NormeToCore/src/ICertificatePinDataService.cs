/*
 * Stores certificate pins as a whole set, which can be replaced, read or counted.
 */
namespace NormeTo.Core
{
	using System.Collections.Generic;
	using System.Threading.Tasks;

	public interface ICertificatePinDataService
	{
		void Initialize();

		Task ReplaceAll(IList<CertificatePin> certificatePins);

		Task<IList<CertificatePin>> GetAll();

		Task<int> CountCertificatePins();
	}
}
