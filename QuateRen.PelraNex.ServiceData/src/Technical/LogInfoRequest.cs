/*
 * Request with a client name and a message, without exception details.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.Technical
{
    public class LogInfoRequest
    {
        public LogInfoRequest()
        { }

        public string Client { get; set; }
        public string Message { get; set; }
    }
}
