// Stands in for DDBAC.Net: FinTS segments kept as plain data (type, version, named data elements and groups).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace DDBAC.Net
{
    public class BACSegment
    {
        private readonly Dictionary<string, object> m_Elements = new Dictionary<string, object>();
        private readonly List<string> m_Groups = new List<string>();

        public BACSegment(string type, int version)
        {
            Type = type;
            Version = version;
        }

        public string Type { get; }

        public int Version { get; }

        /// <summary>The account given to <see cref="InsertOrderingAccount"/>, if any.</summary>
        internal BACAccount OrderingAccount { get; private set; }

        internal IEnumerable<string> ElementNames => m_Elements.Keys;

        // Index 0 and 1 both name the first occurrence.
        private static string Key(string name, int index) => name + "#" + Math.Max(index, 1).ToString(CultureInfo.InvariantCulture);

        private static string GroupKey(int degPos, string name, int index) => degPos.ToString(CultureInfo.InvariantCulture) + "/" + Key(name, index);

        public object this[string deName, int index]
        {
            get => m_Elements.TryGetValue(Key(deName, index), out object value) ? value : null;
            set => m_Elements[Key(deName, index)] = value;
        }

        public int GetDEGPos(string degName, int index)
        {
            string key = Key(degName, index);
            int pos = m_Groups.IndexOf(key);
            if (pos < 0)
            {
                m_Groups.Add(key);
                pos = m_Groups.Count - 1;
            }
            return pos + 1;
        }

        public string GetDEString(string deName, int index) => AsString(this[deName, index]);

        public byte[] GetDEBinary(string deName, int index)
        {
            object value = this[deName, index];
            return value is string s ? Encoding.UTF8.GetBytes(s) : value as byte[];
        }

        public bool GetDEBoolean(string deName, int index)
        {
            object value = this[deName, index];
            return value is bool b ? b : value is string s && (s == "J" || s.Equals("true", StringComparison.OrdinalIgnoreCase));
        }

        public string GetGDString(int degPos, string deName, int index) => AsString(Group(degPos, deName, index));

        public DateTime GetGDDate(int degPos, string deName, int index) => AsDate(Group(degPos, deName, index), "yyyyMMdd");

        public DateTime GetGDTime(int degPos, string deName, int index) => AsDate(Group(degPos, deName, index), "HHmmss");

        public decimal GetGDDecimal(int degPos, string deName, int index)
        {
            object value = Group(degPos, deName, index);
            if (value == null)
                return 0m;
            return value is decimal d ? d : decimal.Parse(Convert.ToString(value, CultureInfo.InvariantCulture).Replace(',', '.'), CultureInfo.InvariantCulture);
        }

        public void SetDEString(string deName, int index, string value) => this[deName, index] = value;

        public void SetDEBinary(string deName, int index, byte[] value) => this[deName, index] = value;

        public void SetGDString(int degPos, string deName, int index, string value) => m_Elements[GroupKey(degPos, deName, index)] = value;

        public void SetGDInteger(int degPos, string deName, int index, int value) => m_Elements[GroupKey(degPos, deName, index)] = value;

        public void SetGDDecimal(int degPos, string deName, int index, decimal value) => m_Elements[GroupKey(degPos, deName, index)] = value;

        public void SetGDDate(int degPos, string deName, int index, DateTime value) => m_Elements[GroupKey(degPos, deName, index)] = value.Date;

        public void SetGDTime(int degPos, string deName, int index, DateTime value) => m_Elements[GroupKey(degPos, deName, index)] = value;

        /// <summary>Writes the ordering account into the group "Kontoverbindung".</summary>
        public void InsertOrderingAccount(BACAccount account)
        {
            OrderingAccount = account;
            if (account == null)
                return;
            int pos = GetDEGPos("Kontoverbindung", 1);
            SetGDString(pos, "IBAN", 1, account.IBAN);
            SetGDString(pos, "BIC", 1, account.BIC);
            SetGDString(pos, "Kontonummer", 1, account.AccountNumber);
            SetGDString(pos, "Kreditinstitutcode", 1, account.BankCode);
            SetGDString(pos, "Laenderkennzeichen", 1, "280");
        }

        internal object GetGD(string degName, string deName) => Group(GetDEGPos(degName, 1), deName, 1);

        internal void SetGD(string degName, string deName, object value) => m_Elements[GroupKey(GetDEGPos(degName, 1), deName, 1)] = value;

        private object Group(int degPos, string deName, int index) => m_Elements.TryGetValue(GroupKey(degPos, deName, index), out object value) ? value : null;

        private static string AsString(object value)
        {
            if (value == null)
                return null;
            if (value is byte[] bytes)
                return Encoding.UTF8.GetString(bytes);
            if (value is DateTime date)
                return date.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private static DateTime AsDate(object value, string format)
        {
            if (value is DateTime date)
                return date;
            if (value is string s && DateTime.TryParseExact(s, format, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime parsed))
                return parsed;
            return default(DateTime);
        }

        public override string ToString()
        {
            var text = new StringBuilder(Type + ":" + Version.ToString(CultureInfo.InvariantCulture));
            foreach (KeyValuePair<string, object> element in m_Elements.OrderBy(e => e.Key, StringComparer.Ordinal))
                text.Append('+').Append(element.Key).Append('=').Append(AsString(element.Value));
            return text.Append('\'').ToString();
        }
    }

    public class BACStatusCode
    {
        public int Code { get; set; }

        internal string Text { get; set; }
    }

    /// <summary>Reads the status codes (elements "Rueckmeldungscode"/"Rueckmeldungstext", index 1..n) of a HIRMG/HIRMS segment.</summary>
    public class BACStatusSegment
    {
        private readonly List<BACStatusCode> m_Codes = new List<BACStatusCode>();

        public BACStatusSegment(BACSegment segment)
        {
            if (segment == null)
                return;
            for (int i = 1; segment["Rueckmeldungscode", i] != null; i++)
            {
                m_Codes.Add(new BACStatusCode
                {
                    Code = Convert.ToInt32(segment["Rueckmeldungscode", i], CultureInfo.InvariantCulture),
                    Text = segment.GetDEString("Rueckmeldungstext", i)
                });
            }
        }

        internal IList<BACStatusCode> Codes => m_Codes;

        public BACStatusCode FindStatusCode(int code) => m_Codes.FirstOrDefault(c => c.Code == code);

        public int GetMaxStatusCode() => m_Codes.Count == 0 ? 0 : m_Codes.Max(c => c.Code);

        public BACMessageStatus GetMaxStatusSeverity() => SeverityOf(GetMaxStatusCode());

        internal static BACMessageStatus SeverityOf(int code) => code >= 9000 ? BACMessageStatus.Error : code >= 3000 ? BACMessageStatus.Warning : BACMessageStatus.Ok;

        /// <summary>Builds a status segment of the given type holding one or more (code, text) pairs.</summary>
        internal static BACSegment Create(string type, params (int Code, string Text)[] codes)
        {
            var segment = new BACSegment(type, 2);
            for (int i = 0; i < codes.Length; i++)
            {
                segment["Rueckmeldungscode", i + 1] = codes[i].Code;
                segment["Rueckmeldungstext", i + 1] = codes[i].Text;
            }
            return segment;
        }
    }
}
