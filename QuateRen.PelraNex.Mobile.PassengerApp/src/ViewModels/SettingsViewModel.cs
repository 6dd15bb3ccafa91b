/*
 * Backs the settings screen, where the passenger steps through the app languages and closes the
 * modal. The language command advances the translation manager, makes the bound language
 * properties refresh, starts a background update of the preferred language on the server and
 * reloads the after-login start data, all while the UI is locked. The back command runs the
 * callback stored by Initalize, if any, and then pops the modal on the UI dispatcher.
 */
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.IOC;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.Mobile.Common.UIHelpers;
using QuateRen.PelraNex.Mobile.Common.ViewModels;
using QuateRen.PelraNex.Mobile.PassengerApp.Managers;
using QuateRen.PelraNex.Mobile.PassengerApp.Service;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace QuateRen.PelraNex.Mobile.PassengerApp.ViewModels
{
    public class SettingsViewModel : ViewModel
    {
        private Command _onBackButtonPressedCommand;
        private Command _setNextLanguageCommand;

        private readonly CustomerAPIService _customerApiService;

        private Action _callbackAction;

        public Command OnBackButtonPressedCommand
        {
            get
            {
                // Created on first access and then cached, so every binding gets the same Command
                // instance.
                return _onBackButtonPressedCommand ??= new Command(CloseModal);
            }
        }
        public Command SetNextLanguageCommand
        {
            get
            {
                return _setNextLanguageCommand ??= new Command(SetApplicationLanguage);
            }
        }
        /// <summary>
        /// Maps the current language to its display name. Any language without a case here shows
        /// "UNKNOWN".
        /// </summary>
        public string CurrentLanguageString
        { 
            get
            {
                switch (CurrentLanguageSet)
                {
                    case CommonMobileEnumValues.Language.Hungarian: return "Magyar";
                    case CommonMobileEnumValues.Language.English: return "English";
                    default: return "UNKNOWN";
                }
            }
        } 
        public CommonMobileEnumValues.Language CurrentLanguageSet
        {
            // Nothing is stored here; each read asks the translation manager, so bindings only see
            // a change when PropertyChanged is raised for this property.
            get { return TranslationManager.InstanceInIOCContainer.GetCurrentLanguageEnum(); }
        }

        public SettingsViewModel() : base()
        {
            _customerApiService = Resolver.Resolve<CustomerAPIService>();
        }
        public void Initalize(Action callBackAction)
        {
            _callbackAction = callBackAction;
            }
        /// <summary>
        /// Declared async void because it is a command target, so every exception is caught here:
        /// none can reach the caller.
        /// </summary>
        private async void SetApplicationLanguage()
        {
            try
            {
                await LockUserInterfaceAsync();
                MobileLogger.Instance.LogInfo($"MainScreenViewModel at {nameof(SetApplicationLanguage)}: Setting application's language to next.");
                TranslationManager.InstanceInIOCContainer.SetNextLanguage();
                // Raised after SetNextLanguage so the bindings re-read the new language and its
                // display name.
                NotifyPropertyChanged<CommonMobileEnumValues.Language>(() => CurrentLanguageSet);
                NotifyPropertyChanged<string>(() => CurrentLanguageString);
                // The server update is started but never awaited, so the UI unlock does not wait
                // for it. Its exceptions must be caught inside the lambda, because nothing
                // observes the discarded task.
                _ = Task.Run(async () =>
                {
                    try
                    {
                        MobileLogger.Instance.LogInfo($"" +
                           $"{nameof(MainScreenViewModel)} at {nameof(SetApplicationLanguage)}: Changing preferred language on server to {CurrentLanguageSet}");
                        var languageChangeRequestResponse = await _customerApiService.ChangePreferredLanguageAsync();
                        if (APIResponseHandler.HandleApiResponseWithoutUserDialog(languageChangeRequestResponse))
                        {
                            MobileLogger.Instance.LogInfo($"" +
                            $"{nameof(MainScreenViewModel)} at {nameof(SetApplicationLanguage)}: Changing preferred language on server to {CurrentLanguageSet} sucessed");
                        }
                        else
                        {
                            MobileLogger.Instance.LogInfo($"" +
                           $"{nameof(MainScreenViewModel)} at {nameof(SetApplicationLanguage)}: Changing preferred language on server to {CurrentLanguageSet} failed. ErrorMessage: {languageChangeRequestResponse?.ErrorMessage}");

                        }

                    }
                    catch (Exception ex)
                    {
                        MobileLogger.Instance.LogException(ex, $"{nameof(MainScreenViewModel)} at {nameof(SetApplicationLanguage)}: Could not change app language on server, exception occured.");
                    }

                });
                // Unlike the server update, this reload is awaited while the UI is still locked.
                await LoginManager.InstanceInIOCContainer.GetAfterLoginStartData();

            }
            catch (Exception ex)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(ex, $"{nameof(MainScreenViewModel)} at {nameof(SetApplicationLanguage)}: Exception occured at setting application's language to next", "MainScreenViewModelCouldNotSetLanguage");
            }
            finally
            {
                // Inside finally, so the UI is unlocked on success and after a handled exception
                // alike.
                UnlockUserInterfaceAsync();
            }
        }
        private void CloseModal()
        {
            try
            {
                MobileLogger.Instance.LogInfo($"{nameof(SettingsViewModel)} at {nameof(CloseModal)}: Closing modal");
                // The callback runs before the modal is popped.
                if (_callbackAction != null)
                {
                    _callbackAction?.Invoke();
                }
                // The pop is posted to the UI thread. If Navigation is null, nothing is popped.
                Application.Current.Dispatcher.Dispatch(() =>
                {
                    Navigation?.PopModalAsync(animated: true);
                });

            }
            catch (Exception ex)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(ex, $"{nameof(SettingsViewModel)} at {nameof(CloseModal)}: Exception occured at closing {nameof(FinancesViewModel)} modal.", "ErrorClose");
            }
        }
    }
}
