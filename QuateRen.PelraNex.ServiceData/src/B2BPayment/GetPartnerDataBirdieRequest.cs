/*
 * Request for partner data of an asset, given by id and CustomerAssetType, at a stated invoice
 * date and time.
 */
using System;
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.B2BPayment
{
    public class GetPartnerDataBirdieRequest :RequestBase
    {
        public string AssetId { get; set; }
        public DateTime InvoiceDateTime { get; set; }
        public CustomerAssetType AssetType { get; set; }
    }
}
