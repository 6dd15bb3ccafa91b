/*
 * Interrupted dispatcher call entry: phone number, call id, action time, and whether the SMS send
 * succeeded.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.Call6x6
{
    public class DispatcherCallInterruptedData
    {
        public string PhoneNumber { get; set; }

        public string CallId { get; set; }

        public bool IsSmsSendSuccessful { get; set; }

        public DateTime ActionTime { get; set; }
    }
}
