/*
 * Pairs a customer id with a name. The constructor is empty.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerManager {
    public class CustomerInfo {

        public long CustomerId { get; set; }

        public string Name { get; set; }

        public CustomerInfo() {

        }

    }

}
