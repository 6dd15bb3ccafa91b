/*
 * One row of a driver list: identity and contact fields with an integer income sum and ride count.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.TaxiDrivers
{
    /// <summary>
    /// A taxisok listájának egy sora
    /// </summary>
    public class TaxiDriversList
    {
        public long DriverId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Urh { get; set; }
        public string EmailAddress { get; set; }
        /// <summary>
        /// IncomeSum is an int, so it cannot hold fractional amounts.
        /// </summary>
        public int IncomeSum { get; set; }
        public int RidesCount { get; set; }

    }
}
