namespace QuateRen.PelraNex.Mobile.Common.Extensions.MarkupExtensions
{
  /// <summary>
  /// Lokalizált tartalmak lekérdezésére használt <see cref="IMarkupExtension"/>.
  /// </summary>
  [ContentProperty(nameof(TranslationKey))]
  public class TranslateMarkupExtension : IMarkupExtension<BindingBase>, IMarkupExtension
  {
    public TranslateMarkupExtension() { }

    public string TranslationKey { get; set; }

    /// <summary>
    /// Egyirányú bindingot hoz létre a <see cref="TranslationProvider"/> példányon a megadott fordítási kulcs alapján.
    /// </summary>
    /// <param name="serviceProvider"></param>
    /// <returns></returns>
    public BindingBase ProvideValue(IServiceProvider serviceProvider)
    {
      var binding = new Binding();
      binding.Mode = BindingMode.OneWay;
      // Indexer path: the binding reads TranslationProvider[TranslationKey], so it refreshes
      // whenever the provider raises PropertyChanged for all properties.
      binding.Path = $"[{TranslationKey}]";
      binding.Source = TranslationProvider.Instance;
      return binding;
    }

    /// <summary>
    /// The non-generic interface returns the same binding, so both entry points give the same
    /// result.
    /// </summary>
    object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider)
    {
      return ProvideValue(serviceProvider);
    }
  }
}
