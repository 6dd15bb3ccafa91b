/*
 * Incoming call details: caller number, agent extension and id, interaction id, and a Service
 * value held in one byte, so 0 to 255.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.Call6x6
{
    public class IncomingCallData
    {
        public string CallNumber { get; set; }

        public string AgentExtension { get; set; }

        public string AgentId { get; set; }

        public byte Service { get; set; }

        public string InteractionId { get; set; }
    }
}
