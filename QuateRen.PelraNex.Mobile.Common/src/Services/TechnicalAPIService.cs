/*
 * Wraps a set of backend calls made by the mobile client: finding the service area server through
 * a distributor, uploading client logs, fetching ride, lost-luggage and technical chat histories,
 * updating the device language, running a technical-chat command and inserting audit logs. Most
 * public methods follow one path: build a request through the inherited CreateApiRequest, POST it
 * with an HTTPCommunicator, pass the reply to HandleApiAnswer, and copy payload fields into their
 * own API response object only when it reports success. Exceptions inside the try blocks are
 * turned into the returned result by HandleApiException, so callers check Success instead of
 * catching; InsertAuditAsync's null check is the one throw that reaches the caller. Most calls
 * target the URL from GeneratePostURLForMethod, while GetServiceAreaServerAsync uses a
 * caller-supplied distributor URL and StoreClientLogsAsync stops early until the preference cache
 * holds a distributed server.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using QuateRen.PelraNex.Mobile.Common.Communication;
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;
using QuateRen.PelraNex.Mobile.Common.Extensions;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.ServiceData.DTOs.ProcessAudit;
using AuditLog = QuateRen.PelraNex.Mobile.Common.Entities.Audit.AuditLog;
using QuateRen.PelraNex.Mobile.Common.Cache;
using QuateRen.PelraNex.Mobile.Common.Interfaces;
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using QuateRen.PelraNex.ServiceData.DTOs.TechnicalChat;
using QuateRen.PelraNex.Mobile.Common.Auditor;
using QuateRen.PelraNex.ServiceData.DTOs.Chat;
using System.Collections.Generic;
using System.Linq;

namespace QuateRen.PelraNex.Mobile.Common.Services
{
    /// <summary>
    /// Relies on ApiBase for _apiPath, _preferenceCacheInstance, CreateApiRequest,
    /// GeneratePostURLForMethod, HandleApiAnswer and HandleApiException; apart from the TAG
    /// constant it declares no state of its own, so every call is independent of earlier ones.
    /// </summary>
    public class TechnicalAPIService : ApiBase
    {
        /// <summary>
        /// Used as the tag for LogDebug in the constructor, GetServiceAreaServerAsync and both
        /// ride-related chat history methods; the other methods write their own text prefixes
        /// instead.
        /// </summary>
        private const string TAG = "TechincalAPI";

        /// <summary>
        /// Constructor which is holding references to part of the current environment.
        /// </summary>
        /// <param name="apiPath">The API path</param>
        /// <param name="preferenceCacheInstance">Shared preference</param>
        public TechnicalAPIService(string apiPath, PreferenceCacheBase preferenceCacheInstance) : base(apiPath, preferenceCacheInstance)
        {
            MobileLogger.Instance.LogDebug(TAG, "TechnicalAPIService instantiation.");
        }

        /// <summary>
        /// Executes ServiceArea.GetServiceAreaServer method on DistributorAPI. Which will return the SignalR server URL, based in the Lat, Lon values, or based on the DeviceID
        /// </summary>
        /// <param name="distributorServerUrl">The URL of the distributor server.</param>
        /// <param name="latitude">The current latitude</param>
        /// <param name="longitude">The current longitude</param>
        /// <returns>GetServiceAreaServerAPIResponse</returns>
        public async Task<GetServiceAreaServerAPIResponse> GetServiceAreaServerAsync(string distributorServerUrl, double? latitude, double? longitude)
        {
            MobileLogger.Instance.LogDebug(TAG, "GetServiceAreaServerAsync call");
            // Created before the try so the catch block records the failure on the same object
            // that is returned.
            var result = new GetServiceAreaServerAPIResponse();

            try
            {
                // The factory lambda only sets the coordinates; both may be null, and they are
                // passed on unchanged.
                GetServiceAreaServerRequest request = CreateApiRequest<GetServiceAreaServerRequest>(
                () =>
                {

                    return new GetServiceAreaServerRequest
                    {
                        Latitude = latitude,
                        Longitude = longitude
                    };
                });

                // Plain concatenation with no separator added: with distributorServerUrl "X" and
                // _apiPath "Y/" the target is "XY/GetServiceAreaServer", so the caller and
                // _apiPath must supply any slashes. This bypasses GeneratePostURLForMethod, so the
                // call works before any server has been stored.
                string requestURL = distributorServerUrl + _apiPath + "GetServiceAreaServer";

                MobileLogger.Instance.LogCommunication($"GetServiceAreaServerAsync API call execution started. RequestURL: {requestURL}, Request: {request.ToDebugString()}");

                ServiceData.DTOs.Common.GetServiceAreaServerResponse response = null;
                using (var httpCommunicator = new HTTPCommunicator())
                {
                    // A new HTTPCommunicator without an HttpClient argument is used for this
                    // single POST and disposed right after it.
                    response = await httpCommunicator.Post<GetServiceAreaServerRequest, ServiceData.DTOs.Common.GetServiceAreaServerResponse>(request, requestURL);
                }

                HandleApiAnswer(response, result);
                // Payload fields are read only when result.Success is true after HandleApiAnswer;
                // reading response outside this check could dereference a null reply.
                if (result.Success)
                {
                    result.Name = response.Name;
                    result.ServiceAreaServerUrl = response.ServiceAreaServerUrl;
                    // The client-side SignalRServerUrl is filled from the response's
                    // SignalRNETCoreServerUrl field; the two names differ.
                    result.SignalRServerUrl = response.SignalRNETCoreServerUrl;
                }
            }
            catch (Exception ex)
            {
                // The translated message is looked up for the current culture at the moment of
                // failure and handed to HandleApiException with the exception.
                HandleApiException(result, ex, TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ErrorMessageCouldNotDeterminateServiceAreaServer"));
            }

            MobileLogger.Instance.LogCommunication("GetServiceAreaServerAsync API call execution finished. Result: " + result.ToDebugString());

            return result;
        }

        /// <summary>
        /// Stores Client logs on the API.
        /// </summary>
        /// <param name="httpClient">The HttpClient to use for the communication.</param>
        /// <param name="logsToSend">The log records to send to the API.</param>
        /// <param name="deviceUniqueID">The unique identifier of the device.</param>
        /// <param name="applicationType">The type of the application.</param>
        public async Task<StoreClientLogsAPIResponse> StoreClientLogsAsync(HttpClient httpClient, ServiceData.DTOs.Common.LogRecord[] logsToSend, string deviceUniqueID, ServiceData.DTOs.Common.ClientApplicationType applicationType)
        {
            // No log lines are written by this method, unlike the other calls in this class.
            var result = new StoreClientLogsAPIResponse();

            // Returns before any network work when no distributed server is cached; this message
            // is a fixed English string rather than a translation, and IsCommunicationError keeps
            // its default.
            if (_preferenceCacheInstance.LastDistributedAPIServer == null)
            {
                result.Success = false;
                result.ErrorMessage = "Last Distributed server is not yet available";
                return result;
            }

            try
            {
                StoreClientLogsRequest request = CreateApiRequest<StoreClientLogsRequest>(
                () =>
                {
                    return new StoreClientLogsRequest
                    {
                        LogRecords = logsToSend,
                        DeviceUniqueIdentifier = deviceUniqueID,
                        ClientApplicationType = applicationType
                    };
                });
                StoreClientLogsResponse logsRequestAPIResponse = null;
                // Uses the HttpClient supplied by the caller instead of a communicator without an
                // HttpClient argument.
                using (var httpCommunicator = new HTTPCommunicator(httpClient))
                {
                    // The URL comes from GeneratePostURLForMethod, so it depends on the same
                    // stored server state checked above.
                    logsRequestAPIResponse = await httpCommunicator.Post<StoreClientLogsRequest, StoreClientLogsResponse>(request, GeneratePostURLForMethod(methodName: "StoreClientLogs"));
                }

                // A null reply is handled here directly rather than through HandleApiAnswer, and
                // this branch alone sets IsCommunicationError to true.
                if (logsRequestAPIResponse == null) // communication error.
                {
                    result.Success = false;
                    result.ErrorMessage = TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ErrorMessageApiAnswerWasNull");
                    result.IsCommunicationError = true;
                    return result;
                }

                result.Success = logsRequestAPIResponse.Success;
                // The server's Message is copied only on failure, so a successful result always
                // carries a null ErrorMessage.
                result.ErrorMessage = logsRequestAPIResponse.Success ? null : logsRequestAPIResponse.Message;
            }
            catch (Exception ex)
            {
                // No custom message is passed, so the failure text is whatever HandleApiException
                // produces from the exception alone.
                HandleApiException(result, ex);
            }

            return result;
        }

        #region Chat

        /// <summary>
        /// Fetches the chat messages of one ride; the same request and response types are reused by
        /// GetLostLuggageChatHistoryAsync below.
        /// </summary>
        public async Task<GetRideChatHistoryAPIResponse> GetRideChatHistoryAsync(long rideId)
        {
            MobileLogger.Instance.LogDebug(TAG, "GetRideChatHistoryAsync call");
            var result = new GetRideChatHistoryAPIResponse();
            try
            {
                GetRideChatHistoryRequest request = CreateApiRequest<GetRideChatHistoryRequest>(
                    () =>
                    {
                        return new GetRideChatHistoryRequest
                        {
                            RideId = rideId
                        };
                    });

                // GeneratePostURLForMethod is called twice, once for this log line and once for
                // the POST, so both show the same endpoint only if its result does not change in
                // between.
                MobileLogger.Instance.LogCommunication($"GetRideChatHistoryAsync API call execution started. RequestURL: {GeneratePostURLForMethod("GetRideChatHistory")}, Request: {request.ToDebugString()}");

                ServiceData.DTOs.Chat.GetRideChatHistoryResponse response = null;
                // The auditor is tagged with the ride id and stays open until HandleApiAnswer has
                // run, so its disposal happens after the answer has been processed.
                using (var auditor = new ApiServiceAuditor<ServiceData.DTOs.Chat.GetRideChatHistoryResponse>(
                    callerName: "TechnicalAPIService",
                    methodName: "GetRideChatHistoryAsync",
                    actionName: "Getting ride chat history",
                    requestDescription: request.ToDebugString(),
                    auditLogIdentifiers: new AuditLogIdentifiers(rideId: rideId)))
                {
                    using (var httpCommunicator = new HTTPCommunicator())
                    {
                        response = await httpCommunicator.Post<GetRideChatHistoryRequest, ServiceData.DTOs.Chat.GetRideChatHistoryResponse>(request, GeneratePostURLForMethod("GetRideChatHistory"));
                        // Assigned inside the communicator block so the auditor sees the reply,
                        // including a null one, before either object is disposed.
                        auditor.ApiResponse = response;
                    }

                    HandleApiAnswer(response, result);
                }

                // Checked after the auditor is disposed; the messages are copied only on success,
                // otherwise ChatMessages keeps its default.
                if (result.Success)
                {
                    result.ChatMessages = response.ChatMessages;
                }
            }
            catch (Exception ex)
            {
                // The generic argument is written out explicitly here; no translated message is
                // passed, unlike most other methods.
                HandleApiException<GetRideChatHistoryAPIResponse>(result, ex);
            }

            MobileLogger.Instance.LogCommunication("GetRideChatHistoryAsync API call execution finished. Result: " + result.ToDebugString());

            return result;
        }

        /// <summary>
        /// Identical to GetRideChatHistoryAsync except for the endpoint name, the log text and the
        /// audit action; the ride id identifies the ride whose lost-luggage conversation is
        /// returned.
        /// </summary>
        public async Task<GetRideChatHistoryAPIResponse> GetLostLuggageChatHistoryAsync(long rideId)
        {
            MobileLogger.Instance.LogDebug(TAG, "GetLostLuggageChatHistoryAsync call");
            var result = new GetRideChatHistoryAPIResponse();
            try
            {
                GetRideChatHistoryRequest request = CreateApiRequest<GetRideChatHistoryRequest>(
                    () =>
                    {
                        return new GetRideChatHistoryRequest
                        {
                            RideId = rideId
                        };
                    });

                MobileLogger.Instance.LogCommunication($"GetLostLuggageChatHistoryAsync API call execution started. RequestURL: {GeneratePostURLForMethod("GetLostLuggageChatHistory")}, Request: {request.ToDebugString()}");

                ServiceData.DTOs.Chat.GetRideChatHistoryResponse response = null;
                using (var auditor = new ApiServiceAuditor<ServiceData.DTOs.Chat.GetRideChatHistoryResponse>(
                    callerName: "TechnicalAPIService",
                    methodName: "GetLostLuggageChatHistoryAsync",
                    actionName: "Getting lost luggage chat history",
                    requestDescription: request.ToDebugString(),
                    auditLogIdentifiers: new AuditLogIdentifiers(rideId: rideId)))
                {
                    using (var httpCommunicator = new HTTPCommunicator())
                    {
                        // Only the endpoint passed to GeneratePostURLForMethod distinguishes this
                        // POST from the ride chat request.
                        response = await httpCommunicator.Post<GetRideChatHistoryRequest, ServiceData.DTOs.Chat.GetRideChatHistoryResponse>(request, GeneratePostURLForMethod("GetLostLuggageChatHistory"));
                        auditor.ApiResponse = response;
                    }

                    HandleApiAnswer(response, result);
                }

                if (result.Success)
                {
                    // On failure ChatMessages is left unset, so callers must check Success before
                    // using it.
                    result.ChatMessages = response.ChatMessages;
                }
            }
            catch (Exception ex)
            {
                HandleApiException<GetRideChatHistoryAPIResponse>(result, ex);
            }

            MobileLogger.Instance.LogCommunication("GetLostLuggageChatHistoryAsync API call execution finished. Result: " + result.ToDebugString());

            return result;
        }

        #endregion Chat

        #region General

        /// <summary>
        /// Updates the selected language on the distributor backend. So the system will know next time in which language to send the assigned operator data.
        /// </summary>
        /// <param name="selectedCultureName">The selected culture name.</param>
        /// <returns>The API call answer.</returns>
        public async Task<UpdateLanguageAPIResponse> UpdateLanguageAsync(string selectedCultureName)
        {
            // Logged with LogInfo rather than LogCommunication, including the start and end lines
            // below.
            MobileLogger.Instance.LogInfo($"TechnicalAPIService at UpdateLanguageAsync: call");

            var result = new UpdateLanguageAPIResponse();

            try
            {
                var request = CreateApiRequest<UpdateLanguageRequest>(
                () =>
                {
                    return new UpdateLanguageRequest
                    {
                        // With the refreshed data, setting only the unique device identified. On passenger the Device ID could be null and even if it not, the platform specific function cannot determinate the request from passenger
                        DeviceId = DependencyService.Get<IPlatformSpecificFunctions>().GetDeviceUniqueIdentifier(),
                        SelectedCulture = selectedCultureName
                    };
                });

                string postURL = GeneratePostURLForMethod("UpdateLanguage");
                MobileLogger.Instance.LogInfo($"{nameof(TechnicalAPIService)} at {nameof(UpdateLanguageAsync)}: API call execution started. RequestURL: {postURL}, Request: {request.ToDebugString()}");

                UpdateLanguageResponse response = null;
                // No AuditLogIdentifiers are passed, so this audit entry is not tied to a ride.
                using (var auditor = new ApiServiceAuditor<UpdateLanguageResponse>(
                 callerName: nameof(TechnicalAPIService),
                 methodName: nameof(UpdateLanguageAsync),
                 actionName: "Updating language",
                 requestDescription: request.ToDebugString()))
                {
                    using (var httpCommunicator = new HTTPCommunicator())
                    {
                        response = await httpCommunicator.Post<UpdateLanguageRequest, UpdateLanguageResponse>(request, postURL);
                        auditor.ApiResponse = response;
                    }

                    // Nothing beyond the outcome is copied back, so the result carries only what
                    // HandleApiAnswer sets.
                    HandleApiAnswer(response, result);
                }
            }
            catch (Exception ex)
            {
                // Failure text uses the translation key for a failed language update.
                HandleApiException(result, ex, TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ErrorMessageUpdatingLanguageFailed"));
            }

            MobileLogger.Instance.LogInfo($"{nameof(TechnicalAPIService)} at {nameof(UpdateLanguageAsync)}: API call execution finished. Result: {result.ToDebugString()}");

            return result;
        }

        #endregion General

        #region Technical Chat

        /// <summary>
        /// Executes a command on the server.
        /// </summary>
        /// <param name="command">The command to execute</param>
        /// <returns>The result of the command execution</returns>
        public async Task<ExecuteCommandAPIResponse> ExecuteCommandAsync(string command)
        {
            MobileLogger.Instance.LogInfo($"TechnicalAPIService at ExecuteCommandAsync: call.");

            var result = new ExecuteCommandAPIResponse();

            try
            {
                var request = CreateApiRequest<ExecuteCommandRequest>(
                () =>
                {
                    // The command string is forwarded unchanged; any parsing or checking of it is
                    // left to the server.
                    return new ExecuteCommandRequest
                    {
                        Command = command
                    };
                });

                string postURL = GeneratePostURLForMethod("ExecuteCommand");
                MobileLogger.Instance.LogCommunication($"{nameof(ExecuteCommandAsync)} API call execution started. RequestURL: {postURL}, Request: {request.ToDebugString()}");

                ExecuteCommandResponse response = null;
                using (var auditor = new ApiServiceAuditor<ExecuteCommandResponse>(
                 callerName: nameof(TechnicalAPIService),
                 methodName: nameof(ExecuteCommandAsync),
                 actionName: "Executing command",
                 requestDescription: request.ToDebugString()))
                {
                    using (var httpCommunicator = new HTTPCommunicator())
                    {
                        // Same communicator and audit pattern as the other audited calls, with no
                        // identifiers attached to the audit entry.
                        response = await httpCommunicator.Post<ExecuteCommandRequest, ExecuteCommandResponse>(request, postURL);
                        auditor.ApiResponse = response;
                    }

                    HandleApiAnswer(response, result);
                }

                if (result.Success)
                {
                    // CommandResult is copied only on success; after a failure it keeps its
                    // default value.
                    result.CommandResult = response.CommandResult;
                }
            }
            catch (Exception ex)
            {
                HandleApiException(result, ex, TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ErrorMessageExecutingTechnicalChatCommandFailed"));
            }

            MobileLogger.Instance.LogCommunication($"{nameof(ExecuteCommandAsync)} API call execution finished. Result: {result.ToDebugString()}");
            return result;
        }

        /// <summary>
        /// Gets the technical chat history from the server.
        /// </summary>
        public async Task<GetTechnicalChatHistoryAPIResponse> GetTechnicalChatHistoryAsync()
        {
            MobileLogger.Instance.LogInfo($"TechnicalAPIService at GetTechnicalChatHistoryAsync: call.");

            var result = new GetTechnicalChatHistoryAPIResponse();

            try
            {
                var request = CreateApiRequest<GetTechnicalChatHistoryRequest>(
                () =>
                {
                    // The lambda sets no properties, so the request has no fields of its own.
                    return new GetTechnicalChatHistoryRequest
                    {
                    };
                });

                string postURL = GeneratePostURLForMethod("GetTechnicalChatHistory");
                MobileLogger.Instance.LogCommunication($"{nameof(GetTechnicalChatHistoryAsync)} API call execution started. RequestURL: {postURL}, Request: {request.ToDebugString()}");

                GetTechnicalChatHistoryResponse response = null;
                using (var auditor = new ApiServiceAuditor<GetTechnicalChatHistoryResponse>(
                 callerName: nameof(TechnicalAPIService),
                 methodName: nameof(GetTechnicalChatHistoryAsync),
                 actionName: "Getting technical chat history",
                 requestDescription: request.ToDebugString()))
                {
                    using (var httpCommunicator = new HTTPCommunicator())
                    {
                        response = await httpCommunicator.Post<GetTechnicalChatHistoryRequest, GetTechnicalChatHistoryResponse>(request, postURL);
                        auditor.ApiResponse = response;
                    }

                    HandleApiAnswer(response, result);
                }

                if (result.Success)
                {
                    // ChatHistory is filled only on success, mirroring the other history methods.
                    result.ChatHistory = response.ChatHistory;
                }
            }
            catch (Exception ex)
            {
                HandleApiException(result, ex, TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ErrorMessageGetTechnicalChatHistoryFailed"));
            }

            MobileLogger.Instance.LogCommunication($"{nameof(GetTechnicalChatHistoryAsync)} API call execution finished. Result: {result.ToDebugString()}");
            return result;
        }

        #endregion Technical Chat

        #region Audit API

        /// <summary>
        /// Inserts an audit log to the server.
        /// </summary>
        /// <param name="logs">The log to insert.</param>
        /// <returns>The result of the insertion.</returns>
        public async Task<InsertAuditAPIResponse> InsertAuditAsync(IEnumerable<AuditLog> logs)
        {
            // Thrown before the try, so unlike every other failure in this class it reaches the
            // caller as an exception instead of a failed result.
            if (logs == null)
            {
                throw new ArgumentNullException(nameof(logs));
            }

            MobileLogger.Instance.LogInfo($"TechnicalAPIService at InsertAuditAsync: call.");
            // One local name feeds both the URL and the two log lines, so they cannot disagree
            // about the endpoint.
            string methodName = "InsertAudit";

            var result = new InsertAuditAPIResponse();

            try
            {
                // Maps each local audit entry to the transfer type field by field, nine fields in
                // all, keeping order: three local entries become three DTOs in the same order.
                // ToArray runs the projection inside the try, so an error while enumerating logs
                // is caught; an empty sequence still produces an empty array that is sent.
                ServiceData.DTOs.ProcessAudit.AuditLog[] logsToSend = logs.Select(l => new ServiceData.DTOs.ProcessAudit.AuditLog()
                {
                    ActionEnum = l.ActionEnum,
                    ActionTime = l.ActionTime,
                    CustomerId = l.CustomerId,
                    Details = l.Details,
                    DriverId = l.DriverId,
                    Latitude = l.Latitude,
                    Longitude = l.Longitude,
                    RideId = l.RideId,
                    VersionInfo = l.VersionInfo
                })
                .ToArray();

                var request = CreateApiRequest<InsertAuditRequest>(
                () =>
                {
                    return new InsertAuditRequest
                    {
                        Logs = logsToSend
                    };
                });

                string postURL = GeneratePostURLForMethod(methodName);
                MobileLogger.Instance.LogCommunication($"{methodName} API call execution started. RequestURL: {postURL}, Request: {request.ToDebugString()}");

                InsertAuditResponse response = null;
                // This call is not wrapped in an ApiServiceAuditor, unlike the other audited calls
                // in this class.
                using (var httpCommunicator = new HTTPCommunicator())
                {
                    response = await httpCommunicator.Post<InsertAuditRequest, InsertAuditResponse>(request, postURL);
                }

                // No payload is read back; success or failure is all the caller receives.
                HandleApiAnswer(response, result);
            }
            catch (Exception ex)
            {
                // No custom message is passed, so the failure text is whatever HandleApiException
                // derives from the exception.
                HandleApiException(result, ex);
            }

            MobileLogger.Instance.LogCommunication(methodName + " API call execution finished. Result: " + result.ToDebugString());
            return result;
        }

        #endregion Audit API
    }
}
