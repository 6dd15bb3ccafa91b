/*
 * Declares no properties, so the recreate order reply holds no data.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.IVR
{
    public class RecreateOrderResponse
    {
    }
}
