/*
 * Serializable holder for two lists, TaxisLive entries and DriverDropOffs entries, which the
 * constructor creates empty.
 */
using System;
using System.Collections.Generic;
using QuateRen.PelraNex.Common.CommunicationBase;
using QuateRen.PelraNex.Data.Common.TaxisLive;

namespace QuateRen.PelraNex.ServiceData.DTOs.TaxisLiveService
{
    [Serializable]
    public class TaxisLiveCache
    {
        public List<TaxisLive> TaxisLive { get; set; }

        public List<DriverDropOffs> DriverDropOffs { get; set; }

        /// <summary>
        /// Both lists start empty rather than null, so callers can add to them straight after
        /// construction.
        /// </summary>
        public TaxisLiveCache()
        {
            TaxisLive = new List<TaxisLive>();
            DriverDropOffs = new List<DriverDropOffs>();
        }
    }
}
