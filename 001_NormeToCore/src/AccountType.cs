/*
 * Distinguishes an Account from a Depot as the two account kinds.
 */
namespace NormeTo.Core
{
	public enum AccountType
	{
		Account,
		Depot,
	}
}
