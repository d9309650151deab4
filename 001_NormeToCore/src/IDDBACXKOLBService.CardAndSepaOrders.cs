using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DDBAC.Net;

namespace NormeTo.Core
{
    /// <summary>
    /// DDBAC XKOLB service interface for XKOLB action implementations.
    /// </summary>
    public interface IDDBACXKOLBService
    {
        /// <summary>
        /// Asynchronously creates the batch transaction segment for XKOLB action - Mobil.
        /// </summary>
        /// <returns>The XKOLB BACSegment task.</returns>
        Task<BACSegment> CreateXKOLBMobileOrder();
        
        /// <summary>
        /// Asynchronously creates the response batch transaction segment for XKOLB action.
        /// </summary>
        /// <returns>The XKOLB BACSegment task.</returns>
        Task<BACSegment> CreateXKOLBClientDataOrder();

        /// <summary>
        /// Asynchronously creates the batch transaction segment for XKOLB action - ipcost.
        /// </summary>
        /// <returns>The XKOLB BACSegment task.</returns>
        Task<BACSegment> CreateXKOLBGetInstantPaymentCostOrder();
        
        /// <summary>
        /// Asynchronously creates a get cash slips list batch transaction segment for the XKOLB action - slipList.
        /// </summary>
        /// <param name="createdFromDate">The cash slips destruction date from which the cash slips were created.</param>
        /// <param name="latestCreatedSlipsCount">The count for the latest created cash slips.</param>
        /// <returns>The XKOLB BACSegment task.</returns>
        Task<BACSegment> CreateXKOLBGetCashSlipsListOrder(DateTime? createdFromDate, int? latestCreatedSlipsCount);
        
        /// <summary>
        /// Asynchronously creates a get cash slip details batch transaction segment for the XKOLB action - tokendetails.
        /// </summary>
        /// <param name="slipId">The cash slip id.</param>
        /// <returns>The XKOLB BACSegment task.</returns>
        Task<BACSegment> CreateXKOLBGetCashSlipDetailsOrder(string slipId);
        
        /// <summary>
        /// Asynchronously creates a create cash payout batch transaction segment for the XKOLB action - ccashout.
        /// </summary>
        /// <param name="iban">The target IBAN without country code prefix.</param>
        /// <param name="amount">The amount.</param>
        /// <param name="currency">The currency.</param>
        /// <returns>The XKOLB BACSegment task.</returns>
        Task<BACSegment> CreateXKOLTCreateCashPayoutOrder(string iban, decimal amount, string currency);

        /// <summary>
        /// Asynchronously creates a create cash payment batch transaction segment for the XKOLB action - csdep.
        /// </summary>
        /// <param name="iban">The target IBAN without country code prefix.</param>
        /// <param name="amount">The amount.</param>
        /// <param name="currency">The currency.</param>
        /// <returns>The XKOLB BACSegment task.</returns>
        Task<BACSegment> CreateXKOLBCreateCashPaymentOrder(string iban, decimal amount, string currency);

        /// <summary>
        /// Asynchronously creates a get cash branches within bounds batch transaction segment for the XKOLB action - atmlist.
        /// </summary>
        /// <param name="topLeftLatitude">The top left bounds latitude.</param>
        /// <param name="topLeftLongitude">The top left bounds longitude.</param>
        /// <param name="bottomRightLatitude">The bottom right bounds latitude.</param>
        /// <param name="bottomRightLongitude">The bottom right bounds longitude.</param>
        /// <returns>The XKOLB BACSegment task.</returns>
        Task<BACSegment> CreateXKOLBGetCashBranchesWithinBoundsOrder(double topLeftLatitude, double topLeftLongitude,
                                                                     double bottomRightLatitude,
                                                                     double bottomRightLongitude);

        /// <summary>
        /// Asynchronously creates the batch transaction segment for XKOLB action - status.
        /// </summary>
        /// <param name="deviceId">The device identifier.</param>
        /// <returns>The XKOLB BACSegment task.</returns>
        Task<BACSegment> CreateXKOLBTelephoneBankingStatusOrder(string deviceId);

        /// <summary>
        /// Asynchronously creates the batch transaction segment for XKOLB action - call.
        /// </summary>
        /// <param name="deviceId">The device identifier.</param>
        /// <param name="bankContactId">The bank contact identifier.</param>
        /// <param name="deviceDescription">The device description.</param>
        /// <param name="deviceType">The device type.</param>
        /// <returns>The XKOLB BACSegment task.</returns>
        Task<BACSegment> CreateXKOLBTelephoneBankingCallOrder(string deviceId, int bankContactId,
                                                              string deviceDescription, string deviceType);

        /// <summary>
        /// Asynchronously creates the batch transaction segment for XKOLB action - activate.
        /// </summary>
        /// <param name="deviceId">The device identifier.</param>
        /// <param name="bankContactId">The bank contact identifier.</param>
        /// <param name="deviceDescription">The device description.</param>
        /// <param name="deviceType">The device type.</param>
        /// <returns>The XKOLB BACSegment task.</returns>
        Task<BACSegment> CreateXKOLBTelephoneBankingActivateOrder(string deviceId, int bankContactId,
                                                                  string deviceDescription, string deviceType);


        /// <summary>
        /// Asynchronously creates the batch transaction segment for XKOLB action - byebye.
        /// </summary>
        /// <param name="deviceId">The device identifier.</param>
        /// <returns>The XKOLB BACSegment task.</returns>
        Task<BACSegment> CreateXKOLBTelephoneBankingByeByeOrder(string deviceId);

        /// <summary>
        /// Asynchronously creates the batch transaction segment for XKOLB action - waitforcallrequest.
        /// </summary>
        /// <param name="deviceId">The device identifier.</param>
        /// <param name="token">The token.</param>
        /// <returns>The XKOLB BACSegment task.</returns>
        Task<BACSegment> CreateXKOLBTelephoneBankingWaitForCallRequestOrder(string deviceId, string token);

        /// <summary>
        /// Asynchronously creates the batch transaction segment for XKOLB action - cards.
        /// </summary>
        /// <returns>The XKOLB BACSegment task.</returns>
        Task<BACSegment> CreateXKOLBCardsOrder();

        /// <summary>
        /// Asynchronously creates the batch transaction segment for XKOLB action - createdebitcard.
        /// </summary>
        /// <param name="accountToken">The account token.</param>
        /// <param name="customerToken">The customer token.</param>
        /// <param name="name">The name.</param>
        /// <param name="ibanTail">The iban tail.</param>
        /// <param name="bic">The bic.</param>
        /// <returns>The XKOLB BACSegment task.</returns>
        Task<BACSegment> CreateXKOLBCreateDebitCardOrder(
            string accountToken, string customerToken, string name,
            string ibanTail, string bic);

        /// <summary>
        /// Asynchronously creates the batch transaction segment for XKOLB action - createcreditcard.
        /// </summary>
        /// <param name="customerToken">The customer token.</param>
        /// <param name="name">The card holder name.</param>
        /// <param name="ibanTail">The Iban tail 10 digits.</param>
        /// <param name="bic">The Bic.</param>
        /// <param name="bonusNumber">The bonus number.</param>
        /// <param name="alternateDeliveryAddress">The alternate delivery address.</param>
        /// <returns>The XKOLB BACSegment task.</returns>
        Task<BACSegment> CreateXKOLBCreateCreditCardOrder(
            string customerToken, string name,
            string ibanTail, string bic, string bonusNumber,
            CreditCardAlternateDeliveryAddress alternateDeliveryAddress);

        /// <summary>
        /// Asynchronously creates the batch transaction segment for XKOLB action - cardactivate.
        /// </summary>
        /// <param name="cardToken">The card token.</param>
        /// <returns>The XKOLB BACSegment task.</returns>
        Task<BACSegment> CreateXKOLBCardActivateOrder(string cardToken);

        /// <summary>
        /// Asynchronously creates the batch transaction segment for XKOLB action - debitcardpin.
        /// </summary>
        /// <param name="cardToken">The card token.</param>
        /// <param name="requestId">The request id.</param>
        /// <param name="encodedNewPin">The encodedNewPin.</param>
        /// <returns>The XKOLB BACSegment task.</returns>
        Task<BACSegment> CreateXKOLBSetDebitCardPinOrder(string cardToken,
            string requestId, string encodedNewPin);

        /// <summary>
        /// Asynchronously creates the batch transaction segment for XKOLB action - debitcardpinstatus.
        /// </summary>
        /// <param name="requestId">The request id.</param>
        /// <returns>The XKOLB BACSegment task.</returns>
        Task<BACSegment> CreateXKOLBDebitCardPinStatusOrder(string requestId);

        /// <summary>
        /// Asynchronously creates the batch transaction segment for XKOLB action - sepadd.
        /// </summary>
        /// <param name="inputJSON">The input xml.</param>
        /// <returns>The XKOLB BACSegment task.</returns>
        Task<BACSegment> CreateXKOLBSepaddOrder(string inputJSON);

        /// <summary>
        /// Asynchronously creates the batch transaction segment for XKOLB action - getsepadd.
        /// </summary>
        /// <param name="uploadNumber">The upload number.</param>
        /// <returns>The XKOLB BACSegment task.</returns>
        Task<BACSegment> CreateXKOLBGetSepaddOrder(string uploadNumber);

        /// <summary>
        /// Asynchronously creates the batch transaction segment for XKOLB action - SEPAddStatus.
        /// </summary>
        /// <param name="uploadNumber">The upload number.</param>
        /// <returns>The XKOLB BACSegment task.</returns>
        Task<BACSegment> CreateXKOLBSEPAddStatusOrder(string uploadNumber);

        /// <summary>
        /// Asynchronously creates the batch transaction segment for XKOLB action - SepaddUnfreezeToken.
        /// </summary>
        /// <param name="previousToken">The previous uploaded file token.</param>
        /// <param name="uploadNumber">The upload number.</param>
        /// <returns>The XKOLB BACSegment task.</returns>
        Task<BACSegment> CreateXKOLBSepaddUnfreezeTokenOrder(string previousToken, string uploadNumber);

        /// <summary>
        /// Asynchronously creates the batch transaction segment for XKOLB action - SepaddConfirm.
        /// </summary>
        /// <param name="token">The SEPA order token.</param>
        /// <param name="uploadNumber">The upload number.</param>
        /// <returns>The XKOLB BACSegment task.</returns>
        Task<BACSegment> CreateXKOLBSepaddConfirmOrder(string token, string uploadNumber);

        /// <summary>
        /// Asynchronously creates the batch transaction segment for XKOLB action - SepaddUnfreezeXml.
        /// </summary>
        /// <param name="previousToken">The previous token.</param>
        /// <param name="sepaddXml">The sepadd xml.</param>
        /// <param name="sharingType">The sharing type.</param>
        /// <param name="signatureCount">The signature count.</param>
        /// <returns>The XKOLB BACSegment task.</returns>
        Task<BACSegment> CreateXKOLBSepaddUnfreezeXmlOrder(
            string previousToken, string sepaddXml, string sharingType, int? signatureCount);

        /// <summary>
        /// Asynchronously creates the batch transaction segment for XKOLB action - SepaddXml.
        /// </summary>
        /// <param name="uploadNumber">The upload number.</param>
        /// <returns>The XKOLB BACSegment task.</returns>
        Task<BACSegment> CreateXKOLBSepaddXmlOrder(string uploadNumber);

        /// <summary>
        /// Asynchronously creates the batch transaction segment for XKOLB action - SepadcUnfreezeToken.
        /// </summary>
        /// <param name="previousToken">The previous token.</param>
        /// <param name="uploadNumber">The upload number.</param>
        /// <returns>The XKOLB BACSegment task.</returns>
        Task<BACSegment> CreateXKOLBSepadcUnfreezeTokenOrder(string previousToken, string uploadNumber);

        /// <summary>
        /// Asynchronously creates the batch transaction segment for XKOLB action - SepadcConfirm.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="uploadNumber">The upload number.</param>
        /// <returns>The XKOLB BACSegment task.</returns>
        Task<BACSegment> CreateXKOLBSepadcConfirmOrder(string token, string uploadNumber);

        /// <summary>
        /// Asynchronously creates the batch transaction segment for XKOLB action - SepadcUnfreezeXml.
        /// </summary>
        /// <param name="previousToken">The previous token.</param>
        /// <param name="sepadcXml">The sepadc xml.</param>
        /// <param name="sharingType">The sharing type.</param>
        /// <param name="signatureCount">The signature count.</param>
        /// <returns>The XKOLB BACSegment task.</returns>
        Task<BACSegment> CreateXKOLBSepadcUnfreezeXmlOrder(
            string previousToken, string sepadcXml, string sharingType, int? signatureCount);

        /// <summary>
        /// Asynchronously creates the batch transaction segment for XKOLB action - SepadcXml.
        /// </summary>
        /// <param name="uploadNumber">The upload number.</param>
        /// <returns>The XKOLB BACSegment task.</returns>
        Task<BACSegment> CreateXKOLBSepadcXmlOrder(string uploadNumber);

        /// <summary>
        /// Asynchronously creates the batch transaction segment for XKOLB action - sepaUPxml.
        /// </summary>
        /// <param name="uploadNumber">The upload number.</param>
        /// <returns>The XKOLB BACSegment task.</returns>
        Task<BACSegment> CreateXKOLBSepaupXmlOrder(string uploadNumber);

        /// <summary>
        /// Asynchronously creates the batch transaction segment for XKOLB action - SepaupUnfreezeToken.
        /// </summary>
        /// <param name="previousToken">The previous token.</param>
        /// <param name="uploadNumber">The upload number.</param>
        /// <returns>The XKOLB BACSegment task.</returns>
        Task<BACSegment> CreateXKOLBSepaupUnfreezeTokenOrder(string previousToken, string uploadNumber);

        /// <summary>
        /// Asynchronously creates the batch transaction segment for XKOLB action - GetPainFile.
        /// </summary>
        /// <param name="uploadNumber">The upload number.</param>
        /// <returns>The XKOLB BACSegment task.</returns>
        Task<BACSegment> CreateXKOLBGetPainFileOrder(string uploadNumber);

        /// <summary>
        /// Asynchronously creates the batch transaction segment for XKOLB action - SepaupComfirm.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="uploadNumber">The upload number.</param>
        /// <returns>The XKOLB BACSegment task.</returns>
        Task<BACSegment> CreateXKOLBSepaupComfirmOrder(string token, string uploadNumber);

        /// <summary>
        /// Asynchronously creates the batch transaction segment for XKOLB action - SepaupUnfreezeXml.
        /// </summary>
        /// <param name="previousToken">The previous token.</param>
        /// <param name="signatureCount">The signature count.</param>
        /// <returns>The XKOLB BACSegment task.</returns>
        Task<BACSegment> CreateXKOLBSepaupUnfreezeXmlOrder(
            string previousToken, int? signatureCount);

        /// <summary>
        /// Asynchronously get SEPACT CAMT file in XML format.
        /// </summary>
        /// <param name="uploadNumber">The upload number.</param>
        /// <returns>The XKOLB BACSegment task.</returns>
        Task<BACSegment> CreateXKOLBGetSepactXmlOrder(string uploadNumber);

        /// <summary>
        /// Asynchronously creates the batch transaction segment for XKOLB action - SepactUnfreezeToken.
        /// </summary>
        /// <param name="previousToken">The previous token.</param>
        /// <param name="uploadNumber">The upload number.</param>
        /// <returns>The XKOLB BACSegment task.</returns>
        Task<BACSegment> CreateXKOLBSepactUnfreezeTokenOrder(string previousToken, string uploadNumber);

        /// <summary>
        /// Asynchronously creates the batch transaction segment for XKOLB action - SepactComfirmOldMethod.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="uploadNumber">The upload number.</param>
        /// <returns>The XKOLB BACSegment task.</returns>
        Task<BACSegment> CreateXKOLBSepactComfirmOldMethodOrder(string token, string uploadNumber);

        /// <summary>
        /// Asynchronously creates the batch transaction segment for XKOLB action - SepactComfirm.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="uploadNumber">The upload number.</param>
        /// <returns>The XKOLB BACSegment task.</returns>
        Task<BACSegment> CreateXKOLBSepactComfirmOrder(string token, string uploadNumber);

        /// <summary>
        /// Asynchronously creates the batch transaction segment for XKOLB action - SepactUnfreezeXml.
        /// </summary>
        /// <param name="previousToken">The previous token.</param>
        /// <param name="signatureCount">The signature count.</param>
        /// <returns>The XKOLB BACSegment task.</returns>
        Task<BACSegment> CreateXKOLBSepactUnfreezeXmlOrder(
            string previousToken, int? signatureCount);

        /// <summary>
        /// Asynchronously creates the batch transaction segment for XKOLB action - sepatan.
        /// </summary>
        /// <param name="uploadNumber">The upload number.</param>
        /// <returns>The XKOLB BACSegment task.</returns>        
        Task<BACSegment> CreateXKOLBSepatanOrder(string uploadNumber);

        /// <summary>
        /// Asynchronously creates the batch transaction segment for XKOLB action - SepatanUnfreezeToken.
        /// </summary>
        /// <param name="previousToken">The previous token.</param>
        /// <param name="uploadNumber">The upload number.</param>
        /// <returns>The XKOLB BACSegment task.</returns>
        Task<BACSegment> CreateXKOLBSepatanUnfreezeTokenOrder(string previousToken, string uploadNumber);

        /// <summary>
        /// Asynchronously creates the batch transaction segment for XKOLB action - SepatanComfirm.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="uploadNumber">The upload number.</param>
        /// <returns>The XKOLB BACSegment task.</returns>
        Task<BACSegment> CreateXKOLBSepatanComfirmOrder(string token, string uploadNumber);

        /// <summary>
        /// Asynchronously creates the batch transaction segment for XKOLB action - SepatanUnfreezeXml.
        /// </summary>
        /// <param name="previousToken">The previous token.</param>
        /// <param name="signatureCount">The signature count.</param>
        /// <returns>The XKOLB BACSegment task.</returns>
        Task<BACSegment> CreateXKOLBSepatanUnfreezeXmlOrder(
            string previousToken, int? signatureCount);

        /// <summary>
        /// Asynchronously adds user's XKOLB order to the given batch job.
        /// </summary>
        /// <param name="batchJob">The batch job.</param>
        /// <param name="deviceId">The device identifier.</param>
        /// <param name="bankContactId">The bank contact identifier.</param>
        /// <returns>XKOLB order added async task (void).</returns>
        Task AddXKOLBOrderToBatchJob(BACBatchJob batchJob, string deviceId, int bankContactId);

        /// <summary>
        /// Asynchronously gets the XKOLB - Mobil's result.
        /// </summary>
        /// <param name="xkolbTransaction">The XKOLB batch transaction - Mobil.</param>
        /// <returns>XKOLB - Mobil's result task.</returns>
        Task<XKOLBMobileResult> GetXKOLBMobileResult(BACBatchTransaction xkolbTransaction);

        /// <summary>
        /// Asynchronously gets the instant payment cost data based on the given batch transaction.
        /// </summary>
        /// <param name="bankContactId">The bank contact id.</param>
        /// <param name="xkolbTransaction">The batch transaction.</param>
        /// <returns>Instant payment cost data list task.</returns>
        Task<IList<InstantPaymentCostInfo>> GetInstantPaymentCost(int bankContactId, BACBatchTransaction xkolbTransaction);

        /// <summary>
        /// Asynchronously gets the addresses data based on the given batch transactions.
        /// </summary>
        /// <param name="bankContact">The bank contact.</param>
        /// <param name="transactions">The batch transactions.</param>
        /// <returns>The address data list task.</returns>
        Task<IList<AddressData>> GetAddressData(BankContact bankContact, BACTransactions transactions);
    }
}
