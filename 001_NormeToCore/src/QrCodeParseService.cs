using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

using QuasaDex.Misc.Core.ExtensionMethods;

namespace NormeTo.Core
{
    public class QrCodeParseService : IQrCodeParseService
    {
        #region Constansts

        /// <summary>
        /// Zero-based indexes into the lines of an EPC code after splitting on '\n'; index 0 holds
        /// the "BCD" prefix itself.
        /// </summary>
        private const int EpcQrCodeVersionPosition = 1;
        private const int EpcQrCodeBicPosition = 4;
        private const int EpcQrCodeRecipientPosition = 5;
        private const int EpcQrCodeIbanPosition = 6;
        private const int EpcQrCodeAmountPosition = 7;
        private const int EpcQrCodeReasonPosition = 9;
        private const int EpcQrCodeIntentedUsePosition = 10;
        private const int EpcQrCodeUserHelpTextPosition = 11;
        /// <summary>
        /// A code needs at least 7 lines, so indexes 0 to 6 (version, BIC, recipient and IBAN) can
        /// be read without a bounds check; the amount and later lines are checked individually.
        /// </summary>
        private const int EpcQrCodeMinimumFieldCount = 7;
        /// <summary>
        /// Versions above 2 are rejected, so "001" and "002" pass and "003" fails.
        /// </summary>
        private const int EpcQrCodeMaximumVersion = 2;

        private const string SingleSepaPaymentUrlHost = "singlepaymentsepa";
        private const string PeriodicSepaPaymentUrlHost = "periodicsinglepaymentsepa";
        private const string ContactUrlAddressbookHost = "contact";
        private const string ContactV2UrlAddressbookHost = "contact_v2";
        /// <summary>
        /// Query parameter keys; the name, iban, bic and reason keys are shared by the payment and
        /// contact hosts.
        /// </summary>
        private const string ContactParamName = "name";
        private const string ContactParamIban = "iban";
        private const string ContactParamBic = "bic";
        private const string ParamAmount = "amount";
        private const string ParamReason = "reason";
        private const string ParamCurrency = "currency";
        private const string SingleSepaPaymentParamExecutionDate = "executiondate";
        private const string PeriodicSepaPaymentParamTimeunit = "periodictimeunit";
        private const string PeriodicSepaPaymentParamTimeunitRotation = "periodictimeunitrotation";
        private const string PeriodicSepaPaymentParamFirstExecutionDate = "periodicfirstexecutiondate";
        private const string PeriodicSepaPaymentParamLastExecutionDate = "periodiclastexecutiondate";
        /// <summary>
        /// Text starting with this is routed to ParseEpcQrCode, text starting with SchemaPrefix to
        /// ParseQrCodeSchemaUrl.
        /// </summary>
        private const string EpcQrCodePrefix = "BCD";
        private const string SchemaPrefix = "bank://";
        private const string DefaultCurrencyIso = "EUR";
        /// <summary>
        /// First '+'-separated part that marks a setup code as a backend URL change instead of an
        /// easy setup code.
        /// </summary>
        private const string ChangeWebserviceSchema = "changewebservice";
        /// <summary>
        /// Values of the first '+'-separated part mapped by ParseEasySetupSchemaCodeType to the two
        /// code types.
        /// </summary>
        private const string InitialCode = "I";
        private const string ActivationCode = "A";
        #endregion

        #region Services

        private readonly ISepaCharacterCheckService _sepaCharacterCheckService;
        private readonly IWebUtilityService _webUtilityService;
        private readonly IConfigurationService _configurationService;
        private readonly ISettingsDataService _settingsDataService;

        #endregion

        #region Members

        /// <summary>
        /// Matches only uppercase hex escapes, so "%41" is decoded but "%4a" is left as it is.
        /// </summary>
        private readonly Regex _percentageEncodingRegex = new Regex("%([0-9A-F]{2})");

        #endregion

        /// <summary>
        /// The configuration and settings services are used only on the change-webservice path; the
        /// SEPA character check cleans recipient and reason text in both payment parsers.
        /// </summary>
        public QrCodeParseService(ISepaCharacterCheckService sepaCharacterCheckService,
            IWebUtilityService webUtilityService,
            IConfigurationService configurationService,
            ISettingsDataService settingsDataService)
        {
            this._sepaCharacterCheckService = sepaCharacterCheckService;
            this._webUtilityService = webUtilityService;
            this._configurationService = configurationService;
            this._settingsDataService = settingsDataService;
        }

        #region Public methods

        /// <summary>
        /// The prefix is tested on the raw text. The EPC parser receives the URL-decoded text,
        /// while the schema parser gets the raw text and decodes each parameter itself with
        /// RegexDecode.
        /// </summary>
        public QrCodeRemittance ParseQrCodePayload(string resultText)
        {
            QrCodeRemittance result = null;
            bool isKnownType;

            // Any exception inside this block, including an InvalidQrCodeException from a parser
            // or a null input, is rethrown wrapped as "Failed to parse QR-Code."
            try
            {
                // decode QR-Code message
                var decodedText = _webUtilityService.UrlDecode(resultText);

                // Identify QR-Code type
                if (resultText.StartsWith(EpcQrCodePrefix, StringComparison.CurrentCulture))
                {
                    result = this.ParseEpcQrCode(decodedText);
                    isKnownType = true;
                }
                else if (resultText.StartsWith(SchemaPrefix, StringComparison.CurrentCulture))
                {
                    result = this.ParseQrCodeSchemaUrl(resultText);
                    isKnownType = true;
                }
                else
                {
                    isKnownType = false;
                }
            }
            catch (Exception e)
            {
                throw new InvalidQrCodeException("Failed to parse QR-Code.", e);
            }

            // Checked outside the try so the unknown-type exception reaches the caller unwrapped.
            if (!isKnownType)
                throw new InvalidQrCodeException("Unknown QR-Code type.");

            return result;
        }

        /// <summary>
        /// A successful webservice change is reported by throwing, not by returning, so callers
        /// must catch WebserviceChangedByQrCodeException to learn the new URL.
        /// </summary>
        public async Task<EasySetupQrCode> ParseEasySetupQrCode(string resultText)
        {
            try
            {
                if (resultText == null)
                    throw new InvalidQrCodeException();

                // For example "I+001+12345678+user" splits into the code type, the version, the
                // bank code and the user id.
                var easySetupQrCode = resultText.Split('+');

                if (easySetupQrCode.Length < 2)
                    throw new InvalidQrCodeException();

                // Handled before the version check because a change-webservice code carries a URL,
                // not a version, in its second part.
                if (ChangeWebserviceSchema.Equals(easySetupQrCode[0]))
                {
                    var serviceUrl = await this.DecodeChangeWebserviceSchema(easySetupQrCode);
                    throw new WebserviceChangedByQrCodeException(serviceUrl);
                }

                // The version must be exactly three characters, so "001" parses to 1 and "003" to
                // 3, while "1" is rejected before parsing.
                if (easySetupQrCode[1].Length != 3)
                    throw new InvalidQrCodeException();

                if (!int.TryParse(easySetupQrCode[1], out var decodeType))
                    throw new InvalidQrCodeException();

                // Any version other than 1 or 3, such as 2, is rejected.
                switch (decodeType)
                {
                    case 1: return this.ParseEasySetupSchemaUrlVersion1(easySetupQrCode);
                    case 3: return this.ParseEasySetupSchemaUrlVersion3(easySetupQrCode);
                    default: throw new InvalidQrCodeException();
                }
            }
            catch (InvalidQrCodeException)
            {
                throw;
            }
            catch (WebserviceChangedByQrCodeException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new InvalidQrCodeException("Failed to parse QR-Code.", exception);
            }
        }

        #endregion

        #region Private methods

        // ReSharper disable once CyclomaticComplexity
        private QrCodeRemittance ParseQrCodeSchemaUrl(string resultText)
        {
            // A string the Uri class cannot parse throws here and becomes an
            // InvalidQrCodeException in the caller.
            var uri = new Uri(resultText);

            switch (uri.Host)
            {
                case SingleSepaPaymentUrlHost:
                case PeriodicSepaPaymentUrlHost:

                    var uriParameters = uri.GetParameters();
                    Currency currency;
                    // Absent or empty parameters leave these defaults in place: amount zero and a
                    // default DateTime for each date.
                    var amount = Decimal.Zero;
                    var executionDate = new DateTime();
                    StandingOrderCycle cycle = null;
                    var periodicOrderFirstExecutionDate = new DateTime();
                    var periodicOrderLastExecutionDate = new DateTime();

                    // Only a null parameter set is rejected here; a URL without the name, iban or
                    // bic parameters still yields a remittance with those fields empty or null.
                    if (uriParameters == null)
                        throw new InvalidQrCodeException();
                    // The recipient is percent-decoded before non-SEPA characters are replaced, so
                    // encoded characters are cleaned too.
                    if (uriParameters.TryGetValue(ContactParamName, out var recipient))
                        if (!string.IsNullOrEmpty(recipient))
                            recipient = _sepaCharacterCheckService.ReplaceNonSepaCharacters(this.RegexDecode(recipient));
                    if (uriParameters.TryGetValue(ContactParamIban, out var iban))
                        if (!string.IsNullOrEmpty(iban))
                            iban = this.RegexDecode(iban);
                    if (uriParameters.TryGetValue(ContactParamBic, out var bic))
                        if (!string.IsNullOrEmpty(bic))
                            bic = this.RegexDecode(bic);
                    if (uriParameters.TryGetValue(ParamAmount, out var tempAmount))
                        if (!string.IsNullOrEmpty(tempAmount))
                        {
                            // A comma becomes a point and the invariant culture is used, so
                            // "12,50" and "12.50" both give 12.50; text that is not a number
                            // throws.
                            amount = Convert.ToDecimal(this.RegexDecode(tempAmount).Replace(',', '.'),
                                                       CultureInfo.InvariantCulture);
                        }
                    if (uriParameters.TryGetValue(ParamReason, out var reason))
                        if (!string.IsNullOrEmpty(reason))
                            reason = _sepaCharacterCheckService.ReplaceNonSepaCharacters(this.RegexDecode(reason));

                    // Currency falls back to EUR when the parameter is missing or empty.
                    if (uriParameters.TryGetValue(ParamCurrency, out var tempCurrency)
                    && !string.IsNullOrEmpty(tempCurrency))
                        currency = new Currency(tempCurrency);
                    else
                        currency = new Currency(DefaultCurrencyIso);

                    // The single execution date is read as Unix seconds in UTC, so "86400" gives
                    // 1970-01-02; if it is not an integer, the default DateTime is kept.
                    if (uriParameters.TryGetValue(SingleSepaPaymentParamExecutionDate, out var tempExecutionDate))
                        if (!string.IsNullOrEmpty(tempExecutionDate))
                        {
                            var executionDateString = this.RegexDecode(tempExecutionDate);
                            if (int.TryParse(executionDateString, NumberStyles.Any, CultureInfo.InvariantCulture,
                                             out int initialExecutionDate))
                            {
                                var dateTimeStart = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                                executionDate = dateTimeStart.AddSeconds(initialExecutionDate);
                            }
                        }

                    // A single payment returns here and ignores any periodic parameters in the
                    // URL.
                    if (uri.Host.Equals(SingleSepaPaymentUrlHost))
                    {
                        return new QrCodeRemittance(recipient,
                                                    iban,
                                                    bic,
                                                    reason,
                                                    amount,
                                                    currency,
                                                    string.Empty,
                                                    executionDate);
                    }

                    // A cycle is built only when both the time unit and the rotation are present;
                    // otherwise cycle stays null.
                    if (uriParameters.TryGetValue(PeriodicSepaPaymentParamTimeunit, out var tempPeriodicOrderTimeUnit)
                    && !string.IsNullOrEmpty(tempPeriodicOrderTimeUnit)
                    && uriParameters.TryGetValue(PeriodicSepaPaymentParamTimeunitRotation, out var tempPeriodicOrderTimeUnitRotation)
                    && !string.IsNullOrEmpty(tempPeriodicOrderTimeUnitRotation))
                    {
                        var periodicOrderTimeUnit = this.RegexDecode(tempPeriodicOrderTimeUnit);
                        var periodicOrderTimeUnitRotation = this.RegexDecode(tempPeriodicOrderTimeUnitRotation);
                        cycle = this.
                            ParsePeriodicOrderCycle(periodicOrderTimeUnit, periodicOrderTimeUnitRotation);
                    }

                    if (uriParameters.TryGetValue(PeriodicSepaPaymentParamFirstExecutionDate, out var tempFirstExecutionDate))
                        if (!string.IsNullOrEmpty(tempFirstExecutionDate))
                        {
                            var executionDateString = this.RegexDecode(tempFirstExecutionDate);
                            periodicOrderFirstExecutionDate = executionDateString.ToDateTimeWithFormatDDMMYYYY(DateTimeKind.Utc);
                        }

                    if (uriParameters.TryGetValue(PeriodicSepaPaymentParamLastExecutionDate, out var tempLastExecutionDate))
                        if (!string.IsNullOrEmpty(tempLastExecutionDate))
                        {
                            var executionDateString = this.RegexDecode(tempLastExecutionDate);
                            periodicOrderLastExecutionDate = executionDateString.
                                ToDateTimeWithFormatDDMMYYYY(DateTimeKind.Utc);
                        }

                    // Both periodic dates must be set to use the constructor that takes them; if
                    // either is missing, neither is passed.
                    if (periodicOrderFirstExecutionDate != default(DateTime)
                    && periodicOrderLastExecutionDate != default(DateTime))
                    {
                        return new QrCodeRemittance(recipient,
                                             iban,
                                             bic,
                                             reason,
                                             amount,
                                             currency,
                                             string.Empty,
                                             executionDate,
                                             cycle,
                                             periodicOrderFirstExecutionDate,
                                             periodicOrderLastExecutionDate);
                    }

                    return new QrCodeRemittance(recipient,
                                                iban,
                                                bic,
                                                reason,
                                                amount,
                                                currency,
                                                string.Empty,
                                                executionDate,
                                                cycle);
                // Contact codes carry no amount, so a zero amount and a null currency are passed.
                case ContactUrlAddressbookHost:
                case ContactV2UrlAddressbookHost:
                    var urlParameters = uri.GetParameters();
                    if (urlParameters == null) throw new InvalidQrCodeException();
                    // A missing parameter becomes an empty string, so the SEPA character
                    // replacement below never receives null from this path.
                    if (!urlParameters.TryGetValue(ContactParamName, out var name)) name = string.Empty;
                    else name = this.RegexDecode(name);
                    if (!urlParameters.TryGetValue(ContactParamIban, out var ibanParameter)) ibanParameter = string.Empty;
                    else ibanParameter = this.RegexDecode(ibanParameter);
                    if (!urlParameters.TryGetValue(ContactParamBic, out var bicParameter)) bicParameter = string.Empty;
                    else bicParameter = this.RegexDecode(bicParameter);
                    if (!urlParameters.TryGetValue(ParamReason, out var intentedUse)) intentedUse = string.Empty;
                    else intentedUse = this.RegexDecode(intentedUse);

                    string recipientString = _sepaCharacterCheckService.ReplaceNonSepaCharacters(name);
                    string intentedUseString = _sepaCharacterCheckService.ReplaceNonSepaCharacters(intentedUse);
                    return new QrCodeRemittance(recipientString, ibanParameter, bicParameter, intentedUseString, Decimal.Zero, null, string.Empty);
                default:
                    throw new InvalidQrCodeException();
            }
        }

        /// <summary>
        /// Lines are split on '\n' only and used as they stand, without trimming.
        /// </summary>
        private QrCodeRemittance ParseEpcQrCode(string resultText)
        {
            var epcQrCodeList = resultText.Split('\n');

            if (epcQrCodeList == null || epcQrCodeList.Length < EpcQrCodeMinimumFieldCount)
                throw new InvalidQrCodeException();

            // A missing or non-numeric version line is rejected.
            if (!int.TryParse(epcQrCodeList[EpcQrCodeVersionPosition], out var version))
                throw new InvalidQrCodeException();
            if (version > EpcQrCodeMaximumVersion)
                throw new InvalidQrCodeException();

            var qrCodeRemittance = new QrCodeRemittance();

            // Empty lines leave the matching property unset rather than setting an empty string.
            if (!string.IsNullOrEmpty(epcQrCodeList[EpcQrCodeRecipientPosition]))
                qrCodeRemittance.Recipient = _sepaCharacterCheckService.ReplaceNonSepaCharacters(epcQrCodeList[EpcQrCodeRecipientPosition]);
            if (!string.IsNullOrEmpty(epcQrCodeList[EpcQrCodeIbanPosition]))
                qrCodeRemittance.IBan = epcQrCodeList[EpcQrCodeIbanPosition];
            if (!string.IsNullOrEmpty(epcQrCodeList[EpcQrCodeBicPosition]))
                qrCodeRemittance.Bic = epcQrCodeList[EpcQrCodeBicPosition];

            if (epcQrCodeList.Length > EpcQrCodeAmountPosition)
            {
                // Currency letters followed by digits and an optional one- or two-digit fraction:
                // "EUR12.5" gives currency "EUR" and amount 12.5.
                var epcQrCodeAmountRegex = new Regex(@"([a-zA-Z]+)(\d+)(\.\d{1,2})?");
                var amountMatch = epcQrCodeAmountRegex.Match(epcQrCodeList[EpcQrCodeAmountPosition]);

                // A line without the currency letters or a digit does not match, so amount and
                // currency are left unset.
                if (amountMatch.Success && !string.IsNullOrEmpty(amountMatch.Value))
                {
                    var currencyString = amountMatch.Groups[1].Value;
                    var cleanedAmountString = amountMatch.Groups[2].Value;
                    cleanedAmountString += amountMatch.Groups[3].Value;

                    if (!string.IsNullOrEmpty(cleanedAmountString))
                        qrCodeRemittance.Amount = Convert.ToDecimal(cleanedAmountString, CultureInfo.InvariantCulture);
                    if (!string.IsNullOrEmpty(currencyString))
                        qrCodeRemittance.Currency = new Currency(currencyString);
                }
            }

            if (epcQrCodeList.Length > EpcQrCodeReasonPosition)
            {
                qrCodeRemittance.IntendedUse = string.IsNullOrEmpty(epcQrCodeList[EpcQrCodeReasonPosition]) && epcQrCodeList.Length > EpcQrCodeIntentedUsePosition
                    ? _sepaCharacterCheckService.ReplaceNonSepaCharacters(epcQrCodeList[EpcQrCodeIntentedUsePosition])
                    : _sepaCharacterCheckService.ReplaceNonSepaCharacters(epcQrCodeList[EpcQrCodeReasonPosition]);
            }

            if (epcQrCodeList.Length > EpcQrCodeUserHelpTextPosition &&
                !string.IsNullOrEmpty(epcQrCodeList[EpcQrCodeUserHelpTextPosition]))
                qrCodeRemittance.UserHelpText = epcQrCodeList[EpcQrCodeUserHelpTextPosition];

            return qrCodeRemittance;
        }

        // ReSharper disable once CyclomaticComplexity
        private EasySetupQrCode ParseEasySetupSchemaUrlVersion1(string[] easySetupQrCodeArray)
        {
            // At most six parts: type, version, bank code, user id, key data and user name.
            if (easySetupQrCodeArray.Length > 6)
                throw new InvalidQrCodeException();

            var easySetupQrCode = new EasySetupQrCode
            {
                CodeType = ParseEasySetupSchemaCodeType(easySetupQrCodeArray[0]),
                Version = 1,
            };

            // A bank code, when given, must be exactly eight digits, such as "12345678".
            if (easySetupQrCodeArray.Length > 2 && !string.IsNullOrEmpty(easySetupQrCodeArray[2]))
            {
                if (easySetupQrCodeArray[2].Length != 8) throw new InvalidQrCodeException();
                if (!StringExtensionMethods.IsNumeric(easySetupQrCodeArray[2])) throw new InvalidQrCodeException();
                easySetupQrCode.BankCode = easySetupQrCodeArray[2];
            }
            // Only null is skipped here, so an empty user id is kept as an empty string, unlike
            // the bank code and key data, which are skipped when empty.
            if (easySetupQrCodeArray.Length > 3 && easySetupQrCodeArray[3] != null)
            {
                if (easySetupQrCodeArray[3].Length > 35) throw new InvalidQrCodeException();
                if (!StringExtensionMethods.IsAscii(easySetupQrCodeArray[3])) throw new InvalidQrCodeException();
                easySetupQrCode.UserId = easySetupQrCodeArray[3];
            }
            if (easySetupQrCodeArray.Length > 4 && !string.IsNullOrEmpty(easySetupQrCodeArray[4]))
            {
                // Key data, when given, must be exactly twelve ASCII characters.
                if (easySetupQrCodeArray[4].Length != 12) throw new InvalidQrCodeException();
                if (!StringExtensionMethods.IsAscii(easySetupQrCodeArray[4])) throw new InvalidQrCodeException();
                easySetupQrCode.KeyData = easySetupQrCodeArray[4];
            }
            if (easySetupQrCodeArray.Length > 5 && easySetupQrCodeArray[5] != null)
            {
                // The user name is only limited to 35 characters; no ASCII check is made.
                if (easySetupQrCodeArray[5].Length > 35) throw new InvalidQrCodeException();
                easySetupQrCode.UserName = easySetupQrCodeArray[5];
            }
            return easySetupQrCode;
        }

        // ReSharper disable once CyclomaticComplexity
        private EasySetupQrCode ParseEasySetupSchemaUrlVersion3(string[] easySetupQrCodeArray)
        {
            if (easySetupQrCodeArray.Length > 6)
                throw new InvalidQrCodeException();

            var easySetupQrCode = new EasySetupQrCode
            {
                CodeType = ParseEasySetupSchemaCodeType(easySetupQrCodeArray[0]),
                Version = 3,
            };

            if (easySetupQrCodeArray.Length > 2 && !string.IsNullOrEmpty(easySetupQrCodeArray[2]))
            {
                if (easySetupQrCodeArray[2].Length != 8) throw new InvalidQrCodeException();
                if (!StringExtensionMethods.IsNumeric(easySetupQrCodeArray[2])) throw new InvalidQrCodeException();
                easySetupQrCode.BankCode = easySetupQrCodeArray[2];
            }
            if (easySetupQrCodeArray.Length > 3 && easySetupQrCodeArray[3] != null)
            {
                if (easySetupQrCodeArray[3].Length > 35) throw new InvalidQrCodeException();
                if (!StringExtensionMethods.IsAscii(easySetupQrCodeArray[3])) throw new InvalidQrCodeException();
                easySetupQrCode.UserId = easySetupQrCodeArray[3];
            }
            if (easySetupQrCodeArray.Length > 4 && !string.IsNullOrEmpty(easySetupQrCodeArray[4]))
            {
                if (easySetupQrCodeArray[4].Length != 12) throw new InvalidQrCodeException();
                if (!StringExtensionMethods.IsAscii(easySetupQrCodeArray[4])) throw new InvalidQrCodeException();
                easySetupQrCode.KeyData = easySetupQrCodeArray[4];
            }
            if (easySetupQrCodeArray.Length > 5 && easySetupQrCodeArray[5] != null)
            {
                if (easySetupQrCodeArray[5].Length > 35) throw new InvalidQrCodeException();
                easySetupQrCode.UserName = easySetupQrCodeArray[5];
            }
            return easySetupQrCode;
        }

        /// <summary>
        /// Only "I" and "A" are accepted, compared case-sensitively; "i" is rejected.
        /// </summary>
        private EasySetupQrCodeType ParseEasySetupSchemaCodeType(string codeTypeCharacter) =>
            codeTypeCharacter switch
            {
                InitialCode => EasySetupQrCodeType.InitialCode,
                ActivationCode => EasySetupQrCodeType.ActivationCode,
                _ => throw new InvalidQrCodeException(),
            };

        /// <summary>
        /// Each escape becomes one char whose code equals the hex byte, for example "%41" to "A".
        /// Bytes are mapped one at a time, so a multi-byte sequence yields one char per escape.
        /// </summary>
        private string RegexDecode(string input) =>
            _percentageEncodingRegex
                .Replace(input,
                         (match) => Convert.ToChar(Convert.ToByte(match.Groups[1].Value, 16)).ToString());

        /// <summary>
        /// A rotation that is not an integer gives a null cycle; otherwise "M" means months and any
        /// other unit, including "W", means weeks, so "W" with "2" gives every second week.
        /// </summary>
        private StandingOrderCycle ParsePeriodicOrderCycle(string timeUnit, string timeUnitRotation)
        {
            var interval = 0;
            if (!int.TryParse(timeUnitRotation, out interval))
                return null;

            switch (timeUnit)
            {
                case "M":
                    return new StandingOrderCycle(StandingOrderTimeUnit.Month, interval);
                default:
                    return new StandingOrderCycle(StandingOrderTimeUnit.Week, interval);
            }
        }

        /// <summary>
        /// The URL must exactly equal one of the configured backend URLs; if none matches, the code
        /// is treated as invalid.
        /// </summary>
        private string CheckForValidServiceUrl(string serviceUrl)
        {
            string[] configuredEndpoints = _configurationService.BackendUrls;
            for (int i = 0; i < configuredEndpoints.Length; i++)
            {
                if (configuredEndpoints[i].Equals(serviceUrl))
                {
                    return serviceUrl;
                }
            }
            throw new InvalidQrCodeException();
        }

        private async Task<string> DecodeChangeWebserviceSchema(string[] changeWebserviceQrCodeArray)
        {
            // Exactly two parts are required, the keyword and the URL, so "changewebservice+url+x"
            // is rejected.
            if (changeWebserviceQrCodeArray.Length != 2)
                throw new InvalidQrCodeException();

            // Validated before settings are loaded, so a URL that is not configured is never
            // saved.
            string servicePath = this.CheckForValidServiceUrl(changeWebserviceQrCodeArray[1]);
            // Settings are loaded or created, the service URL is replaced and the record is
            // written back, so the new URL persists before the caller's exception is thrown.
            Settings settings = await _settingsDataService.GetOrCreateSettings();
            settings.DDBACServiceUrl = servicePath;
            await _settingsDataService.InsertOrReplace(settings);
            return servicePath;
        }
        #endregion
    }
}
