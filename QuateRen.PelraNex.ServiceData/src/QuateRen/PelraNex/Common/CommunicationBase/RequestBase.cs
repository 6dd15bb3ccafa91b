/*
 * Shared request base: every derived request inherits a culture name and a brand id.
 */
namespace QuateRen.PelraNex.Common.CommunicationBase
{
    public class RequestBase
    {
        public string CultureName { get; set; }
        public long BrandId { get; set; }
    }
}
