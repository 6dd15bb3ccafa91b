/*
 * Response returning a list of Voucher entries, so several may come back.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerVoucher
{
    public class GenerateVoucherResponse : ResponseBase
    {
        public List<Voucher> Vouchers { get; set; }
    }
}
