#region Using Directives

using QuateRen.PelraNex.Mobile.Common.Views;
using Microsoft.Maui.Controls;

#endregion

namespace QuateRen.PelraNex.Mobile.PassengerApp.Views;

/// <summary>
/// Represents the XAML code-behind for the main screen view content.
/// </summary>
/// <remarks>
/// This class inherits from <see cref="ViewBase"/>, providing a base implementation
/// for a view in the passenger application.
/// </remarks>
/// <seealso cref="ViewBase" />
public partial class MainScreenViewContent : ViewBase
{
    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="MainScreenViewContent"/> class.
    /// </summary>
    /// <remarks>
    /// This constructor invokes the generated <c>InitializeComponent</c> method
    /// to set up the XAML-defined user interface components associated with the view.
    /// </remarks>
    public MainScreenViewContent()
    {
        // Named elements declared in the markup stay null, and the view shows none of its layout,
        // until this call builds them, so any logic touching those elements must come after it in
        // the constructor.
        InitializeComponent();
    }

    #endregion
}
