using QuateRen.PelraNex.Common.CommunicationBase;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerBillingData;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerInvoice {
    /// <summary>
    /// Changes the billing details used on one ride's invoice.
    /// </summary>
    public class RideInvoiceModificationRequest : RequestBase {

        /// <summary>
        /// If null it means there are not changes.
        /// </summary>
        public BillingInformation BillingInformation { get; set; }

        /// <summary>
        /// Identifies the ride whose invoice is affected.
        /// </summary>
        public long RideId { set; get; }
    }
}
