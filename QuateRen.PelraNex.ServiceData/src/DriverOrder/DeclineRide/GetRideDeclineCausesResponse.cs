/*
 * Response returning the list of decline causes, each an identifier with text.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverOrder.DeclineRide
{
    public class GetRideDeclineCausesResponse : ResponseBase
    {
        public List<RideDeclineCauseInfo> DeclineCauses { get; set; }
    }
}
