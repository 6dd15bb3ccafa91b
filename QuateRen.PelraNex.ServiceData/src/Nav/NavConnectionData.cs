/*
 * Holds the four Nav strings that CompanyInfo also carries: user name, password, signature key and
 * change key.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.Nav
{
    public class NavConnectionData
    {
        public string NavUserName { get; set; }
        public string NavPassword { get; set; }
        public string NavXmlSignatureKey { get; set; }
        public string NavXmlChangeKey { get; set; }
    }
}
