/*
 * Whether a bank contact exists, with Unknown before this is determined.
 */
namespace NormeTo.Core
{
    public enum TabRootViewBankContactUpdateState
    {
        Unknown,
        HasNoBankContact,
        HasBankContact
    }
}
