/*
 * Request with a client name, a message and exception details, all as plain strings.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.Technical
{
    public class LogErrorRequest
    {
        public LogErrorRequest()
        { }

        public string Client { get; set; }
        public string Message { get; set; }
        public string ExceptionDetails { get; set; }
    }
}
