/*
 * Bindable model of one payment method (card, cash or B2B) for list display and selection. Most
 * setters skip unchanged values and raise change notifications, including ones for the derived
 * HeaderString and IsDeleteable. Those two are computed from PaymentMode, Name and B2BPaymentData
 * on each read. The billing address fields go through SetProperty, while LocalID, ServerID,
 * Disabled and the two country items are plain properties without notification. A PaymentMode
 * other than Card, Cash or B2B makes both derived properties throw.
 */
using QuateRen.PelraNex.Mobile.Common;
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.Managers;
using System;

namespace QuateRen.PelraNex.Mobile.Common.Entities
{
    public class PaymentModeItem : BindableBase
    {
        private CommonMobileEnumValues.PaymentModeType _paymentMode;
        private String _name;
        private String _billingName;
        private String _cardNumber;
        private Boolean _isSelected;
        private string _taxNumber;
        private string _billingAddressZipCode;
        private string _billingAddressCity;
        private string _billingAddressStreet;
        private UIB2BPaymentData _b2bPaymentData;

        public PaymentModeItem() { }
        public CommonMobileEnumValues.PaymentModeType PaymentMode
        {
            get { return _paymentMode; }
            set
            {
                // PaymentMode drives both derived properties, so a change also notifies
                // HeaderString and IsDeleteable.
                if (value == _paymentMode) return;
                _paymentMode = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(HeaderString));
                OnPropertyChanged(nameof(IsDeleteable));
            }
        }

        public String Name
        {
            get { return _name; }
            set
            {
                if (value == _name) return;
                _name = value;
                OnPropertyChanged();
                // Card headers and named B2B headers show Name, so HeaderString is refreshed as
                // well.
                OnPropertyChanged(nameof(HeaderString));
            }
        }

        public String BillingName
        {
            get { return _billingName; }
            set
            {
                if (value == _billingName) return;
                _billingName = value;
                OnPropertyChanged();
            }
        }

        public String CardNumber
        {
            get { return _cardNumber; }
            set
            {
                if (value == _cardNumber) return;
                _cardNumber = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(HeaderString));
            }
        }

        public Boolean IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (value == _isSelected) return;
                _isSelected = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Header text is chosen by payment mode: Card shows Name, Cash shows a translated fixed
        /// label, and B2B shows Name unless it is blank.
        /// </summary>
        public String HeaderString
        {
            get
            {
                switch (PaymentMode)
                {
                    case CommonMobileEnumValues.PaymentModeType.Card:
                        return Name;
                    case CommonMobileEnumValues.PaymentModeType.Cash:
                        // The translation is looked up for the current culture on every read, so
                        // the text follows the culture at the moment the binding reads it.
                        return TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("PaymentModeItemPaymentModeCash");
                    case CommonMobileEnumValues.PaymentModeType.B2B:
                        if (String.IsNullOrWhiteSpace(this.Name))
                        {
                            // A blank B2B name falls back to asset id and partner name. With
                            // AssetId A1 and no partner name this gives "A1 - " followed by the
                            // translated default name. With no B2B data at all the text starts
                            // with a bare " - ".
                            return $"{this.B2BPaymentData?.AssetId} - {this.B2BPaymentData?.PartnerName ?? TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("B2BPaymentTypeDefaultName")}";
                        }
                        else
                        {
                            return Name;
                        }
                    default:
                        // Thrown for any enum value outside the three handled modes, for example
                        // one cast from an undefined integer.
                        throw new Exception($"Ismeretlen PaymentMode: {PaymentMode}");
                }
            }
        }

        public String TaxNumber
        {
            get { return _taxNumber; }
            set
            {
                if (value == _taxNumber) return;
                _taxNumber = value;
                OnPropertyChanged();
            }
        }

        public long? LocalID { get; set; }

        public bool Disabled { get; set; }

        public long? ServerID { get; set; }

        public String BillingAddressZipCode
        {
            get { return _billingAddressZipCode; }
            set { SetProperty(ref _billingAddressZipCode, value); }
        }

        public String BillingAddressCity
        {
            get { return _billingAddressCity; }
            set { SetProperty(ref _billingAddressCity, value); }
        }

        public String BillingAddressStreet
        {
            get { return _billingAddressStreet; }
            set { SetProperty(ref _billingAddressStreet, value); }
        }

        public CountryChooserItem BillingAddressCountry { get; set; }

        public CountryChooserItem TaxCountry { get; set; }

        public UIB2BPaymentData B2BPaymentData
        {
            get { return _b2bPaymentData; }
            set
            {
                SetProperty(ref _b2bPaymentData, value);
                // For B2B, IsDeleteable reads IsCustom, so replacing the B2B data has to refresh
                // it.
                OnPropertyChanged(nameof(IsDeleteable));
            }
        }

        /// <summary>
        /// Card methods can always be deleted, cash methods never, and B2B methods only when their
        /// data is marked IsCustom. Missing B2B data counts as not deletable.
        /// </summary>
        public Boolean IsDeleteable
        {
            get
            {
                switch (PaymentMode)
                {
                    case CommonMobileEnumValues.PaymentModeType.Card:
                        return true;
                    case CommonMobileEnumValues.PaymentModeType.Cash:
                        return false;
                    case CommonMobileEnumValues.PaymentModeType.B2B:
                        return this.B2BPaymentData?.IsCustom ?? false;
                    default:
                        throw new Exception($"Unknown PaymentMode: {PaymentMode}");
                }
            }
        }
    }
}
