/*
 * Request naming one SimplePay registration identifier to mark as primary.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerSimplePay
{
    public class UpdateSimplePayRegistrationPrimaryRequest : RequestBase
    {
        public long SimplePayRegistrationId { get; set; }
    }
}
