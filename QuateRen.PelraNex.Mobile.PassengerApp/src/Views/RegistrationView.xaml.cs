/*
 * Moves input focus on the registration screen when the registration view model sends a
 * focus-change message. Each message is handled on the UI dispatcher: after a pause, the matching
 * entry is focused or the soft keyboard is closed, and failures are only logged.
 */
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.UserControls;
using QuateRen.PelraNex.Mobile.Common.Views;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites;
using QuateRen.PelraNex.Mobile.PassengerApp.ViewModels;
using System;
using System.Threading.Tasks;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Views;

public partial class RegistrationView : ViewBase
{
    public RegistrationView()
    {
        InitializeComponent();

        // Only messages from a RegistrationViewModel sender, with this exact string key and enum
        // payload type, reach this view.
        MessagingCenter.Subscribe<RegistrationViewModel, PassengerAppEnumValues.RegistrationViewFocusChangeRequestType>(this, "RegistrationViewFocusChangeRequest", (vm, focusChangeRequest) =>
        {
            OnFocusChangeRequestReceived(focusChangeRequest);
        });
    }

    private void OnFocusChangeRequestReceived(PassengerAppEnumValues.RegistrationViewFocusChangeRequestType focusChangeRequest)
    {
        // The dispatched task is not awaited, so the caller returns before focus changes.
        this.Dispatcher.DispatchAsync(async () =>
        {
            try
            {
                // Every request, including Unfocus, waits 800 ms inside the dispatched work, so
                // the UI thread is not blocked meanwhile.
                await Task.Delay(800);

                switch (focusChangeRequest)
                {
                    case PassengerAppEnumValues.RegistrationViewFocusChangeRequestType.PhoneNumberEntry:
                        phoneNumberEntry.Focus();

                        break;
                    case PassengerAppEnumValues.RegistrationViewFocusChangeRequestType.EmailEntry:
                        emailEntry.Focus();

                        break;
                    case PassengerAppEnumValues.RegistrationViewFocusChangeRequestType.RegistrationCodeEntry:
                        codeEntry.FocusToEntry();

                        break;
                    case PassengerAppEnumValues.RegistrationViewFocusChangeRequestType.FirstNameEntry:
                        firstNameEntry.Focus();

                        break;
                    case PassengerAppEnumValues.RegistrationViewFocusChangeRequestType.Unfocus:
                        // Unfocus closes the soft keyboard through the resolved platform functions
                        // rather than unfocusing a control.
                        Common.IOC.Resolver.Resolve<Common.Interfaces.IPlatformSpecificFunctions>().CloseSoftKeyboard();
                        break;
                    default:
                        // An unhandled enum value leaves focus unchanged.
                        MobileLogger.Instance.LogWarning("Unknown focus change request on registration: " + focusChangeRequest.ToString());
                        break;
                }
            }
            catch(Exception ex)
            {
                // Exceptions are swallowed here, so a failed focus change never reaches the
                // sender.
                MobileLogger.Instance.LogException(ex, "Could not change focus on registrationView, exception occured.");
            }
        });
    }
}
