/*
 * Extends the live driver snapshot with distance in meters and seconds, an optional snapshot id
 * and an optional penalty time.
 */
using System;

namespace QuateRen.PelraNex.Data.Common.TaxisLive
{
    public class TaxisLiveDetails : TaxisLive
    {
        public double DistanceMeter { get; set; }
        public double DistanceSecond { get; set; }
        public long? RideSnapshotId { get; set; }
        public DateTime? NeedToGivePenalty { get; set; }
    }
}
