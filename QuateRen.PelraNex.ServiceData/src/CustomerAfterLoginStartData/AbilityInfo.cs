/*
 * One ability entry: an id, an internal Name and a DisplayName.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerAfterLoginStartData {

    public class AbilityInfo {

        public long Id { get; set; }

        public string Name { get; set; }

        public string DisplayName { get; set; }
    }
}
