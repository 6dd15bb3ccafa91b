/*
 * Central error reporting: one method logs a caught exception and can show a localized alert, and
 * two are event handlers for unhandled and unobserved-task exceptions. Each handler builds a
 * banner-framed report with a fresh GUID, writes it to the unhandled-exception file, records the
 * last exception time in MobileLogger and sends the same text to the error log. Both handlers use
 * WriteAllText on the same path, so each report replaces the previous one in that file.
 */
using QuateRen.PelraNex.Mobile.Common.Constans;
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.Mobile.Common.Logging;

namespace QuateRen.PelraNex.Mobile.Common.UIHelpers
{
    public static class CommonRuntimeErrorHandler
    {
        /// <summary>
        /// Logging comes first; a null, empty or whitespace errorMessageToDisplayKey means the
        /// exception is logged with no dialog.
        /// </summary>
        public static void HandleRuntimeException(Exception ex, string exceptionMessage, string errorMessageToDisplayKey)
        {
            MobileLogger.Instance.LogException(ex, exceptionMessage);

            if (!string.IsNullOrWhiteSpace(errorMessageToDisplayKey))
            {
                // The key goes through translation, so callers pass a translation key rather than
                // finished text; this method returns without waiting for the dialog to close.
                DialogHelper.DisplayAlertDialog(
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ErrorTitleRuntimeError"),
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture(errorMessageToDisplayKey),
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("OK"),
                    null);
            }
        }

        /// <summary>
        /// Null-conditional access means null event args still produce a report, with an empty
        /// details section.
        /// </summary>
        public static void OnUnhandledExceptionOccured(object sender, UnhandledExceptionEventArgs e)
        {
            // The GUID gives each report its own ID, so the file content and the log entry can be
            // matched.
            string asciiExceptionContent = $@"
				███████╗██╗  ██╗ ██████╗███████╗██████╗ ████████╗██╗ ██████╗ ███╗   ██╗
				██╔════╝╚██╗██╔╝██╔════╝██╔════╝██╔══██╗╚══██╔══╝██║██╔═══██╗████╗  ██║
				█████╗   ╚███╔╝ ██║     █████╗  ██████╔╝   ██║   ██║██║   ██║██╔██╗ ██║
				██╔══╝   ██╔██╗ ██║     ██╔══╝  ██╔═══╝    ██║   ██║██║   ██║██║╚██╗██║
				███████╗██╔╝ ██╗╚██████╗███████╗██║        ██║   ██║╚██████╔╝██║ ╚████║
				╚══════╝╚═╝  ╚═╝ ╚═════╝╚══════╝╚═╝        ╚═╝   ╚═╝ ╚═════╝ ╚═╝  ╚═══╝
				-----UHEX ID={Guid.NewGuid()}-----------------------------
				------------Application crashed, unhandled exception occured-----------
				------------------------Exception details------------------------------
				{e?.ExceptionObject?.ToString()}
				-----------------------------------------------------------------------";
            // The file is written before logging and is overwritten each time, keeping only the
            // latest report.
            File.WriteAllText(CommonMobileConstans.GetUnhandledExceptionFilePath(), asciiExceptionContent);
            MobileLogger.SetLastExceptionDateTime();
            MobileLogger.Instance.LogError(asciiExceptionContent);
        }

        /// <summary>
        /// Same report flow as the unhandled handler, with the event's Observed flag recorded next
        /// to the task exception.
        /// </summary>
        public static void OnUnobservedTaskExceptionOccured(object sender, UnobservedTaskExceptionEventArgs e)
        {
            string asciiExceptionContent = $@"
				████████╗     ██╗       ██████╗   ██╗  ██║     ███████╗██╗  ██╗ ██████╗███████╗██████╗ ████████╗██╗ ██████╗ ███╗   ██╗
				╚══██╔══╝    ████╗     ██╗    █║  ██║ ██═╝     ██╔════╝╚██╗██╔╝██╔════╝██╔════╝██╔══██╗╚══██╔══╝██║██╔═══██╗████╗  ██║
				   ██║      ██╔═██╗       ██╗	  ██║██	       █████╗   ╚███╔╝ ██║     █████╗  ██████╔╝   ██║   ██║██║   ██║██╔██╗ ██║
				   ██║     ████████╗   █╗    ██║  ██║ ██═╗     ██╔══╝   ██╔██╗ ██║     ██╔══╝  ██╔═══╝    ██║   ██║██║   ██║██║╚██╗██║
				   ██║    ██╗     ██╗   ██████╔╝  ██║  ██║     ███████╗██╔╝ ██╗╚██████╗███████╗██║        ██║   ██║╚██████╔╝██║ ╚████║
				   ╚═╝    ╚═╝     ╚═╝    ╚════╝   ╚═╝  ╚═╝     ╚══════╝╚═╝  ╚═╝ ╚═════╝╚══════╝╚═╝        ╚═╝   ╚═╝ ╚═════╝ ╚═╝  ╚═══╝
				-----UHEX ID={Guid.NewGuid()}-----------------------------
				------------Application crashed, unhandled unobserved task exception occured-----------
				------------------------Exception details------------------------------
				IsObserved: {e?.Observed} - Ex: {e?.Exception?.ToString()}
				-----------------------------------------------------------------------";
            // Same file and order as the unhandled handler, so whichever of the two runs last
            // leaves its report on disk.
            File.WriteAllText(CommonMobileConstans.GetUnhandledExceptionFilePath(), asciiExceptionContent);
            MobileLogger.SetLastExceptionDateTime();
            MobileLogger.Instance.LogError(asciiExceptionContent);
        }
    }
}
