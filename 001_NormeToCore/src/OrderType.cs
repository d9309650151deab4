/*
 * Order kinds: plain, dated, template, standing, transfer, instant payment.
 */
namespace NormeTo.Core
{
    public enum OrderType
    {
        Order,
        DateOrder,
        Template,
        StandingOrder,
        Transfer,
        InstantPayment
    }
}
