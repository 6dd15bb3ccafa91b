/*
 * Sends only the RequestBase fields when asking for quick settings.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver
{
    public class GetQuickSettingsRequest : RequestBase
    {
    }
}
