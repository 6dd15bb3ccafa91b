/*
 * Returns the customer's profile as one CustomerData object.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerData {
    public class GetCustomerDataResponse : ResponseBase {

        public CustomerData CustomerData { get; set; }
    }
}
