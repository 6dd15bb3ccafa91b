/*
 * Carries no parameters. Its constructor only calls the base constructor.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerData {
    public class GetCustomerDataRequest : RequestBase {

        public GetCustomerDataRequest():base() {
        }
    }
}
