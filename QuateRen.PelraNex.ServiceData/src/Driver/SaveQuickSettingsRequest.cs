/*
 * Sends a QuickSettings object to be stored; the request itself carries no driver id.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver
{
    public class SaveQuickSettingsRequest : RequestBase
    {
        public QuickSettings QuickSettings { get; set; }
    }
}
