/*
 * One job configuration entry. It holds a period string, an optional limit, five optional numeric
 * values, a delete period string and an exclusion count; the nullable values can stay unset.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.EthicalMatrix
{
    public class ConfigurationData
    {
        public long JobConfigurationId { get; set; }
        public string Period { get; set; }
        public double? Limit { get; set; }
        public double? FirstValue { get; set; }
        public double? SecondValue { get; set; }
        public double? ThirdValue { get; set; }
        public double? FourthValue { get; set; }
        public double? FifthValue { get; set; }
        public string DeletePeriod { get; set; }
        public int ExclusionNum { get; set; }
    }
}
