/*
 * Identifies the order to recreate by an interaction id and an ANI string.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.IVR
{
    public class RecreateOrderRequest
    {
        public string InteractionId { get; set; }
        public string ANI { get; set; }
    }
}
