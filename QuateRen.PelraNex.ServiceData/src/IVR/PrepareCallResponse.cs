/*
 * Declares no properties, so the prepare call reply holds no data.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.IVR
{
    public class PrepareCallResponse
    {

    }
}
