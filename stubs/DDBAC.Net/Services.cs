// Stands in for DDBAC.Net: the bank's web services (bank directory, instant payment check, INI-letter mail, resources, locations).
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DDBAC.Net.Bank;

namespace DDBAC.Net.Services
{
    using DDBAC.Net;

    public enum BACIniLetterFailReason { Ok, InvalidRecipient, Failed }

    public class BACResource
    {
        public string Name { get; set; }
        public string Type { get; set; }
        public DateTime? LastUpdate { get; set; }
    }

    public class BACLocation
    {
        public string Type { get; set; }
        public string Name { get; set; }
        public double Long { get; set; }
        public double Lat { get; set; }
        public string Address { get; set; }
        public string Phone { get; set; }
        public string Open { get; set; }
        public string Advicehours { get; set; }
        public string Email { get; set; }
        public string TextEquipment { get; set; }
        public string Details { get; set; }
        public string TextPhone { get; set; }
        public bool? DisabilityAccess { get; set; }
        public bool? Printer { get; set; }
        public bool? CashDeposit { get; set; }
        public bool? CashDispenser { get; set; }
        public bool? Wlan { get; set; }
    }

    public class BACServiceNG
    {
        /// <summary>Bank directory entry for a bank code, or for "@DRAVAVAN-USERID:&lt;user id&gt;" the bank of that DRAVAVAN user.</summary>
        public Task<BACBankInfo> GetBankInfoAsync(string bankCodeOrDravavanUserId) => Task.Run(() => StandInBank.Instance.GetBankInfo(bankCodeOrDravavanUserId));

        public Task<bool> GetInstantPaymentInfoAsync(string iban) => Task.Run(() => StandInBank.Instance.IsInstantPaymentReachable(iban));

        public Task<BACIniLetterFailReason> SendIniLetterAsync(string recipient, string body, bool unused) => Task.Run(() => StandInBank.Instance.ReceiveIniLetter(recipient, body));
    }

    public class BACResourceService
    {
        public Task<List<BACResource>> UpdateAsync() => Task.Run(() => StandInBank.Instance.GetResources());

        public Task<string> LoadContentAsync(BACResource resource) => Task.Run(() => StandInBank.Instance.GetResourceContent(resource?.Name));
    }

    public class BACLocationService
    {
        /// <summary>The locations (ATMs, branches) of a data set; the four numbers are the map section (all 0: everything).</summary>
        public Task<List<BACLocation>> LoadContentAsync(string dataSet, double a, double b, double c, double d) => Task.Run(() => StandInBank.Instance.GetLocations(dataSet));
    }

    public class BACServices
    {
        public BACServices(string url)
        {
            // Only stored: every service here answers from StandInBank inside this process, where
            // the library's services send their requests to the web services.
            Url = url;
        }

        public string Url { get; }
        public BACServiceNG ServiceNG { get; } = new BACServiceNG();
        public BACResourceService Resources { get; } = new BACResourceService();
        public BACLocationService Locations { get; } = new BACLocationService();
    }
}
