/*
 * Adds no fields beyond ResponseBase, so a decline returns no data.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverOrder
{
    public class DeclineRideResponse : ResponseBase
    {
    }
}
