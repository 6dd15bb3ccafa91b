/*
 * Holds the text and links for a terms-and-conditions screen and turns the user's taps into events
 * or browser launches. A caller fills the six display strings through Initialize and subscribes to
 * OnAccepted and OnRejected. The accept and reject commands raise those events, while the two link
 * commands open ContentUrl or DifferencesUrl outside the app. Each command is built on first
 * access and cached.
 */
using System;
using System.Threading.Tasks;

using Command = Microsoft.Maui.Controls.Command;

namespace QuateRen.PelraNex.Mobile.Common.ViewModels.TermsAndConditions
{
    public class TermsAndConditionsViewModel : ViewModel
    {
        /// <summary>
        /// Backing fields for the commands below; each stays null until its property is first read,
        /// then holds the single instance returned from then on.
        /// </summary>
        private Command _acceptedCommand;
        private Command _rejectedCommand;
        private Command _openTermsAndConditionsDifferencesCommand;
        private Command _openTermsAndConditionsFullCommand;

        /// <summary>
        /// The second delegate always returns true, so the command is never disabled; executing it
        /// only raises OnAccepted.
        /// </summary>
        public Command AcceptedCommand => _acceptedCommand ?? (
                                              _acceptedCommand = new Command(() => FireOnAccepted(), () => true));

        public Command RejectedCommand => _rejectedCommand ?? (
                                              _rejectedCommand = new Command(() => FireOnRejected(), () => true));

        /// <summary>
        /// The URL is read when the command executes, not when it is built, so a later Initialize
        /// or setter call changes which page opens.
        /// </summary>
        public Command OpenTermsAndConditionsDifferencesCommand => _openTermsAndConditionsDifferencesCommand ?? (
                                                                       _openTermsAndConditionsDifferencesCommand = new Command(
                                                                           () =>
                                                                               OpenTermsAndConditionsLinkAsync(DifferencesUrl),
                                                                           () => true));

        public Command OpenTermsAndConditionsFullCommand => _openTermsAndConditionsFullCommand ?? (
                                                                _openTermsAndConditionsFullCommand = new Command(
                                                                    () =>
                                                                        OpenTermsAndConditionsLinkAsync(ContentUrl),
                                                                    () => true));

        /// <summary>
        /// Raised with no arguments; if nobody has subscribed, accepting does nothing.
        /// </summary>
        public event Action OnAccepted;

        public event Action OnRejected;


        public TermsAndConditionsViewModel()
        {
        }

        /// <summary>
        /// Copies the six strings into the bound properties without checks, so null or empty values
        /// are stored as given. Call it before the link commands run, because until then both URLs
        /// are null.
        /// </summary>
        public void Initialize(
            string bodyText,
            string rejectButtonText,
            string contentUrl,
            string differencesUrl,
            string contentUrlText,
            string differencesUrlText)
        {
            BodyText = bodyText;
            RejectButtonText = rejectButtonText;
            ContentUrl = contentUrl;
            DifferencesUrl = differencesUrl;
            TermsAndConditionsFullLinkText = contentUrlText;
            TermsAndConditionsDiffLinkText = differencesUrlText;
        }

        private void FireOnAccepted()
        {
            OnAccepted?.Invoke();
        }

        private void FireOnRejected()
        {
            OnRejected?.Invoke();
        }

        /// <summary>
        /// Hands the link to the MAUI Browser API with External launch mode, so the page opens in
        /// the system browser rather than inside the app.
        /// </summary>
        private async Task OpenTermsAndConditionsLinkAsync(string link)
        {
            Microsoft.Maui.ApplicationModel.Browser.OpenAsync(
                link,
                Microsoft.Maui.ApplicationModel.BrowserLaunchMode.External);
        }


        private string _bodyText;
        /// <summary>
        /// Every bound property follows this pattern: the getter returns the field and the setter
        /// goes through the base class's SetProperty.
        /// </summary>
        public string BodyText
        {
            get => _bodyText;
            set => SetProperty(ref _bodyText, value);
        }

        private string _rejectButtonText;
        public string RejectButtonText
        {
            get => _rejectButtonText;
            set => SetProperty(ref _rejectButtonText, value);
        }

        private string _contentUrl;
        public string ContentUrl
        {
            get => _contentUrl;
            set => SetProperty(ref _contentUrl, value);
        }

        private string _differencesUrl;
        public string DifferencesUrl
        {
            get => _differencesUrl;
            set => SetProperty(ref _differencesUrl, value);
        }

        private string _termsAndConditionsDiffLinkText;
        public string TermsAndConditionsDiffLinkText
        {
            get => _termsAndConditionsDiffLinkText;
            set => SetProperty(ref _termsAndConditionsDiffLinkText, value);
        }

        private string _termsAndConditionsFullLinkText;
        public string TermsAndConditionsFullLinkText
        {
            get => _termsAndConditionsFullLinkText;
            set => SetProperty(ref _termsAndConditionsFullLinkText, value);
        }
    }
}
