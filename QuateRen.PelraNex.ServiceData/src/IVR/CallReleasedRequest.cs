/*
 * Identifies a released call by an interaction id and an ANI string.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.IVR
{
    public class CallReleasedRequest 
    {
        public string InteractionId { get; set; }
        public string ANI { get; set; }
    }
}
