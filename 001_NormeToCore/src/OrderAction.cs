/*
 * Action applied to an order: submit, modify or cancel.
 */
namespace NormeTo.Core
{
    public enum OrderAction
    {
        Submit,
        Modify,
        Cancel
    }
}
