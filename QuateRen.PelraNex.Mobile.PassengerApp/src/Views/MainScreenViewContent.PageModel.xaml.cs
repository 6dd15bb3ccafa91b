/*
 * Gives the main screen's view content typed access to its binding context, so other parts of this
 * partial class can reach the main screen page model without casting.
 */
using QuateRen.PelraNex.Mobile.Common;
using QuateRen.PelraNex.Mobile.Common.CustomViews;
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.Entities.EventArg;
using QuateRen.PelraNex.Mobile.Common.PageModel;
using QuateRen.PelraNex.Mobile.Common.ViewModel;
using QuateRen.PelraNex.Mobile.Common.Views;
using QuateRen.PelraNex.Mobile.PassengerApp.Pages;
using Microsoft.Maui.Devices.Sensors;
using static QuateRen.PelraNex.Mobile.Common.Entities.CommonMobileEnumValues;
using Location = Microsoft.Maui.Devices.Sensors.Location;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Views {
    public partial class MainScreenViewContent : ViewBase {
        #region Properties
        /// <summary>
        /// The `as` cast returns null whenever BindingContext is unset or is not a
        /// MainScreenPageModel. It is re-evaluated on every access, so it always reflects the
        /// current BindingContext.
        /// </summary>
        MainScreenPageModel PageModel => BindingContext as MainScreenPageModel;
        #endregion
    }
}
