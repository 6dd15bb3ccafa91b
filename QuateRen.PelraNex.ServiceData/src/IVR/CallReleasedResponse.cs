/*
 * Reports whether sending an SMS after the call succeeded.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.IVR
{
    public class CallReleasedResponse
    {
        public bool IsSMSSendSuccess { get; set; }
    }
}
