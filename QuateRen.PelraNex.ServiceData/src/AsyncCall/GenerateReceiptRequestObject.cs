using QuateRen.PelraNex.ServiceData.DTOs.Common;
using QuateRen.PelraNex.ServiceData.DTOs.Invoice;
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.AsyncCall
{
    [Serializable]
    public class GenerateReceiptRequestObject
    {
        //
        // Summary:
        //     CALL.CALLID for receipt data insert resulting unique Id.
        public long InsertReceiptCallId
        {
            // The id of the insert call that stored the receipt data, used to find which receipt
            // to render.
            get;
            set;
        }

        //
        // Summary:
        //     Date of issue.
        public DateTime IssueDate
        {
            get;
            set;
        }

        //
        // Summary:
        //     Brand code
        public string BrandCode
        {
            get;
            set;
        }

        //
        // Summary:
        //     Receipt imaging type
        public ReceiptImagingType ReceiptImagingType
        {
            // Selects which imaging of the receipt to produce, for example an original.
            get;
            set;
        }

        //
        // Summary:
        //     Report will be print in this culture
        public string ReportCulture
        {
            // A culture name that controls the language and formatting of the printed receipt.
            get;
            set;
        }
    }
}
