/*
 * Pairs an admin login's id and email address with a taxi brand's id and name.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.AdminRole
{
    public class AdminInfo
    {
        public long LoginId { get; set; }
        public string EmailAddress { get; set; }

        public long TaxiBrandId { get; set; }
        public string TaxiBrandName { get; set; }
    }
}
