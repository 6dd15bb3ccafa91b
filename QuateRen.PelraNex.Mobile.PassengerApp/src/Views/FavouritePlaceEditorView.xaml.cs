/*
 * Code-behind for a XAML view that only builds its markup-defined UI.
 */
using QuateRen.PelraNex.Mobile.Common.Views;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Views;
public partial class FavouritePlaceEditorView : ViewBase
{
    public FavouritePlaceEditorView()
    {
        // Named XAML elements stay unset until this runs.
        InitializeComponent();
    }
}
