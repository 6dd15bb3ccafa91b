/*
 * Serializable input for a proforma document: its head id, issue date, brand code and report
 * culture.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.AsyncCall
{
    [Serializable]
    public class ProformaRequestObject
    {
        public long ProformaHeadId { get; set; }
        public DateTime IssueDate { get; set; }
        public string BrandCode { get; set; }
        public string ReportCulture { get; set; }
    }
}
