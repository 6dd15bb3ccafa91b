/*
 * Label id strings for four service areas, each the city name prefixed with ServiceArea; for
 * example, ServiceAreaWien.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs
{
  public static class ServiceAreaLabelIds
  {
    public const string Bratislava = "ServiceAreaBratislava";
    public const string Budapest = "ServiceAreaBudapest";
    public const string Debrecen = "ServiceAreaDebrecen";
    public const string Wien = "ServiceAreaWien";
  }
}
