/*
 * Data contract base for synchronization replies that holds a result value, a data collision kind
 * and a message; derived responses pass these through and add their own fields.
 */
using QuateRen.PelraNex.ServiceData.DTOs.DataCollision;
using System.Runtime.Serialization;


namespace QuateRen.PelraNex.ServiceData.DTOs.MasterDataSynchronization
{
    [DataContract]
    public class SynchronizationResponseBase
    {
        /// <summary>
        /// The parameterless constructor lets callers create the reply empty and set the properties
        /// one at a time.
        /// </summary>
        public SynchronizationResponseBase()
        {
        }
        /// <summary>
        /// This constructor sets all three values at once, and the derived responses forward to it
        /// through base(...).
        /// </summary>
        public SynchronizationResponseBase(SynchronizationResult result, DataCollisionType dataCollision, string message)
        {
            this.Result = result;
            this.DataCollision = dataCollision;
            this.Message = message;
        }
        [DataMember]
        public SynchronizationResult Result
        {
            get;
            set;
        }
        [DataMember]
        public DataCollisionType DataCollision
        {
            get;
            set;
        }
        [DataMember]
        public string Message
        {
            get;
            set;
        }
    }
}
