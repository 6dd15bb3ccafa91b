namespace QuateRen.PelraNex.Mobile.Common.Extensions.MarkupExtensions
{
  /// <summary>
  /// A <see cref="CornerRadius"/> kiszámítására és beállítására használt <see cref="IMarkupExtension"/>, amely csak négyzetre alkalmazható.
  /// A Rectangle, Border, vagy BoxView négyzetes elemekhez használandó az extension, hogy ezek használata esetén a megfelelő legyen a megjelenés.
  /// <br/>
  /// A <see cref="CornerRadius"/> kiszámítási eljárás a négyzet méretét veszi alapul, és annak felét állítja be sugárként.
  /// </summary>
  public class PercentageRoundedCornerRadiusCalculatorMarkupExtension : PercentageCalculatorBase, IMarkupExtension
  {
    public double DesignTimeElementSize { get; set; }
    public double DesignTimeDeviceHeight { get; set; }

    /// <summary>
    /// A <see cref="CornerRadius"/> számolását végzi el: a képernyő magasságához arányosított elemméret fele lesz a sugár.
    /// </summary>
    /// <param name="serviceProvider">Az IServiceProvider példány.</param>
    public object ProvideValue(IServiceProvider serviceProvider)
    {

      // The height ratio is used even though the element is square, so its size follows the screen
      // height, not the width.
      double screenElementSizePercentage = ScreenHeight / DesignTimeDeviceHeight;

      // Half of the scaled side gives fully rounded edges. Example: side 48 with ratio 1.5 gives
      // 72 and a radius of 36.
      return new CornerRadius(((DesignTimeElementSize * screenElementSizePercentage) / 2));
    }
  }
}
