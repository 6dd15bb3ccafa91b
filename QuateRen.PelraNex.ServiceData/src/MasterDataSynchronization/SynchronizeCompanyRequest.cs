/*
 * Data contract that asks for one company's data to be synchronized, tagged with the id of its
 * synchronization task.
 */
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.MasterDataSynchronization
{
    [DataContract]
    public class SynchronizeCompanyRequest
    {
        public SynchronizeCompanyRequest()
        {
        }

        /// <summary>
        /// The company stays null until it is assigned.
        /// </summary>
        [DataMember]
        public CompanyInfo Company
        {
            get;
            set;
        }

        [DataMember]
        public long SynchronizationTaskId { get; set; }
    }
}
