using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.TaxiDrivers
{
    /// <summary>
    /// Egyazon üzenetet több taxisnak lehet küldeni. Ez a DTO az üzenet adatait tárolja
    /// </summary>
    public class AdminMessageInfo
    {
        /// <summary>
        /// One message record; Recipients holds the count of drivers it was sent to, each tracked
        /// as a MessageRecipientInfo row.
        /// </summary>
        public long Id { get; set; }
        public DateTime CreationDate { get; set; }
        public string Message { get; set; }
        public MessageState MessageState { get; set; }
        public int Recipients { get; set; }
    }
}
