/*
 * Returns the matched area as a DriverServiceArea reference, which can be left null.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver
{
    public class GetDriverServiceAreaResponse : ResponseBase
    {
        public DriverServiceArea ActualServiceArea { get; set; }
    }
}
