/*
 * Controls the waiting period before a registration SMS code can be resent, and performs the
 * resend. StartCountDown records the start time, disables resending and restarts a one-second
 * timer. Each tick runs UpdateResendRegistrationCodeText, which refreshes the mm:ss text until the
 * interval configured in the preference cache has passed. After that it clears the text, enables
 * resending and stops the timer. ResendSmsCodeAsync calls the API only while resending is enabled
 * and does not restart the countdown itself, so a new waiting period needs another StartCountDown
 * call.
 */
using QuateRen.PelraNex.Mobile.Common.ViewModels;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.UIHelpers;
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.Mobile.PassengerApp.Cache;
using QuateRen.PelraNex.Mobile.PassengerApp.Service;
using QuateRen.PelraNex.Mobile.Common.Timers;
using QuateRen.PelraNex.Mobile.Common.IOC;

using System.Threading.Tasks;

namespace QuateRen.PelraNex.Mobile.PassengerApp.ViewModels.Registration;

public class ConfirmSmsResenderViewModel : ViewModel
{
    /// <summary>
    /// A custom TimeSpan format with the colon escaped; it shows only the minutes and seconds
    /// components, so any whole hours in the remaining time are not displayed.
    /// </summary>
    private const string RemainingTimeFormat = "mm\\:ss";

    /// <summary>
    /// Guards the resend flag, which the timer callback and StartCountDown write and
    /// ResendSmsCodeAsync reads; the setter holds the lock while SetProperty runs.
    /// </summary>
    private object _canResendConfirmCodeLock;

    private readonly PassengerAppPreferenceCache _passengerAppPreferenceCache;

    private readonly CustomerAPIService _customerAPIService;

    private readonly DeviceManager _deviceManager;

    private readonly RecurringConcurrencyTimer _countDownTimer;

    private DateTime _countDownStartedAt;

    private string _countDownString;
    public string CountDownString
    {
        get => _countDownString;
        private set => SetProperty(ref _countDownString, value);
    }

    private bool _canResendConfirmerCode;
    public bool CanResendConfirmerCode
    {
        get
        {
            lock (_canResendConfirmCodeLock)
                return _canResendConfirmerCode;
        }
        private set
        {
            lock (_canResendConfirmCodeLock)
            {
                SetProperty(ref _canResendConfirmerCode, value);
            }
        }
    }

    public ConfirmSmsResenderViewModel()
    {
        _canResendConfirmCodeLock = new();

        _passengerAppPreferenceCache = Common.IOC.Resolver.Resolve<PassengerAppPreferenceCache>();

        _customerAPIService = Common.IOC.Resolver.Resolve<CustomerAPIService>();

        _deviceManager = Common.IOC.Resolver.Resolve<DeviceManager>();

        _countDownTimer = new RecurringConcurrencyTimer(TimeSpan.FromSeconds(1), UpdateResendRegistrationCodeText);
    }

    public void StartCountDown()
    {
        try
        {
            MobileLogger.Instance.LogInfo($"{nameof(ConfirmSmsResenderViewModel)} at {nameof(StartCountDown)}: " +
                $"Resetting SMS countdown timer, and starting it.");

            _countDownStartedAt = DateTime.Now;
            CanResendConfirmerCode = false;
            // Shows the full interval immediately instead of leaving the previous text until the
            // first tick; for example, a 90-second interval gives 01:30.
            CountDownString = GetRemainingTime(_countDownStartedAt).ToString(RemainingTimeFormat);

            // Stop is called first so that the timer is restarted for the new start time.
            _countDownTimer.Stop();
            _countDownTimer.Start();
        }
        catch (Exception ex)
        {
            MobileLogger.Instance.LogException(ex, $"{nameof(ConfirmSmsResenderViewModel)} at {nameof(StartCountDown)}: " +
                $"Could not start the SMS resend countdown timer!");
        }
    }

    public void StopCountDown()
    {
        try
        {
            _countDownTimer.Stop();
        }
        catch (Exception ex)
        {
            MobileLogger.Instance.LogException(ex, $"{nameof(ConfirmSmsResenderViewModel)} at {nameof(StopCountDown)}: Exception occured.");
        }
    }

    public async Task<bool> ResendSmsCodeAsync(string phoneNumber)
    {
        try
        {
            MobileLogger.Instance.LogInfo($"{nameof(ConfirmSmsResenderViewModel)} at {nameof(ResendSmsCodeAsync)}: " +
                $"Method entered. {nameof(phoneNumber)}: {phoneNumber}");

            if (!CanResendConfirmerCode)
            {
                MobileLogger.Instance.LogInfo($"{nameof(ConfirmSmsResenderViewModel)} at {nameof(ResendSmsCodeAsync)}: " +
                    $"Can not Resend SMS Code. {nameof(phoneNumber)}: {phoneNumber}");

                return false;
            }

            await LockUserInterfaceAsync();

            return await APIResponseHandler.HandleApiResponse(await _customerAPIService.ResendRegistrationCode(_passengerAppPreferenceCache.CustomerID, _deviceManager.GetUniqueDeviceID()));
        }
        catch (Exception ex)
        {
            CommonRuntimeErrorHandler.HandleRuntimeException(ex, $"{nameof(ConfirmSmsResenderViewModel)} at {nameof(ResendSmsCodeAsync)}: " +
                $"Could not resend registration code, exception occured", $"ErrorMessageOnResendRegistrationCode");

            return false;
        }
        finally
        {
            // This also runs after the early return, so the interface is unlocked even when it was
            // never locked.
            await UnlockUserInterfaceAsync();
        }
    }

    private void UpdateResendRegistrationCodeText()
    {
        DateTime currentTime = DateTime.Now;
        TimeSpan elapsed = currentTime - _countDownStartedAt;

        // With a 60-second interval, a tick 15 s after the start shows 00:45; at 60 s or later the
        // text is cleared, resending is enabled and the timer stops.
        if (elapsed.TotalSeconds < _passengerAppPreferenceCache.RegistrationSMSResendIntervalInSeconds)
        {
            CountDownString = GetRemainingTime(currentTime).ToString(RemainingTimeFormat);
            return;
        } else
        {
            CountDownString = null;

            CanResendConfirmerCode = true;

            _countDownTimer.Stop();
        }
    }

    /// <summary>
    /// The remaining time is the start plus the interval minus the checked moment. It is formatted
    /// only while the elapsed time is below the interval, so the value shown stays positive.
    /// </summary>
    private TimeSpan GetRemainingTime(DateTime checkedTime) =>
        _countDownStartedAt
        .AddSeconds(_passengerAppPreferenceCache.RegistrationSMSResendIntervalInSeconds) - checkedTime;
}
