namespace QuateRen.PelraNex.Mobile.Common.Extensions.MarkupExtensions
{
  /// <summary>
  /// A szélesség kiszámítására használt <see cref="IMarkupExtension"/>.
  /// Ez a <see cref="IMarkupExtension"/> arra szolgál, hogy a tervezéskor megadott szélességeket az eszköz aktuális szélességéhez arányosítsa.
  /// </summary>
  public class PercentageWidthCalculatorMarkupExtension : PercentageCalculatorBase, IMarkupExtension
  {
    public PercentageWidthCalculatorMarkupExtension() { }

    public double DesignTimeElementSize { get; set; }
    public double DesignTimeDeviceWidth { get; set; }


    /// <summary>
    /// A szélesség számolását végzi el, ahol DesignTimeElementSize a tervezéskor megadott szélességérték, DesignTimeDeviceWidth a tervezéskor használt eszköz szélesség értéke, ScreenWidth pedig az eszköz aktuális szélessége.
    /// </summary>
    /// <param name="serviceProvider">Az IServiceProvider példány.</param>
    public object ProvideValue(IServiceProvider serviceProvider)
    {
      // Example: DesignTimeDeviceWidth 360 and ScreenWidth 540 give 1.5, so an element designed at
      // 100 becomes 150. A zero design width gives infinity or NaN, not an exception.
      double screenElementSizePercentage = ScreenWidth / DesignTimeDeviceWidth;

      // Returned as a boxed double for double-typed properties.
      return DesignTimeElementSize * screenElementSizePercentage;
    }
  }
}
