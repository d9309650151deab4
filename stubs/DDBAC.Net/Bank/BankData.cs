// Stands in for the bank: the bank's state (banks, users, accounts, bookings, orders, documents, XKOLB data), kept in a JSON data file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using DDBAC.Net.Services;
using DDBAC.Net.Swift;
using Newtonsoft.Json;

namespace DDBAC.Net.Bank
{
    internal class BankData
    {
        public List<BankEntry> Banks = new List<BankEntry>();
        public List<UserEntry> Users = new List<UserEntry>();
        public List<AccountEntry> Accounts = new List<AccountEntry>();
        public List<LocationEntry> Locations = new List<LocationEntry>();
        public List<ResourceEntry> Resources = new List<ResourceEntry>();
        /// <summary>Bank codes (besides the banks above that have InstantPayment) reachable by instant payments.</summary>
        public List<string> InstantPaymentBankCodes = new List<string>();
        public long NextId = 1000;

        /// <summary>The data file: $DDBAC_BANK_DATA, else ~/.normeto/bank.json; created from the shipped data when missing.</summary>
        internal static string FilePath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("DDBAC_BANK_DATA");
                if (!string.IsNullOrEmpty(path))
                    return path;
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".normeto", "bank.json");
            }
        }

        internal static BankData Load(string path)
        {
            if (!File.Exists(path))
            {
                string folder = Path.GetDirectoryName(Path.GetFullPath(path));
                Directory.CreateDirectory(folder);
                using (Stream shipped = Assembly.GetExecutingAssembly().GetManifestResourceStream("DDBAC.Net.Bank.bank.json"))
                using (FileStream copy = File.Create(path))
                    shipped.CopyTo(copy);
            }
            return JsonConvert.DeserializeObject<BankData>(File.ReadAllText(path));
        }

        internal void Save(string path)
        {
            string temp = path + ".tmp";
            File.WriteAllText(temp, JsonConvert.SerializeObject(this, Formatting.Indented));
            File.Move(temp, path, true);
        }

        internal string NewId(string prefix) => prefix + (NextId++).ToString(System.Globalization.CultureInfo.InvariantCulture);
    }

    internal class BankEntry
    {
        public string BankCode;
        public string Name;
        public string Bic;
        /// <summary>Labels for user id / customer id when PIN/TAN is offered; null: no PIN/TAN access.</summary>
        public BACPinTanConnection PinTan;
        /// <summary>True when key-file (RDH) access is offered.</summary>
        public bool Rdh;
        /// <summary>Hash of the bank's public key that RDH users verify.</summary>
        public string BankKeyHash;
        public bool InstantPayment;
        /// <summary>Parameters (BPD) per business transaction code, e.g. lead times of HKCDE.</summary>
        public Dictionary<string, Dictionary<string, string>> Parameters = new Dictionary<string, Dictionary<string, string>>();
    }

    internal class SecurityFunctionEntry
    {
        public string Id;
        public string Name;
        public int TanFormat;
        public int TanLength;
    }

    internal class AddressEntry
    {
        public string Street;
        public string StreetNr;
        public string PostalCode;
        public string City;
        public string Phone;
        public string Email;
    }

    internal class CashSlipEntry
    {
        public string SlipId;
        public string SlipType;
        public string State;
        public DateTime Created;
        public DateTime ExpiresAt;
        public string Iban;
        public decimal Amount;
        public string Currency;
        public DateTime? PaymentTimestamp;
        public string TransactionId;
        public string BarcodeEan13;
        public string CheckoutToken;
        public string Country;
    }

    internal class UserEntry
    {
        public string BankCode;
        public string UserId;
        public string CustomerId;
        public string DravavanUserId;
        public string Name;
        /// <summary>PIN (PIN/TAN users); key-file users have none.</summary>
        public string Pin;
        /// <summary>The TAN the bank accepts.</summary>
        public string Tan;
        public bool Rdh;
        /// <summary>Key-file users: none (no key yet), sent (key received, INI letter pending), letter (INI letter produced), approved.</summary>
        public string KeyState = "none";
        public string KeyHash;
        public bool Locked;
        /// <summary>Ask a TAN when the contact synchronizes (strong customer authentication).</summary>
        public bool TanOnSync;
        public List<SecurityFunctionEntry> SecurityFunctions = new List<SecurityFunctionEntry>();
        public string ActiveSecurityFunction;
        /// <summary>Business transaction codes that need a TAN.</summary>
        public List<string> TanCodes = new List<string>();
        public AddressEntry Address;
        public decimal InstantPaymentCost;
        /// <summary>Ready XKOLB answers per function ("mobil", "status", "otp", "cards").</summary>
        public Dictionary<string, string> Xkolb = new Dictionary<string, string>();
        public List<CashSlipEntry> CashSlips = new List<CashSlipEntry>();
    }

    internal class BookingEntry
    {
        public string Hash;
        public DateTime EntryDate;
        public DateTime ValueDate;
        public decimal Amount;
        public string Name;
        public string Iban;
        public string Bic;
        public string Purpose;
        public string Text;
    }

    internal class OrderEntry
    {
        public string OrderId;
        /// <summary>date (HKCSB), standing (HKCDB) or template (HKCVB).</summary>
        public string Kind;
        public string ToName;
        public string ToIban;
        public decimal Amount;
        public string Currency;
        public string Purpose;
        public string TemplateName;
        public DateTime ExecutionDate;
        public string FirstDate;
        public string LastDate;
        public string TimeUnit;
        public int? ExecDay;
        public int? PeriodLen;
    }

    internal class DocumentEntry
    {
        public int No;
        public int Year;
        public DateTime Date;
        public string Title;
        public bool Read;
    }

    internal class DebitEntry
    {
        public string OrderId;
        public DateTime BookingDate;
        public decimal Amount;
        public string Currency;
        public string CreditorName;
        public string CreditorIban;
        public string CreditorBic;
        public string CreditorId;
        public string MandateId;
        public string EndToEndId;
        public string Purpose;
        public DateTime? ValueDate;
        public bool Revoked;
        public DateTime? RevocationDate;
    }

    internal class AccountEntry
    {
        public string AccountId;
        public string BankCode;
        public string UserId;
        public string AccountNumber;
        public string Iban;
        public string Bic;
        public string Currency = "EUR";
        public string ProductName;
        public string OwnerName;
        public decimal Balance;
        /// <summary>Business transaction codes the account supports.</summary>
        public List<string> Codes = new List<string>();
        public List<BookingEntry> Bookings = new List<BookingEntry>();
        public List<OrderEntry> Orders = new List<OrderEntry>();
        public List<BACSwiftStatementOfHoldingsEntry> Holdings;
        public List<DocumentEntry> Documents = new List<DocumentEntry>();
        public List<DebitEntry> Debits = new List<DebitEntry>();
    }

    internal class LocationEntry : BACLocation
    {
        /// <summary>Data set the location belongs to ("32": ATMs and branches; "cash": cash-service stores).</summary>
        public string DataSet { get; set; }
        public string Street { get; set; }
        public string PostalCode { get; set; }
        public string City { get; set; }
    }

    internal class ResourceEntry
    {
        public string Name;
        public string Type;
        public DateTime? LastUpdate;
        public string Content;
    }
}
