/*
 * A serializable record that pairs one ride id with a driver VoIP id string and a customer VoIP id
 * string.
 */
namespace QuateRen.PelraNex.Data.Common.MobileCommunication
{
    [System.Serializable]
    public class VoipIdAssignment
    {
        public long RideId { get; set; }
        public string DriverVoipId { get; set; }
        public string CustomerVoipId { get; set; }
    }
}
