/*
 * Sends only the RequestBase fields when asking for the monthly ride maximum.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver
{
    public class GetMaxRideInMonthRequest : RequestBase
    {
    }
}
