/*
 * Lists refusal causes as plain strings, the same form that RefuseRideInfo.RefusalCause and
 * SetRideRefuseCauseRequest carry.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverOrder
{
    public class GetRideRefusalCausesResponse : ResponseBase
    {
        public List<string> RefusalCauses { get; set; }
    }
}
