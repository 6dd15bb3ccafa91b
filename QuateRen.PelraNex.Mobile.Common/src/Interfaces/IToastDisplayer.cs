/*
 * Shows short or long toasts from plain text or a translation key, plus a short keyed toast shown
 * at the top.
 */
namespace QuateRen.PelraNex.Mobile.Common.Interfaces
{
    public interface IToastDisplayer
    {
        void DisplayShort(string text);

        void DisplayShortByTranslationKey(string translationKey);

        void DisplayShortAtTopByTranslationKey(string translationKey);

        void DisplayLong(string text);

        void DisplayLongByTranslationKey(string translationKey);
    }
}
