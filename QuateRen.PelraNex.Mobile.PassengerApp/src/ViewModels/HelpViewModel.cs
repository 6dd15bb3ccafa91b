using QuateRen.PelraNex.Mobile.Common.IOC;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.UIHelpers;
using QuateRen.PelraNex.Mobile.Common.ViewModels;
using QuateRen.PelraNex.Mobile.PassengerApp.Cache;
using Microsoft.Maui.ApplicationModel.Communication;
using PhoneDialer = Microsoft.Maui.ApplicationModel.Communication.PhoneDialer;

namespace QuateRen.PelraNex.Mobile.PassengerApp.ViewModels
{
	/// <summary>
	/// Represents a view model for supporting assistance in the application.
	/// </summary>
	public class HelpViewModel : ViewModel
	{
		/// <summary>
		/// A command instance for navigation backwards.
		/// </summary>
		Command _navigateBackwardsCommand;

		/// <summary>
		/// A command instance to open the general term of services.
		/// </summary>
		Command _openGeneralTermsOfServiceCommand;

		/// <summary>
		/// A command instance to open the privacy police.
		/// </summary>
		Command _openPrivacyPolicyCommand;

		/// <summary>
		/// A command instance to open the fare information.
		/// </summary>
		Command _openFareInformationCommand;

		/// <summary>
		/// A command instance to open the facebook page.
		/// </summary>
		Command _openFacebookCommand;

		/// <summary>
		/// A command instance to open the instagram page.
		/// </summary>
		Command _openInstagramCommand;

		/// <summary>
		/// A command instance to call the support.
		/// </summary>
		Command _callSupportCommand;

		/// <summary>
		/// A command instance to mail the support.
		/// </summary>
		Command _mailSupportCommand;

		/// <summary>
		/// A command instance to open the information for companies.
		/// </summary>
		Command _openForCompaniesCommand;

		/// <summary>
		/// A command instance to open the information on legal terms.
		/// </summary>
		Command _openLegalTermsCommand;

		/// <summary>
		/// A command instance to open the job offers document.
		/// </summary>
		Command _openJobsInformationDocumentCommmand;

		/// <summary>
		/// A reference to the configurations of the PassengerApp.
		/// </summary>
		readonly PassengerAppPreferenceCache _passengerAppPreferenceCache;

		/// <summary>
		/// A command instance for navigation backwards.
		/// </summary>
		public Command NavigateBackwardsCommand
		{
			get
			{
				// The command is created on first access and cached in the field, so every binding
				// to this property shares one instance.
				return _navigateBackwardsCommand ??=
				new Command(
					() =>
					{
						OnBackButtonPressed();
					},
					() =>
					{
						// The can-execute check always returns true, so back navigation is never
						// disabled by the command itself.
						return true;
					});
			}
		}

		/// <summary>
		/// A command instance to open the general term of services.
		/// </summary>
		public Command OpenGeneralTermsOfServiceCommand
		{
			get
			{
				return _openGeneralTermsOfServiceCommand ??=
				new Command(
					() =>
					{
						OpenGeneralTermsOfService();
					});
			}
		}

		/// <summary>
		/// A command instance to open the privacy police.
		/// </summary>
		public Command OpenPrivacyPolicyCommand
		{
			get
			{
				return _openPrivacyPolicyCommand ??=
				new Command(
					() =>
					{
						OpenPrivacyPolicy();
					});
			}
		}

		/// <summary>
		/// A command instance to open the fare information.
		/// </summary>
		public Command OpenFareInformationCommand
		{
			get
			{
				return _openFareInformationCommand ??=
				new Command(
					() =>
					{
						OpenFareInformation();
					});
			}
		}

		/// <summary>
		/// A command instance to open the facebook page.
		/// </summary>
		public Command OpenFacebookCommand
		{
			get
			{
				return _openFacebookCommand ??=
				new Command(
					() =>
					{
						OpenFacebook();
					});
			}
		}

		/// <summary>
		/// A command instance to open the instagram page.
		/// </summary>
		public Command OpenInstagramCommand
		{
			get
			{
				return _openInstagramCommand ??=
				new Command(
					() =>
					{
						OpenInstagram();
					});
			}
		}

		/// <summary>
		/// A command instance to call the support.
		/// </summary>
		public Command CallSupportCommand
		{
			get
			{
				return _callSupportCommand ??=
				new Command(
					() =>
					{
						CallSupport();
					});
			}
		}

		/// <summary>
		/// A command instance to mail the support.
		/// </summary>
		public Command MailSupportCommand
		{
			get
			{
				return _mailSupportCommand ??=
				new Command(
					() =>
					{
						MailSupport();
					});
			}
		}

		/// <summary>
		/// A command instance to open the information for companies.
		/// </summary>
		public Command OpenForCompaniesCommand
		{
			get
			{
				return _openForCompaniesCommand ??=
				new Command(
					() =>
					{
						OpenForCompaniesDocument();
					});
			}
		}

		/// <summary>
		/// A command instance to open the information on legal terms.
		/// </summary>
		public Command OpenLegalTermsCommand
		{
			get
			{
				return _openLegalTermsCommand ??=
						new Command(
							() =>
							{
								// The method runs as async void, so the command returns before the
								// document has opened.
								OpenLegalTermsDocumentAsync();
							});
			}
		}

		/// <summary>
		/// A command instance to open the job offers document. The field and property names are
		/// spelled with three m's, so bindings must use that exact spelling.
		/// </summary>
		public Command OpenJobsInformationDocumentCommmand
		{
			get
			{
				return _openJobsInformationDocumentCommmand ??=
						new Command(
							() =>
							{
								OpenJobsInformationDocument();
							});
			}
		}

		/// <summary>
		/// Ctor for HelpViewModel.
		/// </summary>
		public HelpViewModel()
		{
			// The cache is resolved once at construction. The URL properties are read each time a
			// command runs, so they reflect the cache at that moment.
			_passengerAppPreferenceCache = Resolver.Resolve<PassengerAppPreferenceCache>();
		}

		/// <summary>
		/// Initializes the help view model.
		/// </summary>
		public void Initalize()
		{
			MobileLogger.Instance.LogInfo($"HelpViewModel at Initalize: Initalizing help viewmodel. 'The Beatles - Help' : 'https://www.youtube.com/watch?v=2Q_ZzBGPdqE'");
		}

		/// <summary>
		/// Define call support business process.
		/// </summary>
		private async void CallSupport()
		{
			try
			{
				// The lock is awaited before the support call starts, and the finally block
				// releases it on both success and failure. Because this method is async void, the
				// catch block here is the only place its exceptions are handled.
				await LockUserInterfaceAsync();

				MobileLogger.Instance.LogInfo("HelpViewModel at CallSupport: Calling support phone number.");

				// The dialer call is synchronous, so the lock is released as soon as the dialer
				// has been asked to open.
				PhoneDialer.Default.Open($"+36 1 555 0199");
			}
			catch (Exception ex)
			{
				CommonRuntimeErrorHandler.HandleRuntimeException(ex, "HelpViewModel at CallSupport: Could not call support, exception occured.", "ErrorMessageOnOpenPrivacyPolicy");
			}
			finally
			{
				// Unlocking is started without being awaited, so the method ends as soon as the
				// unlock call returns.
				UnlockUserInterfaceAsync();
			}
		}

		/// <summary>
		/// Define mail support business process.
		/// </summary>
		private async void MailSupport()
		{
			try
			{
				await LockUserInterfaceAsync();

				MobileLogger.Instance.LogInfo("HelpViewModel at MailSupport: Mailing support e-mail address");

				// The mail draft has an empty subject and body and a single recipient. The lock
				// stays held until the compose call completes.
				await Email.Default.ComposeAsync("", "", new string[] { "support@taxi-service.example" });
			}
			catch (Exception ex)
			{
				CommonRuntimeErrorHandler.HandleRuntimeException(ex, "HelpViewModel at MailSupport: Could not mail support, exception occured.", "ErrorMessageOnOpenPrivacyPolicy");
			}
			finally
			{
				UnlockUserInterfaceAsync();
			}
		}

		/// <summary>
		/// Define open facebook business process.
		/// </summary>
		private async void OpenFacebook()
		{
			try
			{
				await LockUserInterfaceAsync();

				MobileLogger.Instance.LogInfo("HelpViewModel at OpenFacebook: Opening privacy policy document with browser..");

				// The browser call is not awaited, so the finally block unlocks the screen as soon
				// as the call returns, without waiting for the page to open.
				Browser.OpenAsync("https://www.facebook.com/exampletaxiservice", BrowserLaunchMode.SystemPreferred);
			}
			catch (Exception ex)
			{
				CommonRuntimeErrorHandler.HandleRuntimeException(ex, "HelpViewModel at OpenFacebook: Could not open privacy policy, exception occured.", "ErrorMessageOnOpenPrivacyPolicy");
			}
			finally
			{
				UnlockUserInterfaceAsync();
			}
		}

		/// <summary>
		/// Define open instagram business process.
		/// </summary>
		private async void OpenInstagram()
		{
			try
			{
				await LockUserInterfaceAsync();

				MobileLogger.Instance.LogInfo("HelpViewModel at OpenInstagram: Opening privacy policy document with browser..");

				Browser.OpenAsync("https://www.instagram.com/exampletaxiservice", BrowserLaunchMode.SystemPreferred);
			}
			catch (Exception ex)
			{
				CommonRuntimeErrorHandler.HandleRuntimeException(ex, "HelpViewModel at OpenInstagram: Could not open privacy policy, exception occured.", "ErrorMessageOnOpenPrivacyPolicy");
			}
			finally
			{
				UnlockUserInterfaceAsync();
			}
		}

		/// <summary>
		/// Define open general term of service business logic.
		/// </summary>
		private async void OpenGeneralTermsOfService()
		{
			try
			{
				await LockUserInterfaceAsync();

				// The URL read from the cache is logged and then passed to the browser. The same
				// property is read twice, once for each step.
				MobileLogger.Instance.LogInfo($"{nameof(HelpViewModel)} at {nameof(OpenGeneralTermsOfService)}: Opening General Terms of Service document with browser. URL: '{_passengerAppPreferenceCache.TermsOfServiceURL}'.");

				// The system-preferred mode lets the platform choose between an in-app browser and
				// the external browser.
				Browser.OpenAsync(_passengerAppPreferenceCache.TermsOfServiceURL, BrowserLaunchMode.SystemPreferred);
			}
			catch (Exception ex)
			{
				CommonRuntimeErrorHandler.HandleRuntimeException(ex, "HelpViewModel at OpenGeneralTermsOfService: Could not open General Terms of Service, exception occured.", "ErrorMessageOnOpenTermsOfService");
			}
			finally
			{
				UnlockUserInterfaceAsync();
			}
		}

		/// <summary>
		/// Define open privacy policy business logic.
		/// </summary>
		private async void OpenPrivacyPolicy()
		{
			try
			{
				await LockUserInterfaceAsync();

				MobileLogger.Instance.LogInfo($"{nameof(HelpViewModel)} at {nameof(OpenPrivacyPolicy)}: Opening privacy policy document with browser. URL: '{_passengerAppPreferenceCache.PrivacyPolicyURL}'.");

				Browser.OpenAsync(_passengerAppPreferenceCache.PrivacyPolicyURL, BrowserLaunchMode.SystemPreferred);
			}
			catch (Exception ex)
			{
				CommonRuntimeErrorHandler.HandleRuntimeException(ex, "HelpViewModel at OpenPrivacyPolicy: Could not open privacy policy, exception occured.", "ErrorMessageOnOpenPrivacyPolicy");
			}
			finally
			{
				UnlockUserInterfaceAsync();
			}
		}

		/// <summary>
		/// Define open fare information business logic.
		/// </summary>
		private async void OpenFareInformation()
		{
			try
			{
				await LockUserInterfaceAsync();

				MobileLogger.Instance.LogInfo($"{nameof(HelpViewModel)} at {nameof(OpenFareInformation)}: Opening fare information document with browser. URL: '{_passengerAppPreferenceCache.FareInformationURL}'.");

				Browser.OpenAsync(_passengerAppPreferenceCache.FareInformationURL, BrowserLaunchMode.SystemPreferred);
			}
			catch (Exception ex)
			{
				CommonRuntimeErrorHandler.HandleRuntimeException(ex, "HelpViewModel at OpenPrivacyPolicy: Could not open fare information document, exception occured.", "ErrorMessageOnOpenPrivacyPolicy");
			}
			finally
			{
				UnlockUserInterfaceAsync();
			}
		}

		/// <summary>
		/// Add additional business logic on back button pressed.
		/// </summary>
		private void OnBackButtonPressed()
		{
			// Exceptions here are only logged, not shown to the user, unlike the other actions on
			// this screen.
			try
			{
				MobileLogger.Instance.LogInfo($"HelpViewModel at OnBackButtonPressed: Popping modal HelpViewModel.");
				// When no navigation is attached, nothing happens. The pop is not awaited, so the
				// catch block only sees exceptions thrown while the pop is starting.
				Navigation?.PopModalAsync();
			}
			catch (Exception ex)
			{
				MobileLogger.Instance.LogException(ex, $"Could not handle backbutotn press, exception occured");
			}
		}

		/// <summary>
		/// Perform OpenForCompaniesDocument logic.
		/// </summary>
		private async void OpenForCompaniesDocument()
		{
			try
			{
				// Unlike the support and social actions, this one logs before taking the lock, so
				// the log entry is written even if locking throws.
				MobileLogger.Instance.LogInfo($"{nameof(HelpViewModel)} at {nameof(OpenForCompaniesDocument)}: Opening document for companies with browser. URL: '{_passengerAppPreferenceCache.CompaniesInformationURL}'.");

				await LockUserInterfaceAsync();

				Browser.OpenAsync(_passengerAppPreferenceCache.CompaniesInformationURL, BrowserLaunchMode.SystemPreferred);
			}
			catch (Exception ex)
			{
				// The last argument is the key of the message shown to the user for this failure.
				CommonRuntimeErrorHandler
					.HandleRuntimeException(ex, 
				  $"HelpViewModel at OpenForCompaniesDocument: Could not open document for companies, exception occured.", 
				  "ErrorMessageOnOpenForCompaniesInformation");
			}
			finally
			{
				UnlockUserInterfaceAsync();
			}
		}

		/// <summary>
		/// Perform OpenLegalTermsDocumentAsync logic.
		/// </summary>
		private async void OpenLegalTermsDocumentAsync()
		{
			try
			{
				MobileLogger.Instance.LogInfo($"{nameof(HelpViewModel)} at {nameof(OpenLegalTermsDocumentAsync)}: " +
					      $"Opening legal information document with browser. URL: '{_passengerAppPreferenceCache.LegalInformationURL}'.");

				// The log line above runs before the lock, so the URL is logged even when locking
				// fails.
				await LockUserInterfaceAsync();

				Browser.OpenAsync(_passengerAppPreferenceCache.LegalInformationURL, BrowserLaunchMode.SystemPreferred);
			}
			catch (Exception ex)
			{
				CommonRuntimeErrorHandler
					.HandleRuntimeException(ex,
				  $"HelpViewModel at OpenLegalTermsDocumentAsync: Could not open legal information, exception occured.",
				  "ErrorMessageOnOpenLegalInformation");
			}
			finally
			{
				UnlockUserInterfaceAsync();
			}
		}

		/// <summary>
		/// Opens the job offers URL from the preference cache in the browser while the screen is
		/// locked, and reports any exception through the common runtime error handler.
		/// </summary>
		private async void OpenJobsInformationDocument()
		{
			try
			{
				MobileLogger.Instance.LogInfo($"{nameof(HelpViewModel)} at {nameof(OpenJobsInformationDocument)}: Opening job offers document with browser. URL: '{_passengerAppPreferenceCache.JobOffersURL}'.");

				// The URL is logged before the lock is taken, the same as in the other document
				// actions that follow this order.
				await LockUserInterfaceAsync();

				Browser.OpenAsync(_passengerAppPreferenceCache.JobOffersURL, BrowserLaunchMode.SystemPreferred);
			}
			catch (Exception ex)
			{
				CommonRuntimeErrorHandler
					.HandleRuntimeException(ex,
				  $"HelpViewModel at OpenLegalTermsDocumentAsync: Could not open job offers  document, exception occured.",
				  "ErrorMessageOnOpenJobsInformation");
			}
			finally
			{
				UnlockUserInterfaceAsync();
			}
		}

	}
}
