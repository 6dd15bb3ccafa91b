/*
 * Records when a ride's customer made the choice and whether an external invoice was picked.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.Call6x6
{
    public class CustomerReceiptOrInvoiceChoiceData
    {
        public long RideId { get; set; }

        public DateTime ChoiceTime { get; set; }

        public bool IsExternalInvoice { get; set; }
    }
}
