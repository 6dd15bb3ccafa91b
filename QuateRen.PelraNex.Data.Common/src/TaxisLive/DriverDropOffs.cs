/*
 * A serializable pairing of a point in time with a driver count.
 */
namespace QuateRen.PelraNex.Data.Common.TaxisLive
{
    [System.Serializable]
    public class DriverDropOffs
    {
        public System.DateTime Timestamp { get; set; }
        public int DriverCount { get; set; }
    }
}
