/*
 * Adds no fields to ResponseBase for the save dashboard reply.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver
{
    public class SaveDashboardToGoResponse : ResponseBase
    {
    }
}
