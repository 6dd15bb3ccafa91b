/*
 * A customer's bank card for display: masked number, optional expiry date, card name and primary
 * flag.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerAfterLoginStartData {
    public class BankCardInfo {

        public long Id { get; set; }

        public bool IsPrimary { get; set; }

        public string MaskedCardNumber { get; set; }

        public DateTime? CardExpiryDate { get; set; }

        public string CardName { get; set; }
    }
}
