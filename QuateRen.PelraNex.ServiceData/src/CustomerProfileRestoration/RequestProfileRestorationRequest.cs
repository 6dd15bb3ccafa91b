/*
 * Request carrying profile details as one string, in addition to the RequestBase members.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerProfileRestoration
{
    public class RequestProfileRestorationRequest : RequestBase
    {
        public string EncryptedProfileDetails { set; get; }
    }
}
