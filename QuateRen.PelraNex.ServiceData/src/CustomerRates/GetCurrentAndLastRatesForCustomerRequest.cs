/*
 * Request with no fields of its own beyond RequestBase.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRates
{
    public class GetCurrentAndLastRatesForCustomerRequest : RequestBase
    {
    }
}
