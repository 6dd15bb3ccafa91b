/*
 * Request whose only field is a FromDate start date.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverOrderStatistic
{
    public class GetStatisticForCloseWindowRequest : RequestBase
    {
        public DateTime FromDate { get; set; }
    }
}
