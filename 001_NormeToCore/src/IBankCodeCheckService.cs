/*
 * Checks whether a BLZ or BIC is formally correct, or can still become correct.
 */
namespace NormeTo.Core
{
    public interface IBankCodeCheckService
	{
		bool CanBecomeFormallyCorrectBlz(string bankCode);
        bool IsFormallyCorrectBlz(string bankCode);
        bool CanBecomeFormallyCorrectBic(string bankCode);
        bool IsFormallyCorrectBic(string bankCode);
	}
}
