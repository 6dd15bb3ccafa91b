namespace QuateRen.PelraNex.Mobile.Common.Extensions.MarkupExtensions
{
  /// <summary>
  /// A képernyő szélességéhez arányosított <see cref="GridLength"/> objektum kiszámítására használt <see cref="IMarkupExtension"/>.
  /// </summary>
  public class PercentageWidthGridLengthCalculatorMarkupExtension : PercentageCalculatorBase, IMarkupExtension
  {
    public PercentageWidthGridLengthCalculatorMarkupExtension() { }

    public double DesignTimeElementSize { get; set; }
    public double DesignTimeDeviceWidth { get; set; }


    /// <summary>
    /// A szélesség számolását végzi el, ahol DesignTimeElementSize a tervezéskor megadott szélességérték, DesignTimeDeviceWidth a tervezéskor használt eszköz szélesség értéke, ScreenWidth pedig az eszköz aktuális szélessége.
    /// </summary>
    /// <param name="serviceProvider">Az IServiceProvider példány.</param>
    public object ProvideValue(IServiceProvider serviceProvider)
    {
      // Uses the same width ratio as PercentageWidthCalculatorMarkupExtension. A zero
      // DesignTimeDeviceWidth gives infinity or NaN.
      double screenElementSizePercentage = ScreenWidth / DesignTimeDeviceWidth;
      double width = DesignTimeElementSize * screenElementSizePercentage;

      // The single-argument GridLength is an absolute size, so the column does not share leftover
      // space the way a star length would.
      return new GridLength(width);
    }
  }
}
