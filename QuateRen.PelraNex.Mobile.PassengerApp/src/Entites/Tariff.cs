/*
 * Holds fare components as plain values: a base fare, a per-kilometre fare, a per-minute fare and
 * a currency.
 */
namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites
{
    public class Tariff
    {
        public Tariff()
        {

        }

        public double BaseFare { get; set; }
        public double KilometerFare { get; set; }
        public double MinuteFare { get; set; }
        public string Currency { get; set; }
    }
}
