/*
 * A compact view of one customer ride: state, id, creation and estimated arrival times, start and
 * destination addresses, driver and customer call identifiers with a password, and whether the
 * ride was rated.
 */
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerRide;
using System;


namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerApplicationStartValidation {
    public class CustomerRideStateMinimal {

        public RideStateDTO RideState { get; set; }

        public long Id { set; get; }
        
        public DateTime CreatedDate { set; get; }

        public DateTime EstimatedArriveDate { get; set; }

        public Address AddressFrom { get; set; }

        public Address AddressTo { get; set; }

        public string DriverVoipId { set; get; }

        public string CustomerVoipId { set; get; }

        public string VoipPassword { set; get; }

        public bool IsRated { set; get; }

    }
}
