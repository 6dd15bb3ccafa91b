/*
 * Formats timestamps as short relative labels and finds the Monday of a given week. Both
 * formatters choose the time for today, a translated "Yesterday" for the day before, a weekday
 * name for two to seven days back, or a full date otherwise. Weekday names and dates use a culture
 * built from the translation manager's current language.
 */
using QuateRen.PelraNex.Mobile.Common.Constans;
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.Mobile.Common.Logging;

namespace QuateRen.PelraNex.Mobile.Common.UIHelpers
{
    public class DateHelper
    {
        /// <summary>
        /// Days are compared against the UTC date while today's time is shown in local time; future
        /// days and eight or more days back fall through to the full date, e.g. ten days ago gives
        /// "yyyy.MM.dd".
        /// </summary>
        public static string GetFormattingDate(DateTime dateTime)
        {
            if (dateTime.Date == DateTime.UtcNow.Date)
            {
                return dateTime.ToLocalTime().ToString("HH:mm");
            }
            else if ((dateTime.Date - DateTime.UtcNow.Date).Days == -1) //Yesterday
            {
                return TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("Yesterday");
            }
            else if ((dateTime.Date - DateTime.UtcNow.Date).Days <= -2)
            {
                if ((dateTime.Date - DateTime.UtcNow.Date).Days >= -7)
                {
                    return dateTime.ToString("dddd", new System.Globalization.CultureInfo(TranslationManager.InstanceInIOCContainer.GetCurrentLanguageString()));
                }
            }

            //Over then 7 days - day of week is not meaningfull.
            return dateTime.ToString("yyyy.MM.dd", new System.Globalization.CultureInfo(TranslationManager.InstanceInIOCContainer.GetCurrentLanguageString()));
        }

        public static string GetPenaltyDateFormat(DateTime dateTime)
        {
            // Converting first means every day comparison below uses the local calendar and local
            // clock, unlike GetFormattingDate.
            dateTime = dateTime.ToLocalTime();
            if (dateTime.Date == DateTime.Now.Date) //Today
            {
                return dateTime.ToString("HH:mm");
            }
            else if ((dateTime.Date - DateTime.Now.Date).Days == -1) //Yesterday
            {
                // Hours and minutes are zero-padded, so 9:05 on the previous day becomes
                // "Yesterday 09:05" in the current language.
                return $"{TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("Yesterday")} {dateTime.Hour:D2}:{dateTime.Minute:D2}";
            }
            else if ((dateTime.Date - DateTime.Now.Date).Days <= -2)
            {
                //In last 7 days - day of week is meaningful. wee show day of week + time
                if ((dateTime.Date - DateTime.Now.Date).Days >= -7)
                {
                    return dateTime.ToString("dddd HH:mm", new System.Globalization.CultureInfo(TranslationManager.InstanceInIOCContainer.GetCurrentLanguageString()));
                }
            }

            //Over then 7 days - day of week is not meaningfull. than we show date + time
            return dateTime.ToString("yyyy.MM.dd - HH:mm", new System.Globalization.CultureInfo(TranslationManager.InstanceInIOCContainer.GetCurrentLanguageString()));
        }

        public static DateTime GetFirstDayOfWeek(DateTime dt)
        {
            // DayOfWeek counts Sunday as 0, so adding 7 keeps the modulo in 0..6: Sunday gives (7
            // + 0 - 1) % 7 = 6 days back, Wednesday gives 2; the time of day is kept.
            var diff = (7 + (dt.DayOfWeek - DayOfWeek.Monday)) % 7;
            return dt.AddDays(-1 * diff);
        }
    }
}
