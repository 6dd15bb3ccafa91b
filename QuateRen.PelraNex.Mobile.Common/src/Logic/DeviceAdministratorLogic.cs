/*
 * Guards entry to the device administration screen behind a password prompt. The entered text must
 * match either a fixed literal or a value derived from today's date. On success it closes every
 * popup and modal page, then pushes DeviceAdministratorViewModel onto the root navigation. Any
 * exception is routed to CommonRuntimeErrorHandler with a translation key for the failure message.
 */
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.Interfaces;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.Mobile.Common.UIHelpers;
using QuateRen.PelraNex.Mobile.Common.ViewModels;
using Mopups.Services;
using ServiceData = QuateRen.PelraNex.ServiceData;
using System;
using System.Threading.Tasks;

namespace QuateRen.PelraNex.Mobile.Common.Logic
{
    public class DeviceAdministratorLogic
    {
        public static async Task TryShowSuperAdminScreen(Type appSpecificView, Action restartAppAction)
        {
            try
            {
				MobileLogger.Instance.LogInfo("DeviceAdministratorLogic at TryShowSuperAdminScreen: Trying to show device administartion screen");

				// All dialog texts come from translation keys for the current culture; the popup
				// returns the text the user typed.
				var password = await DialogHelper.DisplayTextEnterPopup(
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("DeviceAdministrationScreenPasswordEnterTitle"),
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("DeviceAdministrationScreenPasswordEnterContent"),
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("DeviceAdministrationScreenPasswordEnterEnter"),
                    TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("DeviceAdministrationScreenPasswordEnterBack")
                    );

				// Empty or whitespace input, including a cancelled prompt, ends the attempt
				// silently with no error dialog.
				if(string.IsNullOrWhiteSpace(password))
				{
					MobileLogger.Instance.LogInfo("DeviceAdministratorLogic at TryShowSuperAdminScreen: password was null or whitespace");
					return;
				}

				// Either of two values unlocks the screen: the date-derived code or the fixed
				// literal.
				if(password != GetOld6x6DriverAppSuperAdminPassword() && password != "pulpfiction")
				{
                    DialogHelper.DisplayAlertDialog(TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("DeviceAdministrationScreenPasswordEnterTitle"),
						TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("DeviceadministrationScreenBadPw"),
						TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("DeviceadministrationScreenBadPwConfirm"), null);						
					return;
				}

				MobileLogger.Instance.LogInfo("DeviceAdministratorLogic at TryShowSuperAdminScreen: Success logon to device super admin mode");

				// Popups are closed before modal pages are popped, so nothing stays layered above
				// the admin screen pushed next.
				await MopupService.Instance.PopAllAsync(true);

				SavedViewModelNavigationState navigationState = ViewModelNavigation.SavedViewModelNavigationState;

				await navigationState.RootViewModel?.Navigation?.PopAllModalAsync();

				// The initializer passes the app-specific view type and restart callback into the
				// view model, wiring the admin screen to the calling app.
				navigationState.RootViewModel?.Navigation?.PushToRoot<DeviceAdministratorViewModel>(new Action<DeviceAdministratorViewModel, Microsoft.Maui.Controls.Page>((vm, page) =>
				{
					vm.Initalize(appSpecificView, restartAppAction);
				}));
			}
			catch (Exception ex)
            {
                // The last argument is a translation key, presumably for the message the handler
                // shows.
                CommonRuntimeErrorHandler.HandleRuntimeException(ex, 
                    "DeviceAdministratorLogic at TryShowSuperAdminScreen: Could not show device admin screen, exception occured",
                    "DeviceAdministrationScreenShowFailed");
            }
        }

		/// <summary>
		/// Concatenates the doubled month, day and weekday number, with Sunday counted as 7 and the
		/// other days keeping their DayOfWeek values 1 to 6. For month 3, day 14, weekday 4 the
		/// result is "6" + "28" + "8" = "6288". There is no padding, so the length varies with the
		/// date.
		/// </summary>
		private static string GetOld6x6DriverAppSuperAdminPassword()
		{
			int dayOfWeek = DateTime.Now.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)DateTime.Now.DayOfWeek;

			return $"{DateTime.Now.Month * 2}{DateTime.Now.Day * 2}{dayOfWeek * 2}";
		} 
    }
}
