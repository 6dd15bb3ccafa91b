/*
 * Returns the outcome of the deletion as a single byte code.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.IVR
{
    public class DeleteOrderResponse
    {
        public byte DeleteResult { get; set; }
    }
}
