/*
 * History entry for one ride: identifiers, dates, state, payment type, fare with a currency
 * string, addresses, passenger, rating data, the route as GPS points, and markers for an external
 * invoice and lost luggage.
 */
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using System;
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverOrder.RecentRide
{
    public class RecentRideInfo
    {
        public long RideId { get; set; }
        public string SerialNumber { get; set; }
        public DateTime RideDate { get; set; }
        /// <summary>
        /// Nullable, unlike RideDate, so an entry may lack departure or arrival times.
        /// </summary>
        public DateTime? DepartureFromPickupTime { get; set; }
        public DateTime? ArriveToDestinationTime { get; set; }
        public RecentRideState RideState { get; set; }
        public PaymentType PaymentType { get; set; }
        public double Fare { get; set; }
        public string Currency { get; set; }
        public Address AddressFrom { get; set; }
        public Address AddressTo { get; set; }
        public string PassengerLastName { get; set; }
        public string PassengerFirstName { get; set; }
        public long CustomerId { get; set; }
        /// <summary>
        /// Ratings are nullable ints, so a missing rating is null rather than zero.
        /// </summary>
        public int? CarRatingNumber { get; set; }
        public int? DriverRatingNumber { get; set; }
        public string RatingText { get; set; }
        public List<string> SelectedRatingOptions { get; set; }
        /// <summary>
        /// The route as GPS points in list order.
        /// </summary>
        public List<GPSCoord> RouteGpsHistory { get; set; }
        /// <summary>
        /// Nullable id of an open lost-luggage case.
        /// </summary>
        public long? OpenLostLuggageId { get; set; }
        public bool HasExternalInvoice { get; set; }
        public DateTime? RatingViewedTime { get; set; }
    }
}
