/*
 * Address extended with nullable service area and point of interest ids and a list of point of
 * interest details.
 */
using System.Collections.Generic;
using QuateRen.PelraNex.ServiceData.DTOs.PointOfInterest;

namespace QuateRen.PelraNex.ServiceData.DTOs.Common
{
    public class AddressServiceArea : Address
    {
        public long? ServiceAreaId { get; set; }

        public long? PointOfInterestId { get; set; }

        public List<PointOfInterestInfo> PointOfInterestInfos { get; set; }
    }
}
