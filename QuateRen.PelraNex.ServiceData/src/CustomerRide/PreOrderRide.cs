/*
 * One pre-order as listed: dispatcher transaction and optional ride identifiers, serial number,
 * addresses, scheduled and creation times, ride state, selected abilities and payment details.
 */
using QuateRen.PelraNex.ServiceData.DTOs.B2BPayment;
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using System;
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRide
{
    public class PreOrderRide
    {
        public int DispatcherTransactionId { get; set; }

        /// <summary>
        /// Nullable, as in DeletePreOrderRequest, so an entry may be identified only by its
        /// dispatcher transaction identifier.
        /// </summary>
        public long? RideId { get; set; }

        public string RideSerialNumber { get; set; }

        public Address AddressFrom { get; set; }

        public Address AddressTo { get; set; }

        public DateTime PreOrderTime { get; set; }

        public RideStateDTO RideState { get; set; }

        public DateTime CreationTime { get; set; }

        // vehicle selectionok
        public List<long> SelectedAbilityIds { get; set; }

        /// <summary>
        /// PaymentType, the asset fields and BankCardId together describe how the pre-order is
        /// paid.
        /// </summary>
        public PaymentType PaymentType { get; set; }

        public string CostCenterName { get; set; }

        public string AssetId { get; set; }

        public CustomerAssetType? AssetType { get; set; }

        /// <summary>
        /// Nullable, so null means no bank card is set.
        /// </summary>
        public long? BankCardId { get; set; }

        public string Comment { get; set; }
    }
}
