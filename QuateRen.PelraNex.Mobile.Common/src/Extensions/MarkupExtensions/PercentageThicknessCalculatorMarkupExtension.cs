namespace QuateRen.PelraNex.Mobile.Common.Extensions.MarkupExtensions
{
  /// <summary>
  /// A <see cref="Thickness"/> kiszámítására használt <see cref="IMarkupExtension"/>.
  /// </summary>
  public class PercentageThicknessCalculatorMarkupExtension : PercentageCalculatorBase, IMarkupExtension
  {
    public double DesignTimeMarginLeft { get; set; }
    public double DesignTimeMarginTop { get; set; }
    public double DesignTimeMarginRight { get; set; }
    public double DesignTimeMarginBottom { get; set; }
    public double DesignTimeDeviceWidth { get; set; }
    public double DesignTimeDeviceHeight { get; set; }

    /// <summary>
    /// A <see cref="Thickness"/> számolását végzi el. Bal-, felső-, jobb- és alsó margókra számolja ki a méreteket szélességre és magasságra vonatkozólag.
    /// </summary>
    /// <param name="serviceProvider">Az IServiceProvider példány.</param>
    public object ProvideValue(IServiceProvider serviceProvider)
    {
      // Horizontal margins scale with width and vertical ones with height, so the two ratios
      // differ when the screen's aspect ratio differs from the design device's.
      double screenWidthPercentage = ScreenWidth / DesignTimeDeviceWidth;
      double screenHeighPercentage = ScreenHeight / DesignTimeDeviceHeight;

      // Example: design width 360 and screen width 720 give 2, so a left margin of 10 becomes 20.
      return new Thickness(
            DesignTimeMarginLeft * screenWidthPercentage,
            DesignTimeMarginTop * screenHeighPercentage,
            DesignTimeMarginRight * screenWidthPercentage,
            DesignTimeMarginBottom * screenHeighPercentage
      );
    }
  }
}
