/*
 * Returns a map pin image when an ability id is present, otherwise the car image.
 */
namespace QuateRen.PelraNex.Mobile.PassengerApp.UIHelper;

public static class ImageHelper
{
    public static string GetCarTypeImageSourceByDriverAbilityId(long? abilityId)
    {
        if (abilityId.HasValue)
            return "pin.png";
        return "car_upview_20.gif";
    }
}
