/*
 * Serializable input listing paid driver invoice numbers together with the driver payment type for
 * them.
 */
using QuateRen.PelraNex.ServiceData.DTOs.SAP;
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.AsyncCall
{
    [Serializable]
    public class PaidDriverInoicesTo6x6RequestObject
    {
        public string[] InvoiceNumbers { get; set; }

        public DriverPaymentTypeServiceData DriverPaymentType { get; set; }
    }
}
