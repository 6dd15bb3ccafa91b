/*
 * Code-behind for a ViewBase-derived view whose constructor builds its XAML-declared layout.
 */
#region

using QuateRen.PelraNex.Mobile.Common.Views;

#endregion

namespace QuateRen.PelraNex.Mobile.PassengerApp.Views;

public partial class PreviousRideDetailView : ViewBase
{
    #region Construct

    /// <summary>
    /// Without InitializeComponent, the XAML-declared controls are never created.
    /// </summary>
    public PreviousRideDetailView() => InitializeComponent();

    #endregion
}
