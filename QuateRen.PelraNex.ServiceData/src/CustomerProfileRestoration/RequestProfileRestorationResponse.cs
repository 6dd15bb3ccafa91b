/*
 * Response that adds one flag, IsProfileDeleted, to the ResponseBase members.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerProfileRestoration
{
    public class RequestProfileRestorationResponse : ResponseBase
    {
        public bool IsProfileDeleted { set; get; }
    }
}
