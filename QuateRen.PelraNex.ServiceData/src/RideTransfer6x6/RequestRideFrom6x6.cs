/*
 * Contract for ordering a ride. The request carries pickup and destination, passenger and orderer,
 * comments, payment, stops, timing and price estimates, excluded drivers and address accuracy. The
 * response returns success, a message, the new ride id and serial number, or a failure reason. The
 * stop and participant types carry no DataContract attributes, so they are serialized with all
 * their public properties.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using QuateRen.PelraNex.ServiceData.DTOs.Common;
using QuateRen.PelraNex.ServiceData.DTOs.RideTransfer6x6.Enums;
using QuateRen.PelraNex.ServiceData.DTOs.RideAddressConfirmation;

namespace QuateRen.PelraNex.ServiceData.DTOs.RideTransfer6x6
{
    [DataContract]
    public class RequestRideFrom6x6Request
    {        
        [DataMember]
        public Address AddressFrom { get; set; }
        [DataMember]
        public Address AddressTo { get; set; }
        [DataMember]
        public long? CustomerId { get; set; }
        [DataMember]
        public string PassengerFirstName { get; set; }
        [DataMember]
        public string PassengerLastName { get; set; }
        [DataMember]
        public string PassengerPhoneNumber { get; set; }
        [DataMember]
        public string OrdererFirstName { get; set; }
        [DataMember]
        public string OrdererLastName { get; set; }
        [DataMember]
        public string OrdererPhoneNumber { get; set; }
        [DataMember]
        public string DriverAbilityString { get; set; }
        [DataMember]
        public string InternalComment { get; set; }
        [DataMember]
        public string CustomerComment { get; set; }
        [DataMember]
        public string DriverComment { get; set; }
        [DataMember]
        public string Urh { get; set; }
        [DataMember]
        public PaymentType PaymentType { get; set; }
        /// <summary>
        /// PaymentAssetId, PaymentAssetType and CostCenterName hold as flat fields what
        /// ModifyRideB2BPayment groups into one object.
        /// </summary>
        [DataMember]
        public string PaymentAssetId { get; set; }
        [DataMember]
        public PaymentAssetType? PaymentAssetType { get; set; }
        [DataMember]
        public string CostCenterName { get; set; }
        [DataMember]
        public int DispTransactionId { get; set; }
        /// <summary>
        /// Each stop carries its own OrderNumber, separate from its place in this list.
        /// </summary>
        [DataMember]
        public List<RequestRideFrom6x6RideStop> RideStops { get; set; }
        [DataMember]
        public RideGroupingType RideGroupingType { get; set; }
        [DataMember]
        public DateTime ExpectedArriveToPickup { get; set; }
        [DataMember]
        public DateTime ExpectedArriveToDestination { get; set; }
        [DataMember]
        public string CarolCallId { get; set; }
        /// <summary>
        /// Driver ids listed as excluded; being an array, this can be null as well as empty.
        /// </summary>
        [DataMember]
        public long[] ExcludedDriverIds { get; set; }
        /// <summary>
        /// Lower and upper price estimate, followed by the estimated time in seconds, the distance
        /// in meters and the date of the estimate.
        /// </summary>
        [DataMember]
        public double EstimatedPriceLower { get; set; }
        [DataMember]
        public double EstimatedPriceHigher { get; set; }
        [DataMember]
        public int EstimatedTimeInSec { get; set; }
        [DataMember]
        public int DistanceInMeter { get; set; }
        [DataMember]
        public DateTime EstimatedPriceDate { get; set; }
        [DataMember]
        public DateTime DispoCreationTime { get; set; }
        [DataMember]
        public InputDispoType DispoType { get; set; }
        [DataMember]
        public RideAddressAccuracy AddressToAccuracy { get; set; }
        [DataMember]
        public long? SimplePayRegistrationId { get; set; }
    }

    [DataContract]
    public class RequestRideFrom6x6Response
    {        
        [DataMember]
        public bool IsSuccessful { get; set; }
        [DataMember]
        public string Message { get; set; }
        [DataMember]
        public long? RideId { get; set; }
        [DataMember]
        public string RideSerialNumber { get; set; }
        [DataMember]
        public RideOrderFailedReason? FailedReason { get; set; } //If isSuccessful = false, this enum refers to the error reason
    }

    /// <summary>
    /// A stop as given in the order; unlike RideStopInfo, it has no id, creation date, ride id,
    /// process time or state.
    /// </summary>
    public class RequestRideFrom6x6RideStop
    {
        public int OrderNumber { get; set; }
        public string Address { get; set; }
        public DateTime EstimatedArriveTime { get; set; }
        public GPSCoord GpsCoords { get; set; }
        public IList<RequestRideFrom6x6RideStopParticipant> RideStopParticipantList { get; set; }

        public DateTime PlannedDepartureTime { get; set; }
    }

    /// <summary>
    /// A participant as given in the order; it lacks the id, creation date, success flag, stop id
    /// and process time of RideStopParticipantInfo.
    /// </summary>
    public class RequestRideFrom6x6RideStopParticipant
    {
        public string Name { get; set; }
        public string PhoneNumber { get; set; }
        public bool IsBoarding { get; set; }
        public int DispoId { get; set; }
    }

    /// <summary>
    /// Ride id, order reference number and a nullable voucher amount.
    /// </summary>
    public class RideSimplePayTransaction
    {
        public long RideId { get; set; }
        public string OrderReferenceNumber { get; set; }
        public double? VoucherAmount { get; set; }
    }
}
