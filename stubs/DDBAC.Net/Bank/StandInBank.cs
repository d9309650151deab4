// Stands in for the bank: the in-process FinTS stand-in server behind DDBAC.Net (contacts, dialogs, TAN, web services).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using DDBAC.Net.Security;
using DDBAC.Net.Services;

namespace DDBAC.Net.Bank
{
    internal partial class StandInBank
    {
        internal static StandInBank Instance { get; } = new StandInBank();

        private readonly object m_Lock = new object();
        private BankData m_Data;
        private string m_Path;
        private DateTime m_Written;

        /// <summary>Runs <paramref name="work"/> on the current data (reloaded when the data file changed its name or was changed on disk since it was last loaded or saved) and saves it afterwards.</summary>
        private T Use<T>(Func<BankData, T> work, bool save = false)
        {
            lock (m_Lock)
            {
                string path = BankData.FilePath;
                if (m_Data == null || m_Path != path || File.GetLastWriteTimeUtc(path) != m_Written)
                {
                    m_Data = BankData.Load(path);
                    m_Path = path;
                    m_Written = File.GetLastWriteTimeUtc(path);
                }
                T result = work(m_Data);
                if (save)
                    Save(m_Data);
                return result;
            }
        }

        private void Save(BankData data)
        {
            data.Save(m_Path);
            m_Written = File.GetLastWriteTimeUtc(m_Path);
        }

        internal static BACMessage Result(int code, string text)
        {
            return new BACMessage
            {
                ResultCode = code,
                ResultDisplayString = text,
                ResultSeverity = BACStatusSegment.SeverityOf(code),
                Acknowledgement = BACStatusSegment.Create("HIRMG", (code, text))
            };
        }

        private static BACMessage Ok(string text = "Auftrag ausgeführt.") => Result(20, text);

        private static BankEntry FindBank(BankData data, string bankCode) => data.Banks.FirstOrDefault(b => b.BankCode == bankCode);

        private static UserEntry FindUser(BankData data, BACContact contact)
            => data.Users.FirstOrDefault(u => u.BankCode == contact.BankCode && u.Rdh == contact.IsKeyfileContact && (u.UserId == contact.UserID || (u.DravavanUserId != null && u.DravavanUserId == contact.UserID)));

        private static AccountEntry FindAccount(BankData data, UserEntry user, BACAccount account)
            => account == null ? null : data.Accounts.FirstOrDefault(a => a.UserId == user.UserId && a.BankCode == user.BankCode && (a.AccountId == account.AccountId || a.Iban == account.IBAN));

        // ---------- contacts ----------

        internal BACSyncResult Synchronize(BACContact contact, IBACSecurity security, BACTicket ticket)
        {
            var dialog = new BACDialog(contact, null, security, ticket);
            // Where a real DDBAC synchronization exchanges FinTS messages with the bank's server,
            // this stub answers in process from the local data file. It looks up the bank and the
            // user, checks the PIN or the key file, copies ids, accounts and TAN methods into the
            // contact, and saves the file.
            return Use(data =>
            {
                BankEntry bank = FindBank(data, contact.BankCode);
                UserEntry user = FindUser(data, contact);
                if (bank == null || user == null)
                    return Failed(Result(9210, "Kundenkennung oder Bankleitzahl unbekannt."));

                if (contact.IsKeyfileContact)
                {
                    if (!bank.Rdh || !(security is KeyfileSecurity keyfile))
                        throw new BACException(ErrorCodes.ContactHasInvalidState, "The bank does not offer key-file access.");
                    if (keyfile.BankHash != bank.BankKeyHash)
                        return new BACSyncResult { NeedBankHashVerification = true, BankKeyHash = bank.BankKeyHash, Message = Result(3060, "Bitte prüfen Sie den Hashwert des Bankschlüssels."), DialogResult = Result(3060, "Bitte prüfen Sie den Hashwert des Bankschlüssels."), ErrorCustomerText = "Bitte prüfen Sie den Hashwert des Bankschlüssels." };
                    // The stub tracks the key-file flow in the user's KeyState. A missing key or
                    // the state none generates a key and stores its hash as sent. A generated or
                    // received INI letter moves sent to letter. The next synchronization turns
                    // letter into approved, and only approved keys pass CheckAccess for dialogs.
                    if (!keyfile.HasKey || user.KeyState == "none")
                    {
                        contact.CopyContactDataToSecurity(keyfile);
                        keyfile.GenerateKey();
                        user.KeyHash = keyfile.PublicKeyHash;
                        user.KeyState = "sent";
                        FillContact(data, bank, user, contact);
                        Save(data);
                        BACContact.RaiseContactChanged(contact, security);
                        return IniLetterPending(contact);
                    }
                    if (keyfile.PublicKeyHash != user.KeyHash)
                        return Failed(Result(9340, "Die Signatur kann nicht geprüft werden: unbekannter Schlüssel."));
                    if (user.KeyState == "sent")
                        return IniLetterPending(contact);
                    if (user.KeyState == "letter")
                        user.KeyState = "approved";
                }
                else if (!PinMatches(user, security))
                {
                    return Failed(Result(9210, "PIN falsch."));
                }

                if (user.Locked)
                    return Failed(Result(9931, "Der Zugang ist gesperrt."));

                FillContact(data, bank, user, contact);
                Save(data);
                dialog.IsOpen = true;
                BACMessage done = Ok("Synchronisierung erfolgreich.");
                if (user.TanOnSync && !contact.IsKeyfileContact)
                {
                    BACMessage challenge = TanRequest(contact, "Anmeldung " + contact.UserID, () => Ok("Synchronisierung erfolgreich."));
                    return new BACSyncResult { Success = false, Message = challenge, DialogResult = challenge, Dialog = dialog };
                }
                return new BACSyncResult { Success = true, Message = done, DialogResult = done, Dialog = dialog };
            });
        }

        internal BACSyncResult LockContact(BACContact contact, IBACSecurity security, BACTicket ticket)
        {
            return Use(data =>
            {
                UserEntry user = FindUser(data, contact);
                if (user == null)
                    return Failed(Result(9210, "Kundenkennung unbekannt."));
                if (!contact.IsKeyfileContact && !PinMatches(user, security))
                    return Failed(Result(9210, "PIN falsch."));
                user.Locked = true;
                BACMessage done = Ok("Der Zugang wurde gesperrt.");
                return new BACSyncResult { Success = true, Message = done, DialogResult = done };
            }, save: true);
        }

        internal void IniLetterGenerated(BACContact contact, KeyfileSecurity security)
        {
            Use(data =>
            {
                UserEntry user = FindUser(data, contact);
                if (user != null && user.KeyState == "sent" && user.KeyHash == security.PublicKeyHash)
                    user.KeyState = "letter";
                return true;
            }, save: true);
        }

        /// <summary>
        /// The PIN is compared in plain text with the PIN stored for the user in the data file,
        /// where a real bank checks it on its own server.
        /// </summary>
        private static bool PinMatches(UserEntry user, IBACSecurity security)
            => security is PinTanSecurity pin && pin.Pin != null && pin.Pin.ToPlainString() == user.Pin;

        private static BACSyncResult Failed(BACMessage message)
            => new BACSyncResult { Success = false, Message = message, DialogResult = message, ErrorCustomerText = message.ResultDisplayString };

        private static BACSyncResult IniLetterPending(BACContact contact)
        {
            BACMessage message = Result(9320, "Der Schlüssel ist noch nicht freigeschaltet. Bitte senden Sie den INI-Brief.");
            if (string.IsNullOrEmpty(contact.CustomerSystemID))
                contact.CustomerSystemID = Guid.NewGuid().ToString("N");
            return new BACSyncResult { Success = false, MustSendINILetter = true, Message = message, DialogResult = message, ErrorCustomerText = message.ResultDisplayString };
        }

        /// <summary>Copies what the bank knows about the user into the contact: ids, accounts with their business transactions, security functions.</summary>
        private static void FillContact(BankData data, BankEntry bank, UserEntry user, BACContact contact)
        {
            if (string.IsNullOrEmpty(contact.CustomerSystemID))
                contact.CustomerSystemID = Guid.NewGuid().ToString("N");
            if (string.IsNullOrEmpty(contact.CustomerID))
                contact.CustomerID = user.CustomerId;
            contact.Name = contact.Name ?? bank.Name;
            contact.AccountData = new BACAccountData { UserID = user.UserId };
            contact.TanCodes.Clear();
            contact.TanCodes.AddRange(user.TanCodes);

            string selected = contact.SecurityFunction?.Id;
            contact.SecurityFunctions.Clear();
            foreach (SecurityFunctionEntry f in user.SecurityFunctions)
                contact.SecurityFunctions.Add(new BACSecurityFunction(contact) { Id = f.Id, Name = f.Name, TwoStepProcedure = new BACTwoStepProcedure { TANFormat = f.TanFormat, TANLength = f.TanLength } });
            BACSecurityFunction active = contact.SecurityFunctions.FirstOrDefault(f => f.Id == selected);
            if (active == null && contact.DefaultSecurityFunctionSelector != null && contact.SecurityFunctions.Count > 0)
                active = contact.DefaultSecurityFunctionSelector(contact.SecurityFunctions.ToArray());
            contact.SecurityFunction = active ?? contact.SecurityFunctions.FirstOrDefault(f => f.Id == user.ActiveSecurityFunction) ?? contact.SecurityFunctions.FirstOrDefault();

            contact.Accounts = new BACAccountList();
            foreach (AccountEntry a in data.Accounts.Where(a => a.UserId == user.UserId && a.BankCode == user.BankCode))
            {
                var account = new BACAccount
                {
                    AccountId = a.AccountId, ID = a.AccountId, AccountNumber = a.AccountNumber, IBAN = a.Iban, BIC = a.Bic,
                    BankCode = a.BankCode, BankID = new BACBankID { BankCode = a.BankCode, CountryCodeStr = "280" },
                    Currency = a.Currency, CustomerID = user.CustomerId, ProductName = a.ProductName, AcctName = a.ProductName,
                    SepaName = a.OwnerName, NameEins = a.OwnerName
                };
                foreach (string code in a.Codes)
                    account.Transactions[code] = bank.Parameters.TryGetValue(code, out Dictionary<string, string> p) ? new Dictionary<string, string>(p) : new Dictionary<string, string>();
                contact.Accounts.Add(account);
            }
        }

        // ---------- dialogs and TAN ----------

        internal BACMessage BeginDialog(BACDialog dialog)
        {
            return Use(data =>
            {
                BACMessage check = CheckAccess(data, dialog);
                if (check != null)
                    return check;
                dialog.IsOpen = true;
                return Result(10, "Dialog initialisiert.");
            });
        }

        /// <summary>Null when the dialog's user may work, else the refusing message.</summary>
        private BACMessage CheckAccess(BankData data, BACDialog dialog)
        {
            UserEntry user = FindUser(data, dialog.Contact);
            if (user == null)
                return Result(9210, "Kundenkennung unbekannt.");
            if (user.Locked)
                return Result(9931, "Der Zugang ist gesperrt.");
            if (dialog.Contact.IsKeyfileContact)
            {
                if (!(dialog.Security is KeyfileSecurity keyfile) || !keyfile.HasKey || keyfile.PublicKeyHash != user.KeyHash)
                    return Result(9340, "Die Signatur kann nicht geprüft werden.");
                if (user.KeyState != "approved")
                    return Result(9320, "Der Schlüssel ist noch nicht freigeschaltet.");
            }
            else if (!PinMatches(user, dialog.Security))
            {
                return Result(9210, "PIN falsch.");
            }
            return null;
        }

        /// <summary>A message asking for a TAN; <paramref name="action"/> runs when the right TAN arrives.</summary>
        private static BACMessage TanRequest(BACContact contact, string what, Func<BACMessage> action)
        {
            BACMessage message = Result(30, "Auftrag empfangen - Sicherheitsfreigabe erforderlich.");
            message.EvaluationResult.TanExpected = true;
            BACSecurityFunction function = contact.GetActiveSecurityFunction();
            message.ChallengeResponseData = new BACChallengeResponseData
            {
                Challenge = "Bitte geben Sie die TAN" + (function != null ? " (" + function.Name + ")" : string.Empty) + " ein für: " + what
            };
            message.PendingAction = action;
            return message;
        }

        internal BACMessage FinishTwoStep(BACDialog dialog, BACMessage challenge, BACSecureString tan)
        {
            if (challenge?.PendingAction == null)
                return Result(9010, "Es wird keine TAN erwartet.");
            Func<BACMessage> action = challenge.PendingAction;
            challenge.PendingAction = null;
            bool tanOk = Use(data =>
            {
                UserEntry user = FindUser(data, dialog.Contact);
                // The TAN is compared with the single TAN stored for the user in the data file, so
                // the same value releases every pending request of that user, whereas a real bank
                // checks each TAN on its server.
                return user != null && tan != null && tan.ToPlainString() == user.Tan;
            });
            if (!tanOk)
                return Result(9941, "TAN ungültig. Der Auftrag wurde nicht ausgeführt.");
            return action();
        }

        // ---------- web services ----------

        internal BACBankInfo GetBankInfo(string codeOrUser)
        {
            return Use(data =>
            {
                const string prefix = "@DRAVAVAN-USERID:";
                string bankCode = codeOrUser;
                if (codeOrUser != null && codeOrUser.StartsWith(prefix, StringComparison.Ordinal))
                {
                    string userId = codeOrUser.Substring(prefix.Length);
                    bankCode = data.Users.FirstOrDefault(u => u.DravavanUserId == userId || (u.UserId == userId && FindBank(data, u.BankCode)?.Name.Contains("DRAVAVAN") == true))?.BankCode;
                }
                BankEntry bank = FindBank(data, bankCode) ?? data.Banks.FirstOrDefault(b => b.Bic == bankCode);
                if (bank == null)
                    return null;
                return new BACBankInfo
                {
                    BankCode = bank.BankCode,
                    Bankname = bank.Name,
                    BIC = bank.Bic,
                    FinTSConnection = bank.Rdh ? "RDH-10" : null,
                    PinTanConnection = bank.PinTan == null ? null : new BACPinTanConnection { UserIDName = bank.PinTan.UserIDName, CustomerIDName = bank.PinTan.CustomerIDName }
                };
            });
        }

        internal bool IsInstantPaymentReachable(string iban)
        {
            if (!BlzInfo.IsValidIBAN(iban))
                return false;
            string normalized = iban.Replace(" ", string.Empty).ToUpperInvariant();
            if (!normalized.StartsWith("DE", StringComparison.Ordinal))
                return false;
            string bankCode = normalized.Substring(4, 8);
            return Use(data => FindBank(data, bankCode)?.InstantPayment == true || data.InstantPaymentBankCodes.Contains(bankCode));
        }

        internal BACIniLetterFailReason ReceiveIniLetter(string recipient, string body)
        {
            if (string.IsNullOrWhiteSpace(recipient) || !Regex.IsMatch(recipient, @"^[^@\s]+@[^@\s]+\.[^@\s]+$"))
                return BACIniLetterFailReason.InvalidRecipient;
            if (string.IsNullOrEmpty(body))
                return BACIniLetterFailReason.Failed;
            string compact = Regex.Replace(Regex.Replace(body, "<[^>]*>", string.Empty), @"\s", string.Empty);
            return Use(data =>
            {
                UserEntry user = data.Users.FirstOrDefault(u => u.KeyHash != null && compact.Contains(u.KeyHash));
                if (user == null)
                    return BACIniLetterFailReason.Failed;
                if (user.KeyState == "sent")
                    user.KeyState = "letter";
                // the service mails the letter to the recipient: it lands in the mailbox folder "shared" beside the data file
                string mailbox = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(m_Path)), "shared");
                Directory.CreateDirectory(mailbox);
                File.WriteAllText(Path.Combine(mailbox, "ini-letter-" + user.UserId + ".html"), "To: " + recipient + "\n\n" + body);
                return BACIniLetterFailReason.Ok;
            }, save: true);
        }

        internal List<BACResource> GetResources()
            => Use(data => data.Resources.Select(r => new BACResource { Name = r.Name, Type = r.Type, LastUpdate = r.LastUpdate }).ToList());

        internal string GetResourceContent(string name)
            => Use(data => data.Resources.FirstOrDefault(r => r.Name == name)?.Content ?? throw new BACException("Unknown resource '" + name + "'."));

        internal List<BACLocation> GetLocations(string dataSet)
            => Use(data => data.Locations.Where(l => l.DataSet == dataSet).Select(CopyLocation).ToList());

        private static BACLocation CopyLocation(LocationEntry l) => new BACLocation
        {
            Type = l.Type, Name = l.Name, Long = l.Long, Lat = l.Lat, Address = l.Address ?? (l.Street + ", " + l.PostalCode + " " + l.City),
            Phone = l.Phone, Open = l.Open, Advicehours = l.Advicehours, Email = l.Email, TextEquipment = l.TextEquipment, Details = l.Details,
            TextPhone = l.TextPhone, DisabilityAccess = l.DisabilityAccess, Printer = l.Printer, CashDeposit = l.CashDeposit,
            CashDispenser = l.CashDispenser, Wlan = l.Wlan
        };
    }
}
