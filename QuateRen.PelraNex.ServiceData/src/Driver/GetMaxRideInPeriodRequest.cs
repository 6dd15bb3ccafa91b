/*
 * Sends only the RequestBase fields when asking for the period ride maximum.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver
{
    public class GetMaxRideInPeriodRequest : RequestBase
    {
    }
}
