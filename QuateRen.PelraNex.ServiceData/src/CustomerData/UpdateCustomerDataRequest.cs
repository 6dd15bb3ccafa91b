/*
 * Sends a whole CustomerData object, the same type the get call returns.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerData {
    public class UpdateCustomerDataRequest : RequestBase {

        public CustomerData CustomerData { get; set; }

    }
}
