/*
 * Keeps the remittance form's remittee search list and execution date in step with user input, and
 * dispatches the order. A search queries the data service with the current filter text, filter and
 * remitter account. It places a "create new remittee" entry ahead of the wrapped results before
 * publishing the list to FilteredRemittees. Sending picks the instant or regular path from the
 * shared _isInstantPayment flag, which also switches off date validation. Date validation pulls an
 * out-of-range execution date back inside the account's lead-time window and then tells the user.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using QuasaDex.Core.Core;
using QuasaDex.Resources.Core;

namespace NormeTo.Core
{
    public partial class NewRemittanceViewModel : NMViewModel, INMCloseableViewModel
    {
        #region UpdateRemitteeSearchItemsWithFilter(…)

        /// <summary>
        /// ConfigureAwait(false) lets the projection into result items continue off the caller's
        /// context; the caller must marshal back itself if it needs to.
        /// </summary>
        private async Task<IList<RemitteeSearchResultItem>> SearchForRemitteesWithFilter(string filter, RemitteeDataServiceFilter dataServiceFilter, Account account)
        {
            var remittees = await _dataService.GetRemittees(filter, dataServiceFilter, account)
                                              .ConfigureAwait(false);

            return remittees.Select((remittee) => new RemitteeSearchResultItem(remittee)).ToList();
        }

        /// <summary>
        /// Being async void, callers cannot await this or observe its exceptions, so every search
        /// failure is caught and reported here.
        /// </summary>
        private async void UpdateRemitteeSearchItemsWithFilter()
        {
            var filteredRemittees = new List<RemitteeSearchResultItem>();

            // The create-new entry always sits at index 0, ahead of any search results.
            filteredRemittees.Add(_createNewRemittee);

            // An empty filter resets the entry to show only a hint. Otherwise it shows the typed
            // text, while Name and Iban keep their earlier values.
            if (string.IsNullOrEmpty(FilterString))
            {
                _createNewRemittee.Name = string.Empty;
                _createNewRemittee.DisplayName = string.Empty;
                _createNewRemittee.HintText = NMResources.GetString("new_remittance_createnewremittee");
                _createNewRemittee.Iban = string.Empty;
            }
            else
            {
                _createNewRemittee.DisplayName = FilterString;
            }

            try
            {
                var remitteeSearchResultItems = await SearchForRemitteesWithFilter(FilterString, Filter, RemitterAccount);

                filteredRemittees.AddRange(remitteeSearchResultItems);

                // The list is replaced only on success; after an exception the previous
                // FilteredRemittees stays visible.
                FilteredRemittees = filteredRemittees;
            }
            catch (UnexpectedDatabaseException usEx)
            {
                _errorReportingService.ReportUnexpectedDatabaseException(usEx);
            }
            catch (Exception ex)
            {
                _errorReportingService.ReportException(ex);
            }
        }

        #endregion

        #region SendOrder(…)

        private async Task SendOrder()
        {
            if (_isInstantPayment.Value)
            {
                await SendInstantRemittance();
            }
            else
            {
                await SendRemittance();
            }
        }

        #endregion

        #region ValidateExecDate(…)

        private async Task ValidateExecDate()
        {
            // Instant payments carry no lead-time window, so no date is checked or changed.
            if (_isInstantPayment.Value)
            {
                return;
            }

            var alertTitle = NMResources.GetString("alert_title_executiondate_adjusted");

            if (RemitterAccount != null)
            {
                var execDate = _dateOfOrder.Value.Date;
                var today = DateTime.UtcNow.Date;

                var minLeadTime = RemitterAccount.Characteristics.DateOrderOptions.MinLeadTimeInDays;
                var maxLeadTime = RemitterAccount.Characteristics.DateOrderOptions.MaxLeadTimeInDays;

                // Example: today is the 10th and minLeadTime is 2, so the 11th qualifies and is
                // moved forward. Today itself and past dates fail the first test and are left as
                // they are.
                if (execDate > today && execDate < today.AddDays(minLeadTime))
                {
                    // A lead time of exactly 1 uses localized words instead of the digit, in their
                    // dative form to fit the message.
                    var timeValue = minLeadTime == 1 ? NMResources.GetString("a_dative")
                                                     : String.Format("{0}", minLeadTime);

                    var timeUnitDative = minLeadTime == 1 ? NMResources.GetString("day")
                                                          : NMResources.GetString("days_dative");

                    var alertMessageMinDate = String.Format(NMResources.GetString("alert_message_executiondate_minleadtime_adjusted"),
                                                            timeValue,
                                                            timeUnitDative);

                    // The new value comes from UtcNow, so it carries the current time of day
                    // rather than midnight.
                    _dateOfOrder.Value = DateTime.UtcNow.AddDays(minLeadTime);

                    await _infoAlertService.ShowInfoAlert(alertTitle, alertMessageMinDate, "OK");
                }
                else if (execDate > today.AddDays(maxLeadTime))
                {
                    string timeValue = maxLeadTime == 1 ? NMResources.GetString("a")
                                                        : String.Format("{0}", maxLeadTime);
                    string timeUnit = maxLeadTime == 1 ? NMResources.GetString("day")
                                                        : NMResources.GetString("days");

                    var alertMessageMaxDate = String.Format(NMResources.GetString("alert_message_executiondate_maxleadtime_adjusted"),
                                                            timeValue,
                                                            timeUnit);

                    // The date is changed before the alert is awaited, so the form already shows
                    // the clamped value while the message is open.
                    _dateOfOrder.Value = DateTime.UtcNow.AddDays(maxLeadTime);

                    await _infoAlertService.ShowInfoAlert(alertTitle, alertMessageMaxDate, "OK");
                }
            }
        }
        #endregion
    }
}
