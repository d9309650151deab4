/*
 * Backs an account detail screen. Init loads the account by id and builds two sections of
 * title/value rows: general (name, owner, last sync) and identifiers (IBAN, BIC). It then loads
 * the account's view config and its bank contact. A rename starts in EditNameCommand, which opens
 * a name-selection screen with a fresh key, and finishes in OnViewModelWillAppear, which reads the
 * chosen name back from the data container under that key. CloseCommand saves the account before
 * closing, while the visibility toggle and sharing depend on the config and bank contact that Init
 * fetched.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using QuasaDex.Core.Core;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Resources.Core;

namespace NormeTo.Core
{
  public class AccountDetailViewModel : NMViewModel, INMCloseableViewModel
  {
    private readonly IBankContactDataService _bankContactDataService;
    private readonly IAccountDataService _accountDataService;
    private readonly IAccountProcessService _accountProcessService;
    private readonly IExceptionReportingService _exceptionReportingService;
    private readonly IDataContainerService _dataContainerService;
    private readonly INMDeviceInfoService _deviceInfoService;
    private readonly ISharingService _sharingService;
    private readonly IMvxMessenger _messenger;

    private BankContact _bankContact;

    /// <summary>
    /// Null until EditNameCommand runs, so OnViewModelWillAppear only looks for a returned name
    /// after a rename was started.
    /// </summary>
    private string _nameDataContainerKey;
    /// <summary>
    /// Set only by ConfigureViewModelToChangeName on Android, and it decides whether CloseCommand
    /// publishes an UpdateAccountMessage.
    /// </summary>
    private bool _changesConfirmed;

    private Account _account;

    public AccountDetailViewModel (IBankContactDataService bankContactDataService, IAccountDataService accountDataService, IAccountViewConfigDataService accountViewConfigDataService, IAccountProcessService accountProcessService, IExceptionReportingService exceptionReportingService, ISharingService sharingService, IDataContainerService dataContainerService, IMvxMessenger messenger, INMDeviceInfoService deviceInfoService)
    {
      _bankContactDataService = bankContactDataService;
      _accountDataService = accountDataService;
      _accountViewConfigDataService = accountViewConfigDataService;
      _accountProcessService = accountProcessService;
      _exceptionReportingService = exceptionReportingService;
      _sharingService = sharingService;
      _dataContainerService = dataContainerService;
      _messenger = messenger;
      _deviceInfoService = deviceInfoService;
    }

    private IList<AccountDetailSectionItem> _accountDetails;

    /// <summary>
    /// Being async void, the caller cannot await it, so every failure is caught and reported here.
    /// The account must be loaded before the sections are built, because rows copy the current
    /// values. AccountViewConfig and _bankContact stay null until their awaits finish, or for good
    /// if an earlier step throws.
    /// </summary>
    public async void Init (int accountId)
    {
      try
      {
        // ConfigureAwait(true) resumes on the captured context, so the property-changed events
        // raised by the setters below fire there.
        Account = await _accountDataService.GetAccountById (accountId).ConfigureAwait (true);
        BuildAccountDetailsWithIdentifierSection ();
        var accountViewConfig = await _accountViewConfigDataService.GetOrCreateAccountViewConfig (Account).ConfigureAwait (true);

        AccountViewConfig = accountViewConfig;
        _bankContact = await _bankContactDataService.GetBankContact (Account.BankContactId).ConfigureAwait (true);
      }
      catch (InternetConnectionNotAvailableException exception)
      {
        _exceptionReportingService.ReportInternetConnectionNotAvailableException (exception);
      }
      catch (UnexpectedDatabaseException exception)
      {
        _exceptionReportingService.ReportUnexpectedDatabaseException (exception, memberName: "Init");
      }
      catch (Exception exception)
      {
        _exceptionReportingService.ReportException (exception, memberName: "Init");
      }
    }

    public override void OnViewModelWillAppear ()
    {
      base.OnViewModelWillAppear ();

      // A read whose found flag is false leaves the displayed name unchanged.
      if (_nameDataContainerKey != null)
      {
        if (_dataContainerService.TryGetData<string> (_nameDataContainerKey, true, out string name))
        {
          ConfigureViewModelToChangeName (name);
        }
      }
    }

    private void ConfigureViewModelToChangeName (string name)
    {
      // DisplayName falls back to Name when the stored display name is empty. A chosen name of ""
      // therefore shows the account's Name in the row.
      Account.DisplayName = name;
      // Index [0][0] is the name row, given the order in which
      // BuildAccountDetailsWithIdentifierSection adds sections and items. Rows hold copied
      // strings, so the value has to be rewritten here, and the index must change if that order
      // changes.
      AccountDetails[0].AccountDetailItems[0].Value = DisplayName;

      if (_deviceInfoService.Platform == NMPlatform.Android)
      {
        _changesConfirmed = true;
      }

      // Raises the change for the whole list so a bound view picks up the rewritten row value.
      RaisePropertyChanged (() => AccountDetails);
    }

    /// <summary>
    /// Each row stores a snapshot string, not a binding, so later account changes do not reach
    /// these rows by themselves. Only the name row gets a command, and that command opens the
    /// rename flow.
    /// </summary>
    private void BuildAccountDetailsWithIdentifierSection ()
    {
      var accountDetails = new List<AccountDetailSectionItem>();

      var generalSectionItem = new AccountDetailSectionItem
      {
        Title = NMResources.GetString ("account_detail_general"),
        AccountDetailItems = new List<AccountDetailItem>()
      };

      var nameDetailItem = new AccountDetailItem
      {
        Title = NMResources.GetString ("account_detail_name"),
        Value = DisplayName,
        Command = EditNameCommand
      };

      var ownerNameDetailItem = new AccountDetailItem
      {
        Title = NMResources.GetString ("account_detail_ownername"),
        Value = OwnerName
      };

      var lastSyncDetailItem = new AccountDetailItem
      {
        Title = NMResources.GetString ("account_detail_sync_date"),
        Value = DateOfLastSyncDisplayString
      };

      generalSectionItem.AccountDetailItems.Add (nameDetailItem);
      generalSectionItem.AccountDetailItems.Add (ownerNameDetailItem);
      generalSectionItem.AccountDetailItems.Add (lastSyncDetailItem);

      var identifierSectionItem = new AccountDetailSectionItem
      {
        Title = NMResources.GetString ("account_detail_data"),
        AccountDetailItems = new List<AccountDetailItem>()
      };

      var ibanDetailItem = new AccountDetailItem
      {
        Title = NMResources.GetString ("account_detail_iban"),
        Value = Iban
      };

      var bicDetailItem = new AccountDetailItem
      {
        Title = NMResources.GetString ("account_detail_bic"),
        Value = Bic
      };

      identifierSectionItem.AccountDetailItems.Add (ibanDetailItem);
      identifierSectionItem.AccountDetailItems.Add (bicDetailItem);

      accountDetails.Add (generalSectionItem);
      accountDetails.Add (identifierSectionItem);

      AccountDetails = accountDetails;
    }

    /// <summary>
    /// Every derived string property reads from this account, so the setter raises a change for
    /// each of them.
    /// </summary>
    private Account Account
    {
      get
      {
        return _account;
      }
      set
      {
        _account = value;

        RaisePropertyChanged (() => DisplayName);
        RaisePropertyChanged (() => Name);
        RaisePropertyChanged (() => OwnerName);
        RaisePropertyChanged (() => DateOfLastSyncDisplayString);
        RaisePropertyChanged (() => Iban);
        RaisePropertyChanged (() => Bic);
      }
    }

    public IList<AccountDetailSectionItem> AccountDetails
    {
      get
      {
        return _accountDetails;
      }
      set
      {
        _accountDetails = value;
        RaisePropertyChanged (nameof (AccountDetails));
      }
    }

    /// <summary>
    /// Returns empty while no account is loaded, then DisplayName if it is non-empty, otherwise
    /// Name. For example, DisplayName null with Name "Giro" gives "Giro".
    /// </summary>
    public string DisplayName
    {
      get
      {
        if (Account == null)
        {
          return string.Empty;
        }
        else if(!string.IsNullOrEmpty(_account.DisplayName))
        {
          return _account.DisplayName;
        }

        return _account.Name;
      }
      // Writes straight to the account, so it needs Init to have loaded one first.
      set
      {
        _account.DisplayName = value;
        RaisePropertyChanged (nameof (DisplayName));
      }
    }

    public string Name
    {
      get
      {
        return Account != null ? _account.Name : string.Empty;
      }
    }

    public string OwnerName
    {
      get
      {
        return Account != null ? _account.OwnerName : string.Empty;
      }
    }

    public string DateOfLastSyncDisplayString
    {
      get
      {
        return Account != null ? _account.DateOfLastSync.ToNaturalGermanDateStringInLocalTime () : string.Empty;
      }
    }


    public string Iban
    {
      get
      {
        return Account != null ? _account.Iban : string.Empty;
      }
    }

    public string Bic
    {
      get
      {
        return Account != null ? _account.Bic : string.Empty;
      }
    }

    /// <summary>
    /// Defaults to true while the view config has not been loaded.
    /// </summary>
    public bool IsVisible
    {
      get
      {
        if (_accountViewConfig != null)
        {
          return _accountViewConfig.IsVisible;
        }

        return true;
      }
    }

    /// <summary>
    /// The title names the action the toggle would perform next, so it must be refreshed whenever
    /// IsVisible changes.
    /// </summary>
    public string ToggleAccountVisibilityCommandTitle
    {
      get
      {
        return IsVisible ? NMResources.GetString ("account_detail_action_toggle_visibility_to_invisible") : NMResources.GetString ("account_detail_action_toggle_visibility_to_visible");
      }
    }

    private AccountViewConfig _accountViewConfig;
    private readonly IAccountViewConfigDataService _accountViewConfigDataService;

    private AccountViewConfig AccountViewConfig
    {
      get
      {
        return _accountViewConfig;
      }
      set
      {
        _accountViewConfig = value;
        RaisePropertyChanged (() => IsVisible);
        RaisePropertyChanged (() => ToggleAccountVisibilityCommandTitle);
      }
    }

    #region ICommand

    public IMvxCommand CloseCommand
    {
      get
      {
        // Each read of the property builds a new command. Close runs even when saving throws,
        // after the error is reported.
        return new MvxCommand (async () =>
        {
          try
          {
            // The account is saved on every close, whether or not it was renamed.
            await _accountDataService.UpdateAccounts (new List<Account> { Account });

            if (_changesConfirmed)
            {
              _messenger.Publish (new UpdateAccountMessage (this));
            }
          }
          catch (Exception exception)
          {
            _exceptionReportingService.ReportException (exception, memberName: "Close");
          }

          Close (this);
        });
      }
    }

    public IMvxCommand EditNameCommand
    {
      get
      {
        return new MvxCommand (() =>
        {
          // A new key per edit keeps a result from an earlier edit from being applied again.
          _nameDataContainerKey = Guid.NewGuid ().ToString ();
          // DefaultName and CurrentName come from the raw account fields, so Account must already
          // be loaded.
          ShowViewModel<AbstractNameSelectionViewModel> (new AbstractNameSelectionViewModel.Input
          {
            Title = NMResources.GetString ("account_detail_name_placeholder"),
            NameDataContainerKey = _nameDataContainerKey,
            DefaultName = Account.Name,
            CurrentName = Account.DisplayName
          });
        });
      }
    }

    public IMvxCommand ToggleAccountVisibilityCommand
    {
      get
      {
        return new MvxCommand (async () =>
        {
          try
          {
            // Before Init has set AccountViewConfig, this dereference throws, and the catch below
            // reports it.
            if (AccountViewConfig.IsVisible)
            {
              // The returned flag reports whether the account was actually hidden. If it is false,
              // IsVisible stays true.
              var isInvisible = await _accountProcessService.SetAccountInvisibleWithConfirmationAlert (AccountViewConfig, false);
              AccountViewConfig.IsVisible = !isInvisible;
            }
            else
            {
              // The local flag is set only after the service call returns. If the call throws, the
              // catch skips both this assignment and the property-changed events.
              await _accountProcessService.SetAccountVisible (Account, AccountViewConfig);
              AccountViewConfig.IsVisible = true;
            }

            // Raised by hand because the view config is changed in place, which does not go
            // through the AccountViewConfig setter.
            RaisePropertyChanged (() => IsVisible);
            RaisePropertyChanged (() => ToggleAccountVisibilityCommandTitle);
          }
          catch (Exception exception)
          {
            _exceptionReportingService.ReportException (exception, memberName: "ToggleAccountVisibility");
          }
        });
      }
    }

    public IMvxCommand ShareAccountDetailCommand
    {
      get
      {
        return new MvxCommand (() =>
        {
          string bodyFormat = NMResources.GetString ("account_detail_share_body_format");
          // Nothing is shared until Init has loaded the bank contact. The body format is filled
          // with owner name, IBAN and bank name as arguments 0, 1 and 2.
          if (_bankContact != null)
          {
            var message = string.Format (bodyFormat, OwnerName, Iban, _bankContact.Name);
            _sharingService.ShareData (NMResources.GetString ("account_detail_share_title"), message);
          }
        });
      }
    }

    #endregion
  }
}
