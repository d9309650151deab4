/*
 * Shows the current cash terms of service and records the user's acceptance. Init loads the terms
 * through Steady, which sets Content and stores the account list mode returned with them, and then
 * keeps the navigation token from the input. Accepting passes that token and mode to the service,
 * closes this view, and on iOS tablets opens the cash overview. Errors while loading or accepting
 * are reported, not rethrown.
 */
using System;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using QuasaDex.Core.Core;
using QuasaDex.Misc.Core;

namespace NormeTo.Core
{
    public class CashToSViewModel : NMViewModel
    {
        readonly ICashToSService _cashToSService;
        readonly IExceptionReportingService _exceptionReportingService;
        readonly QuasaDex.Misc.Core.Device.INMDeviceInfoService _deviceInfoService;

        /// <summary>
        /// Filled by Steady from the second item of the service's result, and stays 0 until loading
        /// finishes.
        /// </summary>
        int _accountListMode;
        string _navigationToken;
        string _content;

        public CashToSViewModel(ICashToSService cashToSService, IExceptionReportingService exceptionReportingService, QuasaDex.Misc.Core.Device.INMDeviceInfoService deviceInfoService)
        {
            _cashToSService = cashToSService;
            _exceptionReportingService = exceptionReportingService;
            _deviceInfoService = deviceInfoService;
        }

        public class Input
        {
            string _token;

            public string Token
            {
                get
                {
                    return _token;
                }

                set
                {
                    _token = value;
                }
            }
        }

        public async void Init(Input input)
        {
            try
            {
                await Steady();

                // This is set only after Steady succeeds, so a loading failure leaves the token
                // null, and accepting then passes null.
                _navigationToken = input?.Token;
            }
            catch (Exception e)
            {
                _exceptionReportingService.ReportException(e);
            }
        }

        // MARK: - Properties (Public)
        public string Content
        {
            get
            {
                return _content;
            }

            set
            {
                _content = value;

                RaisePropertyChanged(nameof(Content));
            }
        }

        // MARK: - Commands (Public)
        public IMvxCommand AcceptToSCommand
        {
            get
            {
                // Each read of this property builds a new command object.
                return new MvxCommand(async () =>
                {
                    try
                    {
                        _cashToSService.GetAndClearNavigationToken(_navigationToken);
                        // Uses the mode loaded in Steady, so accepting before loading completes
                        // sends 0.
                        await _cashToSService.AcceptCurrentToS(_accountListMode);

                        Close(this);

                        // The cash overview opens only on iOS tablets; on other devices, closing
                        // just returns to the previous view.
                        if (_deviceInfoService.Platform == NMPlatform.iOS && _deviceInfoService.FormFactor == NMFormFactor.Tablet)
                        {
                            ShowViewModel<CashOverviewViewModel>();
                        }
                    }
                    catch (Exception e)
                    {
                        _exceptionReportingService.ReportException(e);
                    }
                });
            }
        }

        // MARK: - Methods (Private)
        async Task Steady()
        {
            var tuple = await _cashToSService.GetCurrentToS();

            Content = tuple.Item1.Content;
            _accountListMode = tuple.Item2;
        }
    }
}
