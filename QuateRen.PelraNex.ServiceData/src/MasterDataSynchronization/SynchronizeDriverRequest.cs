/*
 * Data contract that asks for one driver to be synchronized, together with the related company,
 * the time the driver was assigned to it and the task id.
 */
using System;
using System.Runtime.Serialization;


namespace QuateRen.PelraNex.ServiceData.DTOs.MasterDataSynchronization
{
    [DataContract]
    public class SynchronizeDriverRequest
    {
        public SynchronizeDriverRequest()
        {
        }
        [DataMember]
        public DriverInfo Driver
        {
            get;
            set;
        }
        [DataMember]
        public CompanyInfo RelatedCompany
        {
            get;
            set;
        }
        /// <summary>
        /// This time is non-nullable, so an unset value is sent as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime AssignedToCompanyFromTime
        {
            get;
            set;
        }
        [DataMember]
        public long SynchronizationTaskId { get; set; }
    }
}
