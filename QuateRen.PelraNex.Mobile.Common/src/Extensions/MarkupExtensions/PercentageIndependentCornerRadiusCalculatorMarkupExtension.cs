namespace QuateRen.PelraNex.Mobile.Common.Extensions.MarkupExtensions
{
  /// <summary>
  /// A <see cref="CornerRadius"/> kiszámítására használt <see cref="IMarkupExtension"/>.
  /// <br/>
  /// Ez az extension attól tekintet nélkül működik, hogy a téglalap négyzet alakú-e vagy sem. A négy sarok lekerekítése egymástól függetlenül lesz arányosítva a megjelenítésnél alkalmazott arány-számításnak megfelelően.
  /// </summary>
  public class PercentageIndependentCornerRadiusCalculatorMarkupExtension : PercentageCalculatorBase, IMarkupExtension
  {
    public double DesignTimeTopLeftCorner { get; set; }
    public double DesignTimeTopRightCorner { get; set; }
    public double DesignTimeBottomLeftCorner { get; set; }
    public double DesignTimeBottomRightCorner { get; set; }
    public double DesignTimeDeviceHeight { get; set; }

    /// <summary>
    /// A <see cref="CornerRadius"/> számolását végzi el.
    /// </summary>
    /// <param name="serviceProvider">Az IServiceProvider példány.</param>
    public object ProvideValue(IServiceProvider serviceProvider)
    {
      // CornerRadius takes top-left, top-right, bottom-left, bottom-right in this order, so the
      // properties must be passed in the same order.
      return new CornerRadius(
        CalculateCorner(DesignTimeTopLeftCorner),
        CalculateCorner(DesignTimeTopRightCorner),
        CalculateCorner(DesignTimeBottomLeftCorner),
        CalculateCorner(DesignTimeBottomRightCorner));
    }

    /// <summary>
    /// Scales one design-time corner by the screen-to-design height ratio and halves it. Example:
    /// ScreenHeight 800 and DesignTimeDeviceHeight 640 give 1.25, so a corner of 20 becomes 12.5.
    /// </summary>
    private double CalculateCorner(double designTimeElementSize)
    {
      double screenElementSizePercentage = ScreenHeight / DesignTimeDeviceHeight;
      return (designTimeElementSize * screenElementSizePercentage) / 2;
    }
  }
}
