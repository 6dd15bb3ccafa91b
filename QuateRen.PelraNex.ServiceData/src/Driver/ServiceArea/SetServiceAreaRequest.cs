/*
 * Asks to set the driver's service area to the one given by ServiceAreaId.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver.ServiceArea
{
    public class SetServiceAreaRequest : RequestBase
    {
        public long ServiceAreaId { get; set; }
    }
}
