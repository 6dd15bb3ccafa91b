/*
 * Holds one preorder as a bindable object: time, addresses, abilities, payment mode and driver
 * note. Setters go through SetProperty, and those with derived strings raise a change for that
 * string only when the value changed. PreorderTime and PreorderTimeSpan work together so that the
 * date and the time of day can be edited separately.
 */
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.Mobile.Common.UIHelpers;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites
{
    public class UIPreorder : ObservableObject
    {
        private DateTime _preorderTime;
        private UIAddress _fromAddress;
        private UIAddress _toAddress;
        private List<long> _selectedAbilityIds;
        private PaymentModeItem _selectedPaymentModeItem;
        private string _noteToDriver;
        private string _abilitiesString;

        public UIPreorder()
        {
        }
        public int DispoId { get; set; }
        public long? RideId { get; set; }
        /// <summary>
        /// ToUniversalTime treats an Unspecified time as local, and times rebuilt by the setters
        /// below are Unspecified.
        /// </summary>
        public DateTime PreorderTimeUtc => _preorderTime.ToUniversalTime();
        public DateTime PreorderTime
        {
            get => _preorderTime;
            set
            {
                // A new date keeps the old hour, minute and second: from 08:30:00 on one day,
                // setting another day at 17:00 stores that day at 08:30:00. Starting from the
                // initial DateTime.MinValue, the first date set gets 00:00:00.
                if (_preorderTime.Date != value.Date)
                {
                    // Ha a tól-ig dátum különbözik, akkor frissítjük, viszont az órát, percet megtartjuk
                    value = new DateTime(value.Date.Year, value.Date.Month, value.Date.Day, _preorderTime.Hour, _preorderTime.Minute, _preorderTime.Second);
                }
                SetProperty(ref _preorderTime, value);
            }
        }
        public string PreorderTimeString => PreorderTime.ToString("yyyy. MM. dd. HH:mm");
        public TimeSpan PreorderTimeSpan
        {
            get => this.PreorderTime.TimeOfDay;
            // Keeps the current date and replaces the time, so the setter above sees the same date
            // and stores the value as given. Milliseconds are dropped.
            set => this.PreorderTime = new DateTime(this.PreorderTime.Year, this.PreorderTime.Month, this.PreorderTime.Day, value.Hours, value.Minutes, value.Seconds);
        }
        public UIAddress FromAddress
        {
            get => _fromAddress;
            set
            {
                if (SetProperty(ref _fromAddress, value))
                {
                    // The derived string is notified only when SetProperty reports a change.
                    NotifyPropertyChanged(nameof(FromAddressString));
                }
            }
        }
        public string FromAddressString => AddressHelper.GetAreaAndStreetAndNumberString(FromAddress?.Address);
        public UIAddress ToAddress
        {
            get => _toAddress;
            set
            {
                if (SetProperty(ref _toAddress, value))
                {
                    NotifyPropertyChanged(nameof(ToAddressString));
                }
            }
        }
        public string ToAddressString => AddressHelper.GetAreaAndStreetAndNumberString(ToAddress?.Address);
        public List<long> SelectedAbilityIds
        {
            get => _selectedAbilityIds;
            set => SetProperty(ref _selectedAbilityIds, value);
        }
        public PaymentModeItem SelectedPaymentModeItem
        {
            get => _selectedPaymentModeItem;
            set
            {
                if (SetProperty(ref _selectedPaymentModeItem, value))
                {
                    this.NotifyPropertyChanged(nameof(this.PaymentModeString));
                }
            }
        }

        public string NoteToDriver
        {
            get => _noteToDriver;
            set => SetProperty(ref _noteToDriver, value);
        }
        public string AbilitiesString
        {
            get => _abilitiesString;
            set => SetProperty(ref _abilitiesString, value);
        }
        /// <summary>
        /// Falls back to a translated text when no payment item is selected or its HeaderString is
        /// null.
        /// </summary>
        public string PaymentModeString => SelectedPaymentModeItem?.HeaderString ?? TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("BirdieV2_PreorderListViewModel_UnknownPaymentMode");
    }
}
