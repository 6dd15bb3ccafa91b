/*
 * Carries a user name and a password for a test call.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.IVR
{
    public class TestRequest
    {
        public string UserName { get; set; }
        public string Password { get; set; }
    }
}
