/*
 * Extends UIAddress with a favourite place type, a server id, and a display name and icon chosen
 * by that type.
 */
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.ServiceData.DTOs.Common;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites
{
    using static QuateRen.PelraNex.Mobile.Common.Entities.CommonMobileEnumValues;
    public class UIFavouriteAddress : UIAddress
    {
        public FavouritePlaceType Type { get; set; }
        public string DisplayCustomName
        {
            get
            {
                // Home and Work get translated fixed names, so their ClientCustomName is not shown
                // here; every other type shows ClientCustomName.
                switch (Type)
                {
                    case FavouritePlaceType.Home:
                        return TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("HomeAddressCustomName");
                    case FavouritePlaceType.Work:
                        return TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("WorkAddressCustomName");
                    default:
                        return this.ClientCustomName;
                }
            }
        }

        public string Icon
        {
            get
            {
                // Home and Work have their own chip images; every other type falls back to the
                // favourites menu icon.
                switch (Type)
                {
                    case FavouritePlaceType.Home:
                        return "home_chip.png";
                    case FavouritePlaceType.Work:
                        return "work_chip.png";
                    default:
                        return "menu_favourites.png";
                }
            }
        }

        public long ServerId { get; set; }
    }
}
