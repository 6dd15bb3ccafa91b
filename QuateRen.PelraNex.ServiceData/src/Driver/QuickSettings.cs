/*
 * Holds an integer ride-accept radius and two yes/no options, one for a children seat and one for
 * pet transport.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.Driver
{
    public class QuickSettings
    {
        public int RideAcceptRadius { get; set; }
        public bool ChildrenSeatAvailable { get; set; }
        public bool PetTransportation { get; set; }
    }
}
