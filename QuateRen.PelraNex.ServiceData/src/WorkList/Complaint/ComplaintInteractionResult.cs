/*
 * Result of a complaint action: a success flag and a message.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.WorkList.Complaint
{
    public class ComplaintInteractionResult
    {
        public bool IsSuccessful { get; set; }
        public string Message { get; set; }
    }
}
