/*
 * Reply to a driver image upload; carries only what ResponseBase defines.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver
{
    public class UploadDriverImageResponse:ResponseBase
    {
    }
}
