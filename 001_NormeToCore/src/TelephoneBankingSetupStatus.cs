/*
 * Telephone banking setup states: none, pending initialization, active, blocked, dissent.
 */
namespace NormeTo.Core
{
    public enum TelephoneBankingSetupStatus
    {
        None,
        Pending_Initialization,
        Active,
        Blocked,
        Dissent
    }
}
