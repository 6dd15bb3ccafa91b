/*
 * Supplies a template that shows each MultiAbilityItem as a Checkbox, with its checked state,
 * enabled state and label bound to IsSelected, IsToggleable and DisplayName.
 */
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.UserControls;
using QuateRen.PelraNex.Mobile.Common.Views;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Views;

public partial class PreorderEditorView : ViewBase
{
    private static DataTemplate LoadDataTemplate()
    {
        // Each time the template is applied, the delegate builds a new Checkbox, so its bindings
        // resolve against that item's binding context.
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
