/*
 * Groups the passenger app's enumerations as types nested in one class, which other files import
 * with using static so members read unqualified. The enums name UI modes, login and registration
 * states, payment modes, map pin anchors and flag keys, and none of them carries behaviour of its
 * own.
 */
using System.ComponentModel;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites
{
    public class PassengerAppEnumValues
    {
        /// <summary>
        /// Empty constructor; the class holds only nested enums, so an instance carries no state.
        /// </summary>
        public PassengerAppEnumValues()
        {
        }

        /// <summary>
        /// Has two terminal members, Ended and EndedWithStartingNewRegistration; TryingToLogin is
        /// member zero, so it is the value of an unset field.
        /// </summary>
        public enum LoginState
        {
            TryingToLogin,
            SuccessfullyLoggedIn,
            InactiveCustomer,
            ProfileRestoration,
            NewRegistrationNeeded,
            Ended,
            EndedWithStartingNewRegistration
        }

        public enum RegistrationViewUIMode
        {
            CollapsedWithLogo,
            ExpandedPhoneNumberEnter,
            SMSConfirmCodeEnter,
            NameEnter,
            EmailAddressEnter,
            PromotionCodeEnter,
            WaitingForProfileConfirmation,
            ProfileConfirmed
        }

        public enum RegistrationViewFocusChangeRequestType
        {
            PhoneNumberEntry,
            RegistrationCodeEntry,
            FirstNameEntry,
            EmailEntry,
            Unfocus
        }

        public enum GeocodeMode
        {
            From,
            To
        }

        public enum FromAddressPredictionType
        {
            CurrentPosition,
            Favourite
        }

        /// <summary>
        /// Valid is the only member without a Description attribute; every other member carries the
        /// display text for that validation failure in its Description.
        /// </summary>
        public enum AddressValidationResult
        {
            Valid,
            [Description("Hiányzó kiállási cím")]
            MissingFrom,
            [Description("Hiányzó cél cím!")]
            MissingTo,
            [Description("Hibás kiállási cím")]
            InvalidFrom,
            [Description("Hibás cél cím!")]
            InvalidTo,
            [Description("A kiállási cím nincs a szolgáltatási területben")]
            FromIsNotInServiceArea,
            [Description("A célcím nincs a szolgáltatási területben")]
            ToIsNotInServiceArea,
            [Description("Túl közeli címek")]
            TooCloseAddresses,
            [Description("Különböző szolgáltatási területek")]
            DifferentServiceAreas
        }

        /// <summary>
        /// Cash is member zero, so an unset PaymentMode reads as Cash.
        /// </summary>
        public enum PaymentMode
        {
            Cash,
            BankCard,
            B2B
        }

        /// <summary>
        /// IncomingCall has three separate variants besides InCall, so a switch on this mode must
        /// handle each of them.
        /// </summary>
        public enum OrderProcessTrackerViewUIMode
        {
            LoadingDetails,
            DriverSearchInProgress,
            ArrivingToPickupDestination,
            PassengerInCar,
            OutgoingCall,
            IncomingCall,
            IncomingCallWithoutInteraction,
            IncomingCallWithoutSession,
            InCall
        }

        public enum AbilityType
        {
            CarAbility,
            ExtraAbility,
            Common
        }

        public enum OrderDeclineMode
        {
            Decline,
            Refuse
        }

        public enum SimplePayCardAddViewUIMode
        {
            WebViewDisplayer,
            CardRegistrationStatePoller
        }

        /// <summary>
        /// None is member zero, so a fresh value means that no address entry has focus.
        /// </summary>
        public enum RoutePlannerFocusMode
        {
            None,
            FromAddressEntry,
            ToAddressEntry
        }

        public enum LastFocusedAddressEntry
        {
            From,
            To
        }

        public enum MainScreenUIMode
        {
            AddressSelecting,
            Ordering,
            Journey
        }

        public enum AddressSelectorViewUIMode
        {
            AddressSelecting,
            OutOfServiceArea
        }

        public enum BillingInformationFormMode
        {
            ForCashPayment,
            ForBankCardPayment
        }

        /// <summary>
        /// None is declared last, so default(BankCardType) is MasterCard rather than None; zero
        /// here does not mean that there is no card.
        /// </summary>
        public enum BankCardType
        {
            MasterCard,
            Maestro,
            Visa,
            None
        }

        public enum SharedPaymentPhoneInputUIMode
        {
            Added,
            Editing,
            Empty
        }
        
        public enum MainScreenViewMasterUIMode
        {
            Menu,
            LanguageSelect
        }

        public enum SharedPaymentState
        {
            Accepted,
            Refused,
            Pending
        }

        /// <summary>
        /// None is last here too, so the default value is AddressSelecting.
        /// </summary>
        public enum MainScreenViewUIMode
        {
            AddressSelecting,
            OutOfServiceArea,
            CarTypeSelector,
            AbilitySelector,
            PaymentSelector,
            VoucherSelector,
            None
        }

        public enum OrderTrackerUIMode
        {
            DriverArrivingToDestination,
            PassengerIsInCar
        }

        /// <summary>
        /// Nine anchor points: the four corners, the centre and the four edge midpoints.
        /// PassengerAppMapPin uses Center unless the anchor is set.
        /// </summary>
        public enum PassengerAppMapPinAnchor
        {
            TopLeft,
            TopCenter,
            TopRight,
            Center,
            BottomLeft,
            BottomCenter,
            BottomRight,
            LeftCenter,
            RightCenter
        }

        /// <summary>
        /// Numbered explicitly from 1 to 5, so default(RegistrationStepType), which is 0, matches
        /// no member; renumbering a member changes what any stored or transmitted integer maps to.
        /// </summary>
        public enum RegistrationStepType
        {
            BasicDataEnter = 1,
            SMSValidator = 2,
            SuccessRegisterScreen = 3,
            BillingInformationQuestionBankCard = 4,
            BillingInformationQuestionCashPayment = 5
        }

        /// <summary>
        /// The member names read as flags: a fresh registration, two dialogs already shown, and a
        /// failed B2B payment options fetch.
        /// </summary>
        public enum PassengerAppRuntimeCacheKeyValues
        {
            IsFreshRegisteredUser,
            IsNoBankCardDialogDisplayedAlready,
            IsExpiredBankCardDialogDisplayedAlready,
            B2BPaymentOptionsFailedToFetch
        }

        public enum AddressType
        {
            Home,
            Work,
            Favourite,
            LastOrdered
        }
    }
}
