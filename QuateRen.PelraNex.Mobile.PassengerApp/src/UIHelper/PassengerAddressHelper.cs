/*
 * Turns an address picked by the passenger into a UIAddress. When the address lists points of
 * interest, the user is first asked to pick one. The result is null when no address was given,
 * when the user picks no POI, or when anything throws; in the last case the error is logged and a
 * short translated toast is shown.
 */
using QuateRen.PelraNex.Mobile.Common.Extensions;
using QuateRen.PelraNex.Mobile.Common.Interfaces;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites;
using QuateRen.PelraNex.ServiceData.DTOs.Common;

namespace QuateRen.PelraNex.Mobile.PassengerApp.UIHelper;

public static class PassengerAddressHelper
{
    public static async Task<UIAddress?> DisplayPointOfInterestChooserIfNeededAndMakeUIAddress(AddressServiceArea? selectedAddress)
    {
        try
        {
            if (selectedAddress == null)
                return null;
            // Without POIs the address is wrapped as it is, with its service area and no POI id.
            if (selectedAddress.PointOfInterestInfos == null || !selectedAddress.PointOfInterestInfos.Any())
            {
                return new UIAddress(selectedAddress, selectedAddress.ServiceAreaId, null);
            }
            else
            {
                MobileLogger.Instance.LogInfo($"{nameof(PassengerAddressHelper)} at {nameof(DisplayPointOfInterestChooserIfNeededAndMakeUIAddress)}: The selected address has PointOfInterestInfos, displaying Poi Selector for the user.");
                // Awaits the selector dialog; a null SelectedPOI is read as the user declining to
                // choose.
                var result = await PassengerDialogHelper.DisplayPOISelector(selectedAddress.PointOfInterestInfos);
                if (result.SelectedPOI != null)
                {
                    MobileLogger.Instance.LogInfo($"{nameof(PassengerAddressHelper)} at {nameof(DisplayPointOfInterestChooserIfNeededAndMakeUIAddress)}: The user selected POI was: {result.SelectedPOI?.ToDebugString()}");
                    // Keeps the address's street, number, city, area, zip code and country, but
                    // takes the coordinates and name from the chosen POI and passes its Id along.
                    var newAddress = new UIAddress(new Address()
                    {
                        Area = selectedAddress.Area,
                        City = selectedAddress.City,
                        Coordinates = new GPSCoord(result.SelectedPOI.GPSLatitude, result.SelectedPOI.GPSLongitude),
                        Country = selectedAddress.Country,
                        Name = result.SelectedPOI.Name,
                        Number = selectedAddress.Number,
                        Street = selectedAddress.Street,
                        ZipCode = selectedAddress.ZipCode
                    }, selectedAddress?.ServiceAreaId, result.SelectedPOI.Id);
                    // The full POI list is attached, not just the chosen one.
                    newAddress.PointOfInterests = selectedAddress.PointOfInterestInfos.ToArray();
                    return newAddress;
                }
                else
                {
                    MobileLogger.Instance.LogInfo($"{nameof(PassengerAddressHelper)} at {nameof(DisplayPointOfInterestChooserIfNeededAndMakeUIAddress)}: The user does not selected point of interest, from the POI Chooser dialog.");
                    return null;
                }
            }
        }
        catch (Exception ex)
        {
            // Any failure, including one inside the dialog, ends here and is reported rather than
            // rethrown.
            MobileLogger.Instance.LogException(ex, $"{nameof(PassengerAddressHelper)} at {nameof(DisplayPointOfInterestChooserIfNeededAndMakeUIAddress)}: Could not Handle the point of interest selection. Exception occured. SelectedAddress: {selectedAddress?.ToDebugString()}");
            DependencyService.Get<IToastDisplayer>()!.DisplayShortByTranslationKey("MainScreenViewModelCouldNotHandlePOIs");
            return null;
        }
    }
}
