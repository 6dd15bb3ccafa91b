/*
 * Declares no properties, so the incoming call reply holds no data.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.IVR
{
    public class IncomingCallResponse 
    {
    }
}
