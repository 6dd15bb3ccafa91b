/*
 * Holds a nullable customer id behind a field-backed property whose setter only stores the value.
 */
using QuateRen.PelraNex.Common.CommunicationBase;


namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerData {
    public class DeleteCustomerRequest : RequestBase {

        private long? _CustomerId;
        public long? CustomerId {
            get { return _CustomerId; }
            set {
                _CustomerId = value;
            }
        }
    }
}
