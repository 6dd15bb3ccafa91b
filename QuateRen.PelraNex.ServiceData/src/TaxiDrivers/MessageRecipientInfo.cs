using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.TaxiDrivers
{
    /// <summary>
    /// Egyazon üzenetet több taxisnak lehet küldeni. Ez a DTO a konkrét taxis adatait tárolja
    /// </summary>
    public class MessageRecipientInfo
    {
        /// <summary>
        /// A single delivery of an admin message to one driver; AdminMessageId links it to its
        /// AdminMessageInfo.
        /// </summary>
        public long Id { get; set; }

        public long AdminMessageId { get; set; }

        public DateTime CreationDate { get; set; }

        /// <summary>
        /// Null until the message is sent, and ReadDateTime stays null until the driver reads it.
        /// </summary>
        public DateTime? SentDateTime { get; set; }

        public DateTime? ReadDateTime { get; set; }

        public long DriverId { get; set; }

        public string EmailAddress { get; set; }

        public string Urh { get; set; }
    }
}
