/*
 * Adds no members to ResponseBase, so any result comes from the base type.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerData {
    public class DeleteCustomerResponse : ResponseBase {
    }
}
