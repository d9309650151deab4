// Stands in for DDBAC.Net: the bank contact (saved as XML), its accounts, bank info and security functions.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using DDBAC.Net.Bank;

namespace DDBAC.Net
{
    public delegate BACSecurityFunction BACSecurityFunctionSelector(BACSecurityFunction[] available);

    public delegate void BACContactChangedHandler(BACContact contact, IBACSecurity security);

    public class BACContact
    {
        public static event BACContactChangedHandler ContactChanged;

        public string ID { get; set; }
        public string BankCode { get; set; }
        public string UserID { get; set; }
        public string CustomerID { get; set; }
        public string CustomerSystemID { get; set; }
        public string SecurityMediaDetailID { get; set; }
        public string Name { get; set; }
        public BACAccountData AccountData { get; set; } = new BACAccountData();
        public BACAccountList Accounts { get; set; } = new BACAccountList();
        public BACSecurityFunction SecurityFunction { get; set; }
        public BACSecurityFunctionSelector DefaultSecurityFunctionSelector { get; set; }

        /// <summary>Security functions (TAN methods) the bank offers this user.</summary>
        internal List<BACSecurityFunction> SecurityFunctions { get; } = new List<BACSecurityFunction>();

        /// <summary>Business transaction codes for which the bank asks a TAN.</summary>
        internal List<string> TanCodes { get; } = new List<string>();

        internal bool IsKeyfileContact => SecurityMediaDetailID != null && SecurityMediaDetailID.StartsWith("File.RDH", StringComparison.Ordinal);

        internal static void RaiseContactChanged(BACContact contact, IBACSecurity security) => ContactChanged?.Invoke(contact, security);

        public string SaveToXml()
        {
            var root = new XElement("BACContact",
                new XAttribute("ID", ID ?? string.Empty),
                Text("BankCode", BankCode), Text("UserID", UserID), Text("CustomerID", CustomerID),
                Text("CustomerSystemID", CustomerSystemID), Text("SecurityMediaDetailID", SecurityMediaDetailID),
                Text("Name", Name), Text("AccountDataUserID", AccountData?.UserID),
                Text("SelectedSecurityFunction", SecurityFunction?.Id),
                new XElement("TanCodes", TanCodes.Select(c => new XElement("Code", c))),
                new XElement("SecurityFunctions", SecurityFunctions.Select(f => new XElement("SecurityFunction",
                    new XAttribute("Id", f.Id ?? string.Empty), new XAttribute("Name", f.Name ?? string.Empty),
                    new XAttribute("TANFormat", f.TwoStepProcedure?.TANFormat ?? 0), new XAttribute("TANLength", f.TwoStepProcedure?.TANLength ?? 0)))),
                new XElement("Accounts", (Accounts ?? new BACAccountList()).Select(a => a.ToXml())));
            return root.ToString(SaveOptions.DisableFormatting);
        }

        public void LoadXml(string xml)
        {
            XElement root = XElement.Parse(xml);
            ID = NullIfEmpty((string)root.Attribute("ID"));
            BankCode = (string)root.Element("BankCode");
            UserID = (string)root.Element("UserID");
            CustomerID = (string)root.Element("CustomerID");
            CustomerSystemID = (string)root.Element("CustomerSystemID");
            SecurityMediaDetailID = (string)root.Element("SecurityMediaDetailID");
            Name = (string)root.Element("Name");
            AccountData = new BACAccountData { UserID = (string)root.Element("AccountDataUserID") };
            TanCodes.Clear();
            TanCodes.AddRange(root.Element("TanCodes").Elements("Code").Select(e => e.Value));
            SecurityFunctions.Clear();
            foreach (XElement f in root.Element("SecurityFunctions").Elements())
            {
                SecurityFunctions.Add(new BACSecurityFunction(this)
                {
                    Id = (string)f.Attribute("Id"),
                    Name = (string)f.Attribute("Name"),
                    TwoStepProcedure = new BACTwoStepProcedure { TANFormat = (int)f.Attribute("TANFormat"), TANLength = (int)f.Attribute("TANLength") }
                });
            }
            string selected = (string)root.Element("SelectedSecurityFunction");
            SecurityFunction = SecurityFunctions.FirstOrDefault(f => f.Id == selected);
            Accounts = new BACAccountList();
            Accounts.AddRange(root.Element("Accounts").Elements().Select(BACAccount.FromXml));
        }

        public void CompleteContactData(object unused, BACTicket ticket, BACBankInfo bankInfo)
        {
            if (bankInfo == null)
                throw new BACException("No bank information given.");
            BankCode = bankInfo.BankCode;
            Name = bankInfo.Bankname;
            ticket?.Trace(BACMonitorTraceLevel.Info, "Contact data completed for bank " + bankInfo.BankCode);
        }

        public BACSyncResult Synchronize(IBACSecurity security, BACTicket ticket) => StandInBank.Instance.Synchronize(this, security, ticket);

        public BACSyncResult LockContact(IBACSecurity security, BACTicket ticket) => StandInBank.Instance.LockContact(this, security, ticket);

        public IList<BACSecurityFunction> GetSecurityFunctions() => SecurityFunctions.ToList();

        public BACSecurityFunction GetActiveSecurityFunction() => SecurityFunction ?? SecurityFunctions.FirstOrDefault();

        public BACTwoStepProcedure GetActiveTanMethod() => GetActiveSecurityFunction()?.TwoStepProcedure;

        /// <summary>1 when the bank asks a TAN for the business transaction, else 0.</summary>
        public int TransactionNeedsTAN(string hbciCode) => TanCodes.Contains(hbciCode) ? 1 : 0;

        public bool CanGenerateIniLetter() => IsKeyfileContact && !string.IsNullOrEmpty(UserID);

        public void CopyContactDataToSecurity(IBACSecurity security)
        {
            if (security is Security.KeyfileSecurity keyfile)
            {
                keyfile.UserId = UserID;
                keyfile.BankCode = BankCode;
            }
        }

        /// <summary>The INI letter (format "HTML" or "TEXT", optionally with suffix "-DRAVAVAN") of the contact's key file.</summary>
        public string GenerateIniLetter(IBACSecurity security, string unused, string format)
        {
            if (!(security is Security.KeyfileSecurity keyfile) || !keyfile.HasKey)
                throw new BACException(ErrorCodes.ContactHasInvalidState, "The contact has no key file.");
            StandInBank.Instance.IniLetterGenerated(this, keyfile);
            return Security.IniLetter.Create(this, keyfile, format);
        }

        private static XElement Text(string name, string value) => new XElement(name, value ?? string.Empty);

        private static string NullIfEmpty(string value) => string.IsNullOrEmpty(value) ? null : value;
    }

    public class BACAccountData
    {
        public string UserID { get; set; }
    }

    public class BACAccountList : List<BACAccount>
    {
        public BACAccount FindAccount(string accountId) => this.FirstOrDefault(a => a.AccountId == accountId || a.ID == accountId || a.IBAN == accountId);
    }

    public class BACBankID
    {
        public string BankCode { get; set; }
        public string CountryCodeStr { get; set; }
    }

    public class BACAccount
    {
        public string AccountId { get; set; }
        public string ID { get; set; }
        public string AccountNumber { get; set; }
        public string AcctName { get; set; }
        public string ProductName { get; set; }
        public string IBAN { get; set; }
        public string BIC { get; set; }
        public string BankCode { get; set; }
        public BACBankID BankID { get; set; }
        public string Currency { get; set; }
        public string CustomerID { get; set; }
        public string SepaName { get; set; }
        public string NameEins { get; set; }
        public string NameZwei { get; set; }
        public object KTV { get; set; }

        /// <summary>Business transactions allowed for this account (BPD/UPD), with their parameters.</summary>
        internal Dictionary<string, Dictionary<string, string>> Transactions { get; set; } = new Dictionary<string, Dictionary<string, string>>();

        /// <summary>The parameter segment of the business transaction, or null when the account does not support it.</summary>
        public BACSegment FindOptimalBPDSegment(string hbciCode)
        {
            // Accepts the order code ("HKCCS") or the name of its parameter segment ("HICCSS").
            if (hbciCode != null && hbciCode.Length == 6 && hbciCode.StartsWith("HI", StringComparison.Ordinal) && hbciCode.EndsWith("S", StringComparison.Ordinal))
                hbciCode = "HK" + hbciCode.Substring(2, 3);
            if (hbciCode == null || hbciCode.Length < 3 || !Transactions.TryGetValue(hbciCode, out Dictionary<string, string> parameters))
                return null;
            var segment = new BACSegment("HI" + hbciCode.Substring(2) + "S", 1);
            foreach (KeyValuePair<string, string> parameter in parameters)
                segment[parameter.Key, 1] = parameter.Value;
            return segment;
        }

        internal XElement ToXml() => new XElement("Account",
            Values().Select(v => new XAttribute(v.Key, v.Value ?? string.Empty)),
            Transactions.Select(t => new XElement("Transaction", new XAttribute("Code", t.Key),
                t.Value.Select(p => new XElement("Param", new XAttribute("Name", p.Key), new XAttribute("Value", p.Value ?? string.Empty))))));

        internal static BACAccount FromXml(XElement element)
        {
            string Get(string name) => string.IsNullOrEmpty((string)element.Attribute(name)) ? null : (string)element.Attribute(name);
            var account = new BACAccount
            {
                AccountId = Get("AccountId"), ID = Get("ID"), AccountNumber = Get("AccountNumber"), AcctName = Get("AcctName"),
                ProductName = Get("ProductName"), IBAN = Get("IBAN"), BIC = Get("BIC"), BankCode = Get("BankCode"),
                Currency = Get("Currency"), CustomerID = Get("CustomerID"), SepaName = Get("SepaName"),
                NameEins = Get("NameEins"), NameZwei = Get("NameZwei"), KTV = Get("KTV"),
                BankID = new BACBankID { BankCode = Get("BankIDBankCode"), CountryCodeStr = Get("BankIDCountryCode") }
            };
            foreach (XElement transaction in element.Elements("Transaction"))
                account.Transactions[(string)transaction.Attribute("Code")] = transaction.Elements("Param").ToDictionary(p => (string)p.Attribute("Name"), p => (string)p.Attribute("Value"));
            return account;
        }

        private IEnumerable<KeyValuePair<string, string>> Values()
        {
            yield return new KeyValuePair<string, string>("AccountId", AccountId);
            yield return new KeyValuePair<string, string>("ID", ID);
            yield return new KeyValuePair<string, string>("AccountNumber", AccountNumber);
            yield return new KeyValuePair<string, string>("AcctName", AcctName);
            yield return new KeyValuePair<string, string>("ProductName", ProductName);
            yield return new KeyValuePair<string, string>("IBAN", IBAN);
            yield return new KeyValuePair<string, string>("BIC", BIC);
            yield return new KeyValuePair<string, string>("BankCode", BankCode);
            yield return new KeyValuePair<string, string>("Currency", Currency);
            yield return new KeyValuePair<string, string>("CustomerID", CustomerID);
            yield return new KeyValuePair<string, string>("SepaName", SepaName);
            yield return new KeyValuePair<string, string>("NameEins", NameEins);
            yield return new KeyValuePair<string, string>("NameZwei", NameZwei);
            yield return new KeyValuePair<string, string>("KTV", Convert.ToString(KTV, CultureInfo.InvariantCulture));
            yield return new KeyValuePair<string, string>("BankIDBankCode", BankID?.BankCode);
            yield return new KeyValuePair<string, string>("BankIDCountryCode", BankID?.CountryCodeStr);
        }
    }

    public class BACPinTanConnection
    {
        public string UserIDName { get; set; }
        public string CustomerIDName { get; set; }
    }

    public class BACBankInfo
    {
        public string BankCode { get; set; }
        public string Bankname { get; set; }
        public string BIC { get; set; }
        public object FinTSConnection { get; set; }
        public BACPinTanConnection PinTanConnection { get; set; }
    }

    public class BACSecurityFunction
    {
        private readonly BACContact m_Contact;

        public BACSecurityFunction()
        {
        }

        internal BACSecurityFunction(BACContact contact)
        {
            m_Contact = contact;
        }

        public string Id { get; set; }
        public string Name { get; set; }
        public BACTwoStepProcedure TwoStepProcedure { get; set; }

        /// <summary>Makes this the contact's active security function.</summary>
        public void Select()
        {
            if (m_Contact != null)
                m_Contact.SecurityFunction = this;
        }
    }

    public class BACTwoStepProcedure
    {
        public int TANFormat { get; set; }
        public int TANLength { get; set; }
    }

    public class BACSyncResult
    {
        public bool Success { get; set; }
        public bool MustChangeSecurityFunction { get; set; }
        public bool MustSendINILetter { get; set; }
        public bool NeedBankHashVerification { get; set; }
        public string BankKeyHash { get; set; }
        public string ErrorCustomerText { get; set; }
        public BACMessage Message { get; set; }
        public BACMessage DialogResult { get; set; }
        public BACDialog Dialog { get; set; }
    }
}
