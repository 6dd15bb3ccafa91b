/*
 * Returns a success flag with an accompanying message.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.IVR
{
    public class TestResponse
    {
        public bool Success { get; set; }
        public string Message { get; set; }
    }
}
