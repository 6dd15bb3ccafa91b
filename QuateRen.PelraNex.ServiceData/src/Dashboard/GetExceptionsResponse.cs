/*
 * Response returning a list of LogInfo entries, each one log record.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.Dashboard
{
    public class GetExceptionsResponse : ResponseBase
    {
        public List<LogInfo> LogInfos { get; set; }
    }
}
