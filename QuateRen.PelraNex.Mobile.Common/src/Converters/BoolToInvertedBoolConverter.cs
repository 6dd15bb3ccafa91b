/*
 * Behaves exactly as InverseBoolConverter, under another class name.
 */
namespace QuateRen.PelraNex.Mobile.Common.Converters
{
    public class BoolToInvertedBoolConverter : InverseBoolConverter
    {
    }
}
