/*
 * Identifies the order to delete by an interaction id and an ANI string.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.IVR
{
    public class DeleteOrderRequest
    {
        public string InteractionId { get; set; }
        public string ANI { get; set; }
    }
}
