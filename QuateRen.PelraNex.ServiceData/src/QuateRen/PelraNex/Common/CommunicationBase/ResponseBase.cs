/*
 * Shared response base: derived responses inherit a success flag and a message text.
 */
namespace QuateRen.PelraNex.Common.CommunicationBase
{
    public class ResponseBase
    {
        public bool Success { get; set; }
        public string Message { get; set; }
    }
}
