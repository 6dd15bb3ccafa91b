/*
 * MAUI code-behind for a ViewBase-derived view whose only logic is loading its XAML-declared
 * layout.
 */
using QuateRen.PelraNex.Mobile.Common;
using QuateRen.PelraNex.Mobile.Common.Views;
using QuateRen.PelraNex.Mobile.PassengerApp.ViewModels;
using Microsoft.Maui.Controls;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Views;

public partial class AddressSelectorView : ViewBase
{
    public AddressSelectorView()
    {
      // Generated from the XAML; without it the view has none of its declared controls.
      InitializeComponent();
    }
}
