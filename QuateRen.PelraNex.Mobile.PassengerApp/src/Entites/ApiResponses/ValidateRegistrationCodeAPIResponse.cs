/*
 * The response to a registration code check, adding to ApiResponseBase whether the customer
 * already exists, a user name and a masked email address.
 */
using QuateRen.PelraNex.Mobile.Common.Entities.ApiResponses;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites.ApiResponses
{
    public class ValidateRegistrationCodeAPIResponse :  ApiResponseBase
    {
        public bool IsExistingCustomer { get; set; }

        public string UserName { get; set; }

        public string MaskedEmailAddress { get; set; }
    }
}
