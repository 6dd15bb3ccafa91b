/*
 * A taxi brand reduced to its id and display name.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerApplicationStartValidation {
    public class TaxiBrandInfo {
        public long Id { get; set; }

        public string DisplayName { get; set; }
    }
}
