/*
 * Declares no properties, so the callback reply holds no data.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.IVR
{
    public class CreateCallbackResponse
    {
    }
}
