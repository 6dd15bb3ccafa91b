/*
 * Serializable input naming the path of an invoice zip to delete.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.AsyncCall
{
    [Serializable]
    public class DeleteInvoiceZipRequestObject
    {
        public string ZipPath { get; set; }
    }
}
