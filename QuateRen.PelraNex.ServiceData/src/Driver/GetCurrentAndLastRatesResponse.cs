/*
 * Returns two Rate values, Current and Next. The alias fixes Rate to the DTOs.Common type.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using Rate=QuateRen.PelraNex.ServiceData.DTOs.Common.Rate;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver
{
    public class GetCurrentAndLastRatesResponse : ResponseBase
    {
        public Rate Current { get; set; }
        public Rate Next { get; set; }
    }
}
