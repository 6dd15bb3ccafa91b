/*
 * Adds nothing to ObjectEqualityToTrueConverter; same comparison under another name.
 */
namespace QuateRen.PelraNex.Mobile.Common.Converters
{
    public class StringEqualityToTrueConverter : ObjectEqualityToTrueConverter
    {
    }
}
