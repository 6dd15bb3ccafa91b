/*
 * Pairs a complaint cause with description text; GetComplaintTypesResponse returns a list of
 * these, built with either constructor.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.Ride.Complaint
{
    public class ComplaintInfo
    {
        public ComplaintInfo()
        {
        }

        public ComplaintInfo(RideComplaintCause id, string description)
        {
            Id = id;
            Description = description;
        }

        public RideComplaintCause Id { get; set; }

        public string Description { get; set; }
    }
}
