/*
 * Action an open TAN challenge belongs to, or None; stored in TypeOfOpenTanChallenge.
 */
namespace NormeTo.Core
{
    public enum TypeOfTanChallenge
    {
        None,
        Order,
        ChangeAddress,
        RejectDebit,
        Cash,
        Synchronize,
        AutomatedTask
    }
}
