/*
 * Returns a single help Url string beyond the ResponseBase fields.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver
{
    public class GetHelpUrlResponse : ResponseBase
    {
        public string Url { get; set; }
    }
}
