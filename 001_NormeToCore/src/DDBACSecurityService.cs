using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using DDBAC.Net;
using MvvmCross.Platform;

namespace NormeTo.Core
{
    /// <summary>
    /// Implementation of <see cref="IDDBACSecurityService" />.
    /// </summary>
    public class DDBACSecurityService : IDDBACSecurityService
    {
        #region Constants

        /// <summary>
        /// The n bank hash tag.
        /// </summary>
        private const string c_nBankHashTag = "BankHash";

        #endregion


        #region Instance variables

        /// <summary>
        /// The r rdh key data service.
        /// </summary>
        private readonly IRdhKeyDataService m_rRdhKeyDataService;
        /// <summary>
        /// The r public key data service.
        /// </summary>
        private readonly IPublicKeyDataService m_rPublicKeyDataService;
        /// <summary>
        /// The m d bac security by id.
        /// </summary>
        private Dictionary<string, Credentials> m_dBACSecurityById = new Dictionary<string,Credentials>();

        #endregion


        #region Init

        /// <summary>
        /// Initializes the <see cref="DDBACSecurityService" />.
        /// </summary>
        /// <param name="rdhKeyDataService">The RDH-key-data-service.</param>
        /// <param name="publicKeyDataService">The public-key-data-service.</param>
        public DDBACSecurityService(IRdhKeyDataService rdhKeyDataService, IPublicKeyDataService publicKeyDataService)
        {
            // Store the service references
            m_rRdhKeyDataService = rdhKeyDataService;
            // Both service references are stored before the handler is subscribed below, because a
            // ContactChanged event can reach SaveKeyDataToDatabaseAsync, which needs
            // m_rRdhKeyDataService. The handler is added to a static event, so the event keeps
            // this instance reachable.
            m_rPublicKeyDataService = publicKeyDataService;

            // Register the handler to listen to the bac-contact-changed-events
            BACContact.ContactChanged += HandleContactChanged;
        }

        #endregion
        

        #region Properties

        /// <summary>
        /// Get a reference to our migration-service.
        /// </summary>
        /// <value>The migration-service.</value>
        private IMigrationService MigrationService
        {
            get
            {
                // Resolved from the Mvx container on every access, not injected. It is needed only
                // when a stored key's passphrase is flagged as encoded.
                return Mvx.Resolve<IMigrationService>();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Create a bac-security for the given bac-contact.
        /// </summary>
        /// <returns>
        /// The new bac-security.
        /// </returns>
        /// <param name='bacBankContact'>
        /// The bac-contact to create the bac-security for.
        /// </param>
        /// <param name='credentials'>
        /// The credentials.
        /// </param>
        public async Task<IBACSecurity> CreateBACSecurity
            (BACContact bacBankContact, Credentials credentials)
        {
            // Create the bac-security
            IBACSecurity bacSecurity = DDBAC.Net.Security.Manager.Create(bacBankContact, null);

            // Store the credentials for the bac-contact
            if (!m_dBACSecurityById.ContainsKey(bacBankContact.ID))
                m_dBACSecurityById.Add(bacBankContact.ID, credentials);
            else
                m_dBACSecurityById[bacBankContact.ID] = credentials;

            // Is this a PIN-based bac-security-method?
            if (SecurityMethodExtensionMethods.IsPinSecurityMethod(credentials.BankContact.Characteristics.SecurityMethod))
            {
                // Authenticate the security
                bacSecurity.Authenticate(string.Empty, credentials.Password);
            }
            // Is this an RDH-based bac-security-method?
            else if (SecurityMethodExtensionMethods.IsRdhSecurityMethod(credentials.BankContact.Characteristics.SecurityMethod))
            {
                // Explicitly load the key-data from database to the key-file
                IBACSecurityKeyfile bacSecurityKeyfile = bacSecurity as IBACSecurityKeyfile;
                // Runs before the bank hash is set on the security. It returns without loading
                // anything when the contact has no Id or no key row exists. A BACException while
                // loading surfaces as InvalidPassphraseException.
                await LoadKeyDataFromDatabaseAsync (bacSecurityKeyfile, credentials);

                // Get the bank-hash for the bank-contact
                string strBankHash = await m_rPublicKeyDataService.GetPublicKeyFingerPrint(credentials.BankContact.BankCode);

                // Check if the hash is not null or empty
                if (!string.IsNullOrEmpty(strBankHash))
                {
                    // Update the bank-hash in the security
                    bacSecurity.setParameter(c_nBankHashTag, strBankHash);
                }
            }

            // Return the bac-security
            return bacSecurity;
        }

        /// <summary>
        /// Clear the BAC security for the specified bank contact identifier.
        /// </summary>
        /// <param name="bankContactId">Bank contact identifier.</param>
        public void ClearBACSecurity (int bankContactId)
        {
            // Iterate all of the credentials
            foreach (KeyValuePair<string, Credentials> kvp in m_dBACSecurityById.Where (d => (d.Value != null && d.Value.BankContact != null && d.Value.BankContact.Id == bankContactId)).ToList ())
                m_dBACSecurityById.Remove (kvp.Key);
        }

        #endregion


        #region Event handler

        /// <summary>
        /// Handles the bank-contact-changed-event.
        /// </summary>
        /// <param name="bacBankContact">The updated bac-bank-contact.</param>
        /// <param name="bacSecurity">The updated bac-security, might be <c>null</c> if the bank-contact is deleted.</param>
        private async void HandleContactChanged(BACContact bacBankContact, IBACSecurity bacSecurity)
        {
            // Try to get the security-credentials
            Credentials credentials;
            // Only contacts whose credentials were cached by CreateBACSecurity are persisted. That
            // cache is keyed by contact ID, and a repeated ID overwrites the older entry. Events
            // for other contacts are ignored.
            if (m_dBACSecurityById.TryGetValue(bacBankContact.ID, out credentials))
            {
                // Try to save the RDH-key-data to local store,
                try
                {
                    // Get a reference to the key-file based security
                    IBACSecurityKeyfile bacSecurityRdh = bacSecurity as IBACSecurityKeyfile;
                    // A null security, sent when a contact is deleted, and non-key-file securities
                    // both give null here, so nothing is saved for them.
                    if (bacSecurityRdh != null)
                    {
                        // Are the credentials and security valid?
                        if (credentials != null && credentials.BankContact != null)
                        {
                            // Is this an RDH-based security?
                            if (SecurityMethodExtensionMethods.IsRdhSecurityMethod(credentials.BankContact.Characteristics.SecurityMethod))
                            {
                                // Save the key-data to storage
                                await SaveKeyDataToDatabaseAsync (bacSecurityRdh, credentials).ConfigureAwait (false);
                            }
                        }
                    }
                }
                catch (Exception rException)
                {
                    // Create an error-message
                    string strExceptionMessage = "Failed to save the RDH-key-data for the bank-contact with id '{0}'";

                    // Create and report the exception
                    System.Diagnostics.Debug.WriteLine(new UnexpectedBackendException(string.Format(strExceptionMessage, credentials.BankContact.Id.Value), rException).ToString());
                }
            }
        }

        #endregion


        #region Methods

        /// <summary>
        /// Saves the key data to database.
        /// </summary>
        /// <param name="bacSecurityKeyfile">The key-file based bac-security.</param>
        /// <param name="credentials">The bank-contact-credentials.</param>
        private async Task SaveKeyDataToDatabaseAsync (IBACSecurityKeyfile bacSecurityKeyfile, Credentials credentials)
        {
            // Create a memory-stream to save the key-data to
            using (MemoryStream rMemoryStream = new MemoryStream ())
            {
                // Check for passphrase support
                if (credentials.Password == null || credentials.Password.Length == 0)
                    throw new PassphraseNotSetException ("The passphrase is not set for bank-contact with id '" + credentials.BankContact.Id.Value + "'");

                // Save the keyfile
                bacSecurityKeyfile.SaveFile (rMemoryStream, credentials.Password);


                // Write the new key-file to the database
                await this.m_rRdhKeyDataService.UpdateRdhKeyDataForBankContact (credentials.BankContact.Id.Value, rMemoryStream.ToArray (), true, false);

            }
        }

        /// <summary>
        /// Loads the key data from database.
        /// </summary>
        /// <param name="bacSecurityKeyfile">The key-file based bac-security.</param>
        /// <param name="credentials">The bank-contact-credentials.</param>
        private async Task LoadKeyDataFromDatabaseAsync (IBACSecurityKeyfile bacSecurityKeyfile, Credentials credentials)
        {
            // Load the key-data from the database
            try
            {
                // Is the bank-contact-id known?
                int? bankContactId = credentials.BankContact.Id;
                // A contact without an Id cannot have a stored key, so the key file stays
                // unloaded.
                if (!bankContactId.HasValue)
                    return;

                // Get the key-data from the database
                RdhKey rRdhKey = await this.m_rRdhKeyDataService.GetRdhKeyForBankContact (bankContactId.Value);

                // Was the key encoded with latin-1?
                if (rRdhKey.IsPassphraseEncoded)
                {
                    // We will need to migrate
                    await this.MigrationService.MigrateEncodedRdhKeyPassphrase(credentials);

                    // Load the migrated key-data
                    await LoadKeyDataFromDatabaseAsync (bacSecurityKeyfile, credentials);
                    // The return keeps the still-encoded key data from being loaded with the
                    // current password. The recursive reload re-reads the row, so it finishes only
                    // once that row is no longer flagged as encoded.
                    return;
                }

                // Create a memory-stream to load the key-data from
                using (MemoryStream rMemoryStream = new MemoryStream (rRdhKey.KeyData))
                {
                    // Load the key-file
                    bacSecurityKeyfile.LoadFile (rMemoryStream, credentials.Password);
                }
            }
            catch (DatabaseObjectNotFoundException)
            {
                // Do nothing here
            }
            catch(BACException bacException)
            {   
                // Bubble up
                throw new InvalidPassphraseException(
                    string.Format(
                        "Failed to load key-data for bank-contact with id '{0}', probably due to invalid passphrase.",
                        credentials.BankContact.Id
                    ), bacException, bacException.Message
                );
            }
        }

        #endregion
    }
}
