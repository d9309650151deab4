/*
 * Map point filters: all, DRAVAVAN branches, ATMs, cash deposit machines, cash branches.
 */
namespace NormeTo.Core
{
    public enum MapFilterType
    {
        All,
        DRAVAVANBranch,
        ATM,
        CashDepositMachine,
        DRAVAVANCashBranch
    }
}
