/*
 * Serializable state for searching a driver for a ride: driver ids to exclude and a try count.
 */
using System;
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.ToGenerate.AsyncCall
{
    [Serializable]
    public class SearchingTaxiDriverRequestObject
    {
        public long RideId { get; set; }
        public List<long> ExcludedDriverIds { get; set; }
        public int TryCount { get; set; }
    }
}
