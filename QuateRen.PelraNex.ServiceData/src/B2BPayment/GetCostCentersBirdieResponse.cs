/*
 * Cost center names for an asset, with the same three flags as the NFC card lookup: pin code
 * needed, custom, and cost center optional.
 */
using System.Collections.Generic;
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.B2BPayment
{
    public class GetCostCentersBirdieResponse : ResponseBase
    {
        public List<string> CostCenters { get; set; }

        public bool IsPinCodeNeed { get; set; }

        public bool IsCustom { get; set; }

        public bool IsCostCenterOptional { get; set; }
    }
}
