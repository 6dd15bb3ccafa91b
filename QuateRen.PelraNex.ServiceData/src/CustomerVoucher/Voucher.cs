/*
 * Short voucher form: name, amount as a double and an expiry date.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerVoucher
{
    public class Voucher
    {
        public string Name { get; set; }

        public Double Amount { get; set; }

        public DateTime ValidTo { get; set; }
    }
}
