/*
 * Response listing FullVoucherInfo entries, each of which reports its own usability.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerVoucher
{
    public class GetVouchersResponse : ResponseBase
    {
        public List<FullVoucherInfo> VoucherList { get; set; }
    }
}
