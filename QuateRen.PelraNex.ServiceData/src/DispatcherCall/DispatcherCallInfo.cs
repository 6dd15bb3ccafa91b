/*
 * One dispatcher call: record and call identifiers, caller number, an optional service byte, an
 * optional ride link and times of the last status query and call release.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.DispatcherCall
{
    public class DispatcherCallInfo
    {
        public long Id { get; set; }
        
        public string CallId { get; set; }
        
        public string CallerNumber { get; set; }
        
        public byte? Service { get; set; }

        public long? RideId { get; set; }

        public DateTime? LastGetOrderStatus { get; set; }

        public DateTime? LastCallReleased { get; set; }
    }
}
