/*
 * Returns the active service areas as a list of ServiceAreaInfo items.
 */
using System.Collections.Generic;
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver.ServiceArea
{
    public class GetActiveServiceAreasResponse : ResponseBase
    {
        public List<ServiceAreaInfo> ServiceAreas { get; set; }
    }
}
