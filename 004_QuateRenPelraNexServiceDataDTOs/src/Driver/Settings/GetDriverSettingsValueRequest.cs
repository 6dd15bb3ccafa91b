using QuateRen.PelraNex.Common.CommunicationBase;
using QuateRen.PelraNex.ServiceData.DTOs.AreaData;


namespace QuateRen.PelraNex.ServiceData.DTOs.Driver.Settings
{
    /// <summary>
    /// Has no fields of its own; the common request fields are enough.
    /// </summary>
    public class GetDriverSettingsValueRequest : RequestBase
    {
        
    }
}
