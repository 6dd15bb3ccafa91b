/*
 * Adds no members, so the outcome of the update comes only from ResponseBase.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerBillingData;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerBillingData {
    public class UpdateBillingInformationResponse : ResponseBase {
    }
}
