/*
 * Runs a general migration and a per-Credentials migration of an RDH key passphrase.
 */
using System.Threading.Tasks;
using DDBAC.Net;

namespace NormeTo.Core
{
	public interface IMigrationService
	{
		Task Migrate ();

		Task MigrateEncodedRdhKeyPassphrase(Credentials credentials);
	}
}
