/*
 * A person at a ride stop: name, phone, whether boarding, whether successful, a dispatch id, the
 * owning stop id and a nullable process time.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.RideStopParticipant
{
    public class RideStopParticipantInfo
    {
        public long Id { get; set; }
        public DateTime CreationDate { get; set; }
        public string Name { get; set; }
        public string PhoneNumber { get; set; }
        public bool IsBoarding { get; set; }
        public bool IsSuccessful { get; set; }
        public int DispoId { get; set; }
        public long RideStopId { get; set; }
        public DateTime? ProcessTime { get; set; }
    }
}
