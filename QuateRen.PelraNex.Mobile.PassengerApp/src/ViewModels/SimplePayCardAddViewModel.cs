/*
 * Drives a modal page that shows card-registration HTML in a web view, watches the web view's
 * navigation URLs for two configured marker strings, and then switches to polling the server for
 * the registration outcome. Initalize stores the HTML and the result callback, and setting
 * RawHTMLContent wraps that HTML in an HtmlWebViewSource exposed as HTMLContent. When the result
 * marker appears, UIMode flips to the poller mode and a 3000 ms poll task is registered with
 * PollFactory. Each poll result goes to OnCardRegistrationPollResultGot, which updates the status
 * text. Once the server reports the registration finished, it stops the poll, waits, pops the
 * modal and passes the success flag to the callback. The back button closes the page only while
 * the web view is shown.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using Mopups.Services;
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;
using QuateRen.PelraNex.Mobile.Common.Factory;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.UIHelpers;
using QuateRen.PelraNex.Mobile.Common.ViewModels;
using QuateRen.PelraNex.Mobile.Common.Interfaces;
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.Mobile.PassengerApp.Cache;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses;
using static QuateRen.PelraNex.Mobile.PassengerApp.Entites.PassengerAppEnumValues;
using QuateRen.PelraNex.Mobile.PassengerApp.Logic;
using QuateRen.PelraNex.Mobile.PassengerApp.Views;
using static QuateRen.PelraNex.Mobile.PassengerApp.Entites.PassengerAppEnumValues.SimplePayCardAddViewUIMode;
using QuateRen.PelraNex.Mobile.Common.IOC;
using QuateRen.PelraNex.Mobile.PassengerApp.Managers;

namespace QuateRen.PelraNex.Mobile.PassengerApp.ViewModels;

public class SimplePayCardAddViewModel : QuateRen.PelraNex.Mobile.Common.ViewModels.ViewModel
{
    #region private members
    /// <summary>
    /// Created lazily in the OnWebViewNavigatingCommand getter, so every read of the property
    /// returns the same command instance.
    /// </summary>
    private Command<string>? _onWebViewNavigatingCommand;
    private Command? _backButtonPressedCommand;
    private readonly PassengerAppPreferenceCache _passengerAppPreferenceCache;
    /// <summary>
    /// Holds the id returned by PollFactory.AddPollTask, and null means no poll is registered.
    /// OnCardRegistrationPollResultGot checks it so that results arriving after the poll was
    /// stopped are dropped.
    /// </summary>
    private Guid? _cardRegistrationStatePollIdentifier = null;
    /// <summary>
    /// Receives the success flag once a poll response reports the registration finished. It may be
    /// null, and then the outcome is not reported.
    /// </summary>
    private Action<bool>? _callBackAction = null!;
    private string? _rawHtmlContent;
    private HtmlWebViewSource? _htmlContent;
    private SimplePayCardAddViewUIMode _uiMode;
    private string? _bankCardRegistrationStatus;
    private string? _headerTitle;
    private string? _simplePayOrderReference;
    #endregion private members

    #region props
    /// <summary>
    /// Receives the navigation target URL as its parameter. canExecute always returns true, so
    /// every navigation is inspected for the marker strings.
    /// </summary>
    public Command<string> OnWebViewNavigatingCommand => _onWebViewNavigatingCommand ??= new Command<string>(
        execute: key =>
        {
            HandleMagicStringNavigation(key);
        },
        canExecute: _ => true
    );

    public Command BackButtonPressedCommand => _backButtonPressedCommand ??= new Command(
        execute: OnBackButtonPressed
    );
    #endregion props

    #region ctor
    public SimplePayCardAddViewModel()
    {
        // Resolved once here, and the two marker strings are read from it on each navigation.
        _passengerAppPreferenceCache = Resolver.Resolve<PassengerAppPreferenceCache>();

        // Starts in web view mode, so the back button can close the modal until the result marker
        // is seen.
        UIMode = SimplePayCardAddViewUIMode.WebViewDisplayer;
        BankCardRegistrationStatus = TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("LabelBankCardRegistrationStatusInitText");
        HeaderTitle = TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("SimplePayCardAddViewSetupYourBankCard"); //"Setup your bank card"
    }
    #endregion ctor

    #region public methods
    /// <summary>
    /// In web view mode the modal is popped without invoking the callback. In poller mode an alert
    /// is shown and the page stays open, so back cannot abandon a running poll. Any other UIMode
    /// value does nothing.
    /// </summary>
    private void OnBackButtonPressed()
    {
        MobileLogger.Instance.LogInfo("SimplePayCardAddViewModel back button pressed command fired");
        switch (UIMode)
        {
            case SimplePayCardAddViewUIMode.WebViewDisplayer:
                {
                    MobileLogger.Instance.LogInfo("SimplePayCardAddViewModel popping modal from WebViewDisplayer back button press");
                    // Not awaited, so the method returns before the pop finishes.
                    Navigation.PopModalAsync(true);
                    break;
                }
            case SimplePayCardAddViewUIMode.CardRegistrationStatePoller:
                {
                    DialogHelper.DisplayAlertDialog(
                        TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ErrorMessageCouldNotGoBack"), // "Could not go back"
                        TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ErrorMessageContentUnderProcessWait"), //"An operation is currently under process, please wait for it to finish before going back."
                        TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("OK") // "Ok"
                    );
                }
                break;
        }
    }


    /// <summary>
    /// Both checks are case-insensitive substring matches: the URL and the configured string are
    /// both lowercased, so "…/Result…" matches a configured "result". The checks are separate ifs,
    /// so a URL containing both markers runs both branches. Null, empty or whitespace URLs are only
    /// logged.
    /// </summary>
    public void HandleMagicStringNavigation(string urlToNavigate)
    {
        MobileLogger.Instance.LogInfo($"SimplePay WebView Navigating to URL: '{urlToNavigate}'");

        if (!string.IsNullOrWhiteSpace(urlToNavigate))
        {
            if (urlToNavigate.ToLower().Contains(_passengerAppPreferenceCache.SimplePayLiveUpdateTimeoutMagicString.ToLower()))
            {
                MobileLogger.Instance.LogInfo($"SimplePay WebView magic string ('{_passengerAppPreferenceCache.SimplePayLiveUpdateTimeoutMagicString.ToLower()}') [NOT SUCCESS MAGICSTRING] found in '{urlToNavigate}'.");

                // Timeout path: shows the failure alert and closes the modal. The callback is not
                // invoked here, so the caller receives no result on timeout.
                DialogHelper.DisplayAlertDialog(
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("LabelCardAddCancelledOrFailed"), // "Card add canceled or failed"
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ContentFailedBankCardAdd"),
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("OK") // "Ok"
                );
                Navigation.PopModalAsync(true);
            }

            if (urlToNavigate.ToLower().Contains(_passengerAppPreferenceCache.SimplePayLiveUpdateResultMagicString.ToLower()))
            {
                MobileLogger.Instance.LogInfo($"SimplePay WebView magic string ('{_passengerAppPreferenceCache.SimplePayLiveUpdateResultMagicString.ToLower()}') [SUCCESS REGISTRATION] found in '{urlToNavigate}'.");
                // Switching mode first makes the back button refuse to close while polling.
                // Clearing the status and the reference number resets what is shown before the
                // first poll result arrives.
                UIMode = SimplePayCardAddViewUIMode.CardRegistrationStatePoller;
                HeaderTitle = TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("SimplePayCardAddViewWaitForPair"); //"Wait for pair"
                BankCardRegistrationStatus = null;
                SimplePayOrderReferenceNumber = null;
                // StartCardRegistrationStatusPolling removes any earlier poll first, so a repeated
                // result marker replaces the poll rather than adding a second one.
                StartCardRegistrationStatusPolling();
            }
        }
    }

    /// <summary>
    /// Wraps the raw HTML in an HtmlWebViewSource and publishes it through HTMLContent. It is
    /// called only from the RawHTMLContent setter, and only with non-blank values.
    /// </summary>
    private void SetHtmlContent(string rawHtmlContent)
    {
        HtmlWebViewSource htmlWebViewSource = new HtmlWebViewSource()
        {
            Html = rawHtmlContent
        };

        MobileLogger.Instance.LogDebug("SimplePayCardAddViewModel", $"Setting rawHTML Content as the source of the WebView: '{rawHtmlContent}'");
        HTMLContent = htmlWebViewSource;
    }
    #endregion public methods

    #region public interface methods
    /// <summary>
    /// The web view has content only after this runs, because setting RawHTMLContent triggers
    /// SetHtmlContent. Passing a null callback means the registration outcome is never reported.
    /// </summary>
    public void Initalize( string htmlContent, Action<bool>? callBackAction)
    {
        MobileLogger.Instance.LogInfo($"Initalizing {nameof(SimplePayCardAddViewModel)}. Raw HTML content: '{htmlContent}', {nameof(callBackAction)}: {callBackAction}");
        _callBackAction = callBackAction;
        RawHTMLContent = htmlContent;
    }
    #endregion public interface methods

    /// <summary>
    /// Stops any registered poll, then builds a task that runs
    /// PaymentLogic.PollSimplePayCardRegistrationProgress with a 3000 ms threshold. Each result is
    /// routed to OnCardRegistrationPollResultGot and failures to OnCardRegistrationPollingFailed,
    /// and the returned id is stored. An exception before AddPollTask returns leaves the id null,
    /// because Stop cleared it.
    /// </summary>
    private void StartCardRegistrationStatusPolling()
    {
        try
        {
            StopCardRegistrationStatusPolling();

            MobileLogger.Instance.LogInfo($"{nameof(SimplePayCardAddViewModel)} at {nameof(StartCardRegistrationStatusPolling)}: Starting SimplePay card registration polling");
            PollFactoryTask nextPollTask = PollFactory.CreatePollFactoryTask(
                pollingThresholdInMilisec: 3000,
                executionAction: PaymentLogic.PollSimplePayCardRegistrationProgress,
                callBackAction: async (result) =>
                {
                    await OnCardRegistrationPollResultGot(result);
                },
                onExceptionCallbackAction: OnCardRegistrationPollingFailed
            );

            _cardRegistrationStatePollIdentifier = PollFactory.AddPollTask(nextPollTask);

            MobileLogger.Instance.LogInfo($"{nameof(SimplePayCardAddViewModel)} at {nameof(StartCardRegistrationStatusPolling)}: Starting SimplePay card registration sucessed. Id: {_cardRegistrationStatePollIdentifier}");
        }
        catch (Exception ex)
        {
            CommonRuntimeErrorHandler.HandleRuntimeException(ex, $"{nameof(SimplePayCardAddViewModel)} at {nameof(StartCardRegistrationStatusPolling)}: Could not start polling, exception occured", "SimplePayCardAddViewModelCouldNotStartPoll");
        }
    }

    private void StopCardRegistrationStatusPolling()
    {
        try
        {
            // Clearing the id after removal makes repeated calls do nothing and marks in-flight
            // results for dropping. If RemovePollTask throws, the id is kept and the exception is
            // only logged.
            if(_cardRegistrationStatePollIdentifier is not null)
            {
                MobileLogger.Instance.LogInfo($"{nameof(SimplePayCardAddViewModel)} at {nameof(StopCardRegistrationStatusPolling)}: Stopping SimplePay card registration polling with id: {_cardRegistrationStatePollIdentifier}");
                PollFactory.RemovePollTask(_cardRegistrationStatePollIdentifier.Value);
                _cardRegistrationStatePollIdentifier = null;
            }
        }
        catch (Exception ex)
        {
            MobileLogger.Instance.LogException(ex, $"{nameof(SimplePayCardAddViewModel)} at {nameof(StopCardRegistrationStatusPolling)}: Could not stop polling, exception occured");
        }
    }

    /// <summary>
    /// Only informs the user. The poll is not stopped here, so later results are still handled.
    /// </summary>
    private void OnCardRegistrationPollingFailed()
    {
        try
        {
            DialogHelper.DisplayAlertDialog(
                TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("SimplePayCardAddViewModelPollErrorTitle"), //"Live Update mechanizmus error"
                TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("SimplePayCardAddViewModelPollErrorContent"), //"Live Update mechanizmus error, but you don't need to do anything if the card registration will be finish in SimplePay we will catch the result and update your data."
                TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("SimplePayCardAddViewModelPollErrorOk") //"OK"
            );
        }
        catch (Exception ex)
        {
            MobileLogger.Instance.LogException(ex, $"{nameof(SimplePayCardAddViewModel)} at {nameof(OnCardRegistrationPollingFailed)}: Card registration polling failed, exception occured");
        }
    }

    /// <summary>
    /// Handles one poll result. It acts only while a poll id is held and only on responses the API
    /// handler accepts that carry an order reference; everything else leaves polling running.
    /// </summary>
    private async Task OnCardRegistrationPollResultGot(IPollFactoryResult result)
    {
        try
        {
            // The cast yields null for any other result type, and that null is then passed to
            // HandleApiResponseWithoutUserDialog.
            PollCardRegistrationProgressAPIResponse? apiResponse = result as PollCardRegistrationProgressAPIResponse;

            // Ignores results that arrive after StopCardRegistrationStatusPolling cleared the id,
            // so a late result cannot pop the modal or invoke the callback a second time.
            if (_cardRegistrationStatePollIdentifier is null)
            {
                return;
            }

            // Responses the handler rejects are logged as errors, and polling continues.
            if (APIResponseHandler.HandleApiResponseWithoutUserDialog(apiResponse))
            {
                MobileLogger.Instance.LogInfo($"Poll bank card registration status resultset: {nameof(apiResponse)}: {nameof(apiResponse.CardRegistrationFinished)}: {apiResponse.CardRegistrationFinished}, {nameof(apiResponse.CardRegistrationSucceeded)}: {apiResponse.CardRegistrationSucceeded}, {nameof(apiResponse.SimplePayOrderReferenceNumber)}: {apiResponse.SimplePayOrderReferenceNumber}");
                SimplePayOrderReferenceNumber = apiResponse.SimplePayOrderReferenceNumber;

                // A blank reference means the response is not yet used. Polling continues without
                // the finished flags being checked.
                if (string.IsNullOrWhiteSpace(SimplePayOrderReferenceNumber))
                {
                    MobileLogger.Instance.LogInfo($"{nameof(SimplePayCardAddViewModel)} at {nameof(OnCardRegistrationPollResultGot)}: {nameof(SimplePayOrderReferenceNumber)} was null!");
                    return;
                }

                // Finished and succeeded shows the success text and reloads the start data.
                // Finished and failed shows the failure text plus an alert. Not finished keeps
                // polling.
                if (apiResponse.CardRegistrationFinished && apiResponse.CardRegistrationSucceeded)
                {
                    MobileLogger.Instance.LogInfo("Card registration successfull: Liveupdate sucessed, IPN received, closing SimplePayCardAddViewModel");
                    BankCardRegistrationStatus = TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("SimplePayCardAddLiveUpdateSucessed"); //"Card registration finished!"

                    // Awaited while the poll is still registered, since the poll is stopped only
                    // further below.
                    await LoginManager.InstanceInIOCContainer.GetAfterLoginStartData();
                }
                else if (apiResponse.CardRegistrationFinished && !apiResponse.CardRegistrationSucceeded)
                {
                    MobileLogger.Instance.LogInfo("Card registration failed on server (Live update may be unsuccess), displaying alert and closing SimplePayCardAddViewModel");
                    BankCardRegistrationStatus = TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("SimplePayCardAddLiveUpdateFailedShortString"); //"Card registration failed"

                    // The "$simplePayOrderRef$" placeholder in the translated text is replaced by
                    // the reference number, which the earlier check guarantees is non-blank.
                    DialogHelper.DisplayAlertDialog(
                        TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("SimplePayCardAddLiveUpdateFailedTitle"), //"Card Registration failed"
                        TranslationManager.InstanceInIOCContainer.GetTranslationWithReplacedVariablesForCurrentCulture("SimplePayCardAddLiveUpdateFailed", new()
                        {
                            new KeyValuePair<string, string>( "$simplePayOrderRef$" , SimplePayOrderReferenceNumber )
                        }),
                        TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("OK") //"Ok"
                    );
                }
                else if(!apiResponse.CardRegistrationFinished)
                {
                    //NOTE: If we reach this else if (Live update was sucess but IPN not arrived) the polling will just continue waiting for the third API response
                    MobileLogger.Instance.LogInfo("SimplePay Card registration is not finished yet, restarting the poll countdown timer.");
                    // Shows the same text as the success case while the server has not yet
                    // reported a final state.
                    BankCardRegistrationStatus = TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("SimplePayCardAddLiveUpdateSucessed"); //"Card registration finished!"
                }
                else
                {
                    throw new InvalidOperationException($"Unhandled state on {nameof(OnCardRegistrationPollResultGot)}: {nameof(apiResponse.CardRegistrationFinished)}: {apiResponse.CardRegistrationFinished}, {nameof(apiResponse.SimplePayOrderReferenceNumber)}: {apiResponse.SimplePayOrderReferenceNumber}, {nameof(apiResponse.CardRegistrationSucceeded)}: {apiResponse.CardRegistrationSucceeded}");
                }

                // Stops the poll first so later results are dropped. It then keeps the status on
                // screen for 3000 ms on failure or 5000 ms on success, pops the modal and invokes
                // the callback with the success flag.
                if (apiResponse.CardRegistrationFinished)
                {
                    MobileLogger.Instance.LogInfo($"{nameof(SimplePayCardAddViewModel)} at {nameof(OnCardRegistrationPollResultGot)}: Card registration finished, stopping the card add poll");
                    StopCardRegistrationStatusPolling();

                    if (apiResponse.CardRegistrationSucceeded == false)
                    {
                        await Task.Delay(3000);
                    }
                    else
                    {
                        await Task.Delay(5000);
                    }
                    // Queues the pop on the UI dispatcher. Neither the dispatch nor the pop is
                    // awaited, so the callback below can run before the modal has closed.
                    Application.Current.Dispatcher.Dispatch(() =>
                    {
                        Navigation.PopModalAsync(true);
                    });
                    _callBackAction?.Invoke(apiResponse.CardRegistrationSucceeded);
                }
            }
            else
            {
                MobileLogger.Instance.LogError("API response was not success on polling card reg state");
            }
        }
        catch (Exception ex)
        {
            MobileLogger.Instance.LogException(ex, $"{nameof(SimplePayCardAddViewModel)} at {nameof(OnCardRegistrationPollResultGot)}: Card registration poll result handling failed, exception occured");
        }
    }

    #region UI instance props
    public string? RawHTMLContent
    {
        get
        {
            return _rawHtmlContent;
        }
        set
        {
            // A blank or null value is stored, but HTMLContent keeps its previous source.
            SetProperty(ref _rawHtmlContent, value);
            if (!string.IsNullOrWhiteSpace(value))
            {
                SetHtmlContent(value);
            }
        }
    }

    public HtmlWebViewSource HTMLContent
    {
        get
        {
            return _htmlContent;
        }
        set
        {
            SetProperty(ref _htmlContent, value);
        }
    }
    /// <summary>
    /// Read by OnBackButtonPressed to decide whether back closes the page, and set to the poller
    /// mode when the result marker is found.
    /// </summary>
    public SimplePayCardAddViewUIMode UIMode
    {
        get
        {
            return _uiMode;
        }
        set
        {
            SetProperty(ref _uiMode, value);
        }
    }
    public string? BankCardRegistrationStatus
    {
        get
        {
            return _bankCardRegistrationStatus;
        }
        set
        {
            SetProperty(ref _bankCardRegistrationStatus, value);
        }
    }
    public string? HeaderTitle
    {
        get
        {
            return _headerTitle;
        }
        set
        {
            SetProperty(ref _headerTitle, value);
        }
    }
    /// <summary>
    /// Cleared when polling starts and overwritten by each accepted poll response. The failure
    /// alert inserts this value into its message.
    /// </summary>
    public string? SimplePayOrderReferenceNumber
    {
        get
        {
            return _simplePayOrderReference;
        }
        set
        {
            SetProperty(ref _simplePayOrderReference, value);
        }
    }
    #endregion UI instance props
}
