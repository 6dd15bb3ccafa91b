/*
 * One voucher: amount with currency code, primary flag, name, and a ValidTo time that is
 * non-nullable.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerAfterLoginStartData {
    public class VoucherInfo {
        public long Id { get; set; }

        public double Amount { get; set; }

        public string Currency { get; set; }

        public bool IsPrimary { get; set; }

        public DateTime ValidTo { get; set; }

        public string Name { get; set; }
    }
}
