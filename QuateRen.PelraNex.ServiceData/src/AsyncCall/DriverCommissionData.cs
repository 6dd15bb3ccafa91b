namespace QuateRen.PelraNex.ServiceData.DTOs.AsyncCall
{
    /// <summary>
    /// Per-driver totals for one accounting period, for example 10 rides with 50000 invoiced at 5
    /// percent give a CommissionAmount of 2500.
    /// </summary>
    public class DriverCommissionData
    {
        public long DriverId { get; set; }

        /// <summary>
        /// Null when the driver has no id in the torvitia system.
        /// </summary>
        public int? Driver6x6SystemId { get; set; }

        public int RideCount { get; set; }

        public double SumInvoiceAmount { get; set; }

        public double CommissionPercent { get; set; }

        public double CommissionAmount { get; set; }
    }
}
