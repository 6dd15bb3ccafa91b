/*
 * Standard media type strings for four image formats, PDF and JSON. The values are written in
 * lower case, as the standard writes them.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs
{
  public static class MimeTypes
  {
    public const string Bmp = "image/bmp";
    public const string Jpeg = "image/jpeg";
    public const string Png = "image/png";
    public const string Tiff = "image/tiff";
    public const string Pdf = "application/pdf";
    public const string Json = "application/json";
  }
}
