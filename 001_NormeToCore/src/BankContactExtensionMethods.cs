using DDBAC.Net;

namespace NormeTo.Core
{
    public static class BankContactExtensionMethods
    {
        /// <returns><c>true</c>, if saved pin or passphrase was found, <c>false</c> otherwise.</returns>
        /// <param name="bankContact">Bank contact.</param>
        /// <param name="savedPinOrPassphrase">Saved pin or passphrase.</param>
        public static bool TryGetSavedPinOrPassphrase(this BankContact bankContact, out BACSecureString savedPinOrPassphrase)
        {
            if (bankContact != null)
            {
                // The PIN is checked first, so a contact holding both values yields its PIN; each
                // value counts only when non-empty and IsPinSecurityMethod or IsRdhSecurityMethod
                // accepts the security method.
                if ((bankContact.Pin != null) && (bankContact.Pin.Length > 0) && bankContact.Characteristics != null && bankContact.Characteristics.SecurityMethod.IsPinSecurityMethod())
                {
                    savedPinOrPassphrase = bankContact.Pin;
                    return true;
                }
                else if ((bankContact.KeyPassword != null) && (bankContact.KeyPassword.Length > 0) && bankContact.Characteristics != null && bankContact.Characteristics.SecurityMethod.IsRdhSecurityMethod())
                {
                    savedPinOrPassphrase = bankContact.KeyPassword;
                    return true;
                }
            }

            // Every other case, including a null contact or missing characteristics, reports false
            // with a null out value.
            savedPinOrPassphrase = null;
            return false;
        }

        /// <returns><c>true</c>, if bank contact uses an DRAVAVAN bank code, <c>false</c> otherwise.</returns>
        /// <param name="bankContact">Bank contact.</param>
        public static bool IsDravavanBankContact(this BankContact bankContact)
        {
            if (bankContact == null)
                return false;

            return BankCodeConstants.IsDravavanBankCode(bankContact.BankCode);
        }

        /// <returns><c>true</c>, if bank contact is having obsolete DRAVAVAN bank code, <c>false</c> otherwise.</returns>
        /// <param name="bankContact">Bank contact.</param>
        public static bool HasObsoleteDravavanBankCode(this BankContact bankContact)
        {
            if (bankContact == null)
                return false;

            return BankCodeConstants.IsObsoleteDravavanBankCode(bankContact.BankCode);
        }

        /// <returns><c>true</c>, if bank contact was a demo bank contact, <c>false</c> otherwise.</returns>
        /// <param name="bankContact">Bank contact.</param>
        public static bool IsDemobankBankContact(this BankContact bankContact)
        {
            if (bankContact == null)
                return false;

            return BankCodeConstants.IsDemobankBankCode(bankContact.BankCode);
        }

        /// <summary>
        /// Gets the bank contact display string.
        /// </summary>
        /// <returns>The bank contact display string.</returns>
        /// <param name="bankContact">Bank contact.</param>
        public static string GetBankContactDisplayString(this BankContact bankContact)
        {
            if (bankContact != null)
            {
                string bankContactDisplayString = null;
                if (!string.IsNullOrEmpty(bankContact.DisplayName))
                {
                    bankContactDisplayString = bankContact.DisplayName;
                }
                else if (!string.IsNullOrEmpty(bankContact.Name))
                {
                    bankContactDisplayString = bankContact.Name;
                }
                else
                {
                    // Last resort so an existing contact never yields an empty string, e.g. Id 42
                    // gives "BankContact.Id: 42".
                    bankContactDisplayString = string.Format("BankContact.Id: {0}", bankContact.Id);
                }

                return bankContactDisplayString;
            }
            else
            {
                // A null contact gives an empty string rather than null, so callers need no null
                // check.
                return string.Empty;
            }
        }
    }
}
