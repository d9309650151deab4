/*
 * Describes one banking order: a regular, transfer, instant payment, template, date or standing
 * order, or a cancellation. Each static factory builds one kind and assigns all thirteen settable
 * properties, so fields that do not apply hold null, zero or default(DateTime), never leftovers.
 * For standing orders, the derived StandingOrderExecutionDayOfTimeUnit reads the ExecutionDate and
 * StandingOrderCycle set by CreateStandingOrderInformation. That factory is the only one that
 * fills the cycle.
 */
using System;

namespace NormeTo.Core
{
    public class OrderInformation
    {
        public OrderType OrderType { get; set; }
        public OrderAction OrderAction { get; set; }
        /// <summary>
        /// Only the template, date, standing and cancel factories take a value here. The
        /// submit-only factories always leave it null.
        /// </summary>
        public string OrderBackendId { get; set; }
        public string TemplateName { get; set; }
        public string RemitteeName { get; set; }
        public string RemitteeIban { get; set; }
        public decimal Amount { get; set; }
        public Currency Currency { get; set; }
        public string IntendedUse { get; set; }
        /// <summary>
        /// Left at default(DateTime) by every factory except the date and standing order ones.
        /// </summary>
        public DateTime ExecutionDate { get; set; }
        public bool ShouldBeSavedAsTemplate { get; set; }
        public StandingOrderCycle StandingOrderCycle { get; set; }
        /// <summary>
        /// Only CreateStandingOrderInformation sets a real value. Every other factory stores
        /// default(DateTime).
        /// </summary>
        public DateTime StandingOrderLastExecutionDate { get; set; }
        /// <summary>
        /// Gives the execution day within the standing order's time unit, or -1 for any other
        /// OrderType. StandingOrderCycle must be non-null when OrderType is StandingOrder, because
        /// its TimeUnit is read unguarded.
        /// </summary>
        public int StandingOrderExecutionDayOfTimeUnit
        {
            get
            {
            int result;
            if (OrderType == OrderType.StandingOrder)
            {
                // Weekly cycles give a weekday number. Every other time unit falls through to the
                // day-of-month branch.
                if (StandingOrderCycle.TimeUnit == StandingOrderTimeUnit.Week)
                {
                    // The weekday comes from the value returned by ToDateTimeInGermanTime, not
                    // from ExecutionDate's own DayOfWeek.
                    DateTime weekDateTimeInGermanTime = ExecutionDate.ToDateTimeInGermanTime();
                    // Example: a converted date falling on a Wednesday yields 3; a Sunday yields
                    // 7.
                    result = DateTimeExtensionMethods.ToIntWith1ForMondayTo7ForSunday(weekDateTimeInGermanTime.DayOfWeek);
                    }
                else
                    {
                        DateTime dateTimeInGermanTime = ExecutionDate.ToDateTimeInGermanTime();
                        // The day is taken after the same conversion as in the weekly branch, so
                        // it can differ from ExecutionDate.Day.
                        if (dateTimeInGermanTime.Day != 31)
                        {
                            result = dateTimeInGermanTime.Day;
                        }
                        else
                        {
                            // Only day 31 is replaced. For example, the 15th gives 15 and the 30th
                            // gives 30, but the 31st gives 99.
                            result = 99;
                        }
                    }
            }
            else
            {
                // Non-standing orders report -1 regardless of their ExecutionDate.
                result = -1;
            }
            return result;
            }
        }

        /// <summary>
        /// Builds an immediate order of type Order with action Submit. It has no backend id,
        /// execution date or cycle, so it can only describe a new submission.
        /// </summary>
        public static OrderInformation CreateStandardOrderInformation(string remitteeName, string remitteeIban, decimal amount, Currency currency, string intendedUse, bool shouldBeSavedAsTemplate = false, string templateName = null)
        {
            OrderInformation orderInformation = new OrderInformation();
            orderInformation.RemitteeName = remitteeName;
            orderInformation.RemitteeIban = remitteeIban;
            orderInformation.Amount = amount;
            orderInformation.Currency = currency;
            orderInformation.IntendedUse = intendedUse;
            orderInformation.ShouldBeSavedAsTemplate = shouldBeSavedAsTemplate;
            orderInformation.TemplateName = templateName;
            orderInformation.OrderType = OrderType.Order;
            orderInformation.OrderAction = OrderAction.Submit;
            orderInformation.OrderBackendId = null;
            orderInformation.ExecutionDate = default(DateTime);
            orderInformation.StandingOrderCycle = null;
            orderInformation.StandingOrderLastExecutionDate = default(DateTime);
            return orderInformation;
        }

        /// <summary>
        /// Builds a template of type Template with a caller-chosen action. ShouldBeSavedAsTemplate
        /// is forced to false, since the order already is a template.
        /// </summary>
        public static OrderInformation CreateTemplateOrderInformation(OrderAction orderAction, string remitteeName, string remitteeIban, decimal amount, Currency currency, string intendedUse, string templateName, string orderBackendId = null)
        {
            OrderInformation orderInformation = new OrderInformation();
            orderInformation.OrderAction = orderAction;
            orderInformation.RemitteeName = remitteeName;
            orderInformation.RemitteeIban = remitteeIban;
            orderInformation.Amount = amount;
            orderInformation.Currency = currency;
            orderInformation.IntendedUse = intendedUse;
            orderInformation.TemplateName = templateName;
            orderInformation.OrderBackendId = orderBackendId;
            orderInformation.OrderType = OrderType.Template;
            orderInformation.ExecutionDate = default(DateTime);
            orderInformation.ShouldBeSavedAsTemplate = false;
            orderInformation.StandingOrderCycle = null;
            orderInformation.StandingOrderLastExecutionDate = default(DateTime);
            return orderInformation;
        }

        /// <summary>
        /// Builds a DateOrder carrying the caller's ExecutionDate. It accepts an action and backend
        /// id, so it can describe existing orders as well as new ones.
        /// </summary>
        public static OrderInformation CreateDateOrderInformation(OrderAction orderAction, string remitteeName, string remitteeIban, decimal amount, Currency currency, string intendedUse, DateTime executionDate, bool shouldBeSavedAsTemplate = false, string templateName = null, string orderBackendId = null)
        {
            OrderInformation orderInformation = new OrderInformation();
            orderInformation.OrderAction = orderAction;
            orderInformation.RemitteeName = remitteeName;
            orderInformation.RemitteeIban = remitteeIban;
            orderInformation.Amount = amount;
            orderInformation.Currency = currency;
            orderInformation.IntendedUse = intendedUse;
            orderInformation.ExecutionDate = executionDate;
            orderInformation.ShouldBeSavedAsTemplate = shouldBeSavedAsTemplate;
            orderInformation.TemplateName = templateName;
            orderInformation.OrderBackendId = orderBackendId;
            orderInformation.OrderType = OrderType.DateOrder;
            orderInformation.StandingOrderCycle = null;
            orderInformation.StandingOrderLastExecutionDate = default(DateTime);
            return orderInformation;
        }

        /// <summary>
        /// Builds a StandingOrder. This is the only factory that stores a cycle and a last
        /// execution date, and the getter above depends on the cycle being non-null.
        /// </summary>
        public static OrderInformation CreateStandingOrderInformation(OrderAction orderAction, string remitteeName, string remitteeIban, decimal amount, Currency currency, string intendedUse, DateTime executionDate, StandingOrderCycle cycle, DateTime lastExecutionDate, bool shouldBeSavedAsTemplate = false, string templateName = null, string orderBackendId = null)
        {
            OrderInformation orderInformation = new OrderInformation();
            orderInformation.OrderAction = orderAction;
            orderInformation.RemitteeName = remitteeName;
            orderInformation.RemitteeIban = remitteeIban;
            orderInformation.Amount = amount;
            orderInformation.Currency = currency;
            orderInformation.IntendedUse = intendedUse;
            orderInformation.ExecutionDate = executionDate;
            orderInformation.StandingOrderCycle = cycle;
            orderInformation.StandingOrderLastExecutionDate = lastExecutionDate;
            orderInformation.ShouldBeSavedAsTemplate = shouldBeSavedAsTemplate;
            orderInformation.TemplateName = templateName;
            orderInformation.OrderBackendId = orderBackendId;
            orderInformation.OrderType = OrderType.StandingOrder;
            return orderInformation;
        }

        /// <summary>
        /// Identical in shape to CreateStandardOrderInformation; only OrderType differs, here
        /// Transfer.
        /// </summary>
        public static OrderInformation CreateTransferOrderInformation(string remitteeName, string remitteeIban, decimal amount, Currency currency, string intendedUse, bool shouldBeSavedAsTemplate = false, string templateName = null)
        {
            OrderInformation orderInformation = new OrderInformation();
            orderInformation.RemitteeName = remitteeName;
            orderInformation.RemitteeIban = remitteeIban;
            orderInformation.Amount = amount;
            orderInformation.Currency = currency;
            orderInformation.IntendedUse = intendedUse;
            orderInformation.ShouldBeSavedAsTemplate = shouldBeSavedAsTemplate;
            orderInformation.TemplateName = templateName;
            orderInformation.OrderType = OrderType.Transfer;
            orderInformation.OrderAction = OrderAction.Submit;
            orderInformation.OrderBackendId = null;
            orderInformation.ExecutionDate = default(DateTime);
            orderInformation.StandingOrderCycle = null;
            orderInformation.StandingOrderLastExecutionDate = default(DateTime);
            return orderInformation;
        }

        /// <summary>
        /// Same as the transfer factory except that OrderType is InstantPayment.
        /// </summary>
        public static OrderInformation CreateInstantPaymentOrderInformation(string remitteeName, string remitteeIban, decimal amount, Currency currency, string intendedUse, bool shouldBeSavedAsTemplate = false, string templateName = null)
        {
            OrderInformation orderInformation = new OrderInformation();
            orderInformation.RemitteeName = remitteeName;
            orderInformation.RemitteeIban = remitteeIban;
            orderInformation.Amount = amount;
            orderInformation.Currency = currency;
            orderInformation.IntendedUse = intendedUse;
            orderInformation.ShouldBeSavedAsTemplate = shouldBeSavedAsTemplate;
            orderInformation.TemplateName = templateName;
            orderInformation.OrderType = OrderType.InstantPayment;
            orderInformation.OrderAction = OrderAction.Submit;
            orderInformation.OrderBackendId = null;
            orderInformation.ExecutionDate = default(DateTime);
            orderInformation.StandingOrderCycle = null;
            orderInformation.StandingOrderLastExecutionDate = default(DateTime);
            return orderInformation;
        }

        /// <summary>
        /// Identifies the order to cancel only by its type and backend id. Every payment field is
        /// cleared and Amount is zero, so this object carries no remittance data.
        /// </summary>
        public static OrderInformation CreateCancelOrderInformation(OrderType orderType, string orderBackendId)
        {
            OrderInformation orderInformation = new OrderInformation();
            orderInformation.OrderType = orderType;
            orderInformation.OrderBackendId = orderBackendId;
            orderInformation.OrderAction = OrderAction.Cancel;
            orderInformation.RemitteeName = null;
            orderInformation.RemitteeIban = null;
            orderInformation.Amount = decimal.Zero;
            orderInformation.Currency = null;
            orderInformation.IntendedUse = null;
            orderInformation.ExecutionDate = default(DateTime);
            orderInformation.StandingOrderCycle = null;
            orderInformation.StandingOrderLastExecutionDate = default(DateTime);
            orderInformation.ShouldBeSavedAsTemplate = false;
            orderInformation.TemplateName = null;
            return orderInformation;
        }
    }
}
