/*
 * Derives template forms from an OrderInformation. Any order's payment fields can be copied into a
 * new Template-type OrderInformation, and a Template-type order can be turned into a
 * RemittanceTemplate. To get a RemittanceTemplate from a non-template order, call
 * ToTemplateOrderInformation first, since ToRemittanceTemplate rejects other types.
 */
namespace NormeTo.Core
{
    public static class OrderInformationExtensionMethods
    {
        public static OrderInformation ToTemplateOrderInformation(this OrderInformation orderInformation)
        {
            // There is no null check on the receiver, so a null orderInformation throws
            // NullReferenceException. The copy always uses Submit and no backend id, and it drops
            // execution date, cycle and template flag.
            return OrderInformation.CreateTemplateOrderInformation(OrderAction.Submit, orderInformation.RemitteeName, orderInformation.RemitteeIban, orderInformation.Amount, orderInformation.Currency, orderInformation.IntendedUse, orderInformation.TemplateName, null);
        }

        public static RemittanceTemplate ToRemittanceTemplate(this OrderInformation orderInforamtion)
        {
            RemittanceTemplate result;
            // Both a null input and any OrderType other than Template give null rather than
            // throwing. Callers must therefore handle a null result.
            if (orderInforamtion == null)
            {
                result = null;
            }
            else if (orderInforamtion.OrderType != OrderType.Template)
            {
                result = null;
            }
            else
            {
                result = new RemittanceTemplate
                {
                    Name = orderInforamtion.TemplateName,
                    RecipientName = orderInforamtion.RemitteeName,
                    RecipientIban = orderInforamtion.RemitteeIban,
                    IntendedUse = orderInforamtion.IntendedUse,
                    Amount = orderInforamtion.Amount,
                    Currency = orderInforamtion.Currency
                };
            }
            return result;
        }
    }
}
