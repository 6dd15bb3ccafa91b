/*
 * Minimal taxi brand entry: a numeric id and a display name.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.AdminRole
{
    public class TaxiBrandInfo
    {
        public long Id { get; set; }
        public string DisplayName { get; set; }
    }
}
