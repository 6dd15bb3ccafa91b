using QuateRen.PelraNex.Enums;
using QuateRen.PelraNex.Extensions;
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.Interfaces;
using QuateRen.PelraNex.Mobile.Common.Services;
using QuateRen.PelraNex.Mobile.Common.UserControls;
using QuateRen.PelraNex.Mobile.Common.ViewModels;
using QuateRen.PelraNex.Mobile.Common.Views;
using QuateRen.PelraNex.ServiceData.Request;
using QuateRen.PelraNex.ServiceData.Response;
using QuateRen.PelraNex.Mobile.PassengerApp.Services;
using QuateRen.PelraNex.Mobile.Common.Clients;
using QuateRen.PelraNex.Mobile.PassengerApp.ViewModels;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Views;

public partial class PreorderEditorView : ViewBase
{
    /// <summary>
    /// Editor for one pre-booked ride. Passing true to the base constructor is a base-class setting
    /// whose meaning is not shown here.
    /// </summary>
    public PreorderEditorView(Data.Common.Models.EditPreorder preorder, IPreorderService preorderService, INotificationService notificationService) : base(true)
    {
        InitializeComponent();
		_preorder = preorder;
        _bookRideProceeded = false;
        _vm = new PreorderEditorViewModel(preorderService,notificationService);
        BindingContext = _vm;
        // Loading is fire-and-forget so the constructor returns at once. An exception thrown
        // inside OnLoadAsync is not observed here.
        _ = OnLoadAsync();
    }

    /// <summary>
    /// Builds one checkbox per MultiAbilityItem. Binding IsEnabled to IsToggleable keeps features
    /// the passenger may not change visible but locked, still showing their selected state.
    /// </summary>
    private static DataTemplate LoadDataTemplate()
    {
        return new DataTemplate(() =>
        {
            var container = new Checkbox();
            container.SetBinding(Checkbox.IsCheckedProperty, nameof(MultiAbilityItem.IsSelected));
            container.SetBinding(VisualElement.IsEnabledProperty, nameof(MultiAbilityItem.IsToggleable));
            container.SetBinding(Checkbox.TextProperty, nameof(MultiAbilityItem.DisplayName));
            return container;
        });
    }
}
