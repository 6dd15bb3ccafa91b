/*
 * Observable model for one car-type option in a selector: it holds offer data (fare range, arrival
 * time in seconds, currency, driver ability id) and derives display strings from it. Fare, image
 * and space strings are computed on each read, and both time strings depend on IsAvailable and
 * OfferedTimeInSec. Only OfferedTimeInSec and IsAvailable raise change notifications. The other
 * properties are plain setters, so they raise no PropertyChanged when changed after binding.
 */
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.Managers;
using System;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites
{
    public class OrdererCarTypeSelectorItem : ObservableObject
    {
        #region Public Properties
        private int _offeredTimeInSec;
        private bool _isAvailable;

        public string CarTypeDescription { get; set; }
        public string OfferedFareString
        {
            get
            {
                // Rendered as low-high then currency. For example, 12.5 and 20 give "12.5-20"
                // followed by the currency. The doubles use the current culture's number format.
                return $"{LowestOfferedFare}-{HighestOfferedFare} {Currency}";
            }
        }
        
        public string OfferedTimeString
        {
            get
            {
                if (!IsAvailable)
                {
                    return "-";
                }

                // TimeSpan.Minutes is the minutes component, not the total minutes: 45 s gives 0
                // and shows "<1", 150 s gives "2", and 3700 s gives "1" because the hour part is
                // not counted.
                if (TimeSpan.FromSeconds(OfferedTimeInSec).Minutes <= 0)
                    return "<1";
                return TimeSpan.FromSeconds(OfferedTimeInSec).Minutes.ToString();
            }
        }
        public string OfferedTimeLongString
        {
            get
            {
                if (!IsAvailable)
                {
                    return TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("BirdieV2_CarType_Notavailable");
                }

                var timespan = TimeSpan.FromSeconds(OfferedTimeInSec);
                // Uses the same minutes-component rule: anything under 60 s shows the
                // instant-available translation, and otherwise, for example, 300 s gives "5"
                // followed by the translated minute label.
                if (timespan.Minutes <= 0)
                    return TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("InstantAvailable");
                return $"{TimeSpan.FromSeconds(OfferedTimeInSec).Minutes} {TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("LabelMinute")}";
            }
        }
        public string ImageSource {
            get
            {
                // Picks the image by DriverAbilityId; null and every id other than 4 and 7 get the
                // default image.
                if (DriverAbilityId == 4l)
                {
                    return "birdie_electric_car.png";
                }
                else if (DriverAbilityId == 7l)
                {
                    return "biride_fcknbig_car.png";
                }
                else
                {
                    return "birdie_normal_car.png";
                }
            }
        }
        public int AvailablePassengerSeat
        {
            get
            {
                // Seat count per DriverAbilityId; a null id and unlisted ids get the default of 4,
                // the same value ids 4 and 6 return.
                switch (DriverAbilityId)
                {
                    case 1:
                        return 3;
                    case 4:
                        return 4;
                    case 6:
                        return 4;
                    case 7:
                        return 6;
                    case 8:
                        return 3;
                    default:
                        return 4;

                }

            }
        }

        public int AvailableLuggageSpace
        {
            get
            {
                // Luggage count per DriverAbilityId; a null id and unlisted ids get 3, the same
                // value ids 4 and 8 return.
                switch (DriverAbilityId)
                {
                    case 1:
                        return 2;
                    case 4:
                        return 3;
                    case 6:
                        return 4;
                    case 7:
                        return 2;
                    case 8:
                        return 3;
                    default:
                        return 3;

                }
            }
        }

        /// <summary>
        /// Joins both counts with translated labels; for example, id 7 gives "6 &lt;seat label&gt;;
        /// 2 &lt;luggage label&gt;".
        /// </summary>
        public string SpaceString => $"{AvailablePassengerSeat} {TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("BirdieV2_CarType_Seat")}; {AvailableLuggageSpace} {TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("BirdieV2_CarType_Luggage")}";

        public double LowestOfferedFare { get; set; }

        public double HighestOfferedFare { get; set; }

        public int OfferedTimeInSec
        {
            get { return _offeredTimeInSec; }
            set
            {
                // OfferedTimeString is derived from this value, so its change is raised as well;
                // OfferedTimeLongString gets no notification here.
                SetProperty(ref _offeredTimeInSec, value);
                NotifyPropertyChanged(nameof(OfferedTimeString));
            }
        }

        public int DistanceInMeter { get; set; }

        public DateTime OfferTime { get; set; }
        public string Currency { get; set; }
        public long? DriverAbilityId { get; set; }

        public bool IsAvailable
        {
            get { return _isAvailable; }
            // This setter raises only IsAvailable itself, not the time strings that read it.
            set { SetProperty(ref _isAvailable, value); }
        }
        public bool IsSelected { get; set; }

        public long? OfferedVoucherId { get; set; }
        #endregion
    }
}
