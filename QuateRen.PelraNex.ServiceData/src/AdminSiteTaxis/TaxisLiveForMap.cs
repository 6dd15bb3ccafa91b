/*
 * One driver's live position for a map: coordinates as doubles, the live state, a list of ability
 * ids, the sender timestamp, and the driver's name, DriverUrh value and email.
 */
using QuateRen.PelraNex.Data.Common.DriverLiveState;
using QuateRen.PelraNex.ServiceData.DTOs.DriverOrder;
using System;
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.AdminSiteTaxis
{
    public class TaxisLiveForMap
    {
        public long DriverId { get; set; }

        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public DriverLiveState DriverLiveState { get; set; }

        public List<long> AbilityList { get; set; }

        public DateTime SenderTimestamp { get; set; }

        public string DriverName { get; set; }

        public string DriverUrh {get; set; }

        public string EmailAddress { get; set; }
    }
}
