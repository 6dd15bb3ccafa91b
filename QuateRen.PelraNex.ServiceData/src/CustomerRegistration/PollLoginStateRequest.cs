/*
 * Request that adds only a user name to RequestBase.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRegistration
{
    public class PollLoginStateRequest : RequestBase
    {
        public string UserName { set; get; }
    }
}
