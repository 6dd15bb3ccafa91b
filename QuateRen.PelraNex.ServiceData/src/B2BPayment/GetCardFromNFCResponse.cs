/*
 * Card lookup result from NFC data: the asset id, its cost center names, a phone number, and flags
 * for whether a pin code is needed, whether it is custom, and whether a cost center is optional.
 */
using System.Collections.Generic;
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.B2BPayment
{
    public class GetCardFromNFCResponse : ResponseBase
    {
        public string AssetId { get; set; }

        public List<string> CostCenters { get; set; }

        public bool IsPinCodeNeed { get; set; }

        public bool IsCustom { get; set; }

        public string PhoneNumber { get; set; }

        public bool IsCostCenterOptional { get; set; }
    }
}
