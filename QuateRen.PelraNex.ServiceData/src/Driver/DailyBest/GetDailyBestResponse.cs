/*
 * Returns the day's highest fare, which is nullable, its currency, and the number of completed
 * rides.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver.DailyBest
{
    public class GetDailyBestResponse : ResponseBase
    {
        public double? HighestFare { get; set; }
        public string Currency { get; set; }
        public int NumberOfCompletedRides { get; set; }
    }
}
