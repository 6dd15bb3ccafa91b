/*
 * Bindable B2B payment option holding an asset id, PIN code, cost center id, option type, last use
 * time, custom flag and partner name, each set through SetProperty.
 */
using System;

namespace QuateRen.PelraNex.Mobile.Common.Entities
{
    public class UIB2BPaymentData : ObservableObject
    {
        private string _assetId;
        public string AssetId
        {
            get => _assetId;
            set => SetProperty(ref _assetId, value);
        }

        private string _pinCode;
        public string PinCode
        {
            get => _pinCode;
            set => SetProperty(ref _pinCode, value);
        }

        private string _costCenterId;
        public string CostCenterId
        {
            get => _costCenterId;
            set => SetProperty(ref _costCenterId, value);
        }

        private CommonMobileEnumValues.B2BPaymentOptionType _type;
        public CommonMobileEnumValues.B2BPaymentOptionType Type
        {
            get => _type;
            set => SetProperty(ref _type, value);
        }

        private DateTime? _lastUsed;

        public DateTime? LastUsed
        {
            get => _lastUsed;
            set => SetProperty(ref _lastUsed, value);
        }

        private Boolean _isCustom;

        /// <summary>
        /// PaymentModeItem.IsDeleteable reads this flag, and only custom B2B data lets the payment
        /// item be deleted.
        /// </summary>
        public Boolean IsCustom
        {
            get => _isCustom;
            set => SetProperty(ref _isCustom, value);
        }

        private string _partnerName;
        /// <summary>
        /// When the item's Name is blank, PaymentModeItem.HeaderString combines AssetId with this
        /// name, or with a translated default when it is null.
        /// </summary>
        public string PartnerName
        {
            get => _partnerName;
            set => SetProperty(ref _partnerName, value);
        }
    }
}
