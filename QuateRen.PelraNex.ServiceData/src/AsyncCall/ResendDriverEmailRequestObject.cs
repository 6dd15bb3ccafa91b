using System;
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.AsyncCall
{
    /// <summary>
    /// Request parameters for sending email again.
    /// </summary>
    [Serializable]
    public class ResendDriverEmailRequestObject
    {
        /// <summary>
        /// DIGITAXI.DRV_EMAILSEND.EMAILID
        /// </summary>
        public long EmailId { get; set; }

        /// <summary>
        /// Address list of recipients.
        /// </summary>
        public List<string> RecipientList { get; set; }
    }
}
