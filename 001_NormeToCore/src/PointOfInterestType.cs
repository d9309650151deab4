/*
 * Map point kinds: cash points, Dravavan banks and cash points, Brivetro banks, cash branches.
 */
namespace NormeTo.Core
{
    public enum PointOfInterestType
    {
        CashPoint,
        DravavanBank,
        DravavanCashPoint,
        BrivetroBank,
        DRAVAVANCashBranch
    }
}
