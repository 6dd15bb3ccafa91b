/*
 * Same fields as CustomerRideOrderOfferRequest; it adds nothing of its own.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRideOrderQuotations
{
    public class CustomerRideSingleOrderOfferRequest : CustomerRideOrderOfferRequest
    {
    }
}
