/*
 * Returns one Rate. The alias fixes Rate to the DTOs.Common type.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using Rate=QuateRen.PelraNex.ServiceData.DTOs.Common.Rate;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver
{
    public class GetDriverRateResponse : ResponseBase
    {
        public Rate Rate { get; set; }
    }
}
