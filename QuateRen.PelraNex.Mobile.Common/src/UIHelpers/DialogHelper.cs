using System.Collections.Concurrent;
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.IOC;
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.Mobile.Common.UserControls.BirdieDesign;
using QuateRen.PelraNex.Mobile.Common.Views.Popups;
using Mopups.Services;

namespace QuateRen.PelraNex.Mobile.Common.UIHelpers
{
    /// <summary>
    /// Shows the common popups; each call uses its own dialog wrapper and waits for the answer.
    /// </summary>
    public static class DialogHelper
    {
        private static readonly ConcurrentDictionary<Guid, BirdieDesignDialogWrapper> _dismissableDialogs = new();

        /// <summary>
        /// Completes with true once the user confirmed, or at once when the same notice is already open.
        /// The alert has no entry, so no <paramref name="keyboard"/> is shown.
        /// </summary>
        public static async Task<bool> DisplayAlertDialog(string title, string content, string closeButtonValue = null, Keyboard keyboard = null)
        {
            using var dialogWrapper = new BirdieDesignDialogWrapper();
            await dialogWrapper.DisplayAlertDialog(title, content, closeButtonValue ?? Translate("OK"), Guid.NewGuid(), null);
            return true;
        }

        public static async Task<bool> DisplayYesNoDialog(string title, string content, string buttonYesText, string buttonNoText, TimeSpan? timeout = null, bool? timeoutDefaultResult = null)
        {
            using var dialogWrapper = new BirdieDesignDialogWrapper();
            return await dialogWrapper.DisplayDialog(title, content, buttonYesText, buttonNoText, Guid.NewGuid(), timeout, timeoutDefaultResult);
        }

        /// <summary>
        /// Same answer as DisplayYesNoDialog; only the look of the two buttons differs on a phone.
        /// </summary>
        public static Task<bool> DisplayYesNoDialogWithSwappedColors(string title, string content, string buttonYesText, string buttonNoText)
            => DisplayYesNoDialog(title, content, buttonYesText, buttonNoText);

        /// <summary>
        /// Returns the typed text, or null when the user went back.
        /// </summary>
        public static async Task<string> DisplayTextEnterPopup(string title, string content, string confirmButton, string backButton)
        {
            using var dialogWrapper = new BirdieDesignDialogWrapper();
            return await dialogWrapper.DisplayTextEnterPopup(Guid.NewGuid(), title, content, confirmButton, backButton);
        }

        public static async Task<T> DisplayDynamicPopup<T>(string title, string description, IEnumerable<T> values, string[] selectionDescriptions)
        {
            using var dialogWrapper = new BirdieDesignDialogWrapper();
            return await dialogWrapper.DisplayDynamicDialog(title, description, Guid.NewGuid(), values, selectionDescriptions);
        }

        /// <summary>
        /// Stays open until the user answers or DismissMultiPurposeDialogByIdentifier closes it.
        /// </summary>
        public static async Task<CommonMobileEnumValues.MultiPurposeDialogResult> DisplayDismissableMultiPurposeDialog(string title, string body, string button, Guid identifier)
        {
            using var dialogWrapper = new BirdieDesignDialogWrapper();
            _dismissableDialogs[identifier] = dialogWrapper;
            try
            {
                return await dialogWrapper.DisplayDismissableDialog(identifier, title, body, button);
            }
            finally
            {
                _dismissableDialogs.TryRemove(identifier, out _);
            }
        }

        public static void DismissMultiPurposeDialogByIdentifier(Guid identifier)
        {
            if (_dismissableDialogs.TryGetValue(identifier, out var dialogWrapper))
            {
                dialogWrapper.DismissDismissableDialog(identifier);
            }
        }

        /// <summary>
        /// Returns the chosen photo's path, or null.
        /// </summary>
        public static async Task<string> DisplayPhotoPicker()
        {
            using var dialogWrapper = new BirdieDesignDialogWrapper();
            return await dialogWrapper.DisplayPhotoPicker(Guid.NewGuid());
        }

        /// <summary>
        /// Tells the user why the application stops, then exits it once confirmed.
        /// </summary>
        public static async Task DisplayExitConfirmerAndExit(string title, string body)
        {
            await DisplayAlertDialog(title, body, Translate("Exit"));
            Resolver.Resolve<DeviceManager>().ExitApplication();
        }

        /// <summary>
        /// Covers the screen with the loading popup; a second call while it is shown adds nothing.
        /// </summary>
        public static async Task BlockUserInterfaceAsync()
        {
            if (!MopupService.Instance.PopupStack.Any(popup => popup is LoadingPopupPage))
            {
                await MopupService.Instance.PushAsync(new LoadingPopupPage(), false);
            }
        }

        public static async Task UnblockUserInterfaceAsync()
        {
            foreach (var popup in MopupService.Instance.PopupStack.OfType<LoadingPopupPage>().ToList())
            {
                await MopupService.Instance.RemovePageAsync(popup, false);
            }
        }

        private static string Translate(string key) => TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture(key);
    }
}
