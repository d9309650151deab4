/*
 * Whether the remittance form creates or edits orders or templates.
 */
namespace NormeTo.Core
{
    public enum NewRemittanceInputMode
    {
        NewRemittance,
        EditDateOrder,
        EditStandingOrder,
        NewTemplate,
        EditTemplate
    }
}
