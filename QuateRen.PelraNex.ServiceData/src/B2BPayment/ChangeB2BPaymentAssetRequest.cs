/*
 * Request to switch a ride's B2B payment to another asset and cost center, with optional pincode
 * and phone number.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using QuateRen.PelraNex.ServiceData.DTOs.Common;

namespace QuateRen.PelraNex.ServiceData.DTOs.B2BPayment
{
    public class ChangeB2BPaymentAssetRequest : RequestBase
    {
        public string AssetId { get; set; }

        public string CostCenterName { get; set; }

        public long RideId { get; set; }

        public string Pincode { get; set; }

        /// <summary>
        /// Nullable, so the amount can be left out.
        /// </summary>
        public double? Amount { get; set; }

        public string PhoneNumber { get; set; }

        public DTOs.Common.PaymentAssetType AssetType { get; set; }

        /// <summary>
        /// Defaults to true whenever the caller leaves it unset.
        /// </summary>
        public bool UpdateRide { get; set; } = true;
    }
}
