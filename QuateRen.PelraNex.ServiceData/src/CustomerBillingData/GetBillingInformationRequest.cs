/*
 * Takes no parameters beyond whatever RequestBase itself defines.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerBillingData;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerBillingData {
    public class GetBillingInformationRequest : RequestBase {
    }
}
