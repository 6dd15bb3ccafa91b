/*
 * Response on the shared response base with the price as a double and a nullable last sender time
 * stamp.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.OnlineTaximeter
{
    public class GetTaximeterPriceResponse : ResponseBase
    {
        public double Price { get; set; }

        public DateTime? LastSenderTimeStamp { get; set; }
    }
}
