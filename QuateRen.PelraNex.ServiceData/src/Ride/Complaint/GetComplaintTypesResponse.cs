/*
 * Returns complaint causes and their descriptions as a list of ComplaintInfo, alongside the
 * ResponseBase members.
 */
using System.Collections.Generic;
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Ride.Complaint
{
    public class GetComplaintTypesResponse : ResponseBase
    {
        public List<ComplaintInfo> Complaints { get; set; }
    }
}
