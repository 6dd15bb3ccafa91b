using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.Ride
{
    /// <summary>
    /// An ultra-simple file object which contains the recorded call audio filename, filepath and the record's timestamp.
    /// </summary>
    public class RideRecordedCallInfo
    {
        /// <summary>
        /// Identifies the call whose audio file this entry points to.
        /// </summary>
        public long CallId { get; set; }

        public string FileName { get; set; }

        public string FilePath { get; set; }

        public string MimeType { get; set; }

        public DateTime CallTime { get; set; }

        /// <summary>
        /// Hash of the recorded file, which lets a stored copy be compared against it.
        /// </summary>
        public string Hash { get; set; }
    }
}
