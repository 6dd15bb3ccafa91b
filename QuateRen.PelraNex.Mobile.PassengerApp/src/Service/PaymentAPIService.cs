/*
 * Wraps the passenger app's payment-related backend calls. These cover cancelling a SimplePay
 * registration, marking one as primary, amending a ride's invoice billing data, fetching B2B cost
 * centers, validating an asset PIN, listing B2B payment options for a phone number and checking
 * payment availability. Every method follows the same sequence: create the result wrapper outside
 * the try, build the DTO through CreateApiRequest, log the target URL, post through a disposable
 * HTTPCommunicator, pass the reply to HandleApiAnswer, and copy payload fields only when the
 * wrapper reports Success. An exception is handed to HandleApiException with a message translated
 * for the current culture, and each method writes a finish log and returns the wrapper whether the
 * call succeeded or failed.
 */
using System;
using System.Threading.Tasks;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses;
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.Mobile.Common.Communication;
using QuateRen.PelraNex.Mobile.Common.Services;
using QuateRen.PelraNex.Mobile.Common.Cache;
using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;
using QuateRen.PelraNex.Mobile.Common.Extensions;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.ServiceData.DTOs.Common;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Service
{
    /// <summary>
    /// Class for handling all Payment related operations
    /// </summary>
    public class PaymentAPIService : ApiBase
    {
        #region Constants
        /// <summary>
        /// Tag passed with every debug log line this class writes.
        /// </summary>
        private const string TAG = "PaymentAPI";
        #endregion
        #region Constructors
#pragma warning disable CS0108 // disable warning because IoC need public ctor
        /// <summary>
        /// Forwards the API path and preference cache unchanged to ApiBase; writing the
        /// instantiation log is the only extra work.
        /// </summary>
        public PaymentAPIService(string apiPath, PreferenceCacheBase preferenceCacheInstance) : base(apiPath, preferenceCacheInstance)
#pragma warning restore CS0108 // disable warning because IoC need public ctor
        {
            MobileLogger.Instance.LogDebug(TAG, "PaymentAPIService instantiation.");
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Sends the registration id as SimplePayregistrationId to the CancleSimplePayRegistration
        /// endpoint. No field is copied out of the reply, so the returned wrapper carries only the
        /// call outcome.
        /// </summary>
        public async Task<CancelSimplePayRegistrationRequestAPIResponse> CancelSimplePayRegistration(long id)
        {
            MobileLogger.Instance.LogDebug(TAG, "CancelSimplePayRegistration call.");

            // Built before the try so the catch block can fill the same object that is logged and
            // returned after it.
            CancelSimplePayRegistrationRequestAPIResponse cancelAdvancePaymentRequestAPIResponse = new CancelSimplePayRegistrationRequestAPIResponse();

            try
            {
                // Request construction sits inside the try, so a failure in CreateApiRequest is
                // reported through HandleApiException just like a failed post.
                ServiceData.DTOs.CustomerSimplePay.CancleSimplePayRegistrationRequest cancelAdvancePaymentRequest = CreateApiRequest(() =>
                    new ServiceData.DTOs.CustomerSimplePay.CancleSimplePayRegistrationRequest
                    {
                        SimplePayregistrationId = id
                    });


                // The endpoint name here must match the one passed to Post below; otherwise the
                // logged URL would not be the one actually called.
                MobileLogger.Instance.LogCommunication($"{nameof(ServiceData.DTOs.CustomerSimplePay.CancleSimplePayRegistrationRequest)} API call execution started. " +
                    $"RequestURL: {GeneratePostURLForMethod("CancleSimplePayRegistration")}, Request: {cancelAdvancePaymentRequest.ToDebugString()}");

                ServiceData.DTOs.CustomerSimplePay.CancleSimplePayRegistrationResponse cancelSimplePayRegistrationResponse = null;
                // A fresh communicator for this single post, disposed when the using block ends.
                using (HTTPCommunicator httpCommunicator = new HTTPCommunicator())
                {
                    cancelSimplePayRegistrationResponse = await httpCommunicator.Post<ServiceData.DTOs.CustomerSimplePay.CancleSimplePayRegistrationRequest,
                        ServiceData.DTOs.CustomerSimplePay.CancleSimplePayRegistrationResponse>(
                        cancelAdvancePaymentRequest,
                        GeneratePostURLForMethod("CancleSimplePayRegistration"));
                }

                // Interpreting the reply is left entirely to the base class; nothing else is read
                // from it afterwards.
                HandleApiAnswer(cancelSimplePayRegistrationResponse, cancelAdvancePaymentRequestAPIResponse);
            }
            catch (Exception ex)
            {
                // The user-facing text is looked up by key for the current culture, so switching
                // the key changes the shown message without touching the flow.
                HandleApiException(cancelAdvancePaymentRequestAPIResponse, ex,
                    errorMessage: TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ErrorMessageOnCancelSimplePayRegistration"));
            }

            MobileLogger.Instance.LogCommunication($"{nameof(ServiceData.DTOs.CustomerSimplePay.CancleSimplePayRegistrationRequest)} API call execution finished. Result: {cancelAdvancePaymentRequestAPIResponse.ToDebugString()}");
            return cancelAdvancePaymentRequestAPIResponse;
        }

        /// <summary>
        /// Follows the same flow as the cancellation, but targets
        /// UpdateSimplePayRegistrationPrimary and sends the id as SimplePayRegistrationId. The
        /// result again holds only the outcome.
        /// </summary>
        public async Task<UpdateSimplePayRegistrationPrimaryAPIResponse> UpdatePrimaryBankCard(long id)
        {
            MobileLogger.Instance.LogDebug(TAG, "UpdatePrimaryBankCard call.");

            UpdateSimplePayRegistrationPrimaryAPIResponse updateSimplePayRegistrationPrimaryAPIResponse = new UpdateSimplePayRegistrationPrimaryAPIResponse();

            try
            {
                ServiceData.DTOs.CustomerSimplePay.UpdateSimplePayRegistrationPrimaryRequest updateSimplePayRegistrationPrimaryRequest = CreateApiRequest(() =>
                    new ServiceData.DTOs.CustomerSimplePay.UpdateSimplePayRegistrationPrimaryRequest
                    {
                        SimplePayRegistrationId = id
                    });


                MobileLogger.Instance.LogCommunication($"{nameof(ServiceData.DTOs.CustomerSimplePay.UpdateSimplePayRegistrationPrimaryRequest)} API call execution started. " +
                    $"RequestURL: {GeneratePostURLForMethod("UpdateSimplePayRegistrationPrimary")}, Request: {updateSimplePayRegistrationPrimaryRequest.ToDebugString()}");

                ServiceData.DTOs.CustomerSimplePay.UpdateSimplePayRegistrationPrimaryResponse updateSimplePayRegistrationPrimaryResponse = null;
                using (HTTPCommunicator httpCommunicator = new HTTPCommunicator())
                {
                    updateSimplePayRegistrationPrimaryResponse = await httpCommunicator.Post<ServiceData.DTOs.CustomerSimplePay.UpdateSimplePayRegistrationPrimaryRequest,
                        ServiceData.DTOs.CustomerSimplePay.UpdateSimplePayRegistrationPrimaryResponse>(
                        updateSimplePayRegistrationPrimaryRequest,
                        GeneratePostURLForMethod("UpdateSimplePayRegistrationPrimary"));
                }

                // No reply fields are copied, so callers can only rely on the status the wrapper
                // holds after HandleApiAnswer.
                HandleApiAnswer(updateSimplePayRegistrationPrimaryResponse, updateSimplePayRegistrationPrimaryAPIResponse);
            }
            catch (Exception ex)
            {
                HandleApiException(updateSimplePayRegistrationPrimaryAPIResponse, ex,
                    errorMessage: TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ErrorMessageOnUpdatePrimaryBankCard"));
            }

            MobileLogger.Instance.LogCommunication($"{nameof(ServiceData.DTOs.CustomerSimplePay.UpdateSimplePayRegistrationPrimaryRequest)} API call execution finished. Result: {updateSimplePayRegistrationPrimaryAPIResponse.ToDebugString()}");
            return updateSimplePayRegistrationPrimaryAPIResponse;
        }

        /// <summary>
        /// Sends the six billing strings for one ride nested in a BillingInformation. They are
        /// passed through as received, with no trimming or null checks here. The result is a plain
        /// ApiResponseBase with no payload.
        /// </summary>
        public async Task<ApiResponseBase> UpdateRideInvoice(long rideId, string billingName, string taxNumber, string countryCode,
            string zipCode, string city, string street)
        {
            MobileLogger.Instance.LogDebug(TAG, $"UpdateRideInvoice call.");

            ApiResponseBase updateRideInvoiceAPIResponse = new ApiResponseBase();

            try
            {
                // The mapping is as follows: billingName and taxNumber go straight across, while
                // countryCode, zipCode, city and street land in the Address-prefixed fields. For
                // example, a city argument ends up in AddressCity.
                ServiceData.DTOs.CustomerInvoice.RideInvoiceModificationRequest rideInvoiceModificationRequest = CreateApiRequest(() =>
                    new ServiceData.DTOs.CustomerInvoice.RideInvoiceModificationRequest
                    {
                        RideId = rideId,
                        BillingInformation = new ServiceData.DTOs.CustomerBillingData.BillingInformation
                        {
                            BillingName = billingName,
                            TaxNumber = taxNumber,
                            AddressCountryCode = countryCode,
                            AddressZipCode = zipCode,
                            AddressCity = city,
                            AddressStreet = street
                        }
                    });


                // The log label comes from the method name, while the URL uses the endpoint name
                // RideInvoiceModification; the two differ on purpose and are not interchangeable.
                MobileLogger.Instance.LogCommunication($"{nameof(UpdateRideInvoice)} API call execution started. " +
                    $"RequestURL: {GeneratePostURLForMethod("RideInvoiceModification")}, Request: {rideInvoiceModificationRequest.ToDebugString()}");

                ServiceData.DTOs.CustomerInvoice.RideInvoiceModificationResponse rideInvoiceModificationResponse = null;
                using (HTTPCommunicator httpCommunicator = new HTTPCommunicator())
                {
                    rideInvoiceModificationResponse = await httpCommunicator.Post<ServiceData.DTOs.CustomerInvoice.RideInvoiceModificationRequest,
                        ServiceData.DTOs.CustomerInvoice.RideInvoiceModificationResponse>(
                        rideInvoiceModificationRequest,
                        GeneratePostURLForMethod("RideInvoiceModification"));
                }

                // This step only passes the reply on; no billing data is echoed back into the
                // result.
                HandleApiAnswer(rideInvoiceModificationResponse, updateRideInvoiceAPIResponse);
            }
            catch (Exception ex)
            {
                HandleApiException(updateRideInvoiceAPIResponse, ex,
                    errorMessage: TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ErrorOnUpdateRideInvoice"));
            }

            MobileLogger.Instance.LogCommunication($"{nameof(UpdateRideInvoice)} API call execution finished. Result: {updateRideInvoiceAPIResponse.ToDebugString()}");
            return updateRideInvoiceAPIResponse;
        }

        /// <summary>
        /// Looks up cost centers for one B2B asset and phone number. The asset type travels with
        /// the id in AssetType, so the same id string is sent together with its type.
        /// </summary>
        public async Task<GetCostCentersAPIResponse> GetCostCentersByB2BAssetIdAndPhoneNumber(
            ServiceData.DTOs.Common.PaymentAssetType paymentAssetType, string b2bPaymentOptionAssetId, string phoneNumber)
        {
            MobileLogger.Instance.LogDebug(TAG, $"GetCostCentersByB2BAssetIdAndPhoneNumber call.");

            GetCostCentersAPIResponse getCostCentersAPIResponse = new GetCostCentersAPIResponse();

            try
            {
                ServiceData.DTOs.B2BPayment.GetCostCentersBirdieRequest getCostCentersRequest = CreateApiRequest(() => 
                    new ServiceData.DTOs.B2BPayment.GetCostCentersBirdieRequest
                    {
                        AssetId = b2bPaymentOptionAssetId,
                        PhoneNumber = phoneNumber,
                        AssetType = paymentAssetType
                    }); 

                MobileLogger.Instance.LogCommunication($"{nameof(GetCostCentersByB2BAssetIdAndPhoneNumber)} API call execution started. " +
                    $"RequestURL: {GeneratePostURLForMethod("GetCostCenters")}, Request: {getCostCentersRequest.ToDebugString()}");

                ServiceData.DTOs.B2BPayment.GetCostCentersBirdieResponse getCostCentersResponse = null;
                using (HTTPCommunicator httpCommunicator = new HTTPCommunicator())
                {
                    getCostCentersResponse = await httpCommunicator.Post<ServiceData.DTOs.B2BPayment.GetCostCentersBirdieRequest, ServiceData.DTOs.B2BPayment.GetCostCentersBirdieResponse>(
                        getCostCentersRequest,
                        GeneratePostURLForMethod("GetCostCenters"));
                }

                HandleApiAnswer(getCostCentersResponse, getCostCentersAPIResponse);

                // Success is read from the wrapper after HandleApiAnswer has been given the reply.
                // When it is false, all four fields below keep the defaults of the freshly built
                // wrapper.
                if (getCostCentersAPIResponse.Success)
                {
                    // The reply's IsPinCodeNeed is exposed under the name IsPINCodeNeeded.
                    getCostCentersAPIResponse.IsPINCodeNeeded = getCostCentersResponse.IsPinCodeNeed;

                    getCostCentersAPIResponse.CostCenters = getCostCentersResponse.CostCenters;
                    // The reply's IsCustom is exposed as IsCustomCostCenterAllowed.
                    getCostCentersAPIResponse.IsCustomCostCenterAllowed = getCostCentersResponse.IsCustom;
                    // The flag is inverted. A reply with IsCostCenterOptional true gives
                    // IsCostCenterRequired false, and a reply with false gives true.
                    getCostCentersAPIResponse.IsCostCenterRequired = !(getCostCentersResponse.IsCostCenterOptional);
                }
            }
            catch (Exception ex)
            {
                HandleApiException(getCostCentersAPIResponse, ex,
                    errorMessage: TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ErrorOnGetCostCenters"));
            }

            MobileLogger.Instance.LogCommunication($"{nameof(GetCostCentersByB2BAssetIdAndPhoneNumber)} API call execution finished. Result: {getCostCentersAPIResponse.ToDebugString()}");
            return getCostCentersAPIResponse;
        }

        /// <summary>
        /// Posts the asset id, phone number and PIN to ValidatePinCode. A failed call and a
        /// rejected PIN are told apart by Success versus IsValid: IsValid is only meaningful when
        /// Success is true.
        /// </summary>
        public async Task<ValidatePINCodeForAssetAPIResponse> ValidatePINCodeForAsset(string assetId, string phoneNumber, string pinCode)
        {
            MobileLogger.Instance.LogDebug(TAG, $"ValidatePINCodeForAsset call.");

            ValidatePINCodeForAssetAPIResponse validatePINCodeForAssetAPIResponse = new ValidatePINCodeForAssetAPIResponse();

            try
            {
                ServiceData.DTOs.B2BPayment.ValidatePinCodeRequest validatePinCodeRequest = CreateApiRequest(() => 
                    new ServiceData.DTOs.B2BPayment.ValidatePinCodeRequest
                    {
                        AssetId = assetId,
                        PhoneNumber = phoneNumber,
                        Pincode = pinCode
                    });

                // Unlike the other methods, this start log lists only the asset id and phone
                // number instead of dumping the whole request, so the PIN does not appear in the
                // communication log.
                MobileLogger.Instance.LogCommunication($"{nameof(ValidatePINCodeForAsset)} API call execution started. " +
                    $"RequestURL: {GeneratePostURLForMethod("ValidatePinCode")}, AssetId: {assetId}, PhoneNumber: {phoneNumber}");

                ServiceData.DTOs.B2BPayment.ValidatePinCodeResponse validatePinCodeResponse = null;
                using (HTTPCommunicator httpCommunicator = new HTTPCommunicator())
                {
                    validatePinCodeResponse = await httpCommunicator.Post<ServiceData.DTOs.B2BPayment.ValidatePinCodeRequest, ServiceData.DTOs.B2BPayment.ValidatePinCodeResponse>(
                        validatePinCodeRequest,
                        GeneratePostURLForMethod("ValidatePinCode"));
                }

                HandleApiAnswer(validatePinCodeResponse, validatePINCodeForAssetAPIResponse);

                if (validatePINCodeForAssetAPIResponse.Success)
                {
                    // When Success is false, IsValid stays at the wrapper's constructed default
                    // and is not taken from the reply.
                    validatePINCodeForAssetAPIResponse.IsValid = validatePinCodeResponse.IsValid;
                }
            }
            catch (Exception ex)
            {
                HandleApiException(validatePINCodeForAssetAPIResponse, ex,
                    errorMessage: TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ErrorOnValidatePINCodeForAsset"));
            }

            MobileLogger.Instance.LogCommunication($"{nameof(ValidatePINCodeForAsset)} API call execution finished. Result: {validatePINCodeForAssetAPIResponse.ToDebugString()}");
            return validatePINCodeForAssetAPIResponse;
        }

        /// <summary>
        /// Sends only the phone number to GetTaxipayByPhoneNumber and maps the reply's
        /// CustomerAssets to B2BPaymentOptions.
        /// </summary>
        public async Task<GetB2BPaymentOptionsByPhoneNumberAPIResponse> GetB2BPaymentOptionsByPhoneNumber(string phoneNumber)
        {
            MobileLogger.Instance.LogDebug(TAG, $"GetB2BPaymentOptionsByPhoneNumber call.");

            GetB2BPaymentOptionsByPhoneNumberAPIResponse getB2bPaymentOptionsResponse = new GetB2BPaymentOptionsByPhoneNumberAPIResponse();

            try
            {
                ServiceData.DTOs.B2BPayment.GetTaxipayByPhoneNumberRequest getTaxipayByPhoneNumberRequest = CreateApiRequest(() => 
                    new ServiceData.DTOs.B2BPayment.GetTaxipayByPhoneNumberRequest
                    {
                        PhoneNumber = phoneNumber
                    });

                MobileLogger.Instance.LogCommunication($"{nameof(GetB2BPaymentOptionsByPhoneNumber)} API call execution started. " +
                    $"RequestURL: {GeneratePostURLForMethod("GetTaxipayByPhoneNumber")}, Request: {getTaxipayByPhoneNumberRequest.ToDebugString()}");

                ServiceData.DTOs.B2BPayment.GetTaxipayByPhoneNumberResponse getTaxipayByPhoneNumberResponse = null;
                using (HTTPCommunicator httpCommunicator = new HTTPCommunicator())
                {
                    getTaxipayByPhoneNumberResponse = await httpCommunicator.Post<ServiceData.DTOs.B2BPayment.GetTaxipayByPhoneNumberRequest, ServiceData.DTOs.B2BPayment.GetTaxipayByPhoneNumberResponse>(
                        getTaxipayByPhoneNumberRequest,
                        GeneratePostURLForMethod("GetTaxipayByPhoneNumber"));
                }

                HandleApiAnswer(getTaxipayByPhoneNumberResponse, getB2bPaymentOptionsResponse);

                if (getB2bPaymentOptionsResponse.Success)
                {
                    // Copied only after a successful call; a failed lookup leaves
                    // B2BPaymentOptions at its default, which callers must not read as an empty
                    // option list.
                    getB2bPaymentOptionsResponse.B2BPaymentOptions = getTaxipayByPhoneNumberResponse.CustomerAssets;
                }
            }
            catch (Exception ex)
            {
                HandleApiException(getB2bPaymentOptionsResponse, ex,
                    errorMessage: TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ErrorOnGetAvailableB2BPaymentOptions"));
            }

            MobileLogger.Instance.LogCommunication($"{nameof(GetB2BPaymentOptionsByPhoneNumber)} API call execution finished. Result: {getB2bPaymentOptionsResponse.ToDebugString()}");
            return getB2bPaymentOptionsResponse;
        }

        /// <summary>
        /// Asks whether a payment of the given amount can be made from the asset, using the given
        /// cost center and phone number. This method copies no field from the reply itself, so
        /// whatever the wrapper reports about availability comes from HandleApiAnswer.
        /// </summary>
        public async Task<CheckPaymentAvailabilityAPIResponse> CheckPaymentAvailability(
            ServiceData.DTOs.Common.PaymentAssetType paymentAssetType, string paymentAssetId, double amount, string costCenter, string phoneNumber)
        {
            MobileLogger.Instance.LogDebug(TAG, $"CheckPaymentAvailability call.");

            CheckPaymentAvailabilityAPIResponse checkPaymentAvailabilityAPIResponse = new CheckPaymentAvailabilityAPIResponse();

            try
            {
                // amount is sent as given, as a double, and costCenter goes into CostCenterName.
                // The asset type is sent alongside the asset id, as in the cost-center lookup.
                ServiceData.DTOs.B2BPayment.CheckPaymentAvailabilityBirdieRequest checkPaymentAvailabilityRequest = CreateApiRequest(() => new ServiceData.DTOs.B2BPayment.CheckPaymentAvailabilityBirdieRequest
                    {
                        PaymentAssetId = paymentAssetId,
                        Amount = amount,
                        CostCenterName = costCenter,
                        PhoneNumber = phoneNumber,
                        AssetType = paymentAssetType
                    });

                MobileLogger.Instance.LogCommunication($"{nameof(CheckPaymentAvailability)} API call execution started. " +
                    $"RequestURL: {GeneratePostURLForMethod("CheckPaymentAvailability")}, Request: {checkPaymentAvailabilityRequest.ToDebugString()}");

                ServiceData.DTOs.B2BPayment.CheckPaymentAvailabilityBirdieResponse checkPaymentAvailabilityResponse = null;
                using (HTTPCommunicator httpCommunicator = new HTTPCommunicator())
                {
                    checkPaymentAvailabilityResponse = await httpCommunicator.Post<ServiceData.DTOs.B2BPayment.CheckPaymentAvailabilityBirdieRequest, ServiceData.DTOs.B2BPayment.CheckPaymentAvailabilityBirdieResponse>(
                        checkPaymentAvailabilityRequest,
                        GeneratePostURLForMethod("CheckPaymentAvailability"));
                }

                HandleApiAnswer(checkPaymentAvailabilityResponse, checkPaymentAvailabilityAPIResponse);
            }
            catch (Exception ex)
            {
                // The failure text is looked up by the key passed here for the current culture.
                HandleApiException(checkPaymentAvailabilityAPIResponse, ex,
                    errorMessage: TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ErrorOnValidateB2BPaymentMode"));
            }

            // This finish log runs after the catch block, so it is written whether the call
            // succeeded or failed.
            MobileLogger.Instance.LogCommunication($"{nameof(CheckPaymentAvailability)} API call execution finished. Result: {checkPaymentAvailabilityAPIResponse.ToDebugString()}");
            return checkPaymentAvailabilityAPIResponse;
        }

        #endregion
    }
}
