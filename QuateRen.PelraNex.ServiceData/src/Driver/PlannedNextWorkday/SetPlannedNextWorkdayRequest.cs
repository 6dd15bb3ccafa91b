/*
 * Sends the date the driver plans to work next, as a DateTime in NextWorkday.
 */
using System;
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver.PlannedNextWorkday
{
    public class SetPlannedNextWorkdayRequest : RequestBase
    {
        public DateTime NextWorkday { get; set; }
    }
}
