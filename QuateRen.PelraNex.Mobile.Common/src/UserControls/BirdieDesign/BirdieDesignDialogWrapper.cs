/*
 * Wraps one Mopups popup at a time and turns its event-based result into an awaitable task. Each
 * Display method follows the same steps: it checks `_isUsedAlready`, stores the caller's
 * identifier, builds the popup, subscribes a private handler, pushes the popup, and then polls
 * every 100 ms until the handler has written a result field. Handlers ignore events whose
 * identifier differs from the stored one, and they detach themselves before recording the result.
 * The alert path first checks the popup stack and skips display when an alert with the same
 * identity is already there. Dispose detaches the handler still attached to the stored popup.
 */
using QuateRen.PelraNex.Mobile.Common.Cryptography;
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.Exceptions;
using QuateRen.PelraNex.Mobile.Common.Interfaces;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.Views.Popups;
using Mopups.Pages;
using Mopups.Services;
using static QuateRen.PelraNex.Mobile.Common.Entities.CommonMobileEnumValues;

namespace QuateRen.PelraNex.Mobile.Common.UserControls.BirdieDesign
{
    /// <summary>
    /// An instance serves a single popup. Once any Display method has set `_isUsedAlready`, every
    /// further Display call throws `DialogWrapperAlreadyUsedException`, so a new wrapper is needed
    /// for each dialog.
    /// </summary>
    public class BirdieDesignDialogWrapper : IDialogWrapper, IDisposable
    {
        private bool _isUsedAlready = false;
        /// <summary>
        /// Identifier of the popup this wrapper pushed; each handler compares the incoming
        /// identifier with it, so results from other popups are ignored.
        /// </summary>
        private Guid _identifier;
        /// <summary>
        /// Kept so Dispose can detach the handler and DismissDismissableDialog can reach the popup
        /// after it was pushed.
        /// </summary>
        private PopupPage _instance;

        /// <summary>
        /// The alert handler and the photo picker handler both set this flag, and both Display
        /// loops wait on it; single use means only one of those paths runs per instance.
        /// </summary>
        private bool _alertDialogConfirmed = false;
        /// <summary>
        /// Null means there is no answer yet; the DisplayDialog loop ends as soon as this holds
        /// true or false, whether that value comes from the user or from a timeout.
        /// </summary>
        private bool? _yesNoDialogResult = null;
        private object _dynamicPopupResult = null;
        private RatingResult _raterControlResult = null;
        private string _photoPickerResult = null;
        private MultiPurposeDialogResult? _dismissableDialogResult = null;
        /// <summary>
        /// A separate flag is needed because the PIN result string may be null, so the string alone
        /// cannot mark completion; `_textEnterPopupHasResult` exists for the same reason.
        /// </summary>
        private bool _pinCodePopupHasResult = false;
        private string _pinCodePopupResult;
        private bool _textEnterPopupHasResult = false;
        private string _textEnterPopupResult;

        /// <summary>
        /// Scans the whole popup stack. Entries that are not `AlertDialogPopup` become null through
        /// the `as` cast and never match, so only alerts carrying an equal identifier or hash
        /// count.
        /// </summary>
        public bool HasTheSameAlertDialogInStack(string instanceIdentifier)
        {
            if (instanceIdentifier == null)
            {
                throw new ArgumentException("instanceIdentifier could not be null.");
            }
            else
            {
                if (MopupService.Instance.PopupStack.Any(z => (z as AlertDialogPopup)?.IdentifierOrHash == instanceIdentifier))
                {
                    return true;
                }
            }
            return false;
        }

        #region AlertDialog

        public async Task DisplayAlertDialog(string title, string body, string acceptButton, Guid identifier, string methodCallPosition)
        {
            if (_isUsedAlready)
            {
                throw new DialogWrapperAlreadyUsedException(nameof(BirdieDesignDialogWrapper), _identifier);
            }
            string sameInstanceIdentifier = null;
            // Without a call position, identity is the MD5 of title + body + acceptButton, so two
            // alerts with the same text match. With a call position, alerts raised from that
            // position match even if their text differs.
            if (string.IsNullOrWhiteSpace(methodCallPosition))
            {
                sameInstanceIdentifier = MD5Hasher.CreateMD5(title + body + acceptButton);
            }
            else
            {
                sameInstanceIdentifier = methodCallPosition;
            }

            // In the duplicate case the method returns before `_isUsedAlready` is set, so this
            // wrapper can still show another dialog. The caller's await also completes at once,
            // without waiting for anyone to confirm the alert that is already shown.
            if (HasTheSameAlertDialogInStack(sameInstanceIdentifier))
            {
                MobileLogger.Instance.LogInfo($"{nameof(BirdieDesignDialogWrapper)} at {nameof(DisplayAlertDialog)}: A popup with the same message has been already displayed, and not conirmed. {nameof(methodCallPosition)}: {methodCallPosition}, {nameof(sameInstanceIdentifier)}: {sameInstanceIdentifier}");
                return;
            }


            _isUsedAlready = true;
            _identifier = identifier;
            AlertDialogPopup dialog = new AlertDialogPopup(identifier, title, body, acceptButton);
            // Stored on the popup so that later HasTheSameAlertDialogInStack calls from other
            // wrappers can find this alert while it stays on the stack.
            dialog.IdentifierOrHash = sameInstanceIdentifier;
            _instance = dialog;
            // The handler is attached before the push, so a result raised during or right after
            // pushing is not missed.
            dialog.OnResult += AlertDialog_OnResult;
            await MopupService.Instance.PushAsync(dialog, true);
            // The method finishes only after AlertDialog_OnResult sets the flag; until then it
            // polls at 100 ms intervals.
            while (!_alertDialogConfirmed)
            {
                await Task.Delay(100);
            }
        }

        private void AlertDialog_OnResult(Guid identifier, object instance)
        {
            if (identifier != _identifier)
                return;

            ((AlertDialogPopup)instance).OnResult -= AlertDialog_OnResult;
            _alertDialogConfirmed = true;
        }
        #endregion

        #region DisplayDialog

        /// <summary>
        /// The result is stored first, so a waiting DisplayDialog loop ends on its next poll even
        /// when no matching popup is found on the stack. The matched popup's handler is then
        /// detached so that a later result from that popup cannot overwrite the stored value.
        /// </summary>
        public void DismissYesNoDialog(Guid identifier, bool result)
        {
            MobileLogger.Instance.LogInfo($"Dismissing (Identifier: {identifier}) YesNoDialog with result: {result}");
            _yesNoDialogResult = result;

            if (MopupService.Instance.PopupStack != null && MopupService.Instance.PopupStack.Count > 0)
            {
                // The popup is matched by its own Identifier, not by `_instance`, so any
                // `YesNoPopupDialog` on the stack with that identifier is removed.
                YesNoPopupDialog dialog = (YesNoPopupDialog)MopupService.Instance.PopupStack.FirstOrDefault(z => z is YesNoPopupDialog o && o.Identifier == identifier);
                if (dialog != null)
                {
                    dialog.OnResult -= Dialog_OnResult;
                    MopupService.Instance.RemovePageAsync(dialog, true);
                }
            }
        }

        /// <summary>
        /// Shows a yes/no popup with an optional timeout. Example: with a 30-second
        /// `timeoutThresold` and display time T, the first poll at or after T+30s calls
        /// DismissYesNoDialog with `timeoutDefaultResult`. That call stores the value, and the loop
        /// ends on its next check.
        /// </summary>
        public async Task<bool> DisplayDialog(string title, string body, string yes, string no, Guid identifier, TimeSpan? timeoutThresold, bool? timeoutDefaultResult)
        {
            if (_isUsedAlready)
            {
                throw new DialogWrapperAlreadyUsedException(nameof(BirdieDesignDialogWrapper), _identifier);
            }

            _isUsedAlready = true;
            _identifier = identifier;
            // Captured once and handed to the popup as well, so the popup and the timeout check
            // both measure from the same moment.
            var dialogDisplayedDate = DateTime.Now;
            YesNoPopupDialog dialog = new YesNoPopupDialog(identifier, title, body, yes, no, dialogDisplayedDate, timeoutThresold);
            _instance = dialog;
            dialog.OnResult += Dialog_OnResult;
            await MopupService.Instance.PushAsync(dialog, true);
            while (_yesNoDialogResult == null)
            {
                // The timeout check runs only when a threshold is given. In that case
                // `timeoutDefaultResult` must hold a value, because `.Value` is read when the
                // deadline passes.
                if (timeoutThresold != null && DateTime.Now >= dialogDisplayedDate + timeoutThresold)
                {
                    DismissYesNoDialog(_identifier, timeoutDefaultResult.Value);
                }
                await Task.Delay(100);
            }

            return _yesNoDialogResult.Value;
        }

        /// <summary>
        /// Without a threshold the loop waits until the user answers or DismissYesNoDialog is
        /// called with this identifier.
        /// </summary>
        public async Task<bool> DisplayDialog(string title, string body, string yes, string no, Guid identifier)
        {
            return await DisplayDialog(title, body, yes, no, identifier, null, null);
        }

        private void Dialog_OnResult(Guid identifier, bool result, object instance)
        {
            if (_identifier != identifier)
                return;
            ((YesNoPopupDialog)instance).OnResult -= Dialog_OnResult;
            _yesNoDialogResult = result;
        }

        #endregion

        #region DisplayDynamicPopup

        /// <summary>
        /// The result set and button texts go straight to the popup. Whatever object the popup
        /// reports is later cast to `TResult`, so it must be of that type, or the cast at the end
        /// throws.
        /// </summary>
        public async Task<TResult> DisplayDynamicDialog<TResult>(string title, string body, Guid identifier, IEnumerable<TResult> resultSet, params string[] buttonTexts)
        {
            if (_isUsedAlready)
            {
                throw new DialogWrapperAlreadyUsedException(nameof(BirdieDesignDialogWrapper), _identifier);
            }

            _isUsedAlready = true;
            _identifier = identifier;
            DynamicPopup dialog = new DynamicPopup();
            dialog.InitializeDynamicPopup<TResult>(identifier, title, body, resultSet, buttonTexts);
            _instance = dialog;
            dialog.OnResult += DynamicDialog_OnResult;
            await MopupService.Instance.PushAsync(dialog, true);

            // The loop keeps polling for as long as the stored result is null.
            while (_dynamicPopupResult == null)
            {
                await Task.Delay(100);
            }

            return (TResult)_dynamicPopupResult;
        }

        private void DynamicDialog_OnResult(Guid identifier, object result, object instance)
        {
            if (_identifier != identifier)
                return;
            ((DynamicPopup)instance).OnResult -= DynamicDialog_OnResult;
            _dynamicPopupResult = result;
        }
        #endregion

        #region DisplayRatingControl

        /// <summary>
        /// `getRatingFunction` is passed through to the RatingPopup unchanged. The two log lines
        /// mark when the push finished and when a result arrived.
        /// </summary>
        public async Task<RatingResult> DisplayRatingControl(Guid identifier, long rideId, Func<int?, int?, Task<Dictionary<long, string>>> getRatingFunction)
        {
            if (_isUsedAlready)
            {
                throw new DialogWrapperAlreadyUsedException(nameof(BirdieDesignDialogWrapper), _identifier);
            }

            _isUsedAlready = true;
            _identifier = identifier;
            RatingPopup dialog = new RatingPopup(identifier, rideId, getRatingFunction);
            _instance = dialog;
            dialog.OnResult += RatingControl_OnResult;
            await MopupService.Instance.PushAsync(dialog, true);
            MobileLogger.Instance.LogInfo("RATINGPOPUP PUSHED");
            while (_raterControlResult == null)
            {
                await Task.Delay(100);
            }

            MobileLogger.Instance.LogInfo("RATINGPOPUP RESULTED");

            return _raterControlResult;
        }

        private void RatingControl_OnResult(Guid identifier, RatingResult result, object instance)
        {
            if (_identifier != identifier)
                return;
            ((RatingPopup)instance).OnResult -= RatingControl_OnResult;
            _raterControlResult = result;
        }
        #endregion

        #region DisplayPhotoPicker
        /// <summary>
        /// Waits on the same `_alertDialogConfirmed` flag as the alert path. The returned string is
        /// whatever the popup's `photo` member held when its result event fired, and it may be
        /// null.
        /// </summary>
        public async Task<string> DisplayPhotoPicker(Guid identifier)
        {
            if (_isUsedAlready)
            {
                throw new DialogWrapperAlreadyUsedException(nameof(BirdieDesignDialogWrapper), _identifier);
            }

            _isUsedAlready = true;
            _identifier = identifier;
            ProfilePhotoDialogPopup dialog = new ProfilePhotoDialogPopup(identifier);
            _instance = dialog;
            dialog.OnResult += DisplayPhotoPicker_OnResult;
            await MopupService.Instance.PushAsync(dialog, true);

            while (!_alertDialogConfirmed)
            {
                await Task.Delay(100);
            }
            return _photoPickerResult;
        }

        private void DisplayPhotoPicker_OnResult(Guid identifier, object instance)
        {
            if (identifier != _identifier)
                return;
            ((ProfilePhotoDialogPopup)instance).OnResult -= DisplayPhotoPicker_OnResult;
            _alertDialogConfirmed = true;
            _photoPickerResult = ((ProfilePhotoDialogPopup)instance).photo;
        }
        #endregion

        #region DisplayDismissableDialog
        /// <summary>
        /// Completes when DismissableDialog_OnResult stores a value, either from the user's choice
        /// or after DismissDismissableDialog asks the popup to close.
        /// </summary>
        public async Task<MultiPurposeDialogResult> DisplayDismissableDialog(Guid identifier, string headerText, string bodyText, string yes)
        {
            if (_isUsedAlready)
            {
                throw new DialogWrapperAlreadyUsedException(nameof(BirdieDesignDialogWrapper), _identifier);
            }

            _isUsedAlready = true;
            _identifier = identifier;
            DismissableDialogPopup dialog = new DismissableDialogPopup(identifier, headerText, bodyText, yes);

            _instance = dialog;
            dialog.OnResult += DismissableDialog_OnResult;
            await MopupService.Instance.PushAsync(dialog, true);

            while (!_dismissableDialogResult.HasValue)
            {
                await Task.Delay(100);
            }
            return _dismissableDialogResult.Value;
        }

        /// <summary>
        /// Throws a plain `Exception` when the identifier differs from the stored one. If the
        /// stored popup is of another type, nothing happens.
        /// </summary>
        public void DismissDismissableDialog(Guid identifier)
        {
            if (_identifier != identifier)
            {
                throw new Exception("Given identifier was not the same with stored identifier");
            }

            if (_instance is DismissableDialogPopup d)
            {
                d.DismissDialog();
            }
        }

        private void DismissableDialog_OnResult(Guid identifier, MultiPurposeDialogResult result, object instance)
        {
            if (_identifier != identifier)
                return;
            ((DismissableDialogPopup)instance).OnResult -= DismissableDialog_OnResult;
            _dismissableDialogResult = result;
        }

        /// <summary>
        /// `hasBackButton` and the button texts are forwarded to the popup; the method returns the
        /// entered string, or null if the popup reported none.
        /// </summary>
        public async Task<string> DisplayPINCodePopup(Guid identifier, string title, string content, string confirmButton, string backButton, bool hasBackButton)
        {
            if (_isUsedAlready)
            {
                throw new DialogWrapperAlreadyUsedException(nameof(BirdieDesignDialogWrapper), _identifier);
            }

            _isUsedAlready = true;
            _identifier = identifier;
            PinCodeEnterPopup dialog = new PinCodeEnterPopup(identifier, title, content, confirmButton, backButton, hasBackButton);
            _instance = dialog;
            dialog.OnResult += OnPinCodeEnterResult;
            await MopupService.Instance.PushAsync(dialog, true);

            while (!_pinCodePopupHasResult)
            {
                await Task.Delay(100);
            }

            return _pinCodePopupResult;
        }

        /// <summary>
        /// The string is stored before the flag is raised, so the waiting loop reads the final
        /// value once it sees the flag.
        /// </summary>
        private void OnPinCodeEnterResult(Guid identifier, object instance, string? result)
        {
            if (_identifier != identifier)
                return;
            ((PinCodeEnterPopup)instance).OnResult -= OnPinCodeEnterResult;
            _pinCodePopupResult = result;
            _pinCodePopupHasResult = true;
        }

        /// <summary>
        /// Same pattern as the PIN popup, without the back-button switch; completion is tracked by
        /// `_textEnterPopupHasResult`, not by the string.
        /// </summary>
        public async Task<string> DisplayTextEnterPopup(Guid identifier, string title, string content, string confirmButton, string backButton)
        {
            if (_isUsedAlready)
            {
                throw new DialogWrapperAlreadyUsedException(nameof(BirdieDesignDialogWrapper), _identifier);
            }

            _isUsedAlready = true;
            _identifier = identifier;
            TextEnterPopup dialog = new TextEnterPopup(identifier, title, content, confirmButton, backButton);
            _instance = dialog;
            dialog.OnResult += OnTextEnterResult;
            await MopupService.Instance.PushAsync(dialog, true);

            while (!_textEnterPopupHasResult)
            {
                await Task.Delay(100);
            }

            return _textEnterPopupResult;
        }

        private void OnTextEnterResult(Guid identifier, object instance, string? result)
        {
            if (_identifier != identifier)
                return;
            ((TextEnterPopup)instance).OnResult -= OnTextEnterResult;
            _textEnterPopupResult = result;
            _textEnterPopupHasResult = true;
        }
        #endregion
        #region Dispose

        /// <summary>
        /// The type tests run in order and at most one branch applies; it detaches the handler
        /// matching the stored popup's type. `_instance` is then cleared, so a second Dispose does
        /// nothing. Dispose does not remove the popup from the Mopups stack.
        /// </summary>
        public void Dispose()
        {
            if (_instance != null)
            {
                if (_instance is YesNoPopupDialog d)
                {
                    d.OnResult -= Dialog_OnResult;
                }
                else if (_instance is AlertDialogPopup a)
                {
                    a.OnResult -= AlertDialog_OnResult;
                }
                else if (_instance is ProfilePhotoDialogPopup p)
                {
                    p.OnResult -= DisplayPhotoPicker_OnResult;
                }
                else if (_instance is RatingPopup r)
                {
                    r.OnResult -= RatingControl_OnResult;
                }
                else if (_instance is TextEnterPopup t)
                {
                    t.OnResult -= OnTextEnterResult;
                }
                else if (_instance is PinCodeEnterPopup po)
                {
                    po.OnResult -= OnPinCodeEnterResult;
                }
                _instance = null;
            }
        }
        #endregion
    }
}
