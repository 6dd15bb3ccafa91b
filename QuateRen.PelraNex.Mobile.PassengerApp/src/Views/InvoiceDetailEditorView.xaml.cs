/*
 * Code-behind for the invoice detail editor page: it builds the XAML layout and hands the tax
 * number field's unfocus event to the bound view model's command, which requires BindingContext to
 * be an InvoiceDetailEditorViewModel.
 */
namespace QuateRen.PelraNex.Mobile.PassengerApp.Views;

using QuateRen.PelraNex.Mobile.Common.UserControls;
using QuateRen.PelraNex.Mobile.Common.Extensions.MarkupExtensions;
using QuateRen.PelraNex.Mobile.Common.Views;
using QuateRen.PelraNex.Mobile.PassengerApp.ViewModels;

public partial class InvoiceDetailEditorView : ViewBase
{
    public InvoiceDetailEditorView()
    {
        // Must run first, because it creates the XAML elements and attaches their event handlers.
        this.InitializeComponent();
    }

    /// <summary>Leaving the tax number field looks the company's address up.</summary>
    private void OnTaxNumberUnfocused(object sender, FocusEventArgs e) => ((InvoiceDetailEditorViewModel)BindingContext).TaxNumberFocuslossCommand.Execute(null);
}
