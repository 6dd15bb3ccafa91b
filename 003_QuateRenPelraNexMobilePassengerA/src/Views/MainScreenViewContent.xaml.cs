using System;
using QuateRen.PelraNex.Mobile.Common.Constants;
using QuateRen.PelraNex.Mobile.Common.UIServices;
using QuateRen.PelraNex.Mobile.Common.Views;
using QuateRen.PelraNex.Mobile.PassengerApp.Entites;
using QuateRen.PelraNex.Mobile.PassengerApp.Utilities;
using CommunityToolkit.Maui.Alerts;
using Microsoft.Maui.Controls;
using QuateRen.PelraNex.Mobile.PassengerApp.Resources.Localization;
using QuateRen.PelraNex.Mobile.Common.IBLServices;
using QuateRen.PelraNex.Mobile.PassengerApp.ViewModels;
using Microsoft.Extensions.DependencyInjection;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class MainScreenViewContent : ViewBase
{
    /// <summary>
    /// Handles a pick from the favourite-address list. Only a pick made with no intent in progress
    /// (ViewIntent.None) runs the selection command, clears the selection and sets the display
    /// name.
    /// </summary>
    private void FavouriteAddresses_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (Intent == ViewIntent.None)
        {
            FavouriteAddresses.SelectedIndexChangedCommand?.Execute(FavouriteAddresses.SelectedItem);

            // Clearing the selection lets the same favourite be picked again. The command has
            // already received the item, so it is not lost.
            FavouriteAddresses.SelectedItem = null;

            // Without a MainScreenViewModel binding context, the display-name step is skipped.
            if (BindingContext is not MainScreenViewModel model)
                return;

            model.SetSelectedFavouriteAddressNameCommand?.Execute(null);
        }
    }

    public MainScreenViewContent()
    {
        InitializeComponent();
    }
}
