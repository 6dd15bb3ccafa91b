/*
 * Request with an optional service area id and an optional position. Each of the three values may
 * be null.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.TermsAndConditions.Customer
{
    public class GetTermAndConditionForRegistrationRequest : RequestBase
    {
        public long? ServiceAreaId { get; set; }
        public double? Latitude { get; set; }
        public double? Longitude { get; set; }
    }
}
