/*
 * Reply to the service area request; carries only what ResponseBase defines.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver.ServiceArea
{
    public class SetServiceAreaResponse : ResponseBase
    {
    }
}
