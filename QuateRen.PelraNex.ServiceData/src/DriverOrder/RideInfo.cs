/*
 * Full ride view: ride and passenger identity, addresses, payment, state, pickup timing, flags for
 * declining, arrival and refusal penalties, VoIP ids and password, accept and board times,
 * grouping, DispoTypeDTO, and asset and cost center data.
 */
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using QuateRen.PelraNex.ServiceData.DTOs.Ride;
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverOrder
{
    public class RideInfo
    {
        public long RideId { get; set; }
        public string SerialNumber { get; set; }
        public Address AddressFrom { get; set; }
        public Address AddressTo { get; set; }
        public PaymentType PaymentType { get; set; }
        public long PassengerId { get; set; }
        public string PassengerLastName { get; set; }
        public string PassengerFirstName { get; set; }
        public string PassengerComment { get; set; }
        public string DriverComment { get; set; }
        public RideStateDTO RideState { get; set; }
        /// <summary>
        /// Nullable count of whole seconds left until pickup.
        /// </summary>
        public int? RemainingPickupTimeInSeconds { get; set; }
        public bool IsDeclinable { get; set; }
        public bool IsDriverAtPickUpAndTriedToCommunicate { get; set; }
        public bool IsDriverArrivedToPickup { get; set; }
        public string DriverVoipId { get; set; }
        public string CustomerVoipId { get; set; }
        public string VoipPassword { get; set; }
        public DateTime? AcceptTime { get; set; }
        public DateTime? BoardTime { get; set; }
        public RideOrderGotFrom RideOrderGotFrom { get; set; }
        public string AssetId { get; set; }
        public RideGroupingType RideGroupingType { get; set; }
        /// <summary>
        /// Virtual, matching GetRideStopListResponse, so derived types can override these.
        /// </summary>
        public virtual DateTime? ExpectedArriveToPickup { get; set; }
        public virtual DateTime? ExpectedArriveToDestination { get; set; }
        /// <summary>
        /// PaymentAssetType here, unlike the CustomerAssetType in RideForSync.
        /// </summary>
        public PaymentAssetType? AssetType { get; set; }
        public string CostCenterName { get; set; }
        public bool IsExternalInvoiceQuestionNeeded { get; set; }
        public DispoTypeDTO DispoType { get; set; }
        public string AcceptancyInformation { get; set; }
        /// <summary>
        /// Flag for whether refusing this ride can bring a penalty; the penalty inputs are gathered
        /// in NeedToGivePenaltyInfo.
        /// </summary>
        public bool CanGetPenaltyForRefusal { get; set; }
        public string CustomerPhoneNumber { get; set; }

    }
}
