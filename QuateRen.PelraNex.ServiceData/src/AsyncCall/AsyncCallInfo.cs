/*
 * Bookkeeping record of one queued asynchronous call: audit stamps, the request and response held
 * as untyped objects and each paired with a type-name string, invocation time, counter, success
 * flag and error text, an optional scheduled run date and entity id, the target method, and an
 * optional id of another required task.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.AsyncCall
{
    public class AsyncCallInfo
    {
        public long Id { get; set; }
        public long CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        public long ModifiedBy { get; set; }
        public DateTime ModificationDate { get; set; }

        public object RequestObject { get; set; }

        public string RequestObjectType { get; set; }

        public DateTime? LastInvoked { get; set; }

        public string LastErrorMessage { get; set; }

        public bool IsSuccessful { get; set; }

        public int CallCounter { get; set; }

        public object ResponseObject { get; set; }

        public string ResponseObjectType { get; set; }

        public DateTime? ScheduledRunDate { get; set; }

        public long? EntityId { get; set; }

        public AsyncCallTargetMethod TargetMethod { get; set; }

        public long? RequiredTaskId { get; set; }
    }
}
