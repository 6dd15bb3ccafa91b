/*
 * Response holding two Rate values, Current and Last; either stays null unless the sender assigns
 * it.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using QuateRen.PelraNex.ServiceData.DTOs.Common;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRates
{
    public class GetCurrentAndLastRatesForCustomerResponse : ResponseBase
    {
        public Rate Current { set; get; }
        public Rate Last { set; get; }
    }
}
