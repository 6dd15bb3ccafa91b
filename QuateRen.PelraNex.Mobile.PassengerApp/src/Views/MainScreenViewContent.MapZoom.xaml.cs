/*
 * Part of the main screen view that holds a default map zoom level.
 */
using QuateRen.PelraNex.Mobile.Common.Views;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Views;

public partial class MainScreenViewContent : ViewBase
{
    /// <summary>
    /// Static and not readonly, so any code can change it at runtime.
    /// </summary>
    public static float MapBasicZoomLevel = 15.0f;
}
