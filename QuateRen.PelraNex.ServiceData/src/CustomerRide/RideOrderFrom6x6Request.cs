/*
 * Ride order request that, beyond the customer fields of RideOrderRequest, carries dispatcher
 * data: a transaction identifier, ride stops, grouping type, three separate comments, passenger
 * and orderer contact details, expected arrival times, excluded drivers, creation time, input type
 * and destination address accuracy.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using QuateRen.PelraNex.ServiceData.DTOs.RideAddressConfirmation;
using QuateRen.PelraNex.ServiceData.DTOs.RideTransfer6x6;
using QuateRen.PelraNex.ServiceData.DTOs.RideTransfer6x6.Enums;
using System;
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRide
{
    public class RideOrderFrom6x6Request : RequestBase
    {
        /// <summary>
        /// Nullable, so an order can arrive without a customer identifier.
        /// </summary>
        public long? CustomerId { get; set; }

        public Address AddressFrom { get; set; }

        public Address AddressTo { get; set; }

        public PaymentType PaymentMethod { get; set; }

        /// <summary>
        /// Estimated price, time in seconds and distance in meters belong to the estimate stamped
        /// by LastEstimationTime.
        /// </summary>
        public double EstimatedPriceLower { get; set; }

        public int EstimatedTimeInSec { get; set; }

        public int DistanceInMeter { get; set; }

        public DateTime LastEstimationTime { get; set; }

        public long? SimplePayRegistrationId { get; set; }

        /// <summary>
        /// A list of ability identifiers despite the singular name, as in RideOrderRequest.
        /// </summary>
        public List<long> AbilityId { get; set; }

        public long? VoucherId { get; set; }

        /// <summary>
        /// Plain int, matching the dispatcher transaction identifier type in PreOrderRide and
        /// DeletePreOrderRequest.
        /// </summary>
        public int DispTransactionId { get; set; }

        public List<RequestRideFrom6x6RideStop> RideStops { get; set; }

        public RideGroupingType RideGroupingType { get; set; }

        public string PaymentAssetId { get; set; }

        public string CostCenterName { get; set; }

        /// <summary>
        /// Internal, customer and driver comments are kept apart instead of one Comment field.
        /// </summary>
        public string InternalComment { get; set; }

        public string CustomerComment { get; set; }

        public string DriverComment { get; set; }

        public string Urh { get; set; }

        /// <summary>
        /// Passenger and orderer each have their own name and phone fields, so the two people may
        /// differ.
        /// </summary>
        public string PassengerFirstName { get; set; }

        public string PassengerLastName { get; set; }

        public string PassengerPhoneNumber { get; set; }

        public string OrdererFirstName { get; set; }

        public string OrdererLastName { get; set; }

        public string OrdererPhoneNumber { get; set; }

        public PaymentAssetType? PaymentAssetType { get; set; }

        public DateTime ExpectedArriveToPickup { get; set; }

        public DateTime ExpectedArriveToDestination { get; set; }

        /// <summary>
        /// An array, unlike the List fields elsewhere; as a reference type it can be null.
        /// </summary>
        public long[] ExcludedDriverIds { get; set; }

        public DateTime DispoCreationTime { get; set; }

        public InputDispoType DispoType { get; set; }

        public RideAddressAccuracy AddressToAccuracy { get; set; }
    }
}
