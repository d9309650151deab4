/*
 * Converts the connection library's bank description into the app's BankInfo. The supported
 * security methods and the login field labels come from which connection kinds the bank has.
 */
using DDBAC.Net;

namespace NormeTo.Core
{
    public static class BACBankInfoExtensionMethods
    {
        public static BankInfo ToBankInfo(this BACBankInfo bacBankInfo)
        {
            // A null source yields null rather than throwing.
            if (bacBankInfo == null)
            {
                return null;
            }

            var securityMethods = new System.Collections.Generic.List<SecurityMethod>();
            // The two label fields stay empty strings, not null, unless a PIN/TAN connection
            // exists.
            string userIdName = string.Empty;
            string customerIdName = string.Empty;

            if (bacBankInfo.FinTSConnection != null)
            {
                securityMethods.Add(SecurityMethod.RDH10KeyFile);
            }

            // A bank with both connections yields RDH10KeyFile first and then Pin; a bank with
            // neither yields an empty list.
            if (bacBankInfo.PinTanConnection != null)
            {
                securityMethods.Add(SecurityMethod.Pin);

                userIdName = bacBankInfo.PinTanConnection.UserIDName;
                customerIdName = bacBankInfo.PinTanConnection.CustomerIDName;
            }

            return new BankInfo(bacBankInfo.BankCode, bacBankInfo.Bankname, bacBankInfo.BIC, securityMethods, userIdName, customerIdName);
        }
    }
}
