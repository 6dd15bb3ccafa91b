/*
 * Response with one nullable flag, leaving null distinct from both true and false.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRegistration
{
    public class PollLoginStateResponse : ResponseBase
    {
        public bool? IsUnderConfirmation { set; get; }
    }
}
