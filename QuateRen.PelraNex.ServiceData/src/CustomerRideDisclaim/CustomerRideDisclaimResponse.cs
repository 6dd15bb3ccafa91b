/*
 * Response defining no extra members over ResponseBase.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRideDisclaim
{
    public class CustomerRideDisclaimResponse : ResponseBase
    {
    }
}
