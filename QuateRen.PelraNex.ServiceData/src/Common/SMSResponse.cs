/*
 * SMS send result: an id, an integer error code and an error message.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.Common
{
    public class SMSResponse
    {
        public string Id { get; set; }

        public int ErrorCode { get; set; }

        public string ErrorMessage { get; set; }
    }
}
