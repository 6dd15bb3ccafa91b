/*
 * Describes one polling job: the delegate to run and its parameters, a completion callback and an
 * exception callback, the polling interval, when it last ran and whether it is running now.
 * ExecutingAction returns IPollFactoryResult, which ApiResponseBase implements.
 */
using QuateRen.PelraNex.Mobile.Common.Interfaces;
using System;

namespace QuateRen.PelraNex.Mobile.Common.Entities
{
    public class PollFactoryTask
    {
        public DateTime LastInvoked { get; set; }
        /// <summary>
        /// In milisec
        /// </summary>
        public int PollingThresholdInMilisec { get; set; }
        public Action ExceptionCallbackAction { get; set; }
        public CallBackActionAsyncDelegate CallBackAction { get; set; }
        public ExecutingActionDelegate<IPollFactoryResult> ExecutingAction { get; set; }
        public Object[] ExecutingActionParameters { get; set; }
        public bool IsRunning { get; set; }
        public PollFactoryTask()
        {
        }
    }
}
