/*
 * Serializable driver block input: a driver id, a message, and a restriction window in which
 * either end may be null.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.AsyncCall
{
    [Serializable]
    public class DriverBlockRequestObject
    {
        public long DriverId { get; set; }
        public DateTime? RestrectedFrom { get; set; }
        public DateTime? RestrectedTo { get; set; }
        public string Message { get; set; }
    }
}
