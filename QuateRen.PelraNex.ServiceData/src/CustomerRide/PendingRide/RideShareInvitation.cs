/*
 * Pending-ride entry for an invitation: inviter phone and name, full and split fares, payment
 * type, and the ride's travel path as a list of timestamped GPS coordinates.
 */
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerRide.PendingRide
{
    public class RideShareInvitation : PendingRideBase
    {
        public long RideShareInvitationId { set; get; }
        public string InviterPhoneNumber { set; get; }
        public string InviterFullName { set; get; }
        public double FullFare { set; get; }
        public PaymentType PaymentMode { get; set; }
        public double SplittedFare { get; set; }
        public List<TimeStampedGpsCoord> TravelPath { get; set; }
    }
}
