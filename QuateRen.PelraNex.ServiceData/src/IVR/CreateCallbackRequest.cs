/*
 * Carries a TargetPty string and attached data, which is also a string.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.IVR
{
    public class CreateCallbackRequest
    {
        public string TargetPty { get; set; }
        public string AttachedData { get; set; }
    }
}
