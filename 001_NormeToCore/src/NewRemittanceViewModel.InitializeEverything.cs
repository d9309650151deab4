/*
 * Fills a new-remittance form from three sources: input saved by an external source, a chosen
 * remittee, and the remitter account. InitializeEverythingAsync reads the saved external input,
 * sets the remittee either directly or by searching, and then applies the intended use and amount.
 * It hands remittee setup to InitializeWithRemittee, which picks the display style, copies the
 * remittee details, may pull template values, and then refreshes the button state and the
 * instant-payment flag. InitializeRemitterAccountIfNecessary loads a given or suggested account,
 * or clears the current one when it no longer exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DDBAC.Net;
using QuasaDex.Core.Core;
using QuasaDex.Resources.Core;

namespace NormeTo.Core
{
    public partial class NewRemittanceViewModel : NMViewModel, INMCloseableViewModel
    {
        public async Task InitializeEverythingAsync()
        {
            if (remittanceInputStore.HasRemittanceDataFromExternalSource)
            {
                ExternalInput externalInputData = remittanceInputStore.GetAndClearSavedRemittanceExternalInputData();
                contactUpdateService.AllowContactUpdateTask(contactUpdateService.ExternalRemittanceToken);
                if (externalInputData != null)
                {
                    // Extraction input skips the remittee search; its name and IBAN go straight
                    // into the separate fields.
                    if (externalInputData.IsEldarelExtraction)
                    {
                        currentExternalInput = externalInputData;
                        RemitteeStyle = NewRemittanceRemitteeStyle.NameAndIban;
                        RemitteeIbanField.Value = externalInputData.RemitteeIban;
                        RemitteeNameField.Value = externalInputData.RemitteeName;
                    }
                    else if (SelectRemitteeInSearchCommand.CanExecute())
                    {
                        // Only the first search hit is used, and passing true keeps template
                        // values from loading over the external amount and intended use.
                        IList<RemitteeSearchResultItem> list = await SearchRemittees(externalInputData.RemitteeName, RemitteeDataServiceFilter.All, null);
                        if (list.Count > 0)
                        {
                            await InitializeWithRemittee(list.First(), true);
                        }
                        else
                        {
                            // With no hit, the text may itself be an IBAN; it then fills Iban and
                            // leaves the name empty, otherwise it fills the name and leaves Iban
                            // empty.
                            if (BlzInfo.IsValidIBAN(externalInputData.RemitteeName))
                            {
                                newRemitteeItem.Name = string.Empty;
                                newRemitteeItem.DisplayName = string.Empty;
                                newRemitteeItem.Iban = externalInputData.RemitteeName;
                            }
                            else
                            {
                                newRemitteeItem.Name = externalInputData.RemitteeName;
                                newRemitteeItem.DisplayName = externalInputData.RemitteeName;
                                newRemitteeItem.Iban = string.Empty;
                            }
                            newRemitteeItem.HintText = NMResources.GetString("new_remittance_createnewremittee");
                            await InitializeWithRemittee(newRemitteeItem, true);
                        }
                    }
                    // These are applied after remittee setup in every branch, including when the
                    // search command cannot execute.
                    IntendedUseField.Value = externalInputData.IntendUse;
                    AmountField.Value = externalInputData.Amount;
                    SetButtonEnabledState();
                }
            }
        }

        public async Task InitializeWithRemittee(RemitteeSearchResultItem item, bool isInitialInitialization = false)
        {
            // This is a reference comparison, so only the shared placeholder item is treated as
            // manually entered.
            if (item == newRemitteeItem)
            {
                RemitteeStyle = NewRemittanceRemitteeStyle.NameAndIban;
                RemitteeNameField.Value = item.DisplayName;
                item.Remittee.RemitteeType = RemitteeType.ManuallyEntered;
            }
            else
            {
                RemitteeStyle = NewRemittanceRemitteeStyle.Combined;
                SelectedRemitteeItem.DisplayName = item.DisplayName;
                SelectedRemitteeItem.Name = item.Name;
                SelectedRemitteeItem.Iban = item.Iban;
                // A found remittee without an IBAN falls back to separate name and IBAN fields so
                // the IBAN can be entered.
                if (string.IsNullOrEmpty(SelectedRemitteeItem.Iban))
                {
                    RemitteeNameField.Value = item.DisplayName;
                    RemitteeStyle = NewRemittanceRemitteeStyle.NameAndIban;
                }
                // Template values load only on a later selection; the amount is filled only when
                // empty or zero (0.00 takes the template's 25.00, but 10.00 stays), while the
                // intended use is always replaced.
                if (item.RemitteeType == RemitteeType.Template && !isInitialInitialization)
                {
                    RemittanceTemplate template = await templateDataService.GetTemplateById(item.Remittee.SourceModelObjectId);
                    if (AmountField.Value == null || AmountField.Value == 0.00m)
                    {
                        AmountField.Value = template.Amount;
                    }
                    IntendedUseField.Value = template.IntendedUse;
                }
            }
            selectedRemittee = item.Remittee;
            SetButtonEnabledState();
            ViewModelState = NewRemittanceViewModelState.Edit;
            string iban = GetRemitteeIban();
            // Without an IBAN, IsInstantPaymentPossible keeps its earlier value.
            if (!string.IsNullOrEmpty(iban))
            {
                IsInstantPaymentPossible = await instantPaymentService.IsValidInstantPaymentRecipient(iban);
            }
            // Submit state is computed last, after the instant-payment check that it may depend
            // on.
            SubmitButton.Enabled = CanSubmit();
        }

        public async Task InitializeRemitterAccountIfNecessary()
        {
            if (RemitterAccount == null)
            {
                try
                {
                    // An id of -1 means no preset account, so a suggested account is fetched and
                    // the no-bank-contact fallback is hidden.
                    if (remitterAccountId != -1)
                    {
                        RemitterAccount = await accountDataService.GetAccountById(remitterAccountId);
                    }
                    else
                    {
                        ShowNoBankContactFallback = false;
                        RemitterAccount = await accountProcessService.GetSuggestedAccountForNewRemittance();
                    }
                    // This is published only after a successful load; a failure is reported and
                    // swallowed, leaving RemitterAccount null.
                    messenger.Publish(new RemitterAccountSelectedMessage(this, RemitterAccount));
                }
                catch (Exception logItem)
                {
                    exceptionReporter.ReportException(logItem, true);
                }
            }
            else if (!(await accountProcessService.DoesAccountExist(RemitterAccount.Id.Value)))
            {
                // Resetting to -1 and null sends the next call down the suggested-account path,
                // with the fallback shown.
                remitterAccountId = -1;
                ShowNoBankContactFallback = true;
                RemitterAccount = null;
            }
        }
    }
}
