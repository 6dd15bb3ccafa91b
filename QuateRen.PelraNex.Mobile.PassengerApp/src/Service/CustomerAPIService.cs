using QuateRen.PelraNex.Mobile.Common.Auditor;
using QuateRen.PelraNex.Mobile.Common.Cache;
using QuateRen.PelraNex.Mobile.Common.Communication;
using QuateRen.PelraNex.Mobile.Common.Cryptography;
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;
using QuateRen.PelraNex.Mobile.Common.Exceptions;
using QuateRen.PelraNex.Mobile.Common.Extensions;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.Mobile.Common.Services;
using QuateRen.PelraNex.Mobile.Common.Watcher;
using QuateRen.PelraNex.Mobile.PassengerApp.Cache;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiRequests;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses;
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerAfterLoginStartData;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerBillingData;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerData;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerFavouriteLocations;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerLanguage;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerPreStartData;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerProfileRestoration;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerRates;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerRegistration;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerSimplePay;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerVoucher;
using QuateRen.PelraNex.ServiceData.DTOs.TermsAndConditions.Customer;
using QuateRen.PelraNex.ServiceData.DTOs.ToGenerate.CustomerApplicationStartValidation;
using Newtonsoft.Json;
using System.Net;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Service;

/// <summary>
/// Client for the customer endpoints. Each public call logs its start and finish and returns a
/// response object. Failures are caught and turned into translated messages, except for the
/// argument guards noted below.
/// </summary>
public class CustomerAPIService : ApiBase
{
    /// <summary>
    /// Tag passed to the LogDebug calls in this class. Communication log lines carry their own
    /// method names in the text and do not use it, so changing it only changes how debug lines are
    /// labelled.
    /// </summary>
    private const string TAG = "CustomerAPI";

    /// <summary>
    /// Both arguments go straight to ApiBase and nothing is stored here, so an instance carries no
    /// per-call state and the same object can be reused for any sequence of the calls below.
    /// </summary>
    public CustomerAPIService(string apiPath, PassengerAppPreferenceCache preferenceCacheInstance) : base(
        apiPath, preferenceCacheInstance)
    {
        MobileLogger.Instance.LogDebug(TAG, "CustomerAPIService instantiation.");
    }

    /// <summary>
    /// Sends the credentials together with device data, where the iOS VoIP token travels as
    /// ApnsToken. The result carries access and refresh tokens only after a successful answer, and
    /// the inactive flag is filled whether or not the call succeeded.
    /// </summary>
    public async Task<LoginCustomerAPIResponse> LoginCustomer(string username, string password, string phoneId, string firebaseToken,
        string platformInfo, string iosVoipToken)
    {
        MobileLogger.Instance.LogDebug(TAG, "LoginCustomer call.");
        // The result is created before the try block so the catch can fill the same object, and
        // the method returns it on every path instead of throwing.
        var result = new LoginCustomerAPIResponse();
        try
        {
            // The request is built through CreateApiRequest with a factory, so the base class can
            // fill the common request fields around these login values.
            var request = CreateApiRequest<LoginCustomerRequest>(() => new LoginCustomerRequest
            {
                UserName = username,
                Password = password,
                PhoneId = phoneId,
                FirebaseToken = firebaseToken,
                PlatformInfo = platformInfo,
                ApnsToken = iosVoipToken
            });
            // The endpoint name comes from nameof, so renaming this method also changes the URL it
            // calls; any rename has to match a server route of the same name.
            var requestUrl = GeneratePostURLForMethod(nameof(LoginCustomer));
            // Only the URL is logged for login, not the request, so the password is not written to
            // the communication log.
            MobileLogger.Instance.LogCommunication($"{nameof(LoginCustomer)} API call execution started. " +
                                                   $"RequestURL: {requestUrl}");
            // Declared outside the using block so the answer is still readable after the
            // communicator has been disposed.
            LoginCustomerResponse? loginApiAnswer = null;
            // The communicator is disposed right after the call. Each request uses its own
            // instance and none is shared between calls.
            using (var httpCommunicator = new HTTPCommunicator())
            {
                loginApiAnswer = await httpCommunicator.Post<LoginCustomerRequest, LoginCustomerResponse>(request, requestUrl);
            }
            // HandleApiAnswer sets Success and the error fields on result. The tokens are copied
            // only when it reports success.
            HandleApiAnswer(loginApiAnswer, result);
            if (result.Success)
            {
                // On failure these two properties are not touched, so the caller sees whatever
                // defaults the result type gives them.
                result.AccessToken = loginApiAnswer.AccessToken;
                result.RefreshToken = loginApiAnswer.RefreshToken;
            }
            // The null-conditional read yields a nullable bool, and the comparison with true folds
            // it to a plain bool. With no answer, null == true gives false; with an answer whose
            // flag is true, the result is true.
            result.IsCustomerInactive = loginApiAnswer?.IsCustomerInactive == true;
        }
        catch (Exception ex)
        {
            // Every exception, including network and parsing errors, becomes a failed result
            // carrying this translated message. The method does not rethrow.
            HandleApiException(result, ex, TranslationManager.InstanceInIOCContainer
                .GetTranslationByKeyForCurrentCulture("ErrorMessageOnLoginCustomer"));
        }

        // This runs after the catch, so the finish line is written for both successful and failed
        // results.
        MobileLogger.Instance.LogCommunication($"LoginCustomer API call execution finished. Result: {result.ToDebugString()}");
        return result;
    }

    /// <summary>
    /// Starts registration for a phone: the device identity, app download time, phone number and
    /// its country code go to the server, and the new customer id comes back on success.
    /// </summary>
    public async Task<CustomerRegistrationAPIResponse> RegisterCustomer(string uniquePhoneID, DateTime appDownloadTime, string phoneNumber,
        string countryCode)
    {
        MobileLogger.Instance.LogDebug(TAG, "RegisterCustomer call.");
        // The result object is returned even when the call throws, carrying the translated
        // ErrorOccuredOnCustomerSave text filled in by HandleApiException.
        var result = new CustomerRegistrationAPIResponse();
        try
        {
            // The four arguments map one to one onto the request, with the unique phone id sent as
            // PhoneIdentity and the country code as PhoneNumberCountryCode.
            var request = CreateApiRequest<RegistrationRequest>(() => new RegistrationRequest()
            {
                PhoneIdentity = uniquePhoneID,
                AppDownloadTime = appDownloadTime,
                PhoneNumber = phoneNumber,
                PhoneNumberCountryCode = countryCode
            });
            // As with login, the route is derived from the method name, so it stays
            // RegisterCustomer only while the method keeps that name.
            var requestUrl = GeneratePostURLForMethod(nameof(RegisterCustomer));
            // Unlike the login call, the full request is written to the communication log through
            // ToDebugString, next to the URL.
            MobileLogger.Instance.LogCommunication($"{nameof(RegisterCustomer)} API call execution started. " +
                                                           $"RequestURL: {requestUrl}, " +
                                                           $"Request: {request.ToDebugString()}");
            // Kept outside the using block so HandleApiAnswer and the mapping below can read it
            // after disposal.
            RegistrationResponse apiResponse = null;
            using (var httpCommunicator = new HTTPCommunicator())
            {
                apiResponse = await httpCommunicator.Post<RegistrationRequest, RegistrationResponse>(request, requestUrl);
            }
            HandleApiAnswer(apiResponse, result);
            if (result.Success)
            {
                // CustomerID is set only when result.Success is true; a failed call leaves it at
                // its default, so callers should check Success before using the id.
                result.CustomerID = apiResponse.CustomerId;
            }
        }
        catch (Exception ex)
        {
            // Any exception in building, posting or mapping lands here and becomes a failed result
            // with this translation.
            HandleApiException(result, ex, TranslationManager.InstanceInIOCContainer
                .GetTranslationByKeyForCurrentCulture("ErrorOccuredOnCustomerSave"));
        }

        // Logs the result after both the success and the exception paths, so the log always closes
        // the call started above.
        MobileLogger.Instance.LogCommunication($"RegisterCustomer API call execution finished. " +
                                               $"Result: {result.ToDebugString()}");
        return result;
    }

    /// <summary>
    /// Checks the registration code the user entered for a customer and device. A successful answer
    /// says whether the customer already exists and returns the user name and a masked e-mail
    /// address.
    /// </summary>
    public async Task<ValidateRegistrationCodeAPIResponse> ValidateRegistrationCode(long customerId, string regCode,
        string phoneUniqueID)
    {
        // The registration code itself is written to the debug log here.
        MobileLogger.Instance.LogDebug(TAG, "ValidateRegistrationCode call. RegistrationCode: " + regCode);
        // Created outside the try block so the catch can fill it with the translated
        // ErrorMessageOnValidateRegistrationCode text.
        var result = new ValidateRegistrationCodeAPIResponse();
        try
        {
            // The code, device identity and customer id are all sent in one request; the customer
            // id is the one the caller passes in.
            var request = CreateApiRequest<ValidateRegistrationCodeRequest>(() => new ValidateRegistrationCodeRequest()
            {
                Code = regCode,
                PhoneIdentity = phoneUniqueID,
                CustomerId = customerId,
            });
            var requestUrl = GeneratePostURLForMethod(nameof(ValidateRegistrationCode));
            MobileLogger.Instance.LogCommunication($"{nameof(ValidateRegistrationCode)} API call execution started. " +
                                                           $"RequestURL: {requestUrl}, " +
                                                           $"Request: {request.ToDebugString()}");
            ValidateRegistrationCodeResponse apiResponse = null;
            using (var httpCommunicator = new HTTPCommunicator())
            {
                // Uses the default error handling mode, unlike the polling calls later in this
                // class.
                apiResponse = await httpCommunicator.Post<ValidateRegistrationCodeRequest, ValidateRegistrationCodeResponse>(request, requestUrl);
            }
            HandleApiAnswer(apiResponse, result);
            // This branch checks the server's Success flag directly, not result.Success as most
            // other calls do.
            if (apiResponse.Success)
            {
                // These three fields are only copied inside the success branch; when the answer
                // reports failure they keep their defaults.
                result.IsExistingCustomer = apiResponse.IsExistingCustomer;
                result.UserName = apiResponse.UserName;
                result.MaskedEmailAddress = apiResponse.MaskedEmailAddress;
            }
        }
        catch (Exception ex)
        {
            HandleApiException(result, ex, TranslationManager.InstanceInIOCContainer
                .GetTranslationByKeyForCurrentCulture("ErrorMessageOnValidateRegistrationCode"));
        }

        MobileLogger.Instance.LogCommunication($"ValidateRegistrationCode API call execution finished. " +
                                               $"Result: {result.ToDebugString()}");
        return result;
    }

    /// <summary>
    /// Fetches the logged-in customer's profile. No arguments are taken, so the customer is
    /// identified only by what CreateApiRequest or the communicator add to the call.
    /// </summary>
    public async Task<GetCustomerDataAPIResponse> GetCustomerData()
    {
        MobileLogger.Instance.LogDebug(TAG, "GetCustomerData call.");
        var result = new GetCustomerDataAPIResponse();
        try
        {
            // The factory sets no fields; the request is sent with whatever CreateApiRequest puts
            // into it.
            var request = CreateApiRequest<GetCustomerDataRequest>(() => new GetCustomerDataRequest());
            string requestUrl = GeneratePostURLForMethod(nameof(GetCustomerData));
            MobileLogger.Instance.LogCommunication($"{nameof(GetCustomerData)} API call execution started. " +
                                                   $"RequestURL: {requestUrl}, " +
                                                   $"Request: {request.ToDebugString()}");
            GetCustomerDataResponse? getCustomerDataApiAnswer = null;
            using (var httpCommunicator = new HTTPCommunicator())
            {
                // The generic arguments fix the request and answer types; the answer is parsed
                // into GetCustomerDataResponse.
                getCustomerDataApiAnswer = await httpCommunicator.Post<GetCustomerDataRequest, GetCustomerDataResponse>(request, requestUrl);
            }
            HandleApiAnswer(getCustomerDataApiAnswer, result);
            // The condition is the answer's own flag, so CustomerData is copied whenever the
            // server reported success, independent of how result.Success was set.
            if (getCustomerDataApiAnswer.Success)
            {
                // The DTO from the answer is handed over as it is, with no mapping to an app
                // entity.
                result.CustomerData = getCustomerDataApiAnswer.CustomerData;
            }
        }
        catch (Exception ex)
        {
            HandleApiException(result, ex, TranslationManager.InstanceInIOCContainer
                .GetTranslationByKeyForCurrentCulture("ErrorMessageOnGetCustomerData"));
        }

        MobileLogger.Instance.LogCommunication($"GetCustomerData API call execution finished. Result: {result.ToDebugString()}");
        return result;
    }

    /// <summary>
    /// Sends an edited profile back to the server. The app entity is converted with MapToDTO, and
    /// the answer's Message is returned on success.
    /// </summary>
    public async Task<UpdateCustomerDataAPIResponse> UpdateCustomerData(Entites.CustomerData customerData)
    {
        MobileLogger.Instance.LogDebug(TAG, "UpdateCustomerData call.");
        var result = new UpdateCustomerDataAPIResponse();
        try
        {
            // A null customerData sends a request whose CustomerData is null, because of the
            // null-conditional mapping.
            var request = CreateApiRequest<UpdateCustomerDataRequest>(() => new UpdateCustomerDataRequest()
            {
                CustomerData = customerData?.MapToDTO(),
            });
            // The route is the method name, UpdateCustomerData.
            string requestUrl = GeneratePostURLForMethod(nameof(UpdateCustomerData));
            MobileLogger.Instance.LogCommunication($"{nameof(UpdateCustomerData)} API call execution started. " +
                                                   $"RequestURL: {requestUrl}, " +
                                                   $"Request: {request.ToDebugString()}");
            UpdateCustomerDataResponse? updateCustomerDataAPIAnswer = null;
            using (var httpCommunicator = new HTTPCommunicator())
            {
                // Posted with the default error handling mode.
                updateCustomerDataAPIAnswer = await httpCommunicator.Post<UpdateCustomerDataRequest, UpdateCustomerDataResponse>(request, requestUrl);
            }
            HandleApiAnswer(updateCustomerDataAPIAnswer, result);
            // Like GetCustomerData, the branch reads the answer's Success flag, not
            // result.Success.
            if (updateCustomerDataAPIAnswer.Success)
            {
                // Message is the only field copied from the answer; a failed call leaves it at its
                // default.
                result.Message = updateCustomerDataAPIAnswer.Message;
            }
        }
        catch (Exception ex)
        {
            // The GetCustomerData translation key is reused for update failures, and the finish
            // log below names GetCustomerData too.
            HandleApiException(result, ex, TranslationManager.InstanceInIOCContainer
                .GetTranslationByKeyForCurrentCulture("ErrorMessageOnGetCustomerData"));
        }

        MobileLogger.Instance.LogCommunication($"GetCustomerData API call execution finished. Result: {result.ToDebugString()}");
        return result;
    }

    /// <summary>
    /// Asks the server to delete the logged-in customer. No argument is taken, and the result
    /// carries only the status set by HandleApiAnswer or HandleApiException.
    /// </summary>
    public async Task<DeleteCustomerAPIResponse> DeleteCustomer()
    {
        MobileLogger.Instance.LogDebug(TAG, "DeleteCustomer call.");
        var result = new DeleteCustomerAPIResponse();
        try
        {
            // An empty request is sent; nothing in this method names which customer is deleted.
            var request = CreateApiRequest<DeleteCustomerRequest>(() => new DeleteCustomerRequest());
            string requestUrl = GeneratePostURLForMethod(nameof(DeleteCustomer));
            MobileLogger.Instance.LogCommunication($"{nameof(DeleteCustomer)} API call execution started. " +
                                                   $"RequestURL: {requestUrl}, " +
                                                   $"Request: {request.ToDebugString()}");
            // Declared before the using block so it survives the communicator's disposal.
            DeleteCustomerResponse? DeleteCustomerAPIAnswer = null;
            using (var httpCommunicator = new HTTPCommunicator())
            {
                // The route is DeleteCustomer, taken from the method name.
                DeleteCustomerAPIAnswer = await httpCommunicator.Post<DeleteCustomerRequest, DeleteCustomerResponse>(request, requestUrl);
            }
            HandleApiAnswer(DeleteCustomerAPIAnswer, result);
            // The answer's Success is read and discarded. Only HandleApiAnswer decides the outcome
            // of the delete.
            _ = DeleteCustomerAPIAnswer.Success;
        }
        catch (Exception ex)
        {
            // The delete call reuses the GetCustomerData error key and log text.
            HandleApiException(result, ex, TranslationManager.InstanceInIOCContainer
                .GetTranslationByKeyForCurrentCulture("ErrorMessageOnGetCustomerData"));
        }

        MobileLogger.Instance.LogCommunication($"GetCustomerData API call execution finished. Result: {result.ToDebugString()}");
        return result;
    }

    /// <summary>
    /// This method returns the raw HttpResponseMessage rather than an API response object. The
    /// caller checks the status code and reads the image body itself.
    /// </summary>
    public async Task<HttpResponseMessage> GetCustomerImage()
    {
        // Only a debug line is written here; the communication log entries come from inside the
        // try block.
        MobileLogger.Instance.LogDebug(TAG, "GetCustomerImage call.");
        // The preset 500 status is what the caller gets if anything below throws, so a failure
        // looks like a failed HTTP call rather than a null.
        var responseMessage = new HttpResponseMessage()
        {
            StatusCode = HttpStatusCode.InternalServerError
        };

        try
        {
            // The URL comes from the same helper the POST calls use but is passed to GetData, and
            // no request object is built for this call.
            var requestUrl = GeneratePostURLForMethod(nameof(GetCustomerImage));
            MobileLogger.Instance.LogCommunication($"{nameof(GetCustomerImage)} API call execution started. " +
                                                   $"RequestURL: {requestUrl}");
            // The returned HttpResponseMessage is IDisposable and is not disposed in this method,
            // so disposing it is up to the caller.
            using (var httpCommunicator = new HTTPCommunicator())
            {
                // A successful call replaces the preset 500 message with the real response,
                // whatever status code it carries.
                responseMessage = await httpCommunicator.GetData(requestUrl);
            }
            // Only the success flag is logged, not the status code or the image body.
            MobileLogger.Instance.LogCommunication($"{nameof(GetCustomerImage)} API call execution finished. " +
                                                   $"Result: Success={responseMessage.IsSuccessStatusCode}");
        }
        catch (Exception ex)
        {
            // No translated message is produced here. The exception only reaches the log, and the
            // caller sees the preset 500 response.
            MobileLogger.Instance.LogCommunication($"{nameof(GetCustomerImage)} API call execution exception. " +
                                                   $"RequestURL: GetCustomerImage, Exception: {ex.Message}");
        }

        // The caller gets either the server's response or the preset 500 message, never null.
        return responseMessage;
    }

    /// <summary>
    /// Uploads the image stored at path. The whole file is read into memory first and posted as a
    /// byte array; on success the answer's Message is returned.
    /// </summary>
    public async Task<UploadCustomerImageAPIResponse> PostCustomerImage(string path)
    {
        MobileLogger.Instance.LogDebug(TAG, "PostCustomerImage call.");
        // Filled by HandleApiAnswer, or by HandleApiException when reading the file or posting it
        // throws.
        var result = new UploadCustomerImageAPIResponse();
        try
        {
            // The file is read inside the try block, so a missing or unreadable path ends up as a
            // translated error result, not as an exception.
            var imageBytes = File.ReadAllBytes(path);
            // The route is PostCustomerImage, from nameof.
            var requestUrl = GeneratePostURLForMethod(nameof(PostCustomerImage));
            MobileLogger.Instance.LogCommunication($"{nameof(PostCustomerImage)} API call execution started. " +
                                                   $"RequestURL: {requestUrl}");
            // The initial value is replaced by the PostImage answer below, so it only matters if
            // the assignment inside the using block never runs.
            UploadCustomerImageResponse apiResponse = new UploadCustomerImageResponse()!;
            using (var httpCommunicator = new HTTPCommunicator())
            {
                // The image is posted as raw bytes through PostImage, not as a JSON request built
                // by CreateApiRequest.
                apiResponse = await httpCommunicator.PostImage<UploadCustomerImageResponse>(requestUrl, imageBytes);
            }
            // The answer's status is applied to the app-side result before Message is copied.
            HandleApiAnswer(apiResponse, result);
            if (result.Success)
            {
                // Copied only when result.Success is true.
                result.Message = apiResponse.Message;
            }
        }
        catch (Exception ex)
        {
            // Image upload failures reuse the registration-done error translation.
            HandleApiException(result, ex, TranslationManager.InstanceInIOCContainer
                .GetTranslationByKeyForCurrentCulture("ErrorMessageOnCustomerRegistrationDone"));
        }
        // Logged after the catch, so failures caused by an unreadable file are recorded here too.
        MobileLogger.Instance.LogCommunication($"{nameof(PostCustomerImage)} API call execution finished. Result: {result?.ToDebugString()}");
        return result;
    }


    /// <summary>
    /// Completes registration with the profile data and the terms and conditions the user accepted.
    /// The answer's RegistrationBlockingErrorCode is returned to the caller.
    /// </summary>
    public async Task<CustomerRegistrationDoneAPIResponse> FinishRegistration(string phoneUniqueID, long customerID, string firstName,
        string lastName, string email, bool isProfileCreationAllowed, bool isNewsLetterAllowed, long activeTermAndConditionId,
        long? nextTermAndConditionId, DateTime termAndConditionAcceptTime)
    {
        MobileLogger.Instance.LogDebug(TAG, "FinishRegistration call. ");
        // Created before the try so the translated ErrorMessageOnCustomerRegistrationDone text can
        // be set on it by the catch.
        var result = new CustomerRegistrationDoneAPIResponse();
        try
        {
            // The profile fields go into a nested CustomerRegistration object, while the device
            // identity stays on the outer request. nextTermAndConditionId is passed through as it
            // is, so null is sent as null.
            var request = CreateApiRequest<CustomerRegistrationDoneRequest>(() => new CustomerRegistrationDoneRequest()
            {
                PhoneIdentity = phoneUniqueID,
                CustomerData = new CustomerRegistration()
                {
                    CustomerId = customerID,
                    FirstName = firstName,
                    LastName = lastName,
                    Email = email,
                    IsNewsLetterAllowed = isNewsLetterAllowed,
                    IsProfileCreateAllowed = isProfileCreationAllowed,
                    ActiveTermAndConditionId = activeTermAndConditionId,
                    PublishedNextTermAndConditionId = nextTermAndConditionId,
                    TermAndConditionAcceptTime = termAndConditionAcceptTime
                }
            });
            // The server endpoint is named CustomerRegistrationDone, not after this method, so
            // nameof cannot be used here.
            var requestUrl = GeneratePostURLForMethod("CustomerRegistrationDone");
            // The log names the method, FinishRegistration, even though the route is
            // CustomerRegistrationDone.
            MobileLogger.Instance.LogCommunication($"{nameof(FinishRegistration)} API call execution started. " +
                                                           $"RequestURL: {requestUrl}, " +
                                                           $"Request: {request.ToDebugString()}");
            // Kept outside the using block so it can be read after the communicator is disposed.
            CustomerRegistrationDoneResponse apiResponse = null;
            using (var httpCommunicator = new HTTPCommunicator())
            {
                apiResponse = await httpCommunicator.Post<CustomerRegistrationDoneRequest, CustomerRegistrationDoneResponse>(request, requestUrl);
            }
            // HandleApiAnswer runs first, then the blocking code is copied outside any success
            // check.
            HandleApiAnswer(apiResponse, result);
            // RegistrationBlockingErrorCode is copied without checking Success, so a blocking code
            // reaches the caller alongside a failed result.
            result.RegistrationBlockingErrorCode = apiResponse.RegistrationBlockingErrorCode;
        }
        catch (Exception ex)
        {
            // Exceptions become a failed result with the registration-done translation instead of
            // reaching the caller.
            HandleApiException(result, ex, TranslationManager.InstanceInIOCContainer
                .GetTranslationByKeyForCurrentCulture("ErrorMessageOnCustomerRegistrationDone"));
        }

        // The finish line includes the blocking code through the result's debug string.
        MobileLogger.Instance.LogCommunication($"FinishRegistration API call execution finished. "
                                               + $"Result: {result.ToDebugString()}");
        return result;
    }

    /// <summary>
    /// Refuses a registration that was started from another device. It posts the same phone data as
    /// RegisterCustomer and returns a new customer id on success plus whether the login was already
    /// confirmed.
    /// </summary>
    public async Task<RefuseRegistrationFromAnotherDeviceAPIResponse> RefuseRegistration(string phoneUniqueID, string phoneNumber,
        string countryCode, DateTime appDownloadTime)
    {
        MobileLogger.Instance.LogDebug(TAG, "RefuseRegistration call. ");
        // Returned on every path; the catch fills it with the refuse-registration translation.
        var result = new RefuseRegistrationFromAnotherDeviceAPIResponse();
        try
        {
            // The phone number, country code, device identity and download time match the fields
            // RegisterCustomer sends.
            var request = CreateApiRequest<DeniedRegistrationRequest>(() => new DeniedRegistrationRequest()
            {
                PhoneIdentity = phoneUniqueID,
                PhoneNumberCountryCode = countryCode,
                PhoneNumber = phoneNumber,
                AppDownloadTime = appDownloadTime
            });
            // The server endpoint is DeniedRegistration, which differs from the method name.
            var requestUrl = GeneratePostURLForMethod("DeniedRegistration");
            // The log names the method, RefuseRegistration, while the URL points to
            // DeniedRegistration.
            MobileLogger.Instance.LogCommunication($"{nameof(RefuseRegistration)} API call execution started. " +
                                                           $"RequestURL: {requestUrl}, " +
                                                           $"Request: {request.ToDebugString()}");
            DeniedRegistrationResponse apiResponse = null;
            using (var httpCommunicator = new HTTPCommunicator())
            {
                // Posted with the default error handling mode.
                apiResponse = await httpCommunicator.Post<DeniedRegistrationRequest, DeniedRegistrationResponse>(request, requestUrl);
            }
            HandleApiAnswer(apiResponse, result);
            // Reads the answer's own Success flag, not result.Success.
            if (apiResponse.Success)
            {
                // NewCustomerId is only copied in this branch; a failure leaves it at its default.
                result.NewCustomerId = apiResponse.NewCustomerId;
            }
            // IsLoginAlreadyConfirmed is set even when the call failed, defaulting to false when
            // there is no answer. NewCustomerId is set only on success.
            result.IsLoginAlreadyConfirmed = apiResponse?.IsLoginAlreadyConfirmed ?? false;
        }
        catch (Exception ex)
        {
            HandleApiException(result, ex, TranslationManager.InstanceInIOCContainer
                .GetTranslationByKeyForCurrentCulture("ErrorMessageOnRefuseRegistrationFromAnotherDevice"));
        }

        MobileLogger.Instance.LogCommunication($"RefuseRegistration API call execution finished. " +
                                               $"Result: {result.ToDebugString()}");
        return result;
    }

    /// <summary>
    /// Asks whether the login for a user name is still under confirmation. On success the result
    /// carries IsUnderConfirmation; on failure it keeps its default.
    /// </summary>
    public async Task<PollLoginStateAPIResponse> PollLoginState(string userName)
    {
        MobileLogger.Instance.LogDebug(TAG, "PollLoginState call. ");
        // Even with error suppression in the communicator, exceptions thrown here still become a
        // failed result through the catch below.
        var result = new PollLoginStateAPIResponse();
        try
        {
            // The user name is the only field this method sets on the request.
            var request = CreateApiRequest<PollLoginStateRequest>(() => new PollLoginStateRequest()
            {
                UserName = userName
            });
            // The route is PollLoginState, taken from the method name.
            string requestUrl = GeneratePostURLForMethod(nameof(PollLoginState));
            MobileLogger.Instance.LogCommunication($"{nameof(PollLoginState)} API call execution started. " +
                                                   $"RequestURL: {requestUrl}, " +
                                                   $"Request: {request.ToDebugString()}");
            PollLoginStateResponse? pollLoginStateApiAnswer = null;
            using (var httpCommunicator = new HTTPCommunicator())
            {
                // Silent mode is passed because this endpoint is polled repeatedly. Error handling
                // in the communicator is told not to surface each failed poll.
                pollLoginStateApiAnswer = await httpCommunicator.Post<PollLoginStateRequest, PollLoginStateResponse>(request, requestUrl,
                    ApiErrorHandlingMode.SuppressError);
            }
            // The answer's status is applied to the result before the flag is read.
            HandleApiAnswer(pollLoginStateApiAnswer, result);
            // The condition reads the answer's Success flag directly, not result.Success.
            if (pollLoginStateApiAnswer.Success)
            {
                // Copied only inside this branch.
                result.IsUnderConfirmation = pollLoginStateApiAnswer.IsUnderConfirmation;
            }
        }
        catch (Exception ex)
        {
            HandleApiException(result, ex, TranslationManager.InstanceInIOCContainer
                .GetTranslationByKeyForCurrentCulture("ErrorMessageOnPollLoginState"));
        }

        MobileLogger.Instance.LogCommunication($"PollLoginState API call execution finished. Result: {result.ToDebugString()}");
        return result;
    }

    /// <summary>
    /// Asks the server to send the registration code again for a customer and device. The result
    /// carries only the status set by HandleApiAnswer or HandleApiException.
    /// </summary>
    public async Task<ResendRegistrationCodeAPIResponse> ResendRegistrationCode(long customerID, string phoneUniqueID)
    {
        MobileLogger.Instance.LogDebug(TAG, "ResendRegistrationCode call.");
        var result = new ResendRegistrationCodeAPIResponse();
        try
        {
            // The device identity is sent as PhoneId here, while the other registration calls use
            // PhoneIdentity.
            var request = CreateApiRequest<ResendRegistrationCodeRequest>(() => new ResendRegistrationCodeRequest()
            {
                CustomerId = customerID,
                PhoneId = phoneUniqueID,
            });
            // The route is ResendRegistrationCode, from nameof.
            var requestUrl = GeneratePostURLForMethod(nameof(ResendRegistrationCode));
            MobileLogger.Instance.LogCommunication($"{nameof(ResendRegistrationCode)} API call execution started. " +
                                                           $"RequestURL: {requestUrl}, " +
                                                           $"Request: {request.ToDebugString()}");
            ResendRegistrationCodeResponse? apiResponse = null;
            using (var httpCommunicator = new HTTPCommunicator())
            {
                apiResponse = await httpCommunicator.Post<ResendRegistrationCodeRequest, ResendRegistrationCodeResponse>(request, requestUrl);
            }
            // No answer fields are copied; the caller learns only success or failure and the error
            // details.
            HandleApiAnswer(apiResponse, result);
        }
        catch (Exception ex)
        {
            HandleApiException(result, ex, TranslationManager.InstanceInIOCContainer
                .GetTranslationByKeyForCurrentCulture("ErrorMessageOnResendRegistrationCode"));
        }

        MobileLogger.Instance.LogCommunication($"ResendRegistrationCode API call execution finished. "
                                               + $"Result: {result.ToDebugString()}");
        return result;
    }

    /// <summary>
    /// isBankCard is accepted but never placed in the request. Only SimplePayRegistrationId ties
    /// the billing data to a card.
    /// </summary>
    public async Task<UpdateBillingInformationAPIResponse> UpdateBillingInformation(bool isBankCard, long? simplePayRegistrationId,
        long? billingInformationId, string billingName, string taxNumber, string countryCode, string zipCode, string city, string street,
        string taxCountryCode)
    {
        // Only the method name is logged at debug level; the billing fields appear later in the
        // communication log through the request's debug string.
        MobileLogger.Instance.LogDebug(TAG, "UpdateBillingInformation call.");
        var result = new UpdateBillingInformationAPIResponse();
        try
        {
            // billingInformationId.GetValueOrDefault() turns a missing id into 0: null gives Id 0,
            // and an id of 15 gives 15. The remaining arguments are copied field by field, with
            // countryCode going to AddressCountryCode and taxCountryCode to TaxNumberCountryCode.
            var request = CreateApiRequest<UpdateBillingInformationRequest>(() => new UpdateBillingInformationRequest()
            {
                BillingInformation = new()
                {
                    Id = billingInformationId.GetValueOrDefault(),
                    BillingName = billingName,
                    TaxNumber = taxNumber,
                    AddressCountryCode = countryCode,
                    AddressZipCode = zipCode,
                    AddressCity = city,
                    AddressStreet = street,
                    TaxNumberCountryCode = taxCountryCode
                },
                SimplePayRegistrationId = simplePayRegistrationId,
            });
            // The route is UpdateBillingInformation, taken from the method name.
            var requestUrl = GeneratePostURLForMethod(nameof(UpdateBillingInformation));
            // This log line names the request type rather than the method, and the finish log uses
            // the method name.
            MobileLogger.Instance.LogCommunication($"{nameof(UpdateBillingInformationRequest)} API call execution started. " +
                                                           $"RequestURL: {requestUrl}, " +
                                                           $"Request: {request.ToDebugString()}");
            UpdateBillingInformationResponse? apiResponse = null;
            using (var httpCommunicator = new HTTPCommunicator())
            {
                // Posted with the default error handling mode.
                apiResponse = await httpCommunicator.Post<UpdateBillingInformationRequest, UpdateBillingInformationResponse>(request, requestUrl);
            }
            // No answer fields are copied; only the status matters to the caller.
            HandleApiAnswer(apiResponse, result);
        }
        catch (Exception ex)
        {
            // Failures get the ErrorMessageOnCreateBillingInformation translation.
            HandleApiException(result, ex, TranslationManager.InstanceInIOCContainer
                .GetTranslationByKeyForCurrentCulture("ErrorMessageOnCreateBillingInformation"));
        }

        // Written after both success and failure paths.
        MobileLogger.Instance.LogCommunication($"UpdateBillingInformation API call execution finished. "
                                               + $"Result: {result.ToDebugString()}");
        return result;
    }

    /// <summary>
    /// Renames a stored payment mode. The app-side request supplies the new name and the payment
    /// registration id, which are copied into the server DTO.
    /// </summary>
    public async Task<UpdatePaymentModeNameAPIResponse> UpdatePaymentmodeName(UpdatePaymentModeNameAPIRequest request)
    {
        // Captured once and reused for the debug line, the URL and both communication log lines,
        // so they all follow the method's name.
        var methodName = nameof(UpdatePaymentmodeName);
        MobileLogger.Instance.LogDebug(TAG, $"{methodName} call.");
        // This guard runs before the try block, so a null request throws to the caller and is not
        // turned into a translated error.
        request.ThrowIfNull(nameof(request));
        // Created only after the guard, so a null request never reaches this point.
        var result = new UpdatePaymentModeNameAPIResponse();
        try
        {
            // Only NewName and SimplePayRegistrationId are taken from the app request.
            var requestDTO = CreateApiRequest<UpdatePaymentmodeNameRequest>(() => new UpdatePaymentmodeNameRequest()
            {
                NewName = request.NewName,
                SimplePayRegistrationId = request.SimplePayRegistrationId
            });
            // The route is the method name as spelled, UpdatePaymentmodeName.
            var requestUrl = GeneratePostURLForMethod(methodName);
            MobileLogger.Instance.LogCommunication($"{methodName} API call execution started. " +
                                                           $"RequestURL: {requestUrl}, " +
                                                           $"Request: {requestDTO.ToDebugString()}");
            UpdatePaymentmodeNameResponse? apiResponse = null;
            using (var httpCommunicator = new HTTPCommunicator())
            {
                // Posted with the default error handling mode.
                apiResponse = await httpCommunicator.Post<UpdatePaymentmodeNameRequest, UpdatePaymentmodeNameResponse>(requestDTO, requestUrl);
            }
            // The result carries only the status from HandleApiAnswer; no fields are copied from
            // the answer.
            HandleApiAnswer(apiResponse, result);
        }
        catch (Exception ex)
        {
            HandleApiException(result, ex, TranslationManager.InstanceInIOCContainer
                .GetTranslationByKeyForCurrentCulture("ErrorMessageOnUpdatePaymentModeName"));
        }

        MobileLogger.Instance.LogCommunication($"{methodName} API call execution finished. "
                                               + $"Result: {result.ToDebugString()}");
        return result;
    }

    /// <summary>
    /// Creates a billing record. The app-side request supplies the billing fields, the payment
    /// registration id and whether it is a bank card.
    /// </summary>
    public async Task<CreateBillingInformationAPIResponse> CreateBillingInformation(CreateBillingInformationAPIRequest request)
    {
        // Used for the debug line, URL and log lines alike.
        var methodName = nameof(CreateBillingInformation);
        MobileLogger.Instance.LogDebug(TAG, $"{methodName} call.");
        // Both guards run outside the try block. A null request or a null BillingInformation
        // throws to the caller rather than returning a failed result.
        request.ThrowIfNull(nameof(request));
        request.BillingInformation.ThrowIfNull(nameof(request.BillingInformation));
        // Created after both guards, so it exists only when the request and its BillingInformation
        // are present.
        var result = new CreateBillingInformationAPIResponse();
        try
        {
            // Only the listed billing fields are copied into the DTO. The Id of the incoming
            // BillingInformation is not sent, because this call creates a new record.
            var DTORequest = CreateApiRequest<CreateBillingInformationRequest>(() => new CreateBillingInformationRequest()
            {
                BillingInformation = new BillingInformation()
                {
                    BillingName = request.BillingInformation.BillingName,
                    TaxNumber = request.BillingInformation.TaxNumber,
                    AddressCountryCode = request.BillingInformation.AddressCountryCode,
                    AddressZipCode = request.BillingInformation.AddressZipCode,
                    AddressCity = request.BillingInformation.AddressCity,
                    AddressStreet = request.BillingInformation.AddressStreet,
                    TaxNumberCountryCode = request.BillingInformation.TaxNumberCountryCode
                },
                SimplepayRegistrationId = request.SimplePayRegistrationId,
                IsBankCard = request.IsBankCard
            });
            // The route is CreateBillingInformation, from the captured method name.
            var requestUrl = GeneratePostURLForMethod(methodName);
            MobileLogger.Instance.LogCommunication($"{methodName} API call execution started. " +
                                                           $"RequestURL: {requestUrl}, " +
                                                           $"Request: {DTORequest.ToDebugString()}");
            CreateBillingInformationResponse? apiResponse = null;
            using (var httpCommunicator = new HTTPCommunicator())
            {
                // Posted with the default error handling mode.
                apiResponse = await httpCommunicator.Post<CreateBillingInformationRequest, CreateBillingInformationResponse>(DTORequest, requestUrl);
            }
            // No fields are copied back; callers rely on Success and the error details.
            HandleApiAnswer(apiResponse, result);
        }
        catch (Exception ex)
        {
            // Failures get the ErrorMessageOnCreateBillingInformation translation, the same key
            // UpdateBillingInformation uses.
            HandleApiException(result, ex, TranslationManager.InstanceInIOCContainer
                .GetTranslationByKeyForCurrentCulture("ErrorMessageOnCreateBillingInformation"));
        }

        // Logged after both the success and the exception paths.
        MobileLogger.Instance.LogCommunication($"{methodName} API call execution finished. "
                                               + $"Result: {result.ToDebugString()}");
        return result;
    }

    /// <summary>
    /// Deletes a billing record by id. The app-side request carries only BillingInformationId,
    /// which is copied into the server DTO.
    /// </summary>
    public async Task<DeleteBillingInformationAPIResponse> DeleteBillingInformation(DeleteBillingInformationAPIRequest request)
    {
        var methodName = nameof(DeleteBillingInformation);
        MobileLogger.Instance.LogDebug(TAG, $"{methodName} call.");
        // This guard sits before the try block, so a null request throws to the caller rather than
        // coming back as a failed result.
        request.ThrowIfNull(nameof(request));
        var result = new DeleteBillingInformationAPIResponse();
        try
        {
            // BillingInformationId is the only field sent.
            var DTORequest = CreateApiRequest<DeleteBillingInformationRequest>(() => new DeleteBillingInformationRequest()
            {
                BillingInformationId = request.BillingInformationId
            });
            // The route is DeleteBillingInformation, from the captured method name.
            var requestUrl = GeneratePostURLForMethod(methodName);
            MobileLogger.Instance.LogCommunication($"{methodName} API call execution started. " +
                                                           $"RequestURL: {requestUrl}, " +
                                                           $"Request: {DTORequest.ToDebugString()}");
            DeleteBillingInformationResponse? apiResponse = null;
            using (var httpCommunicator = new HTTPCommunicator())
            {
                // Posted with the default error handling mode.
                apiResponse = await httpCommunicator.Post<DeleteBillingInformationRequest, DeleteBillingInformationResponse>(DTORequest, requestUrl);
            }
            // The result carries only the status set here or by the catch.
            HandleApiAnswer(apiResponse, result);
        }
        catch (Exception ex)
        {
            HandleApiException(result, ex, TranslationManager.InstanceInIOCContainer
                .GetTranslationByKeyForCurrentCulture("ErrorMessageOnDeleteBillingInformation"));
        }

        MobileLogger.Instance.LogCommunication($"{methodName} API call execution finished. "
                                               + $"Result: {result.ToDebugString()}");
        return result;
    }

    /// <summary>
    /// Fetches the billing data used for cash payments. It takes no card id and returns
    /// BillingInformation on success, sharing its response type with GetCardBillingInformation.
    /// </summary>
    public async Task<GetBillingInformationAPIResponse> GetCashBillingInformation()
    {
        MobileLogger.Instance.LogDebug(TAG, "GetCashBillingInformation call.");
        var result = new GetBillingInformationAPIResponse();
        try
        {
            // The request sets no fields, which is what separates it from the card variant that
            // sends a payment registration id.
            var request = CreateApiRequest<GetBillingInformationRequest>(() => new GetBillingInformationRequest());
            // The route is GetCashBillingInformation, from nameof.
            string requestUrl = GeneratePostURLForMethod(nameof(GetCashBillingInformation));
            MobileLogger.Instance.LogCommunication($"{nameof(GetCashBillingInformation)} API call execution started. " +
                                                   $"RequestURL: {requestUrl}, " +
                                                   $"Request: {request.ToDebugString()}");
            GetBillingInformationResponse? getBillingInformationApiAnswer = null;
            using (var httpCommunicator = new HTTPCommunicator())
            {
                // Posted with the default error handling mode.
                getBillingInformationApiAnswer = await httpCommunicator.Post<GetBillingInformationRequest, GetBillingInformationResponse>(request, requestUrl);
            }
            HandleApiAnswer(getBillingInformationApiAnswer, result);
            if (result.Success)
            {
                // Copied only when result.Success is true.
                result.BillingInformation = getBillingInformationApiAnswer.BillingInformation;
            }
        }
        catch (Exception ex)
        {
            HandleApiException(result, ex, TranslationManager.InstanceInIOCContainer
                .GetTranslationByKeyForCurrentCulture("ErrorMessageOnGetBillingInformation"));
        }

        MobileLogger.Instance.LogCommunication($"GetCashBillingInformation API call execution finished. "
                                               + $"Result: {result.ToDebugString()}");
        return result;
    }

    /// <summary>
    /// The card id is sent as SimplePayRegistrationId, so it must be the payment registration id,
    /// not a local row id.
    /// </summary>
    public async Task<GetBillingInformationAPIResponse> GetCardBillingInformation(long cardId)
    {
        // The card id is not written to the debug line; it appears in the communication log
        // through the request's debug string.
        MobileLogger.Instance.LogDebug(TAG, "GetCardBillingInformation call.");
        var result = new GetBillingInformationAPIResponse();
        try
        {
            // cardId is the only field set on the request.
            var request = CreateApiRequest<GetCardBillingInformationRequest>(() => new GetCardBillingInformationRequest()
            {
                SimplePayRegistrationId = cardId
            });
            // The route is GetCardBillingInformation, from nameof.
            string requestUrl = GeneratePostURLForMethod(nameof(GetCardBillingInformation));
            MobileLogger.Instance.LogCommunication($"{nameof(GetCardBillingInformation)} API call execution started. " +
                                                   $"RequestURL: {requestUrl}, " +
                                                   $"Request: {request.ToDebugString()}");
            GetCardBillingInformationResponse? getCardBillingInformationApiAnswer = null;
            using (var httpCommunicator = new HTTPCommunicator())
            {
                // Posted with the default error handling mode.
                getCardBillingInformationApiAnswer = await httpCommunicator.Post<GetCardBillingInformationRequest, GetCardBillingInformationResponse>(request, requestUrl);
            }
            HandleApiAnswer(getCardBillingInformationApiAnswer, result);
            if (result.Success)
            {
                // BillingInformation and CardName are copied together only on success, so a failed
                // call leaves both at their defaults.
                result.BillingInformation = getCardBillingInformationApiAnswer.BillingInformation;
                result.CardName = getCardBillingInformationApiAnswer.CardName;
            }
        }
        catch (Exception ex)
        {
            HandleApiException(result, ex, TranslationManager.InstanceInIOCContainer
                .GetTranslationByKeyForCurrentCulture("ErrorMessageOnGetBillingInformation"));
        }

        MobileLogger.Instance.LogCommunication($"GetCardBillingInformation API call execution finished. "
                                               + $"Result: {result.ToDebugString()}");
        return result;
    }

    /// <summary>
    /// Submits a promotion code and returns the resulting voucher list on success.
    /// </summary>
    public async Task<AddPromotionCodeAPIResponse> AddPromotionCode(string promotionCode)
    {
        MobileLogger.Instance.LogDebug(TAG, "AddPromotionCode call.");
        var result = new AddPromotionCodeAPIResponse();
        try
        {
            // The request type is GenerateVoucherRequest, and the promotion code is its only field
            // set here.
            var request = CreateApiRequest<GenerateVoucherRequest>(() => new GenerateVoucherRequest()
            {
                PromotionCode = promotionCode
            });
            // The route is AddPromotionCode, from the method name, not the request type.
            string requestUrl = GeneratePostURLForMethod(nameof(AddPromotionCode));
            MobileLogger.Instance.LogCommunication($"{nameof(AddPromotionCode)} API call execution started. " +
                                                   $"RequestURL: {requestUrl}, " +
                                                   $"Request: {request.ToDebugString()}");
            GenerateVoucherResponse? generateCodeAPIAnswer = null;
            using (var httpCommunicator = new HTTPCommunicator())
            {
                // Posted with the default error handling mode.
                generateCodeAPIAnswer = await httpCommunicator.Post<GenerateVoucherRequest, GenerateVoucherResponse>(request, requestUrl);
            }
            HandleApiAnswer(generateCodeAPIAnswer, result);
            if (result.Success)
            {
                // A successful answer without a voucher list is treated as an error. The exception
                // is caught below and turns into the translated AddPromotionCode failure.
                if (generateCodeAPIAnswer.Vouchers == null)
                {
                    // The property name is passed to the exception so the failure names the
                    // missing field.
                    throw new ApiResponsePropertyValueExceptedException(nameof(generateCodeAPIAnswer.Vouchers));
                }
                // Assigned only after the null check, so a successful result never has a null
                // voucher list from this path.
                result.Vouchers = generateCodeAPIAnswer.Vouchers;
            }
        }
        catch (Exception ex)
        {
            HandleApiException(result, ex, TranslationManager.InstanceInIOCContainer
                .GetTranslationByKeyForCurrentCulture("ErrorMessageOnAddPromotionCode"));
        }

        MobileLogger.Instance.LogCommunication($"AddPromotionCode API call execution finished. "
                                               + $"Result: {result.ToDebugString()}");
        return result;
    }

    /// <summary>
    /// Starts bank card registration. The server answers with HTML content for the card
    /// registration form, which the result carries on success.
    /// </summary>
    public async Task<RegisterBankCardAPIResponse> RegisterBankCard()
    {
        MobileLogger.Instance.LogDebug(TAG, "RegisterBankCard call.");
        var result = new RegisterBankCardAPIResponse();
        try
        {
            // The request sets no fields.
            var request = CreateApiRequest<RegisterBankCardRequest>(() => new RegisterBankCardRequest());
            // The route is RegisterBankCard, from nameof.
            string requestUrl = GeneratePostURLForMethod(nameof(RegisterBankCard));
            MobileLogger.Instance.LogCommunication($"{nameof(RegisterBankCard)} API call execution started. " +
                                                   $"RequestURL: {requestUrl}, " +
                                                   $"Request: {request.ToDebugString()}");
            RegisterBankCardResponse? apiResponse = null;
            using (var httpCommunicator = new HTTPCommunicator())
            {
                // Posted with the default error handling mode.
                apiResponse = await httpCommunicator.Post<RegisterBankCardRequest, RegisterBankCardResponse>(request, requestUrl);
            }
            HandleApiAnswer(apiResponse, result);
            if (result.Success)
            {
                // A successful answer with empty or whitespace-only form HTML is turned into an
                // error, because the caller has nothing to show for card registration without it.
                if (string.IsNullOrWhiteSpace(apiResponse.SimplePayRegistrationFormHTMLContent))
                {
                    throw new ApiResponsePropertyValueExceptedException(nameof(apiResponse.SimplePayRegistrationFormHTMLContent));
                }
                // Assigned only after the whitespace check, so a successful result always has
                // non-blank form content.
                result.SimplePayRegistrationFormHTMLContent = apiResponse.SimplePayRegistrationFormHTMLContent;
            }
        }
        catch (Exception ex)
        {
            HandleApiException(result, ex, TranslationManager.InstanceInIOCContainer
                .GetTranslationByKeyForCurrentCulture("ErrorMessageOnRegisterBankCard"));
        }

        MobileLogger.Instance.LogCommunication($"RegisterBankCard API call execution finished. "
                                               + $"Result: {result.ToDebugString()}");
        return result;
    }

    /// <summary>
    /// Checks the state of a bank card registration started through RegisterBankCard. On success it
    /// returns whether the process finished, whether it succeeded and a payment reference number.
    /// </summary>
    public async Task<PollCardRegistrationProgressAPIResponse> PollCardRegistrationProgress()
    {
        MobileLogger.Instance.LogDebug(TAG, "PollCardRegistrationProgress call.");
        var result = new PollCardRegistrationProgressAPIResponse();
        try
        {
            // The request sets no fields, so it does not name which registration is being polled.
            var request = CreateApiRequest<PollCardRegistrationProgressRequest>(() => new PollCardRegistrationProgressRequest());
            // The route is PollCardRegistrationProgress, from nameof.
            string requestUrl = GeneratePostURLForMethod(nameof(PollCardRegistrationProgress));
            MobileLogger.Instance.LogCommunication($"{nameof(PollCardRegistrationProgress)} API call execution started. " +
                                                   $"RequestURL: {requestUrl}, " +
                                                   $"Request: {request.ToDebugString()}");
            PollCardRegistrationProgressResponse? pollCardregistrationProgressAPIAnswer = null;
            using (var httpCommunicator = new HTTPCommunicator())
            {
                // Silent mode is used for this polled call, the same as in PollLoginState, so
                // repeated polls do not each raise a visible error.
                pollCardregistrationProgressAPIAnswer = await httpCommunicator.Post<PollCardRegistrationProgressRequest, PollCardRegistrationProgressResponse>(request, requestUrl,
                    ApiErrorHandlingMode.SuppressError);
            }
            // Exceptions that still reach this method despite suppression are handled by the catch
            // below.
            HandleApiAnswer(pollCardregistrationProgressAPIAnswer, result);
            if (result.Success)
            {
                // CardRegistrationFinished and CardRegistrationSucceeded are separate flags. A
                // finished registration can still have failed, so callers need to check both.
                result.CardRegistrationFinished = pollCardregistrationProgressAPIAnswer.CardRegistrationFinished;
                // The DTO spells the property CardRegistrationSuccessed. The entity property
                // CardRegistrationSucceeded is mapped from it.
                result.CardRegistrationSucceeded = pollCardregistrationProgressAPIAnswer.CardRegistrationSuccessed;
                // The DTO field is SimplePayPaymentReferenceNumber. It lands in the entity as
                // SimplePayOrderReferenceNumber.
                result.SimplePayOrderReferenceNumber = pollCardregistrationProgressAPIAnswer.SimplePayPaymentReferenceNumber;
            }
        }
        catch (Exception ex)
        {
            HandleApiException(result, ex, TranslationManager.InstanceInIOCContainer
                .GetTranslationByKeyForCurrentCulture("ErrorMessageOnPollCardRegState"));
        }

        MobileLogger.Instance.LogCommunication($"PollCardRegistrationProgress API call execution finished. Result: {result.ToDebugString()}");
        return result;

    }

    /// <summary>
    /// Loads configuration the app needs before login: policy and legal URLs, SMS code settings,
    /// two marker strings, phone countries, info URLs, the minimum client version and store
    /// download URLs.
    /// </summary>
    public async Task<GetPreStartDataAPIResponse> GetPreStartData()
    {
        MobileLogger.Instance.LogDebug(TAG, "GetPreStartData call.");
        var result = new GetPreStartDataAPIResponse();
        try
        {
            // The request sets no fields.
            var request = CreateApiRequest<CustomerPreStartDataRequest>(() => new CustomerPreStartDataRequest());
            // The route is GetPreStartData, from nameof.
            string requestUrl = GeneratePostURLForMethod(nameof(GetPreStartData));
            MobileLogger.Instance.LogCommunication($"{nameof(GetPreStartData)} API call execution started. " +
                                                   $"RequestURL: {requestUrl}, " +
                                                   $"Request: {request.ToDebugString()}");
            CustomerPreStartDataResponse? customerPreStartDataAPIAnswer = null;
            using (var httpCommunicator = new HTTPCommunicator())
            {
                // Posted with the default error handling mode.
                customerPreStartDataAPIAnswer = await httpCommunicator.Post<CustomerPreStartDataRequest, CustomerPreStartDataResponse>(request, requestUrl);
            }
            HandleApiAnswer(customerPreStartDataAPIAnswer, result);
            // All fields below are copied only on success; after a failure every one of them keeps
            // its default.
            if (result.Success)
            {

                result.PrivacyPolicyUrl = customerPreStartDataAPIAnswer.PrivacyPolicyUrl;
                result.TOSUrl = customerPreStartDataAPIAnswer.TOSUrl;
                // The SMS code length and resend interval are copied without conversion.
                result.SMSCodeLength = customerPreStartDataAPIAnswer.SMSCodeLength;
                result.SMSRegistrationCodeResendIntervalInSeconds = customerPreStartDataAPIAnswer.SMSRegistrationCodeResendIntervalInSeconds;
                // Both marker strings are copied exactly as the server sends them; no comparison
                // with them happens in this method.
                result.SimplePayLiveUpdateFailedMagicString = customerPreStartDataAPIAnswer.SimplePayLiveUpdateFailedMagicString;
                result.SimplePayLiveUpdateSuccessMagicString = customerPreStartDataAPIAnswer.SimplePayLiveUpdateSuccessMagicString;
                // PhoneCountries is copied into a new array. A null list stays null and is not
                // turned into an empty array.
                result.PhoneCountries = customerPreStartDataAPIAnswer.PhoneCountries?.ToArray();
                result.LegalInfomationUrl = customerPreStartDataAPIAnswer.LegalInfomationUrl;
                result.FacebookGrapAPIUrl = customerPreStartDataAPIAnswer.FacebookGrapAPIUrl;
                result.FacebookLoginWebViewUrl = customerPreStartDataAPIAnswer.FacebookLoginWebViewUrl;
                result.JobsInfomationUrl = customerPreStartDataAPIAnswer.JobsInfomationUrl;
                result.FaresInfomationUrl = customerPreStartDataAPIAnswer.FaresInfomationUrl;
                result.InfoForCompaniesUrl = customerPreStartDataAPIAnswer.InfoForCompaniesUrl;
                // Copied as given; this method does no comparison against the running app's
                // version.
                result.MinimumClientVersion = customerPreStartDataAPIAnswer.MinimumClientVersion;
                result.IosAppDownloadUrl = customerPreStartDataAPIAnswer.IosAppDownloadUrl;
                result.AndroidAppDownloadUrl = customerPreStartDataAPIAnswer.AndroidAppDownloadUrl;
            }
        }
        catch (Exception ex)
        {
            // Failures get the ErrorMessageOnGetPreStartData translation and leave all the
            // configuration fields unset.
            HandleApiException(result, ex, TranslationManager.InstanceInIOCContainer
                .GetTranslationByKeyForCurrentCulture("ErrorMessageOnGetPreStartData"));
        }

        MobileLogger.Instance.LogCommunication($"GetPreStartData API call execution finished. Result: {result.ToDebugString()}");
        return result;
    }

    /// <summary>
    /// Loads the data the app needs right after login: cards, distance and map settings, abilities,
    /// vouchers, recent and favourite addresses, the invitation code, tariff, dispatcher phone and
    /// card-expiry flags.
    /// </summary>
    public async Task<GetAfterLoginStartDataAPIResponse> GetAfterLoginStartData()
    {
        MobileLogger.Instance.LogDebug(TAG, "GetAfterLoginStartData call.");
        var result = new GetAfterLoginStartDataAPIResponse();
        try
        {
            // The request sets no fields.
            var request = CreateApiRequest<GetAfterLoginStartDataRequest>(() => new GetAfterLoginStartDataRequest());
            // The V2 endpoint is called explicitly, and the string must match the server route
            // exactly.
            string requestUrl = GeneratePostURLForMethod("GetAfterLoginStartDataV2");
            MobileLogger.Instance.LogCommunication($"{nameof(GetAfterLoginStartData)} API call execution started. " +
                                                   $"RequestURL: {requestUrl}, " +
                                                   $"Request: {request.ToDebugString()}");
            GetAfterLoginStartDataResponse? getAfterLoginStartDataAPIAnswer = null;
            using (var httpCommunicator = new HTTPCommunicator())
            {
                // Posted with the default error handling mode.
                getAfterLoginStartDataAPIAnswer = await httpCommunicator.Post<GetAfterLoginStartDataRequest, GetAfterLoginStartDataResponse>(request, requestUrl);
            }
            HandleApiAnswer(getAfterLoginStartDataAPIAnswer, result);
            if (result.Success)
            {
                // Collections are assigned directly from the answer, without the ToArray used for
                // PhoneCountries in GetPreStartData.
                result.BankCards = getAfterLoginStartDataAPIAnswer.BankCards;
                // The DTO name DistanceToReusePickupPoints is mapped to the entity property that
                // carries the InMeters unit in its name.
                result.DistanceToReusePickupPointsInMeters = getAfterLoginStartDataAPIAnswer.DistanceToReusePickupPoints;
                // Copied with the same name and no unit conversion.
                result.MinimumOrderAirDistanceMeter = getAfterLoginStartDataAPIAnswer.MinimumOrderAirDistanceMeter;
                result.CarAbilities = getAfterLoginStartDataAPIAnswer.CarAbilities;
                result.ExtraAbilities = getAfterLoginStartDataAPIAnswer.ExtraAbilities;
                result.OrderClientDefaultMapCenterCoordinates = getAfterLoginStartDataAPIAnswer.OrderClientDefaultMapCenterCoordinates;
                // The map refresh and ride-state poll thresholds are copied without conversion.
                result.OrderClientMapInactivityRefreshThresoldMinute = getAfterLoginStartDataAPIAnswer.OrderClientMapInactivityRefreshThresoldMinute;
                result.OrderClientRideStatePollThresoldSec = getAfterLoginStartDataAPIAnswer.OrderClientRideStatePollThresoldSec;
                result.Vouchers = getAfterLoginStartDataAPIAnswer.Vouchers;
                result.LastAddressFroms = getAfterLoginStartDataAPIAnswer.LastAddressFroms;
                result.LastAddressTos = getAfterLoginStartDataAPIAnswer.LastAddressTos;
                result.FavouriteLocationInfos = getAfterLoginStartDataAPIAnswer.FavouriteLocationInfos;
                result.InvitationCode = getAfterLoginStartDataAPIAnswer.InvitationCode;
                result.LightWeightOfferRefreshTimeInSec = getAfterLoginStartDataAPIAnswer.LightWeightOfferRefreshTimeInSec;
                // The server tariff is translated into the app entity. LocalFee becomes BaseFare,
                // LocalKmFee becomes KilometerFare and LocalWaitFee becomes MinuteFare. A null
                // tariff stays null instead of becoming a zero-priced tariff.
                result.Tariff = getAfterLoginStartDataAPIAnswer.Tariff != null
                    ? new Entites.Tariff()
                    {
                        BaseFare = getAfterLoginStartDataAPIAnswer.Tariff.LocalFee,
                        KilometerFare = getAfterLoginStartDataAPIAnswer.Tariff.LocalKmFee,
                        MinuteFare = getAfterLoginStartDataAPIAnswer.Tariff.LocalWaitFee,
                        Currency = getAfterLoginStartDataAPIAnswer.Tariff.Currency
                    }
                    : null;
                // The server's DispatcherPhoneNumber is exposed as DispatcherHQPhoneNumber.
                result.DispatcherHQPhoneNumber = getAfterLoginStartDataAPIAnswer.DispatcherPhoneNumber;
                // The three card-expiry fields are copied together, so the flag and its message
                // come from the same answer.
                result.IsPrimaryBankCardExpired = getAfterLoginStartDataAPIAnswer.IsPrimaryBankCardExpired;
                result.HasExpiredBankCard = getAfterLoginStartDataAPIAnswer.HasExpiredBankCard;
                result.HasExpiredBankCardMessage = getAfterLoginStartDataAPIAnswer.HasExpiredBankCardMessage;
            }
        }
        catch (Exception ex)
        {
            HandleApiException(result, ex, TranslationManager.InstanceInIOCContainer
                .GetTranslationByKeyForCurrentCulture("ErrorMessageOnGetAfterLoginData"));
        }

        // Logged after both the success and exception paths.
        MobileLogger.Instance.LogCommunication($"GetAfterLoginStartData API call execution finished. Result: {result.ToDebugString()}");
        return result;
    }

    /// <summary>
    /// Fetches the customer's favourite places. On success the answer's FavouriteLocationsInfos is
    /// exposed as FavouritePlaces.
    /// </summary>
    public async Task<GetFavouriteLocationsAPIResponse> GetFavouriteLocations()
    {
        MobileLogger.Instance.LogDebug(TAG, "GetFavouriteLocations call.");
        var result = new GetFavouriteLocationsAPIResponse();
        try
        {
            // The request sets no fields.
            var request = CreateApiRequest<GetFavouriteLocationsRequest>(() => new GetFavouriteLocationsRequest());
            // The route is GetFavouriteLocations, from nameof.
            string requestUrl = GeneratePostURLForMethod(nameof(GetFavouriteLocations));
            MobileLogger.Instance.LogCommunication($"{nameof(GetFavouriteLocations)} API call execution started. " +
                                                   $"RequestURL: {requestUrl}, " +
                                                   $"Request: {request.ToDebugString()}");
            GetFavouriteLocationsResponse? getFavouriteLocationAPIAnswer = null;
            using (var httpCommunicator = new HTTPCommunicator())
            {
                // Posted with the default error handling mode.
                getFavouriteLocationAPIAnswer = await httpCommunicator.Post<GetFavouriteLocationsRequest, GetFavouriteLocationsResponse>(request, requestUrl);
            }
            HandleApiAnswer(getFavouriteLocationAPIAnswer, result);
            if (result.Success)
            {
                // Copied only on success; a failed call leaves FavouritePlaces at its default.
                result.FavouritePlaces = getFavouriteLocationAPIAnswer.FavouriteLocationsInfos;
            }
        }
        catch (Exception ex)
        {
            HandleApiException(result, ex, TranslationManager.InstanceInIOCContainer
                .GetTranslationByKeyForCurrentCulture("ErrorOnGetFavouriteLocations"));
        }

        MobileLogger.Instance.LogCommunication($"GetFavouriteLocations API call execution finished. Result: {result.ToDebugString()}");
        return result;
    }

    /// <summary>
    /// Update and create send the same FavouriteLocationInfo shape. Here serverId names the
    /// existing record the server should change.
    /// </summary>
    public async Task<ApiResponseBase> UpdateFavouriteLocation(QuateRen.PelraNex.ServiceData.DTOs.Common.Address addressToSet, string customName, QuateRen.PelraNex.Mobile.Common.Entities.CommonMobileEnumValues.FavouritePlaceType type, long customerId, long? serverId)
    {
        // The result is the plain ApiResponseBase, so the caller gets only status and error
        // details.
        MobileLogger.Instance.LogDebug(TAG, "UpdateFavouriteLocation call.");
        var result = new ApiResponseBase();
        try
        {
            // The app's place type is converted with EnumMapper, and the address object from the
            // caller is placed in the request as it is.
            var request = CreateApiRequest<UpdateFavouriteLocationRequest>(() => new UpdateFavouriteLocationRequest()
            {
                FavouriteLocationsInfo = new FavouriteLocationInfo()
                {
                    Address = addressToSet,
                    CustomName = customName,
                    CustomerId = customerId,
                    Id = serverId,
                    FavouriteLocationType = Entites.EnumMapper.MapFavouritePlaceTypeToFavouriteLocationType(type),
                }
            });
            // The route is UpdateFavouriteLocation, from nameof.
            string requestUrl = GeneratePostURLForMethod(nameof(UpdateFavouriteLocation));
            MobileLogger.Instance.LogCommunication($"{nameof(UpdateFavouriteLocation)} API call execution started. " +
                                                   $"RequestURL: {requestUrl}, " +
                                                   $"Request: {request.ToDebugString()}");
            UpdateFavouriteLocationResponse? apiResponse = null;
            using (var httpCommunicator = new HTTPCommunicator())
            {
                // Posted with the default error handling mode.
                apiResponse = await httpCommunicator.Post<UpdateFavouriteLocationRequest, UpdateFavouriteLocationResponse>(request, requestUrl);
            }
            // No fields are read from the answer.
            HandleApiAnswer(apiResponse, result);
        }
        catch (Exception ex)
        {
            HandleApiException(result, ex, TranslationManager.InstanceInIOCContainer
                .GetTranslationByKeyForCurrentCulture("ErrorOnUpdateFavouriteLocations"));
        }

        MobileLogger.Instance.LogCommunication($"UpdateFavouriteLocation API call execution finished. Result: {result.ToDebugString()}");
        return result;
    }

    /// <summary>
    /// The shape matches the update call. serverId is passed through, and for a new location it
    /// would normally be null.
    /// </summary>
    public async Task<ApiResponseBase> CreateFavouriteLocation(QuateRen.PelraNex.ServiceData.DTOs.Common.Address addressToSet, string customName, QuateRen.PelraNex.Mobile.Common.Entities.CommonMobileEnumValues.FavouritePlaceType type, long customerId, long? serverId)
    {
        // Returns only status and error details through ApiResponseBase.
        MobileLogger.Instance.LogDebug(TAG, "CreateFavouriteLocation call.");
        var result = new ApiResponseBase();
        try
        {
            // Builds the same FavouriteLocationInfo shape as the update call, including the type
            // mapping through EnumMapper.
            var request = CreateApiRequest<CreateFavouriteLocationRequest>(() => new CreateFavouriteLocationRequest()
            {
                FavouriteLocationsInfo = new FavouriteLocationInfo()
                {
                    Address = addressToSet,
                    CustomName = customName,
                    CustomerId = customerId,
                    Id = serverId,
                    FavouriteLocationType = Entites.EnumMapper.MapFavouritePlaceTypeToFavouriteLocationType(type)
                }
            });
            // The route is CreateFavouriteLocation, from nameof.
            string requestUrl = GeneratePostURLForMethod(nameof(CreateFavouriteLocation));
            MobileLogger.Instance.LogCommunication($"{nameof(CreateFavouriteLocation)} API call execution started. " +
                                                   $"RequestURL: {requestUrl}, " +
                                                   $"Request: {request.ToDebugString()}");
            CreateFavouriteLocationResponse? apiResponse = null;
            using (var httpCommunicator = new HTTPCommunicator())
            {
                // Posted with the default error handling mode.
                apiResponse = await httpCommunicator.Post<CreateFavouriteLocationRequest, CreateFavouriteLocationResponse>(request, requestUrl);
            }
            // No fields, such as a new server id, are read from the answer here.
            HandleApiAnswer(apiResponse, result);
        }
        catch (Exception ex)
        {
            HandleApiException(result, ex, TranslationManager.InstanceInIOCContainer
                .GetTranslationByKeyForCurrentCulture("ErrorOnUpdateCreateFavouriteLocation"));
        }

        MobileLogger.Instance.LogCommunication($"CreateFavouriteLocation API call execution finished. Result: {result.ToDebugString()}");
        return result;
    }

    /// <summary>
    /// Only the server id is sent, so a location that was never stored on the server cannot be
    /// deleted through this call.
    /// </summary>
    public async Task<ApiResponseBase> DeleteFavouriteLocation(long serverId)
    {
        // Returns only status and error details through ApiResponseBase.
        MobileLogger.Instance.LogDebug(TAG, "DeleteFavouriteLocation call.");
        var result = new ApiResponseBase();
        try
        {
            // FavouriteLocationId is the only field sent.
            var request = CreateApiRequest<DeleteFavouriteLocationRequest>(() => new DeleteFavouriteLocationRequest()
            {
                FavouriteLocationId = serverId
            });
            // The route is DeleteFavouriteLocation, from nameof.
            var requestUrl = GeneratePostURLForMethod(nameof(DeleteFavouriteLocation));
            MobileLogger.Instance.LogCommunication($"{nameof(DeleteFavouriteLocation)} API call execution started. " +
                                                           $"RequestURL: {requestUrl}, " +
                                                           $"Request: {request.ToDebugString()}");
            DeleteFavouriteLocationResponse? apiResponse = null;
            using (var httpCommunicator = new HTTPCommunicator())
            {
                // Posted with the default error handling mode.
                apiResponse = await httpCommunicator.Post<DeleteFavouriteLocationRequest, DeleteFavouriteLocationResponse>(request, requestUrl);
            }
            HandleApiAnswer(apiResponse, result);
        }
        catch (Exception ex)
        {
            HandleApiException(result, ex, TranslationManager.InstanceInIOCContainer
                .GetTranslationByKeyForCurrentCulture("ErrorOnUpdateDeleteFavouriteLocation"));
        }

        MobileLogger.Instance.LogCommunication($"DeleteFavouriteLocation API call execution finished. Result: {result.ToDebugString()}");
        return result;
    }

    /// <summary>
    /// Fetches the customer's vouchers and exposes them on success.
    /// </summary>
    public async Task<GetVouchersAPIResponse> GetVouchers()
    {
        MobileLogger.Instance.LogDebug(TAG, "GetVouchers call.");
        var result = new GetVouchersAPIResponse();
        try
        {
            // The request sets no fields.
            var request = CreateApiRequest<GetVouchersRequest>(() => new GetVouchersRequest());
            // The route is GetVouchers, from nameof.
            string requestUrl = GeneratePostURLForMethod(nameof(GetVouchers));
            MobileLogger.Instance.LogCommunication($"{nameof(GetVouchers)} API call execution started. " +
                                                   $"RequestURL: {requestUrl}, " +
                                                   $"Request: {request.ToDebugString()}");
            GetVouchersResponse? generateCodeAPIAnswer = null;
            using (var httpCommunicator = new HTTPCommunicator())
            {
                // Posted with the default error handling mode.
                generateCodeAPIAnswer = await httpCommunicator.Post<GetVouchersRequest, GetVouchersResponse>(request, requestUrl);
            }
            HandleApiAnswer(generateCodeAPIAnswer, result);
            if (result.Success)
            {
                // The server list VoucherList is exposed as Vouchers. Nothing is mapped when the
                // call fails, so Vouchers keeps its default.
                result.Vouchers = generateCodeAPIAnswer.VoucherList;
            }
        }
        catch (Exception ex)
        {
            HandleApiException(result, ex, TranslationManager.InstanceInIOCContainer
                .GetTranslationByKeyForCurrentCulture("ErrorOnGetVouchers"));
        }

        MobileLogger.Instance.LogCommunication($"GetVouchers API call execution finished. Result: {result.ToDebugString()}");
        return result;
    }

    /// <summary>
    /// Looks up a billing address by tax number. On success the result carries the address and the
    /// company name.
    /// </summary>
    public async Task<GetInvoiceAddressAPIResponse> GetBillingAddressByTaxNumber(string taxNumber)
    {
        // The tax number is logged in clear text in the debug log.
        MobileLogger.Instance.LogDebug(TAG, $"{nameof(GetBillingAddressByTaxNumber)} call. {nameof(taxNumber)}: {taxNumber}");
        var result = new GetInvoiceAddressAPIResponse();
        try
        {
            // The tax number is the only field sent.
            var request = CreateApiRequest<GetBillingAddressByTaxNumberRequest>(() => new GetBillingAddressByTaxNumberRequest()
            {
                TaxNumber = taxNumber
            });
            // The route is GetBillingAddressByTaxNumber, from nameof.
            string requestUrl = GeneratePostURLForMethod(nameof(GetBillingAddressByTaxNumber));
            MobileLogger.Instance.LogCommunication($"{nameof(GetBillingAddressByTaxNumber)} API call execution started. " +
                                                   $"RequestURL: {requestUrl}, " +
                                                   $"Request: {request.ToDebugString()}");
            GetBillingAddressByTaxNumberResponse? getTaxNumberAddressAPIAnswer = null;
            using (var httpCommunicator = new HTTPCommunicator())
            {
                // Posted with the default error handling mode.
                getTaxNumberAddressAPIAnswer = await httpCommunicator.Post<GetBillingAddressByTaxNumberRequest, GetBillingAddressByTaxNumberResponse>(request, requestUrl);
            }
            HandleApiAnswer(getTaxNumberAddressAPIAnswer, result);
            if (result.Success)
            {
                // Address and CompanyName are copied together only on success.
                result.Address = getTaxNumberAddressAPIAnswer.Address;
                result.CompanyName = getTaxNumberAddressAPIAnswer.CompanyName;
            }
        }
        catch (Exception ex)
        {
            HandleApiException(result, ex, TranslationManager.InstanceInIOCContainer
                .GetTranslationByKeyForCurrentCulture("ErrorOnGetInvoiceAddress"));
        }

        MobileLogger.Instance.LogCommunication($"{nameof(GetBillingAddressByTaxNumber)} API call execution finished. Result: {result.ToDebugString()}");
        return result;
    }

    /// <summary>
    /// Fetches the customer's current and last rates. This call runs inside an ApiServiceAuditor
    /// scope in addition to the usual logging.
    /// </summary>
    public async Task<GetCurrentAndLastRatesForCustomerAPIResponse> GetCurrentAndLastRatesAsync()
    {
        MobileLogger.Instance.LogDebug(TAG, "GetCurrentAndLastRatesAsync call.");
        var result = new GetCurrentAndLastRatesForCustomerAPIResponse();
        try
        {
            // The request sets no fields.
            var request = CreateApiRequest<GetCurrentAndLastRatesForCustomerRequest>(() => new GetCurrentAndLastRatesForCustomerRequest());
            // The endpoint name drops the Async suffix of this method, so it is written out as a
            // literal.
            string requestUrl = GeneratePostURLForMethod("GetCurrentAndLastRates");
            // The start and finish lines use fixed text rather than nameof, so they do not change
            // if the method is renamed.
            MobileLogger.Instance.LogCommunication($"GetCurrentAndLastRates for customer API call execution started. " +
                                                   $"RequestURL: {requestUrl}, " +
                                                   $"Request: {request.ToDebugString()}");
            GetCurrentAndLastRatesForCustomerResponse? getTaxNumberAddressAPIAnswer = null;

            // The auditor wraps both the HTTP call and the answer handling. The response is handed
            // to it before disposal so the audit record includes what the server returned.
            using (var auditor = new ApiServiceAuditor<GetCurrentAndLastRatesForCustomerResponse>("CustomerAPIService", nameof(GetCurrentAndLastRatesAsync), "Getting current and last rates for customer", request.ToDebugString()))
            {
                using (var httpCommunicator = new HTTPCommunicator())
                {
                    getTaxNumberAddressAPIAnswer = await httpCommunicator.Post<GetCurrentAndLastRatesForCustomerRequest, GetCurrentAndLastRatesForCustomerResponse>(request, requestUrl);
                    // This is assigned inside the communicator's using block, right after the
                    // await. If Post throws, the auditor is disposed without a response.
                    auditor.ApiResponse = getTaxNumberAddressAPIAnswer;
                }

                // Runs inside the auditor scope but after the communicator has been disposed.
                HandleApiAnswer(getTaxNumberAddressAPIAnswer, result);
            }

            // The mapping runs after the auditor is disposed, so the audit covers only the call
            // and HandleApiAnswer.
            if (result.Success)
            {
                // Current and Last are copied together only when result.Success is true.
                result.Current = getTaxNumberAddressAPIAnswer.Current;
                result.Last = getTaxNumberAddressAPIAnswer.Last;
            }
        }
        catch (Exception ex)
        {
            // Any failure, not only a null answer, gets the ErrorMessageApiAnswerWasNull
            // translation here.
            HandleApiException(result, ex, TranslationManager.InstanceInIOCContainer
                                                             .GetTranslationByKeyForCurrentCulture("ErrorMessageApiAnswerWasNull"));
        }

        // Logged after both the success and the exception paths.
        MobileLogger.Instance.LogCommunication($"GetCurrentAndLastRates for customer API call execution finished. Result: {result.ToDebugString()}");

        return result;
    }

    /// <summary>
    /// Sends a language change request and returns only status and error details through
    /// ApiResponseBase.
    /// </summary>
    public async Task<ApiResponseBase> ChangePreferredLanguageAsync()
    {
        MobileLogger.Instance.LogDebug(TAG, "ChangePreferredLanguageAsync call.");
        var result = new ApiResponseBase();
        try
        {
            var request = CreateApiRequest<ChangePreferredLanguageRequest>(() => new ChangePreferredLanguageRequest());
            // The route is ChangePreferredLanguage without the Async suffix. The request carries
            // no language field; it is sent as CreateApiRequest builds it.
            string requestUrl = GeneratePostURLForMethod("ChangePreferredLanguage");
            MobileLogger.Instance.LogCommunication($"{nameof(ChangePreferredLanguageAsync)} API call execution started. " +
                                                   $"RequestURL: {requestUrl}, " +
                                                   $"Request: {request.ToDebugString()}");
            ChangePreferredLanguageResponse? getTaxNumberAddressAPIAnswer = null;

            // The auditor receives the request's debug string when it is created, before the call
            // is made.
            using (var auditor = new ApiServiceAuditor<ChangePreferredLanguageResponse>("CustomerAPIService", nameof(ChangePreferredLanguageAsync), "Changing preferred language", request.ToDebugString()))
            {
                using (var httpCommunicator = new HTTPCommunicator())
                {
                    getTaxNumberAddressAPIAnswer = await httpCommunicator.Post<ChangePreferredLanguageRequest, ChangePreferredLanguageResponse>(request, requestUrl);
                    // Set right after the await inside the communicator block, so the auditor
                    // holds the answer before either scope ends.
                    auditor.ApiResponse = getTaxNumberAddressAPIAnswer;
                }

                // The answer's status is applied inside the auditor scope; no fields are copied
                // from it afterwards.
                HandleApiAnswer(getTaxNumberAddressAPIAnswer, result);
            }
        }
        catch (Exception ex)
        {
            // Every exception in this call is reported with the ErrorMessageApiAnswerWasNull
            // translation, whatever its cause.
            HandleApiException(result, ex, TranslationManager.InstanceInIOCContainer
                                                             .GetTranslationByKeyForCurrentCulture("ErrorMessageApiAnswerWasNull"));
        }

        // Logged after both the success and exception paths.
        MobileLogger.Instance.LogCommunication($"ChangePreferredLanguageAsync for customer API call execution finished. Result: {result.ToDebugString()}");

        return result;
    }

    /// <summary>
    /// Fetches the invitation text the customer can share. On success it is returned as
    /// InvitationMessage.
    /// </summary>
    public async Task<GetCustomerInvitationMessageAPIResponse> GetCustomerInvitationMessageAsync()
    {
        MobileLogger.Instance.LogDebug(TAG, "GetCustomerInvitationMessageAsync call.");
        var result = new GetCustomerInvitationMessageAPIResponse();
        try
        {
            // The request sets no fields.
            var request = CreateApiRequest<GetCustomerInvitedMessageRequest>(() => new GetCustomerInvitedMessageRequest());
            // The server route is GetCustomerInvitedMessage. The response field InviteMessage is
            // mapped to InvitationMessage.
            string requestUrl = GeneratePostURLForMethod("GetCustomerInvitedMessage");
            MobileLogger.Instance.LogCommunication($"{nameof(GetCustomerInvitationMessageAsync)} API call execution started. " +
                                                   $"RequestURL: {requestUrl}, " +
                                                   $"Request: {request.ToDebugString()}");
            GetCustomerInvitedMessageResponse? getTaxNumberAddressAPIAnswer = null;
            using (var httpCommunicator = new HTTPCommunicator())
            {
                // Posted with the default error handling mode.
                getTaxNumberAddressAPIAnswer = await httpCommunicator.Post<GetCustomerInvitedMessageRequest, GetCustomerInvitedMessageResponse>(request, requestUrl);
            }

            HandleApiAnswer(getTaxNumberAddressAPIAnswer, result);

            if (result.Success)
            {
                // Copied only on success; a failed call leaves InvitationMessage at its default.
                result.InvitationMessage = getTaxNumberAddressAPIAnswer.InviteMessage;
            }
        }
        catch (Exception ex)
        {
            HandleApiException(result, ex, TranslationManager.InstanceInIOCContainer
                                                             .GetTranslationByKeyForCurrentCulture("ErrorOnGetCustomerInvitationMessage"));
        }

        MobileLogger.Instance.LogCommunication($"GetCustomerInvitationMessageAsync API call execution finished. Result: {result.ToDebugString()}");

        return result;
    }

    /// <summary>
    /// Fetches the terms and conditions the user has not accepted yet for a position and an
    /// optional service area. On success the result carries the active and the published next
    /// versions.
    /// </summary>
    public async Task<GetUnacceptedTermAndConditionsAPIResponse> GetUnacceptedTermAndConditionsAsync(long? serviceAreaId,
                                                                                                     double latitude,
                                                                                                     double longitude)
    {
        // The Watcher scope surrounds the whole method, including the catch, so its disposal
        // happens after the result is fully built.
        using (new Watcher("CustomerAPIService", nameof(GetUnacceptedTermAndConditionsAsync)))
        {
            // Created inside the Watcher scope and before the try, so the catch can fill it and
            // the return below can hand it back.
            var returnValue = new GetUnacceptedTermAndConditionsAPIResponse();
            try
            {
                // Latitude and longitude are plain doubles here, so a position is always sent,
                // while serviceAreaId may be null.
                var apiRequest = CreateApiRequest<GetUnacceptedTermAndConditionRequest>(() => new GetUnacceptedTermAndConditionRequest
                {
                    Latitude = latitude,
                    Longitude = longitude,
                    ServiceAreaId = serviceAreaId
                });

                // The route is a literal, GetUnacceptedTermAndCondition, so renaming this method
                // does not change the URL.
                string methodName = "GetUnacceptedTermAndCondition";

                string requestUrl = GeneratePostURLForMethod(methodName);
                GetUnacceptedTermAndConditionResponse? apiResponse = null;

                // The auditor is given the request's debug string when it is created, before the
                // call.
                using (var auditor = new ApiServiceAuditor<GetUnacceptedTermAndConditionResponse>("CustomerAPIService", nameof(GetUnacceptedTermAndConditionsAsync), "Getting unaccepted Terms and Conditions for user", apiRequest.ToDebugString()))
                {
                    using (var httpCommunicator = new HTTPCommunicator())
                    {
                        // Unlike the other calls, the start line is written inside the
                        // communicator block.
                        MobileLogger.Instance.LogCommunication($"{nameof(GetUnacceptedTermAndConditionsAsync)} API call execution started. " +
                                                               $"RequestURL: {requestUrl}, " +
                                                               $"Request: {apiRequest.ToDebugString()}");
                        apiResponse = await httpCommunicator.Post<GetUnacceptedTermAndConditionRequest, GetUnacceptedTermAndConditionResponse>(apiRequest, requestUrl);
                        // The finish line logs the response under the label Request, and runs
                        // before HandleApiAnswer has checked it.
                        MobileLogger.Instance.LogCommunication($"{nameof(GetUnacceptedTermAndConditionsAsync)} API call execution finished. " +
                                                               $"RequestURL: {requestUrl}, " +
                                                               $"Request: {apiResponse.ToDebugString()}");
                        // Handed to the auditor before the communicator block closes.
                        auditor.ApiResponse = apiResponse;
                    }

                    // The answer's status is applied inside the auditor scope.
                    HandleApiAnswer(apiResponse, returnValue);

                    if (returnValue.Success)
                    {
                        // Active and PublishedNext are copied together only when
                        // returnValue.Success is true.
                        returnValue.Active = apiResponse!.Active;
                        returnValue.PublishedNext = apiResponse!.PublishedNext;
                    }
                    else
                    {
                        // When the answer is not a success, the message HandleApiAnswer set is
                        // replaced by the generic terms-and-conditions translation.
                        returnValue.ErrorMessage = TranslationManager.InstanceInIOCContainer
                                                                     .GetTranslationByKeyForCurrentCulture("CanNotGetTermsAndConditionsBody");
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions also end with the CanNotGetTermsAndConditionsBody text, the same key
                // the non-success branch uses.
                HandleApiException(returnValue, ex, TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("CanNotGetTermsAndConditionsBody"));
            }

            // Returned from inside the Watcher using block, so the Watcher is disposed after the
            // return value is ready.
            return returnValue;
        }
    }

    /// <summary>
    /// Unlike the unaccepted-terms call, latitude and longitude are nullable here, because
    /// registration may happen without a known position.
    /// </summary>
    public async Task<GetTermAndConditionForRegistrationAPIResponse> GetTermAndConditionsForRegistrationAsync(long? serviceAreaId, double? latitude, double? longitude)
    {
        // The Watcher scope wraps the whole method, including the catch and the return.
        using (new Watcher("CustomerAPIService", nameof(GetTermAndConditionsForRegistrationAsync)))
        {
            // Created before the try so the catch can fill it with the terms translation.
            var returnValue = new GetTermAndConditionForRegistrationAPIResponse();
            try
            {
                // Nullable values are passed through as they are, so a missing position or service
                // area is sent as null.
                var apiRequest = CreateApiRequest<GetTermAndConditionForRegistrationRequest>(() => new GetTermAndConditionForRegistrationRequest
                {
                    Latitude = latitude,
                    Longitude = longitude,
                    ServiceAreaId = serviceAreaId
                });

                // The route is a literal, GetTermAndConditionForRegistration, so it does not
                // follow the method's name.
                string methodName = "GetTermAndConditionForRegistration";

                string requestUrl = GeneratePostURLForMethod(methodName);
                GetTermAndConditionForRegistrationResponse? apiResponse = null;

                // The auditor is created with the request's debug string before the call is made.
                using (var auditor = new ApiServiceAuditor<GetTermAndConditionForRegistrationResponse>("CustomerAPIService", nameof(GetTermAndConditionsForRegistrationAsync), "Getting unaccepted Terms and Conditions for registration", apiRequest.ToDebugString()))
                {
                    using (var httpCommunicator = new HTTPCommunicator())
                    {
                        MobileLogger.Instance.LogCommunication($"{nameof(GetTermAndConditionsForRegistrationAsync)} API call execution started. " +
                                                               $"RequestURL: {requestUrl}, " +
                                                               $"Request: {apiRequest.ToDebugString()}");
                        // Posted with the default error handling mode.
                        apiResponse = await httpCommunicator.Post<GetTermAndConditionForRegistrationRequest, GetTermAndConditionForRegistrationResponse>(apiRequest, requestUrl);
                        MobileLogger.Instance.LogCommunication($"{nameof(GetTermAndConditionsForRegistrationAsync)} API call execution finished. " +
                                                               $"RequestURL: {requestUrl}, " +
                                                               $"Request: {apiResponse.ToDebugString()}");
                        // Handed to the auditor before the communicator block closes.
                        auditor.ApiResponse = apiResponse;
                    }

                    // The answer's status is applied inside the auditor scope.
                    HandleApiAnswer(apiResponse, returnValue);

                    if (returnValue.Success)
                    {
                        // Active and PublishedNext are copied only when returnValue.Success is
                        // true.
                        returnValue.Active = apiResponse!.Active;
                        returnValue.PublishedNext = apiResponse!.PublishedNext;
                    }
                    else
                    {
                        // When the answer is not a success, any message set by HandleApiAnswer is
                        // overwritten with the CanNotGetTermsAndConditionsBody translation.
                        returnValue.ErrorMessage = TranslationManager.InstanceInIOCContainer
                                                                     .GetTranslationByKeyForCurrentCulture("CanNotGetTermsAndConditionsBody");
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions end with the same CanNotGetTermsAndConditionsBody text as a
                // non-success answer.
                HandleApiException(returnValue, ex, TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("CanNotGetTermsAndConditionsBody"));
            }

            // Returned from inside the Watcher scope, which is disposed after the value is ready.
            return returnValue;
        }
    }

    /// <summary>
    /// Tells the server the user refused the terms and conditions with the given id. The result
    /// carries only status and error details.
    /// </summary>
    public async Task<RefuseTermAndConditionAPIResponse> RefuseTermAndConditionAsync(long termAndConditionId)
    {
        // The Watcher scope wraps the whole method, including the catch.
        using (new Watcher("CustomerAPIService", nameof(RefuseTermAndConditionAsync)))
        {
            // Created before the try so the catch can fill it.
            var returnValue = new RefuseTermAndConditionAPIResponse();
            try
            {
                // The terms and conditions id is the only field sent.
                var apiRequest = CreateApiRequest<RefuseTermAndConditionRequest>(() => new RefuseTermAndConditionRequest()
                {
                    TermAndConditionId = termAndConditionId
                });

                // The route is a literal, RefuseTermAndCondition, without the Async suffix.
                string methodName = "RefuseTermAndCondition";

                string requestUrl = GeneratePostURLForMethod(methodName);
                RefuseTermAndConditionResponse? apiResponse = null;

                // The auditor is created with the request's debug string before the call.
                using (var auditor = new ApiServiceAuditor<RefuseTermAndConditionResponse>("CustomerAPIService", nameof(RefuseTermAndConditionAsync), "Refusing Terms and Conditions for user", apiRequest.ToDebugString()))
                {
                    using (var httpCommunicator = new HTTPCommunicator())
                    {
                        MobileLogger.Instance.LogCommunication($"{nameof(RefuseTermAndConditionAsync)} API call execution started. " +
                                                               $"RequestURL: {requestUrl}, " +
                                                               $"Request: {apiRequest.ToDebugString()}");
                        // Posted with the default error handling mode.
                        apiResponse = await httpCommunicator.Post<RefuseTermAndConditionRequest, RefuseTermAndConditionResponse>(apiRequest, requestUrl);
                        MobileLogger.Instance.LogCommunication($"{nameof(RefuseTermAndConditionAsync)} API call execution finished. " +
                                                               $"RequestURL: {requestUrl}, " +
                                                               $"Request: {apiResponse.ToDebugString()}");
                        // Handed to the auditor before the communicator block closes.
                        auditor.ApiResponse = apiResponse;
                    }

                    // No fields are read from the answer after its status is applied.
                    HandleApiAnswer(apiResponse, returnValue);
                }
            }
            catch (Exception ex)
            {
                // No fallback text is passed, so the message comes from the HandleApiException
                // overload without a translation argument.
                HandleApiException(returnValue, ex);
            }

            // Returned from inside the Watcher scope.
            return returnValue;
        }
    }

    /// <summary>
    /// Tells the server the user accepted the terms and conditions with the given id at the given
    /// time. The result carries only status and error details.
    /// </summary>
    public async Task<AcceptTermAndConditionAPIResponse> AcceptTermAndConditionAsync(long termAndConditionId,
                                                                                     DateTime acceptTime)
    {
        // The Watcher scope wraps the whole method, including the catch.
        using (new Watcher("CustomerAPIService", nameof(AcceptTermAndConditionAsync)))
        {
            // Created before the try so the catch can fill it.
            var returnValue = new AcceptTermAndConditionAPIResponse();
            try
            {
                // The id and the acceptance time supplied by the caller are the only fields sent;
                // the time is not taken from the clock here.
                var apiRequest = CreateApiRequest<AcceptTermAndConditionRequest>(() => new AcceptTermAndConditionRequest()
                {
                    TermAndConditionId = termAndConditionId,
                    AcceptTime = acceptTime
                });

                // The route is a literal, AcceptTermAndCondition, without the Async suffix.
                string methodName = "AcceptTermAndCondition";

                string requestUrl = GeneratePostURLForMethod(methodName);
                AcceptTermAndConditionResponse? apiResponse = null;

                // The auditor is created with the request's debug string before the call.
                using (var auditor = new ApiServiceAuditor<AcceptTermAndConditionResponse>("CustomerAPIService", nameof(AcceptTermAndConditionAsync), "Accepting Terms and Conditions for user", apiRequest.ToDebugString()))
                {
                    using (var httpCommunicator = new HTTPCommunicator())
                    {
                        MobileLogger.Instance.LogCommunication($"{nameof(AcceptTermAndConditionAsync)} API call execution started. " +
                                                               $"RequestURL: {requestUrl}, " +
                                                               $"Request: {apiRequest.ToDebugString()}");
                        // Posted with the default error handling mode.
                        apiResponse = await httpCommunicator.Post<AcceptTermAndConditionRequest, AcceptTermAndConditionResponse>(apiRequest, requestUrl);
                        MobileLogger.Instance.LogCommunication($"{nameof(AcceptTermAndConditionAsync)} API call execution finished. " +
                                                               $"RequestURL: {requestUrl}, " +
                                                               $"Request: {apiResponse.ToDebugString()}");
                        // Handed to the auditor before the communicator block closes.
                        auditor.ApiResponse = apiResponse;
                    }

                    // No fields are read from the answer after its status is applied.
                    HandleApiAnswer(apiResponse, returnValue);
                }
            }
            catch (Exception ex)
            {
                // No fallback translation is passed here, the same as in
                // RefuseTermAndConditionAsync.
                HandleApiException(returnValue, ex);
            }

            // Returned from inside the Watcher scope.
            return returnValue;
        }
    }

    /// <summary>
    /// Asks the server to restore a profile. The details object is serialized to JSON, encrypted
    /// with RijndaelCipher and sent as a single string; the answer says whether the profile was
    /// deleted.
    /// </summary>
    public async Task<RequestProfileRestorationAPIResponse> RequestProfileRestorationAsync(ProfileRestorationDetails profileRestorationDetails)
    {
        // This check sits outside the try block, so a null argument throws to the caller instead
        // of coming back as a failed response.
        if (profileRestorationDetails == null)
        {
            throw new ArgumentNullException(nameof(profileRestorationDetails));
        }

        // Created after the null check and before the try, so serialization, encryption and the
        // call can all fail into the catch and still return this object.
        var returnValue = new RequestProfileRestorationAPIResponse();
        try
        {
            // The whole ProfileRestorationDetails object is serialized with Newtonsoft.Json
            // defaults, so any property added to that type is also sent, inside the encrypted
            // payload.
            string plainContent = JsonConvert.SerializeObject(profileRestorationDetails);

            // The JSON of the restoration details is encrypted before it goes into the request, so
            // only the cipher text appears in the request object and in the log line below.
            string encryptedProfileDetails = RijndaelCipher.Encrypt(plainContent, "ENCRYPTION_KEY_PLACEHOLDER");

            // The cipher text is the only field the method sets on the request.
            var apiRequest = CreateApiRequest<RequestProfileRestorationRequest>(() => new RequestProfileRestorationRequest()
            {
                EncryptedProfileDetails = encryptedProfileDetails,
            });

            // The route is a literal, RequestProfileRestoration, without the Async suffix.
            string requestUrl = GeneratePostURLForMethod("RequestProfileRestoration");

            // Declared before the using block so it can be read after the communicator is
            // disposed.
            RequestProfileRestorationResponse? apiResponse = null;

            MobileLogger.Instance.LogCommunication($"{nameof(RequestProfileRestorationAsync)} API call execution started. " +
                                                   $"RequestURL: {requestUrl}, " +
                                                   $"Request: {apiRequest.ToDebugString()}");
            using (var httpCommunicator = new HTTPCommunicator())
            {
                // Posted with the default error handling mode.
                apiResponse = await httpCommunicator.Post<RequestProfileRestorationRequest, RequestProfileRestorationResponse>(apiRequest, requestUrl);
            }

            // The answer's status is applied before IsProfileDeleted is copied.
            HandleApiAnswer(apiResponse, returnValue);
            // IsProfileDeleted is copied whether or not the answer was a success, so callers can
            // read it even when Success is false.
            returnValue.IsProfileDeleted = apiResponse.IsProfileDeleted;

        }
        catch (Exception ex)
        {
            // No translated fallback is passed here. The message depends on the overload of
            // HandleApiException that takes only the exception.
            HandleApiException(returnValue, ex);
        }
        // Returned on both paths; unlike the terms calls, this method uses no Watcher or auditor
        // scope and writes no finish line.
        return returnValue;

    }

}
