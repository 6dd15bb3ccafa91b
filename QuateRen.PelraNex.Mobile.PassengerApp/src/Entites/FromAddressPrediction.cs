/*
 * A UIAddress built from a service Address, together with a service area id and a custom name.
 */
using QuateRen.PelraNex.ServiceData.DTOs.Common;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites
{
    public class FromAddressPrediction : UIAddress
    {
        public FromAddressPrediction()
        {
        }

        public FromAddressPrediction(Address address, long? serviceAreaId, string customName)
        {
            // Builds a new Address from the listed fields instead of keeping the caller's
            // instance, so reassigning fields on the source later leaves this one unchanged; a
            // null address throws here.
            Address = new Address()
            {
                City = address.City,
                Area = address.Area,
                ZipCode = address.ZipCode,
                Street = address.Street,
                Number = address.Number,
                Country = address.Country,
                Coordinates = address.Coordinates,
                Name = address.Name

            };

            ServiceAreaId = serviceAreaId;
            ClientCustomName = customName;

        }
    }
}
