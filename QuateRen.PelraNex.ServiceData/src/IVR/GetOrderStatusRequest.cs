/*
 * Identifies an order status query by the OrderId, InteractionId, ANI, T_ANI and Key strings, and
 * can render them as one line of text.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.IVR
{
    public class GetOrderStatusRequest
    {
        public string OrderId { get; set; }
        public string InteractionId { get; set; }                
        public string ANI { get; set; }
        public string T_ANI { get; set; }
        public string Key { get; set; }
        
        /// <summary>
        /// For example, Key "k" and OrderId "7" give "Key:k;OrderId:7;InteractionId:;ANI:,T_ANI:".
        /// Null fields print as empty, and T_ANI follows a comma rather than a semicolon.
        /// </summary>
        public override string ToString()
        {
            return $"Key:{Key};OrderId:{OrderId};InteractionId:{InteractionId};ANI:{ANI},T_ANI:{T_ANI}";
        }
    }
}
