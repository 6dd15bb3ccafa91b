/*
 * One rolling amount tied to a period balance. It carries the driver's id, DriverUrh value and
 * email, and the company's id and name. It also has an entrepreneur flag with first and last name
 * fields.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.Accounting
{
    public class RollingAmount
    {
        public long PeriodBalanceId { get; set; }
        public long DriverId { get; set; }
        public string DriverUrh { get; set; }
        public string DriverEmailAddress { get; set; }
        public long CompanyId { get; set; }
        public string CompanyName { get; set; }
        public string EntrepreneurFirstName { get; set; }
        public string EntrepreneurLastName { get; set; }
        public bool IsEntrepreneur { get; set; }
        public double Amount { get; set; }
    }
}
