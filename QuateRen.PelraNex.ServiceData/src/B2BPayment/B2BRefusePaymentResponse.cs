/*
 * Response to a refused B2B payment; it adds nothing to ResponseBase.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.B2BPayment
{
    public class B2BRefusePaymentResponse : ResponseBase
    {
    }
}
