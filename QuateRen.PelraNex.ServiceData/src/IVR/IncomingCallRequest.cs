/*
 * Describes an incoming call: the interaction id, the ANI, a byte Service code, and the agent's
 * extension and id.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.IVR
{
    public class IncomingCallRequest 
    {
        public string InteractionId { get; set; }
        public string ANI { get; set; }
        public byte Service { get; set; }
        public string AgentExtension { get; set; }
        public string AgentId { get; set; }
    }
}
