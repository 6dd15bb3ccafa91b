/*
 * Empty response type adding nothing to ResponseBase.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerSimplePay
{
    public class UpdateSimplePayRegistrationPrimaryResponse : ResponseBase
    {
    }
}
