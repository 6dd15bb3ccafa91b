/*
 * Request carrying raw NFC data as a string together with the ride id.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.B2BPayment
{
    public class GetCardFromNFCRequest : RequestBase
    {
        public string NFCRaw { get; set; }

        public long RideId { get; set; }
    }
}
