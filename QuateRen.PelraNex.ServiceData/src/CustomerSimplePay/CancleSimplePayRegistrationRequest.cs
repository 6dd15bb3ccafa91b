/*
 * Request naming one SimplePay registration by its identifier.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerSimplePay
{
    public class CancleSimplePayRegistrationRequest : RequestBase
    {
        public long SimplePayregistrationId { get; set; }
    }
}
