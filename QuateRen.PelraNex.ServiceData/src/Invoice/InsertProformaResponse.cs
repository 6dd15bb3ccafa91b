/*
 * Returns the proforma head id and the id of the file-generation call.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.Invoice
{
    public class InsertProformaResponse
    {
        public long ProformaHeadId { get; set; }
        public long GenerateProformaFileCallId { get; set; }
    }
}
