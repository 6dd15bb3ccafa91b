/*
 * One Kpi result on a work-list entry: participant and identifier, a restriction flag, threshold,
 * current value, an optional last-removed time and notes.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.WorkList
{
    public class KpiResultInfo
    {
        public long WorkListId { get; set; }
        public string KpiName { get; set; }
        public KpiParticipant KpiParticipant { get; set; }
        public string ParticipantIdentifier { get; set; }
        public bool IsRestricted { get; set; }
        public double Threshold { get; set; }
        public double CurrentValue { get; set; }
        /// <summary>
        /// The last-removed time is nullable, so an entry can carry no removal time at all.
        /// </summary>
        public DateTime? LastRemovedTime { get; set; }
        public string Notes { get; set; }
    }
}
