/*
 * Reply to a driver synchronization, built on SynchronizationResponseBase, that adds the driver's
 * id on this side as a nullable long.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using QuateRen.PelraNex.ServiceData.DTOs.DataCollision;
using System.Runtime.Serialization;


namespace QuateRen.PelraNex.ServiceData.DTOs.MasterDataSynchronization
{
    [DataContract]
    public class SynchronizeDriverResponse : SynchronizationResponseBase
    {
        public SynchronizeDriverResponse()
        {
        }
        /// <summary>
        /// This constructor forwards to the base constructor and leaves DigiTaxiDriverId null until
        /// it is set afterwards.
        /// </summary>
        public SynchronizeDriverResponse(SynchronizationResult result, DataCollisionType dataCollision, string message) : base(result, dataCollision, message)
        {
        }
        [DataMember]
        public long? DigiTaxiDriverId
        {
            get;
            set;
        }
    }
}
