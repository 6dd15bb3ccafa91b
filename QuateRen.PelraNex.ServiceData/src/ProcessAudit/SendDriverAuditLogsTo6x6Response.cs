/*
 * Outcome of sending driver audit logs: a success flag, an error message and the number of logs
 * sent.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.ProcessAudit
{
    public class SendDriverAuditLogsTo6x6Response
    {
        public bool IsSuccess { get; set; }
        public string ErrorMessage { get; set; }
        public int CountOfSentLogs { get; set; }
    }
}
