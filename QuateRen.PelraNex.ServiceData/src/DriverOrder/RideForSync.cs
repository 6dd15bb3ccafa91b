/*
 * Flat snapshot of a ride for synchronization. It combines state, addresses, passenger and orderer
 * contacts, comments, payment and asset data, driver ids, and the timestamps of the ride's stages.
 */
using QuateRen.PelraNex.ServiceData.DTOs.B2BPayment;
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverOrder
{
    public class RideForSync
    {
        public long RideId { get; set; }
        public RideStateDTO RideState { get; set; }
        public string DriverUrh { get; set; }
        public string AssetId { get; set; }
        /// <summary>
        /// A nullable CustomerAssetType from the B2BPayment namespace, unlike RideInfo.AssetType,
        /// which is a PaymentAssetType.
        /// </summary>
        public CustomerAssetType? AssetType { get; set; }
        public Address AddressFrom { get; set; }
        public Address AddressTo { get; set; }
        public string PassengerPhoneNumber { get; set; }
        public string OrdererPhoneNumber { get; set; }
        public string PassengerFirstName { get; set; }
        public string PassengerLastName { get; set; }
        public string OrdererFirstName { get; set; }
        public string OrdererLastName { get; set; }
        /// <summary>
        /// Nullable, so an absent total stays distinct from a total of zero.
        /// </summary>
        public double? TotalSum { get; set; }
        public DateTime? EstimatedArriveTime { get; set; }
        public string CostCenterName { get; set; }
        public string CustomerComment { get; set; }
        public string InternalComment { get; set; }
        public string DriverComment { get; set; }
        public PaymentType PaymentType { get; set; }
        /// <summary>
        /// Non-nullable, unlike the stage times below it.
        /// </summary>
        public DateTime ModifiedDate { get; set; }
        public string Demands { get; set; }
        public long DriverId { get; set; }
        public int? DispTransactionId { get; set; }
        public string SerialNumber { get; set; }
        /// <summary>
        /// Arrive, board and payment times are nullable; a null time means that stage has no
        /// recorded time.
        /// </summary>
        public DateTime? ArriveTime { get; set; }
        public DateTime? BoardTime { get; set; }
        public DateTime? PaymentTime { get; set; }
        public ArriveToPickupType ArriveToPickupType { get; set; }
        /// <summary>
        /// Nullable distance in whole meters.
        /// </summary>
        public int? DistanceInMeter { get; set; }
        public DateTime? LastOrderStatus { get; set; }
        public DateTime? LastCallReleased { get; set; }
    }
}
