/*
 * Empty data contract with no members, so its instances carry no data.
 */
using System.Runtime.Serialization;


namespace QuateRen.PelraNex.ServiceData.DTOs.MasterDataSynchronization
{
    [DataContract]
    public class TestRequest
    {
        public TestRequest()
        {
        }
    }
}
