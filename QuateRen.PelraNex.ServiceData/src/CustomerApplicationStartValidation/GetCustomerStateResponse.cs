/*
 * Returns the customer's EntityState in addition to whatever ResponseBase carries.
 */
using QuateRen.PelraNex.Common.CommunicationBase;


namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerApplicationStartValidation {
    public class GetCustomerStateResponse : ResponseBase {

        public EntityState EntityState { get; set; }
    }
}
