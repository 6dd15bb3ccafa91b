/*
 * Looks up a billing address by a tax number given as a string.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerBillingData {

    public class GetBillingAddressByTaxNumberRequest : RequestBase {
        public string TaxNumber { get; set; }

    }
}
