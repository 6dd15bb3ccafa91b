/*
 * Response carrying one invite message as a single string.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerVoucher
{
    public class GetCustomerInvitedMessageResponse : ResponseBase
    {
        public string InviteMessage { get; set; }
    }
}
