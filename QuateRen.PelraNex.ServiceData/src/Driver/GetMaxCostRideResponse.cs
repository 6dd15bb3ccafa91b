/*
 * Returns a whole-number Cost together with the Date it belongs to.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver
{
    public class GetMaxCostRideResponse : ResponseBase
    {
        public int Cost { get; set; }
        public DateTime Date { get; set; }
    }
}
