/*
 * Returns an integer order status code, a time in minutes and two extension strings, and can
 * render all four as one line of text.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.IVR
{
    public class GetOrderStatusResponse
    {
        public int OrderStatus { get; set; }
        public int TimeInMinutes { get; set; }
        public string DriverExtension { get; set; }
        public string UtasExtension { get; set; }

        /// <summary>
        /// Separates fields with a comma and a space. For example, status 2 and 5 minutes with null
        /// extensions give "OrderStatus:2, TimeInMinutes:5, DriverExtension:, UtasExtension:".
        /// </summary>
        public override string ToString()
        {
            return $"OrderStatus:{OrderStatus}, TimeInMinutes:{TimeInMinutes}, DriverExtension:{DriverExtension}, UtasExtension:{UtasExtension}";
        }
    }
}
