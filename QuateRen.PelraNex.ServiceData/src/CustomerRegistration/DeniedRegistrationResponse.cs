/*
 * Response returning a new customer id, which reads 0 if never assigned, and an already-confirmed
 * login flag.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRegistration
{
    public class DeniedRegistrationResponse : ResponseBase
    {
        public long NewCustomerId
        {
            get;
            set;
        }

        public bool IsLoginAlreadyConfirmed
        {
            get;
            set;
        }
    }
}
