/*
 * Reply to a company synchronization that adds no fields; its second constructor forwards the
 * result, the collision kind and the message to SynchronizationResponseBase.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using QuateRen.PelraNex.ServiceData.DTOs.DataCollision;
using System.Runtime.Serialization;


namespace QuateRen.PelraNex.ServiceData.DTOs.MasterDataSynchronization
{
    [DataContract]
    public class SynchronizeCompanyResponse : SynchronizationResponseBase
    {
        public SynchronizeCompanyResponse()
        {
        }
        /// <summary>
        /// The body is empty because the base constructor performs all of the assignments.
        /// </summary>
        public SynchronizeCompanyResponse(SynchronizationResult result, DataCollisionType dataCollision, string message) : base(result, dataCollision, message)
        {
        }
    }
}
