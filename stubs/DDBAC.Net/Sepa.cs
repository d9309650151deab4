// Stands in for DDBAC.Net: SEPA pain messages and the SEPA order jobs (transfers, date/standing orders, templates).
using System;
using System.Collections.Generic;

namespace DDBAC.Net
{
    public class BACSepaOrder
    {
        public BACAccount ToAccount { get; set; }
        public decimal Amount { get; set; }
        public string CurrencyCode { get; set; }
        public string Purpose { get; set; }
        public string InstrId { get; set; }
    }

    public class BACSepaOrderList : List<BACSepaOrder>
    {
        /// <summary>Appends a new, empty order and returns it.</summary>
        public BACSepaOrder Add()
        {
            var order = new BACSepaOrder();
            Add(order);
            return order;
        }
    }

    public class BACSepaMessage
    {
        public BACAccount FromAccount { get; set; }
        public DateTime ExecutionDate { get; set; }
        public BACSepaOrderList Orders { get; set; } = new BACSepaOrderList();
    }

    public class BACStandingOrderDetails
    {
        public string Execute_FirstTimeOn { get; set; }
        public string LastScheduledDate { get; set; }
        public string TimeUnit { get; set; }
        public int? ExecDay { get; set; }
        public int? PeriodLen { get; set; }
    }
}

namespace DDBAC.Net.FinTS.SEPA
{
    using DDBAC.Net;

    public abstract class SEPAJob : BACTransactionBase
    {
        protected SEPAJob(BACAccount account)
        {
            Account = account;
        }

        /// <summary>Business transaction code of the job.</summary>
        internal abstract string Code { get; }

        public BACSepaMessage SEPAPainMessage { get; } = new BACSepaMessage();

        public string OrderID { get; set; }
    }

    public class SEPASingRemitt : SEPAJob
    {
        public SEPASingRemitt(BACAccount a) : base(a) { }
        internal override string Code => "HKCCS";
    }

    public class InstantSingRemitt : SEPAJob
    {
        public InstantSingRemitt(BACAccount a) : base(a) { }
        internal override string Code => "HKIPZ";
    }

    public class SEPASingRemittPayeeAcct : SEPAJob
    {
        public SEPASingRemittPayeeAcct(BACAccount a) : base(a) { }
        internal override string Code => "HKCUM";
    }

    public class SubmitPostdatedSEPASingRemitt : SEPAJob
    {
        public SubmitPostdatedSEPASingRemitt(BACAccount a) : base(a) { }
        internal override string Code => Parameter.HBCICode;

        public class Parameter
        {
            public const string HBCICode = "HKCSE";

            public Parameter(BACSegment bpdSegment)
            {
                SubmitPostdatedSEPASingRemitt_Param = new ParamData
                {
                    Min_LeadTime = ParameterReader.Int(bpdSegment, "Min_LeadTime"),
                    Max_LeadTime = ParameterReader.Int(bpdSegment, "Max_LeadTime")
                };
            }

            public ParamData SubmitPostdatedSEPASingRemitt_Param { get; }

            public class ParamData
            {
                public int? Min_LeadTime { get; internal set; }
                public int? Max_LeadTime { get; internal set; }
            }
        }
    }

    public class ModifyPostdatedSEPASingRemitt : SEPAJob
    {
        public ModifyPostdatedSEPASingRemitt(BACAccount a) : base(a) { }
        internal override string Code => "HKCSA";
    }

    public class CancelPostdatedSEPASingRemitt : SEPAJob
    {
        public CancelPostdatedSEPASingRemitt(BACAccount a) : base(a) { }
        internal override string Code => "HKCSL";
    }

    public class SubmitPresetSEPARemitt : SEPAJob
    {
        public const string HBCICode = "HKCVB";
        public SubmitPresetSEPARemitt(BACAccount a) : base(a) { }
        internal override string Code => HBCICode;
    }

    public class ModifyPresetSEPARemitt : SEPAJob
    {
        public ModifyPresetSEPARemitt(BACAccount a) : base(a) { }
        internal override string Code => "HKCVA";
    }

    public class DeletePresetSEPARemitt : SEPAJob
    {
        public DeletePresetSEPARemitt(BACAccount a) : base(a) { }
        internal override string Code => "HKCVL";
    }

    public abstract class SEPAStandingOrderJob : SEPAJob
    {
        protected SEPAStandingOrderJob(BACAccount a) : base(a) { }

        public BACStandingOrderDetails StandingOrder_Details { get; } = new BACStandingOrderDetails();
    }

    public class SetupSEPAStandingOrder : SEPAStandingOrderJob
    {
        public SetupSEPAStandingOrder(BACAccount a) : base(a) { }
        internal override string Code => Parameter.HBCICode;

        public class Parameter
        {
            public const string HBCICode = "HKCDE";

            public Parameter(BACSegment bpdSegment)
            {
                Param = new ParamData
                {
                    Min_LeadTime = ParameterReader.Int(bpdSegment, "Min_LeadTime"),
                    Max_LeadTime = ParameterReader.Int(bpdSegment, "Max_LeadTime"),
                    Week_Days_Available = bpdSegment?.GetDEString("Week_Days_Available", 1),
                    Month_Days_Available = bpdSegment?.GetDEString("Month_Days_Available", 1),
                    PeriodLen_InWeeks = bpdSegment?.GetDEString("PeriodLen_InWeeks", 1),
                    PeriodLen_InMonths = bpdSegment?.GetDEString("PeriodLen_InMonths", 1)
                };
            }

            public ParamData Param { get; }

            public class ParamData
            {
                public int? Min_LeadTime { get; internal set; }
                public int? Max_LeadTime { get; internal set; }
                public string Week_Days_Available { get; internal set; }
                public string Month_Days_Available { get; internal set; }
                public string PeriodLen_InWeeks { get; internal set; }
                public string PeriodLen_InMonths { get; internal set; }
            }
        }
    }

    public class ModifySEPAStandingOrder : SEPAStandingOrderJob
    {
        public ModifySEPAStandingOrder(BACAccount a) : base(a) { }
        internal override string Code => "HKCDN";
    }

    public class CancelSEPAStandingOrder : SEPAStandingOrderJob
    {
        public CancelSEPAStandingOrder(BACAccount a) : base(a) { }
        internal override string Code => "HKCDL";
    }

    internal static class ParameterReader
    {
        internal static int? Int(BACSegment segment, string name)
        {
            string value = segment?.GetDEString(name, 1);
            return int.TryParse(value, out int result) ? result : null;
        }
    }
}
