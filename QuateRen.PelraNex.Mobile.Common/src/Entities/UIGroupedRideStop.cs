/*
 * Bindable stop of a grouped ride holding its passengers, address, coordinates, ids, grouping mode
 * and estimated arrival and leave times. The setters of SequenceNumber and of the two times also
 * notify the display properties derived from them, which are recomputed on each read.
 */
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace QuateRen.PelraNex.Mobile.Common.Entities
{
    public class UIGroupedRideStop : ObservableObject
    {
        private ObservableCollection<UIGroupedRidePassenger> _passengers;
        public ObservableCollection<UIGroupedRidePassenger> Passengers
        {
            get => _passengers;
            set => SetProperty(ref _passengers, value);
        }

        /// <summary>
        /// Joins passenger names with a comma and a space, so passengers A and B give "A, B". It is
        /// null when there is no collection and empty for an empty one, and nothing here raises a
        /// notification for it when passengers change.
        /// </summary>
        public string PassengerNamesConcated => this.Passengers != null ? string.Join(", ", this.Passengers?.Select(z => z.Name)) : null;

        private string _address;
        public string Address
        {
            get => _address;
            set => SetProperty(ref _address, value);
        }

        private double _latitude;
        public double Latitude
        {
            get => _latitude;
            set => SetProperty(ref _latitude, value);
        }

        private double _longitude;
        public double Longitude
        {
            get => _longitude;
            set => SetProperty(ref _longitude, value);
        }

        private long _rideStopId;
        public long RideStopId
        {
            get => _rideStopId;
            set => SetProperty(ref _rideStopId, value);
        }

        private CommonMobileEnumValues.GroupedRideGroupingType _groupingMode;
        public CommonMobileEnumValues.GroupedRideGroupingType GroupingMode
        {
            get => _groupingMode;
            set => SetProperty(ref _groupingMode, value);
        }

        /// <summary>
        /// Picks the icon from SequenceNumber alone and ignores GroupingMode. Numbers 1, 2 and 3
        /// get their own icons, and every other number, including 0 and 4, falls to the default.
        /// </summary>
        public string TypeIconSource
        {
            get
            {
                switch (SequenceNumber)
                {
                    case 1:  // Home
                        return "icon_otthon_color_brown";
                    case 2:  // HomeBack
                        return "icon_otthon_color_purple";
                    case 3:  // Arrive
                        return "icon_otthon_color_orange";
                    default: // normal
                        return "icon_otthon_color_green";
                }
            }
        }

        private int _sequenceNumber;
        public int SequenceNumber
        {
            get => _sequenceNumber;
            set
            {
                SetProperty(ref _sequenceNumber, value);
                // TypeIconSource depends on SequenceNumber, so its notification is requested here.
                NotifyPropertyChanged(() => TypeIconSource);
            }
        }

        private DateTime _estimatedArriveDate;
        public DateTime EstimatedArriveDate
        {
            get => _estimatedArriveDate;
            set
            {
                SetProperty(ref _estimatedArriveDate, value);
                NotifyPropertyChanged(() => EstimatedArriveDateTimeString);
            }
        }

        /// <summary>
        /// Converts to local time and shows 24-hour hours and minutes, so 14:05 UTC in a UTC+2 zone
        /// shows 16:05. ToLocalTime treats an Unspecified Kind as UTC and leaves a Local one
        /// unchanged.
        /// </summary>
        public string EstimatedArriveDateTimeString => $"{EstimatedArriveDate.ToLocalTime().ToString("HH:mm")}";

        private DateTime _estimatedLeaveDate;
        public DateTime EstimatedLeaveDate
        {
            get => _estimatedLeaveDate;
            set
            {
                SetProperty(ref _estimatedLeaveDate, value);
                NotifyPropertyChanged(() => EstimatedLeaveDateTimeString);
            }
        }

        public string EstimatedLeaveDateTimeString => $"{EstimatedLeaveDate.ToLocalTime().ToString("HH:mm")}";
    }
}
