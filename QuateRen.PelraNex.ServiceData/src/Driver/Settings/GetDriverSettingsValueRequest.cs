/*
 * Request for driver setting values; adds no fields to RequestBase.
 */
using QuateRen.PelraNex.Common.CommunicationBase;


namespace QuateRen.PelraNex.ServiceData.DTOs.Driver.Settings
{
    public class GetDriverSettingsValueRequest : RequestBase
    {
        
    }
}
