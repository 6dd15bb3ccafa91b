/*
 * Declares translation and exception key constants grouped into static classes. nameof makes each
 * value the identifier's own text, so a key and its constant name stay equal. The same key may sit
 * in several classes, always with the same value.
 */
namespace QuateRen.PelraNex.Mobile.PassengerApp
{
    /// <summary>
    /// Translation keys the view models name through these classes; each value is the key itself
    /// (see PassengerAppTranslationResources.resx).
    /// </summary>
    public static class TranslationConstants
    {
        /// <summary>
        /// Renaming any constant with a refactoring tool also renames its key string, so the
        /// matching resource entry must be renamed alongside it or the lookup misses.
        /// </summary>
        public const string CustomerGeneralCommunicationErrorTitle = nameof(CustomerGeneralCommunicationErrorTitle);
        public const string ErrorClose = nameof(ErrorClose);
        public const string ErrorMessageOnEmptyChatMessage = nameof(ErrorMessageOnEmptyChatMessage);
        public const string ErrorMessageOnSendChatMessage = nameof(ErrorMessageOnSendChatMessage);
        public const string ErrorMessageTitleUnableToSendChatMessage = nameof(ErrorMessageTitleUnableToSendChatMessage);
        public const string LostLuggageViewModelCouldNotAddChatMessage = nameof(LostLuggageViewModelCouldNotAddChatMessage);
        public const string OK = nameof(OK);
        public const string OrderProcessTrackerViewModelCouldNotGetPreviousChatMessages = nameof(OrderProcessTrackerViewModelCouldNotGetPreviousChatMessages);
    }

    /// <summary>
    /// ErrorClose here equals TranslationConstants.ErrorClose; both resolve to the same string.
    /// </summary>
    public static class NSI18N
    {
        public const string BirdieV2_PreorderListViewModel_UnknownAbility = nameof(BirdieV2_PreorderListViewModel_UnknownAbility);
        /// <summary>
        /// nameof copies the identifier exactly, so these key strings keep both underscores and
        /// must match the resource names that way.
        /// </summary>
        public const string BirdieV2_PreorderList__DeleteConfirm_Description = nameof(BirdieV2_PreorderList__DeleteConfirm_Description);
        public const string BirdieV2_PreorderList__DeleteConfirm_No = nameof(BirdieV2_PreorderList__DeleteConfirm_No);
        public const string BirdieV2_PreorderList__DeleteConfirm_Title = nameof(BirdieV2_PreorderList__DeleteConfirm_Title);
        public const string BirdieV2_PreorderList__DeleteConfirm_Yes = nameof(BirdieV2_PreorderList__DeleteConfirm_Yes);
        public const string BirdieV2_PreorderList__ErrorAddNewPreorder = nameof(BirdieV2_PreorderList__ErrorAddNewPreorder);
        public const string BirdieV2_PreorderList__ErrorDeletePreorder = nameof(BirdieV2_PreorderList__ErrorDeletePreorder);
        public const string BirdieV2_PreorderList__ErrorGetPreorders = nameof(BirdieV2_PreorderList__ErrorGetPreorders);
        public const string ErrorClose = nameof(ErrorClose);
        public const string MainScreenViewModelCouldNotSetBankCards = nameof(MainScreenViewModelCouldNotSetBankCards);
        public const string PaymentSelectorViewModelCouldNotGetBankCards = nameof(PaymentSelectorViewModelCouldNotGetBankCards);
    }

    public static class PelraNexTranslationResources
    {
        public const string ButtonCardRegister = nameof(ButtonCardRegister);
        public const string ButtonNoCardRegister = nameof(ButtonNoCardRegister);
        public const string ButtonRenewBankCard = nameof(ButtonRenewBankCard);
        public const string TitleBankCardExpired = nameof(TitleBankCardExpired);
        public const string TitleNoBankCardRegistered = nameof(TitleNoBankCardRegistered);
    }

    /// <summary>
    /// MainScreenViewModelCouldNotSetBankCards appears here, in NSI18N and in
    /// PassengerAppExceptionKeys, each time with the same text.
    /// </summary>
    public static class MainScreenViewModelResources
    {
        public const string MainScreenViewModelCouldNotSetBankCards = nameof(MainScreenViewModelCouldNotSetBankCards);
        public const string MainScreenViewModelCouldNotUpdateExtraAbilitiesBySelectedOffer = nameof(MainScreenViewModelCouldNotUpdateExtraAbilitiesBySelectedOffer);
    }

    /// <summary>
    /// Grouped apart from the translation classes, yet each value is built the same way, so any of
    /// these strings can go wherever a key string is expected.
    /// </summary>
    public static class PassengerAppExceptionKeys
    {
        public const string MainScreenViewModelCouldNotNavigateBackwards = nameof(MainScreenViewModelCouldNotNavigateBackwards);
        public const string MainScreenViewModelCouldNotSetBankCards = nameof(MainScreenViewModelCouldNotSetBankCards);
    }

    /// <summary>
    /// Holds a single key; a new key means a new const whose name matches the resource name
    /// exactly, case included.
    /// </summary>
    public static class PassengerAppTranslationTokenKeys
    {
        public const string RegistrationViewModelAcceptActiveTermsAndConditionsLabelText = nameof(RegistrationViewModelAcceptActiveTermsAndConditionsLabelText);
    }
}
