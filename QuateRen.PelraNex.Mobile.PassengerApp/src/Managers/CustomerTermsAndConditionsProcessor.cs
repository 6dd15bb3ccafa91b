/*
 * Fetches the customer's unaccepted active and next-published terms and conditions for the current
 * location, shows each in a modal page and reports the outcome through three events. StartAsync
 * loads first: on failure it shows an error alert and raises the failure event; otherwise the
 * active terms are shown first, and the next terms follow once the active ones are accepted, or
 * straight away when there are no active terms. Accepting is sent to the API. Rejecting the active
 * terms after confirmation refuses them on the server, clears stored user data, and then wipes and
 * restarts the app on iOS or exits it on Android. Rejecting the next terms stays local and stores
 * their activation date, while accepting them, or having none, stores DateTime.MaxValue. Each
 * final path removes every listener from the three events, so listeners are dropped once an
 * outcome is reported.
 */
using QuateRen.PelraNex.Mobile.Common.Extensions;
using QuateRen.PelraNex.Mobile.Common.IOC;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.Mobile.Common.UIHelpers;
using QuateRen.PelraNex.Mobile.Common.ViewModels.TermsAndConditions;
using QuateRen.PelraNex.Mobile.PassengerApp.Cache;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses;
using QuateRen.PelraNex.Mobile.PassengerApp.Logic;
using QuateRen.PelraNex.Mobile.PassengerApp.Service;
using Microsoft.Maui.Devices;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Managers
{
    /// <summary>
    /// Overrides UnsubscribeFromEvents from the base processor; the final paths below call it to
    /// drop all event listeners.
    /// </summary>
    public class CustomerTermsAndConditionsProcessor: Common.Managers.TermsAndConditionsProcessorBase
    {
        /// <summary>
        /// Receives the activation date of next terms, or DateTime.MaxValue, and has its user data
        /// cleared when the active terms are refused.
        /// </summary>
        private readonly PassengerAppPreferenceCache _passengerAppPreferenceCache;
        private readonly CustomerAPIService _apiService;

        /// <summary>
        /// Becomes true only after the server confirms acceptance of the active terms, and is never
        /// reset within an instance.
        /// </summary>
        private bool _activeTermsAndConditionsAccepted = false;
        /// <summary>
        /// Becomes true on a confirmed accept or on a local reject of the next terms, because a
        /// rejection of the next terms still counts as an answer.
        /// </summary>
        private bool _nextTermsAndConditionsAnswerred = false;
        /// <summary>
        /// Result of the last load; it is also false when the load threw.
        /// </summary>
        private bool _loadTermsAndConditionsSucceeded = false;

        /// <summary>
        /// True only after a successful load where each of the two terms is either absent or
        /// answered. With Active accepted and PublishedNext null it is true; with PublishedNext
        /// present but unanswered it is false.
        /// </summary>
        private bool _isAllTermsAndConditionsAnswerred
        {
            get
            {
                if(_loadTermsAndConditionsSucceeded)
                    if((Active is null || _activeTermsAndConditionsAccepted) && (PublishedNext is null || _nextTermsAndConditionsAnswerred))
                        return true;

                return false;
            }
        }

        /// <summary>
        /// Raised when both terms are settled, then cleared by UnsubscribeFromEvents.
        /// </summary>
        public event EventHandler? OnAllTermsAndConditionsAnswerred;
        public event EventHandler? OnNoAnswerrableTermsAndConditions;
        public event EventHandler? OnGetUnacceptedTermsAndConditionsFailed;

        /// <summary>
        /// Filled by the load from the API response and set to null when the load throws; the show
        /// and handler methods read these two properties.
        /// </summary>
        public ServiceData.DTOs.TermsAndConditions.TermAndConditionInfo Active { get; set; }
        public ServiceData.DTOs.TermsAndConditions.TermAndConditionInfo PublishedNext { get; set; }

        /// <summary>
        /// Both dependencies are taken from the IOC resolver at construction, and each is checked
        /// right away with ThrowIfNull.
        /// </summary>
        public CustomerTermsAndConditionsProcessor()
        {
            _apiService = Resolver.Resolve<CustomerAPIService>(); _apiService.ThrowIfNull(nameof(_apiService));
            _passengerAppPreferenceCache = Resolver.Resolve<PassengerAppPreferenceCache>(); _passengerAppPreferenceCache.ThrowIfNull(nameof(_passengerAppPreferenceCache));
        }

        /// <summary>
        /// The load must finish before ProcessAsync runs, because ProcessAsync decides what to show
        /// from Active and PublishedNext. The optional service area id is passed to the API along
        /// with the current coordinates.
        /// </summary>
        public async Task StartAsync(long? serviceAreaId = null)
        {
            await LoadUnacceptedTermsAndConditionsAsync(serviceAreaId);
            if (_loadTermsAndConditionsSucceeded)
            {
                await ProcessAsync();
            }
            else
            {
                await GetUnacceptedTermsAndConditionsFailedAsync();
            }
            
        }

        /// <summary>
        /// Failure path: logs, shows a translated communication-error alert and waits for it to
        /// close, then raises the failure event.
        /// </summary>
        private async Task GetUnacceptedTermsAndConditionsFailedAsync()
        {
            
            MobileLogger.Instance.LogInfo($"TAC: Getting unaccepted Terms and Conditions Failed for customer");

            await DialogHelper.DisplayAlertDialog(TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("CustomerGeneralCommunicationErrorTitle"),
                                                  TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("CustomerGeneralCommunicationErrorBody"),
                                                  TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("OK"));

            OnGetUnacceptedTermsAndConditionsFailed?.Invoke(this, new EventArgs());

            // Listeners are removed only after the event has been raised, so current subscribers
            // still receive it.
            UnsubscribeFromEvents();
        }

        /// <summary>
        /// Active terms take priority here. PublishedNext is shown from this method only when there
        /// are no active terms; otherwise it is shown from the active-accept handler.
        /// </summary>
        private async Task ProcessAsync()
        {
            if (Active != null)
            {
                await ShowActiveTermsAndConditionsAsync();
            }
            else if (PublishedNext != null)
            {
                await ShowNextTermsAndConditionsAsync();
            }
            else
            {
                // DateTime.MaxValue is what every path stores when no rejected next terms are
                // pending, in contrast to the activation date stored when the next terms are
                // rejected.
                _passengerAppPreferenceCache.PublishedNextTermsAndConditionsActivationDate = DateTime.MaxValue;

                // Nothing needs answering, so the all-answered event is not raised and this event
                // is raised instead.
                OnNoAnswerrableTermsAndConditions?.Invoke(this, new EventArgs());

                UnsubscribeFromEvents();
            }
                
        }

        private async Task LoadUnacceptedTermsAndConditionsAsync(long? serviceAreaId)
        {
            try
            {
                // The UI stays blocked while the location lookup and the API call run; the finally
                // block unblocks it even when either one throws.
                await DialogHelper.BlockUserInterfaceAsync();
                MobileLogger.Instance.LogInfo($"TAC: loading unaccepted Terms and Conditions for customer");

                var currentLocation = await GetLocation();

                var apiResponse = await _apiService.GetUnacceptedTermAndConditionsAsync(serviceAreaId, currentLocation.Latitude, currentLocation.Longitude);

                // Both properties are assigned before the response is judged, so the success flag,
                // not a null check, is what sends StartAsync down the failure path.
                Active = apiResponse?.Active;
                PublishedNext = apiResponse?.PublishedNext;

                _loadTermsAndConditionsSucceeded = APIResponseHandler.HandleApiResponseWithoutUserDialog(apiResponse);

            }
            catch (Exception e)
            {
                MobileLogger.Instance.LogException(e, $"CustomerTermsAndConditionsProcessor at LoadUnacceptedTermsAndConditionsAsync: Getting unaccepted Terms and Conditions exception occured");
                // The properties are cleared so that no terms from an earlier load remain after a
                // failure.
                _loadTermsAndConditionsSucceeded = false;

                Active = null;
                PublishedNext = null;
            }
            finally
            {
                await DialogHelper.UnblockUserInterfaceAsync();
            }
        }

        /// <summary>
        /// Shows the active terms in a modal page and subscribes to that page's accept and reject
        /// events. Exceptions are logged and not rethrown, so the caller carries on.
        /// </summary>
        private async Task ShowActiveTermsAndConditionsAsync()
        {
            try
            {
                if (Active is null)
                {
                    MobileLogger.Instance.LogInfo($"TAC: CustomerTermsAndConditionsProcessor at ShowActiveTermsAndConditionsAsync: Active TermsAndConditions was NULL");
                    return;
                }

                MobileLogger.Instance.LogInfo($"TAC: showing active Terms and Conditions for customer");

                // The activation date is converted to local time and formatted as year/month/day
                // to fill the $date$ placeholder; in .NET the '/' in the format becomes the
                // current culture's date separator. The empty-string fallback cannot be reached
                // after the null check above.
                _activeTermsAndConditionsViewModel = await ShowTermsAndConditionsAsync(bodyText: TranslationManager.InstanceInIOCContainer.GetTranslationWithReplacedVariablesForCurrentCulture("CustomerActiveTermsAndConditionsBody", new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>("$date$", Active?.ActivationDate.ToLocalTime().ToString("yyyy/MM/dd") ?? "") }),
                                                                                       rejectButtonText: TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("CustomerActiveTermsAndConditionsRejectButtonText"),
                                                                                       termAndCondition: Active);

                // Handlers are attached only after the page has been pushed, and the accept and
                // reject handlers detach them again once the server call succeeds.
                _activeTermsAndConditionsViewModel.OnAccepted += OnActiveTermsAndConditionsAccepted;
                _activeTermsAndConditionsViewModel.OnRejected += OnActiveTermsAndConditionsRejected;
            }
            catch (Exception e)
            {
                MobileLogger.Instance.LogException(e, $"TAC: Exception occured in: CustomerTermsAndConditionsProcessor:ShowActiveTermsAndConditionsAsync");
            }
        }

        /// <summary>
        /// Same flow as the active terms, but uses the next-terms text keys and attaches the
        /// next-terms handlers.
        /// </summary>
        private async Task ShowNextTermsAndConditionsAsync()
        {
            try
            {
                if (PublishedNext is null)
                {
                    MobileLogger.Instance.LogInfo($"TAC: CustomerTermsAndConditionsProcessor at ShowNextTermsAndConditionsAsync: PublishedNext TermsAndConditions was NULL");
                    return;
                }

                MobileLogger.Instance.LogInfo($"TAC: showing next published Terms and Conditions for customer");

                _nextTermsAndConditionsViewModel = await ShowTermsAndConditionsAsync(bodyText: TranslationManager.InstanceInIOCContainer.GetTranslationWithReplacedVariablesForCurrentCulture("CustomerNextTermsAndConditionsBody", new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>("$date$", PublishedNext?.ActivationDate.ToLocalTime().ToString("yyyy/MM/dd") ?? "") }),
                                                                                     rejectButtonText: TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("CustomerNextTermsAndConditionsRejectButtonText"),
                                                                                     termAndCondition: PublishedNext);

                _nextTermsAndConditionsViewModel.OnAccepted += OnNextTermsAndConditionsAccepted;
                _nextTermsAndConditionsViewModel.OnRejected += OnNextTermsAndConditionsRejected;
            }
            catch (Exception e)
            {
                MobileLogger.Instance.LogException(e, $"TAC: Exception occured in: CustomerTermsAndConditionsProcessor:ShowNextTermsAndConditionsAsync");
            }
        }

        /// <summary>
        /// Pushes the terms page modally and initializes its view model with the body, the reject
        /// text, the content and differences URLs, and the translated link texts.
        /// </summary>
        private async Task<TermsAndConditionsViewModel?> ShowTermsAndConditionsAsync(string bodyText,
                                                                                     string rejectButtonText,
                                                                                     ServiceData.DTOs.TermsAndConditions.TermAndConditionInfo termAndCondition)
        {
            // The view model reaches the caller only through the initializer callback, which
            // assigns this variable; if the callback does not run, null is returned.
            TermsAndConditionsViewModel? returnValue = null;

            MobileLogger.Instance.LogInfo($"TAC: showing Terms and Conditions for customer, TACID: {termAndCondition?.Id}");

            await ViewModelNavigation.GetCurrentRootViewModel()?.Navigation.PushModalAsync<TermsAndConditionsViewModel>((vm, v) =>
            {
                vm.Initialize(bodyText,
                              rejectButtonText,
                              termAndCondition?.ContentUrl,
                              termAndCondition?.DifferencesUrl,
                              TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("CustomerTermsAndConditionsFullLinkText"),
                              TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("CustomerTermsAndConditionsDiffLinkText"));
                returnValue = vm;

            }, true);

            return returnValue;
        }

        /// <summary>
        /// The view model events call parameterless void handlers, so each wrapper starts its async
        /// method without awaiting it; each async method catches and logs its own exceptions.
        /// </summary>
        private void OnActiveTermsAndConditionsAccepted()
        {
            OnActiveTermsAndConditionsAcceptedAsync();
        }

        private void OnActiveTermsAndConditionsRejected()
        {
            OnActiveTermsAndConditionsRejectedAsync();
        }

        private void OnNextTermsAndConditionsAccepted()
        {
            OnNextTermsAndConditionsAcceptedAsync();
        }

        private void OnNextTermsAndConditionsRejected()
        {
            OnNextTermsAndConditionsRejectedAsync();
        }

        /// <summary>
        /// Sends the acceptance with the current UTC time. On a failed response nothing changes:
        /// the page stays open and its handlers stay attached, so the user can try again.
        /// </summary>
        private async Task OnActiveTermsAndConditionsAcceptedAsync()
        {
            try
            {
                await DialogHelper.BlockUserInterfaceAsync();

                // Active is non-null here, because this handler is only attached after the null
                // check in ShowActiveTermsAndConditionsAsync.
                var apiResponse = await _apiService.AcceptTermAndConditionAsync(Active.Id, DateTime.UtcNow);

                if (await APIResponseHandler.HandleApiResponse(apiResponse))
                {
                    MobileLogger.Instance.LogInfo($"TAC: Customer has accepted the active terms and conditions");

                    _activeTermsAndConditionsAccepted = true;

                    // Detaching before the page closes keeps a second tap from sending the
                    // acceptance again.
                    _activeTermsAndConditionsViewModel.OnAccepted -= OnActiveTermsAndConditionsAccepted;
                    _activeTermsAndConditionsViewModel.OnRejected -= OnActiveTermsAndConditionsRejected;

                    // The pop is started without awaiting it, and the next terms page may be
                    // pushed right after.
                    ViewModelNavigation.GetCurrentRootViewModel()?.Navigation.PopModalAsync(true, "Customer has accepted the active terms and conditions");

                    if (PublishedNext != null)
                        await ShowNextTermsAndConditionsAsync();
                    else
                    {
                        // With no next terms, storing MaxValue and checking the flags completes
                        // the flow, because _isAllTermsAndConditionsAnswerred is now true.
                        _passengerAppPreferenceCache.PublishedNextTermsAndConditionsActivationDate = DateTime.MaxValue;
                        FireIfAllTermsAndConditionsAnswerred();
                    }
                        
                }
            }
            catch (Exception e)
            {
                MobileLogger.Instance.LogException(e, $"TAC: Exception occured in: CustomerTermsAndConditionsProcessor:OnActiveTermsAndConditionsAcceptedAsync");
            }
            finally
            {
                await DialogHelper.UnblockUserInterfaceAsync();
            }
        }

        /// <summary>
        /// Asks for confirmation first; answering No leaves the page open and its handlers
        /// attached.
        /// </summary>
        private async Task OnActiveTermsAndConditionsRejectedAsync()
        {
            try
            {
                var dialogResult = await DialogHelper.DisplayYesNoDialog(TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("CustomerActiveTermsAndConditionsRejectedTitle"),
                                                                         TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("CustomerActiveTermsAndConditionsRejectedBody"),
                                                                         TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("Yes"),
                                                                         TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("No"));

                if (dialogResult)
                {
                    try
                    {
                        await DialogHelper.BlockUserInterfaceAsync();

                        // Refuses the active terms on the server. Only a successful response leads
                        // on to the sign-out steps below.
                        var apiResponse = await _apiService.RefuseTermAndConditionAsync(Active.Id);

                        if (await APIResponseHandler.HandleApiResponse(apiResponse))
                        {
                            MobileLogger.Instance.LogInfo($"TAC: Customer has rejected the active terms and conditions");

                            _activeTermsAndConditionsViewModel.OnAccepted -= OnActiveTermsAndConditionsAccepted;
                            _activeTermsAndConditionsViewModel.OnRejected -= OnActiveTermsAndConditionsRejected;

                            // Listeners are dropped here without any event being raised, because
                            // the app is then torn down instead of continuing.
                            UnsubscribeFromEvents();

                            ViewModelNavigation.GetCurrentRootViewModel()?.Navigation.PopModalAsync(true, "Customer has rejected the active terms and conditions");

                            // The stored user information and the refresh token are cleared before
                            // the app restarts or exits.
                            _passengerAppPreferenceCache.ClearUserInformation();
                            _passengerAppPreferenceCache.CurrentBearerRefreshToken = null;

                            // iOS wipes data and restarts, Android exits the application, and any
                            // other platform throws NotSupportedException.
                            if (DeviceInfo.Platform == DevicePlatform.iOS)
                                await ApplicationLogic.WipeDataAndRestartApp();
                            else if(DeviceInfo.Platform == DevicePlatform.Android)
                                Resolver.Resolve<DeviceManager>().ExitApplication();
                            else
                                throw new NotSupportedException("Not supported platform");
                        }
                    }
                    catch(Exception ) 
                    {
                        // The rethrow passes the error on to the outer catch, which logs it; the
                        // inner finally unblocks the UI first.
                        throw;
                    }
                    finally
                    {
                        await DialogHelper.UnblockUserInterfaceAsync();
                    }
                }
            }
            catch (Exception e)
            {
                MobileLogger.Instance.LogException(e, $"TAC: Exception occured in: CustomerTermsAndConditionsProcessor:OnActiveTermsAndConditionsRejectedAsync");
            }
        }

        /// <summary>
        /// Accepting the next terms also clears any pending rejection date by storing MaxValue,
        /// then checks whether everything is answered.
        /// </summary>
        private async Task OnNextTermsAndConditionsAcceptedAsync()
        {
            try
            {
                await DialogHelper.BlockUserInterfaceAsync();

                // PublishedNext is non-null here, because this handler is only attached after the
                // null check in ShowNextTermsAndConditionsAsync.
                var apiResponse = await _apiService.AcceptTermAndConditionAsync(PublishedNext.Id, DateTime.UtcNow);

                if (await APIResponseHandler.HandleApiResponse(apiResponse))
                {
                    _passengerAppPreferenceCache.PublishedNextTermsAndConditionsActivationDate = DateTime.MaxValue;

                    MobileLogger.Instance.LogInfo($"TAC: Customer has accepted the next published terms and conditions");

                    _nextTermsAndConditionsAnswerred = true;

                    _nextTermsAndConditionsViewModel.OnAccepted -= OnNextTermsAndConditionsAccepted;
                    _nextTermsAndConditionsViewModel.OnRejected -= OnNextTermsAndConditionsRejected;

                    ViewModelNavigation.GetCurrentRootViewModel()?.Navigation.PopModalAsync(true, "Customer has accepted the next published terms and conditions");

                    FireIfAllTermsAndConditionsAnswerred();
                }
            }
            catch (Exception e)
            {
                MobileLogger.Instance.LogException(e, $"TAC: Exception occured in: CustomerTermsAndConditionsProcessor:OnNextTermsAndConditionsAcceptedAsync");
            }
            finally
            {
                await DialogHelper.UnblockUserInterfaceAsync();
            }
        }

        /// <summary>
        /// Rejecting the next terms makes no API call and still counts as an answer. For example,
        /// with the active terms accepted earlier and these rejected, both flags are true and the
        /// all-answered event fires.
        /// </summary>
        private async Task OnNextTermsAndConditionsRejectedAsync()
        {
            try
            {
                await DialogHelper.BlockUserInterfaceAsync();

                MobileLogger.Instance.LogInfo($"TAC: Customer has rejected the next published terms and conditions");

                _nextTermsAndConditionsAnswerred = true;

                _nextTermsAndConditionsViewModel.OnAccepted -= OnNextTermsAndConditionsAccepted;
                _nextTermsAndConditionsViewModel.OnRejected -= OnNextTermsAndConditionsRejected;

                ViewModelNavigation.GetCurrentRootViewModel()?.Navigation.PopModalAsync(true, "Customer has rejected the next published terms and conditions");

                // The rejected terms' activation date is stored instead of MaxValue.
                _passengerAppPreferenceCache.PublishedNextTermsAndConditionsActivationDate = PublishedNext.ActivationDate;

                FireIfAllTermsAndConditionsAnswerred();
            }
            catch (Exception e)
            {
                MobileLogger.Instance.LogException(e, $"TAC: Exception occured in: CustomerTermsAndConditionsProcessor:OnNextTermsAndConditionsRejectedAsync");
            }
            finally
            {
                await DialogHelper.UnblockUserInterfaceAsync();
            }
        }

        /// <summary>
        /// Raises the all-answered event only when the aggregate check passes, then drops all
        /// listeners. Any exception, including one from a listener, is logged here and not
        /// propagated.
        /// </summary>
        private void FireIfAllTermsAndConditionsAnswerred()
        {
            try
            {
                if (_isAllTermsAndConditionsAnswerred)
                {
                    MobileLogger.Instance.LogInfo($"TAC: Fireing all terms and conditions accepted for customer");

                    OnAllTermsAndConditionsAnswerred?.Invoke(this, new EventArgs());

                    UnsubscribeFromEvents();
                }
            }
            catch (Exception e)
            {
                MobileLogger.Instance.LogException(e, $"TAC: Exception occured in: CustomerTermsAndConditionsProcessor:FireIfAllTermsAndConditionsAnswerred");
            }
        }

        /// <summary>
        /// Removes each delegate in every event's invocation list, leaving all three events with no
        /// listeners. The view model accept and reject handlers are not touched here; they are
        /// detached separately.
        /// </summary>
        protected override void UnsubscribeFromEvents()
        {
            MobileLogger.Instance.LogInfo($"TAC: Unsubscribing from events for customer");

            if (OnAllTermsAndConditionsAnswerred != null)
            {
                foreach (var d in OnAllTermsAndConditionsAnswerred.GetInvocationList())
                {
                    OnAllTermsAndConditionsAnswerred -= d as EventHandler;
                }
            }
            
            if (OnGetUnacceptedTermsAndConditionsFailed != null)
            {
                foreach (var d in OnGetUnacceptedTermsAndConditionsFailed.GetInvocationList())
                {
                    OnGetUnacceptedTermsAndConditionsFailed -= d as EventHandler;
                }
            }

            if (OnNoAnswerrableTermsAndConditions != null)
            {
                foreach (var d in OnNoAnswerrableTermsAndConditions.GetInvocationList())
                {
                    OnNoAnswerrableTermsAndConditions -= d as EventHandler;
                }
            }
        }
    }
}
