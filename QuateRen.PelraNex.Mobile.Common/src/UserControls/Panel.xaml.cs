/*
 * Exposes a bindable PanelContent slot and keeps a SizeChanged subscription on whichever
 * ContentView currently fills it.
 */
namespace QuateRen.PelraNex.Mobile.Common.UserControls;

public partial class Panel : ContentView
{
    public Panel() { InitializeComponent(); }

    /// <summary>
    /// Being bindable lets XAML or bindings set PanelContent, and each change runs
    /// OnPanelContentChanged.
    /// </summary>
    public static BindableProperty PanelContentProperty = BindableProperty.Create(
    propertyName: nameof(PanelContent),
    returnType: typeof(ContentView),
    declaringType: typeof(Panel),
    propertyChanged: OnPanelContentChanged);

    private static void OnPanelContentChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is not Panel control) return;

        // Detaching the replaced view stops it from still raising SizeChanged into this panel.
        if (oldValue is ContentView oldContentPanel)
        {
            oldContentPanel.SizeChanged -= control.ContentSizeChange;
        }

        if (newValue is ContentView newContentPanel)
        {
            newContentPanel.SizeChanged += control.ContentSizeChange;
        }
    }

    void ContentSizeChange(object? sender, EventArgs e)
    {

    }

    /// <summary>
    /// Setting this goes through PanelContentProperty, so the subscription swap always runs.
    /// </summary>
    public ContentView PanelContent
    {
        get => (ContentView)GetValue(PanelContentProperty);
        set => SetValue(PanelContentProperty, value);
    }
}
