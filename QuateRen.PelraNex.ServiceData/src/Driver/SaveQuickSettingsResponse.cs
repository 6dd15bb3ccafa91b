/*
 * Adds no fields to ResponseBase for the save quick settings reply.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver
{
    public class SaveQuickSettingsResponse : ResponseBase
    {
    }
}
