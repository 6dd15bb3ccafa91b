/*
 * Request setting the selected culture for the device with this id.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Common
{
    public class UpdateLanguageRequest : RequestBase
    {
        public string DeviceId { get; set; }
        public string SelectedCulture { get; set; }
    }
}
