/*
 * Payment details of a B2B ride: the invoiced amount as a double, an asset id with its type, and a
 * cost center name.
 */
using QuateRen.PelraNex.ServiceData.DTOs.Common;


namespace QuateRen.PelraNex.ServiceData.DTOs.OfflinePayment.B2B
{
    public class B2BPaymentInfo
    {
        public B2BPaymentInfo()
        {
        }
        /// <summary>
        /// The amount is a double, so it is stored as binary floating point and some decimal sums
        /// cannot be held exactly.
        /// </summary>
        public double InvoicedSum
        {
            get;
            set;
        }
        public string AssetId
        {
            get;
            set;
        }
        public PaymentAssetType AssetType
        {
            get;
            set;
        }
        public string CostCenterName
        {
            get;
            set;
        }
    }
}
