/*
 * Identifies one brand by id and name, with an IsCoBrand flag.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.Configuration {
    public class CoBrand {
        public long BrandId { get; set; }

        public string BrandName { get; set; }

        public bool IsCoBrand { get; set; }
    }
}
