/*
 * Names the billing information to delete by id. If the id is never set, it stays 0, the default
 * for long.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerBillingData;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerBillingData {
    public class DeleteBillingInformationRequest : RequestBase {
        public long BillingInformationId { get; set; }

    }
}
