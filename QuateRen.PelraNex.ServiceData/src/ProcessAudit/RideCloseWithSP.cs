/*
 * Holds a single price value as a double.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.ProcessAudit
{
    public class RideCloseWithSP
    {
        public double PriceValue { get; set; }

    }
}
