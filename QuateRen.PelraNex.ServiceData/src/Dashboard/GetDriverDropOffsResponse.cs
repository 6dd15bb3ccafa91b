/*
 * Response returning a list of DriverDropOffs, a type from the Data.Common.TaxisLive namespace.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using QuateRen.PelraNex.Data.Common.TaxisLive;
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.Dashboard
{
    public class GetDriverDropOffsResponse : ResponseBase
    {
        public List<DriverDropOffs> DriverDropOffs { get; set; }
    }
}
