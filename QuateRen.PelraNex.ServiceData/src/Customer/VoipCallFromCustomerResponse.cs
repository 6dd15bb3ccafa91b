/*
 * Empty response type; it adds no fields to what ResponseBase already carries.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Customer
{
    public class VoipCallFromCustomerResponse : ResponseBase
    {
    }
}
