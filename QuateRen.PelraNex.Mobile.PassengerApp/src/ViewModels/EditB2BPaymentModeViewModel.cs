/*
 * Edits a single B2B payment option in a modal and stores it in the passenger local database.
 * Initialize must run first. It either copies an existing B2B PaymentModeItem into the bound
 * properties and private fields, or sets defaults for a new custom cost-code option. The save
 * command locks the UI, validates, upserts a B2BPaymentOptionLite built from those values, closes
 * the modal and then invokes the caller's callback. The back command closes only after the user
 * confirms a yes/no dialog. Errors in validation, saving and closing go to
 * CommonRuntimeErrorHandler with a translation key instead of propagating.
 */
using QuateRen.PelraNex.Mobile.PassengerApp.Helpers;
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.ViewModels;
using Microsoft.Maui.Controls;
using QuateRen.PelraNex.Mobile.Common.UIHelpers;
using QuateRen.PelraNex.Mobile.Common.Extensions;
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites.LocalDatabase;
using Newtonsoft.Json.Linq;
using QuateRen.PelraNex.Mobile.PassengerApp.Managers;
using static QuateRen.PelraNex.Mobile.Common.Entities.CommonMobileEnumValues;

namespace QuateRen.PelraNex.Mobile.PassengerApp.ViewModels
{
    public class EditB2BPaymentModeViewModel : ViewModel
    {
        private Command _onBackButtonPressedCommand;
        /// <summary>
        /// All four dialog texts come from translation keys for the current culture. The modal
        /// closes only when the dialog returns true, and nothing is saved on that path.
        /// </summary>
        public Command OnBackButtonPressedCommand => _onBackButtonPressedCommand ?? (_onBackButtonPressedCommand = new Command(async () =>
        {
            if (await DialogHelper.DisplayYesNoDialog(
                TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("EditB2BPaymentModeCloseHeader"),
                TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("EditB2BPaymentModeCloseContent"),
                TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("EditB2BPaymentModeCloseYes"),
                TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("EditB2BPaymentModeCloseNo")))
            {
                CloseModal();
            }
        }, () => true));

        private Command _saveB2BPaymentOptionCommand;
        /// <summary>
        /// The Task from the save is discarded, so the command returns at once. The save method
        /// catches its own exceptions.
        /// </summary>
        public Command SaveB2BPaymentOptionCommand => _saveB2BPaymentOptionCommand ?? (_saveB2BPaymentOptionCommand = new Command(() =>
        {
            SaveB2BPaymentModeToLocalDatabaseAsnyc();
        }, () => true));

        /// <summary>
        /// Set to 0 for a new option in Initialize. Validation requires at least 1 when the type is
        /// Card.
        /// </summary>
        private int _localDatabaseId;
        /// <summary>
        /// Copied from the edited item and written back unchanged. Nothing in this view model
        /// modifies it.
        /// </summary>
        private DateTime? _lastUsed;
        /// <summary>
        /// The AssetId as loaded from the edited item, or null for a new option. A Card option
        /// fails validation if AssetId no longer equals it.
        /// </summary>
        private string _assetIdBackup;
        /// <summary>
        /// Invoked only after a successful upsert, never when the modal is closed through the back
        /// command.
        /// </summary>
        private Action _savedCallBackAction;

        public EditB2BPaymentModeViewModel() { }

        /// <summary>
        /// Pass null to create a new option, which starts as a custom cost-code entry with LocalID
        /// 0. Pass an existing item to edit it. That item must be of type B2B, and its
        /// B2BPaymentData must be set.
        /// </summary>
        public void Initialize(PaymentModeItem paymentMode, Action savedCallBackAction)
        {
            MobileLogger.Instance.LogInfo($"{nameof(EditB2BPaymentModeViewModel)} at {nameof(Initialize)}: Initalizing B2B payment mode editor. {nameof(paymentMode)}: {(paymentMode?.ToDebugString())}");
            _savedCallBackAction = savedCallBackAction;

            if (paymentMode != null)
            {
                // CustomName is copied before the type check, so for a non-B2B item it is already
                // changed when the exception below is thrown.
                CustomName = paymentMode.Name;

                // A non-B2B item makes Initialize throw to its caller. A B2B item whose
                // B2BPaymentData is null fails with a NullReferenceException on the next line.
                if (paymentMode.PaymentMode != PaymentModeType.B2B) { throw new Exception($"Could not edit {paymentMode.PaymentMode} type on {nameof(EditB2BPaymentModeViewModel)}"); }

                PaymentOptionType = paymentMode.B2BPaymentData.Type;
                PartnerName = paymentMode.B2BPaymentData.PartnerName;
                AssetId = paymentMode.B2BPaymentData.AssetId;
                IsCustom = paymentMode.B2BPaymentData.IsCustom;
                _localDatabaseId = (int)paymentMode.LocalID;
                _lastUsed = paymentMode.B2BPaymentData.LastUsed;

                _assetIdBackup = paymentMode.B2BPaymentData.AssetId;
            }
            else
            {
                // For a new option, CustomName, PartnerName, AssetId and _lastUsed keep their
                // current values, which are null on a fresh instance, and _assetIdBackup stays
                // null.
                PaymentOptionType = B2BPaymentOptionType.CustomerCode;
                _localDatabaseId = 0;
                IsCustom = true;
            }
        }

        private void CloseModal()
        {
            try
            {
                MobileLogger.Instance.LogInfo("EditB2BPaymentModeViewModel at CloseModal: Closing modal");

                // The pop is dispatched to the UI thread and its task is not awaited. The try
                // therefore covers the log and the Dispatch call, not the pop itself.
                Microsoft.Maui.Controls.Application.Current.Dispatcher.Dispatch(() =>
                {
                    Navigation?.PopModalAsync();
                });
            }
            catch (Exception e)
            {
                CommonRuntimeErrorHandler.HandleRuntimeException(e, "EditB2BPaymentModeViewModel at CloseModal: Exception occured at closing EditB2BPaymentModeViewModel modal.", "ErrorClose");
            }
        }

        private bool ValidatePaymentMode()
        {
            try
            {
                // Whitespace-only names are stored as null. For example, "  " becomes null before
                // the upsert.
                if (string.IsNullOrWhiteSpace(CustomName))
                {
                    CustomName = null;
                }

                // AssetId is required for every type, and the translated field label is passed to
                // the helper. A false result ends validation without an exception.
                if (!FormValidatorHelper.StringPropertyIsNotNullOrWhiteSpace(AssetId, nameof(AssetId), TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("EditB2BPaymentModeViewAssetId")))
                {
                    return false;
                }

                // A Card option can be edited but can neither be created nor given a new AssetId.
                // A new option switched to Card has _assetIdBackup null, so any non-blank AssetId
                // fails the first check. An edited card with an unchanged AssetId and LocalID 5
                // passes both checks.
                if (PaymentOptionType == B2BPaymentOptionType.Card)
                {
                    if (AssetId != _assetIdBackup)
                    {
                        throw new Exception($"AssetId is not equals to the backup, on card mode: {nameof(AssetId)}: {AssetId}, {nameof(_assetIdBackup)}: {_assetIdBackup}");
                    }

                    if (_localDatabaseId < 1)
                    {
                        throw new Exception($"{nameof(_localDatabaseId)} is less than 1, and the {nameof(PaymentOptionType)} is: {PaymentOptionType}");
                    }
                }

                return true;
            }
            catch (Exception e)
            {
                // The Card rules above are raised as exceptions so they share this handler and
                // translation key. The method then reports false.
                CommonRuntimeErrorHandler.HandleRuntimeException(e, "", "EditB2BPaymentModeViewModelErrorOnValidation");
                return false;
            }
        }

        private async Task SaveB2BPaymentModeToLocalDatabaseAsnyc()
        {
            try
            {
                // The UI is locked before validation, and the finally unlocks it on every path,
                // including failed validation and exceptions. The unlock call is not awaited.
                await LockUserInterfaceAsync();

                MobileLogger.Instance.LogInfo($"{nameof(EditB2BPaymentModeViewModel)} at {nameof(SaveB2BPaymentModeToLocalDatabaseAsnyc)}: Started saving B2B payment option to local database. {nameof(_localDatabaseId)}: {_localDatabaseId}, {nameof(AssetId)}: {AssetId}, {nameof(CustomName)}: {CustomName}, {nameof(PartnerName)}: {PartnerName}, {nameof(PaymentOptionType)}: {PaymentOptionType}, {nameof(_lastUsed)}: {_lastUsed}");

                // When validation fails, nothing is written and the modal stays open for
                // corrections.
                if (ValidatePaymentMode())
                {
                    // LocalID 0 is passed for a new option. The enum is stored as its int value,
                    // and IsCustom is read from its backing field, which holds the property's
                    // value.
                    await PassengerLocalDatabaseManager.PassengerLocalDatabase.UpsertB2BPaymentOption(new B2BPaymentOptionLite
                    {
                        LocalID = _localDatabaseId,
                        AssetId = AssetId,
                        CustomName = CustomName,
                        PartnerName = PartnerName,
                        Type = (int)PaymentOptionType,
                        LastUsed = _lastUsed,
                        IsCustom = _isCustom
                    });

                    MobileLogger.Instance.LogInfo("EditB2BPaymentModeViewModel at SaveB2BPaymentModeToLocalDatabaseAsnyc: Started saving B2B payment option to local database sucessed.");

                    // CloseModal only schedules the pop, so the callback can run before the modal
                    // has actually closed.
                    CloseModal();
                    _savedCallBackAction?.Invoke();
                }
            }
            catch (Exception e)
            {
                // A failed upsert leaves the modal open, and the callback is not invoked.
                CommonRuntimeErrorHandler.HandleRuntimeException(e, "EditB2BPaymentModeViewModel at SaveB2BPaymentModeToLocalDatabaseAsnyc: Could not save B2B payment mode, exception occured", "EditB2BPaymentModeViewModelErrorOnSave");
            }
            finally
            {
                UnlockUserInterfaceAsync();
            }
        }

        private B2BPaymentOptionType _paymentOptionType;
        public B2BPaymentOptionType PaymentOptionType
        {
            get { return _paymentOptionType; }
            set { SetProperty(ref _paymentOptionType, value); }
        }

        private string _customName;
        public string CustomName
        {
            get { return _customName; }
            set { SetProperty(ref _customName, value); }
        }

        private string _partnerName;
        public string PartnerName
        {
            get { return _partnerName; }
            set { SetProperty(ref _partnerName, value); }
        }

        private string _assetId;
        public string AssetId
        {
            get { return _assetId; }
            set { SetProperty(ref _assetId, value); }
        }

        private bool _isCustom;
        public bool IsCustom
        {
            get { return _isCustom; }
            set { SetProperty(ref _isCustom, value); }
        }
    }
}
