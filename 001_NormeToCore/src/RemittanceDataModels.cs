/*
 * Extension methods that classify a NewRemittanceInputMode: whether it edits an existing item,
 * whether it concerns a template, and which OrderAction it maps to.
 */
using QuasaDex.Core.Core;
using QuasaDex.Data.Core;

namespace NormeTo.Core
{
    public static class NewRemittanceInputModeExtensionMethods
    {
        public static bool IsEditMode(this NewRemittanceInputMode inputMode)
        {
            // Only EditTemplate, EditDateOrder and EditStandingOrder count as edit modes;
            // NewTemplate and NewRemittance do not.
            if (inputMode != NewRemittanceInputMode.EditTemplate && inputMode != NewRemittanceInputMode.EditDateOrder && inputMode != NewRemittanceInputMode.EditStandingOrder)
            {
                return false;
            }
            return true;
        }

        public static bool IsTemplateMode(this NewRemittanceInputMode inputMode)
        {
            // True only for NewTemplate and EditTemplate.
            if (inputMode != NewRemittanceInputMode.NewTemplate && inputMode != NewRemittanceInputMode.EditTemplate)
            {
                return false;
            }
            return true;
        }

        public static OrderAction ToOrderAction(this NewRemittanceInputMode inputMode)
        {
            OrderAction result;
            // NewRemittance and NewTemplate both map to Submit; any other mode, such as
            // EditStandingOrder, maps to Modify.
            if (inputMode != NewRemittanceInputMode.NewRemittance)
            {
                if (inputMode != NewRemittanceInputMode.NewTemplate)
                {
                    result = OrderAction.Modify;
                }
                else
                {
                    result = OrderAction.Submit;
                }
            }
            else
            {
                result = OrderAction.Submit;
            }
            return result;
        }
    }
}
