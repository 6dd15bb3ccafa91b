/*
 * A Mopups popup page whose texts and back-button visibility come from constructor arguments
 * through bindable properties. The confirm and escape handlers raise OnResult with the stored
 * identifier and then remove the page from the popup stack.
 */
using Mopups.Services;

namespace QuateRen.PelraNex.Mobile.Common.Views.Popups
{
    /// <summary>
    /// Asks for a PIN; like TextEnterPopup, but the back button can be hidden.
    /// </summary>
    public partial class PinCodeEnterPopup : Mopups.Pages.PopupPage
    {
        /// <summary>
        /// Passed back with every result, so a shared handler can tell which request an answer
        /// belongs to.
        /// </summary>
        private readonly Guid _identifier;

        /// <summary>
        /// Receives the identifier, this popup, and the typed PIN, or null for back.
        /// </summary>
        public event Action<Guid, object, string> OnResult;

        public static readonly BindableProperty UserTextProperty = BindableProperty.Create(nameof(UserText), typeof(string), typeof(PinCodeEnterPopup));
        public static readonly BindableProperty TitleTextProperty = BindableProperty.Create(nameof(TitleText), typeof(string), typeof(PinCodeEnterPopup));
        public static readonly BindableProperty ContentTextProperty = BindableProperty.Create(nameof(ContentText), typeof(string), typeof(PinCodeEnterPopup));
        public static readonly BindableProperty ConfirmButtonTextProperty = BindableProperty.Create(nameof(ConfirmButtonText), typeof(string), typeof(PinCodeEnterPopup));
        public static readonly BindableProperty BackButtonTextProperty = BindableProperty.Create(nameof(BackButtonText), typeof(string), typeof(PinCodeEnterPopup));
        /// <summary>
        /// Defaults to true, but the constructor overwrites it with hasBackButton.
        /// </summary>
        public static readonly BindableProperty HasBackButtonProperty = BindableProperty.Create(nameof(HasBackButton), typeof(bool), typeof(PinCodeEnterPopup), true);

        public PinCodeEnterPopup(Guid identifier, string title, string content, string confirmButton, string backButton, bool hasBackButton)
        {
            // Runs before the properties are set, so the loaded markup exists when the values
            // arrive.
            InitializeComponent();
            _identifier = identifier;
            TitleText = title;
            ContentText = content;
            ConfirmButtonText = confirmButton;
            BackButtonText = backButton;
            HasBackButton = hasBackButton;
        }

        public string UserText
        {
            get => (string)GetValue(UserTextProperty);
            set => SetValue(UserTextProperty, value);
        }

        public string TitleText
        {
            get => (string)GetValue(TitleTextProperty);
            set => SetValue(TitleTextProperty, value);
        }

        public string ContentText
        {
            get => (string)GetValue(ContentTextProperty);
            set => SetValue(ContentTextProperty, value);
        }

        public string ConfirmButtonText
        {
            get => (string)GetValue(ConfirmButtonTextProperty);
            set => SetValue(ConfirmButtonTextProperty, value);
        }

        public string BackButtonText
        {
            get => (string)GetValue(BackButtonTextProperty);
            set => SetValue(BackButtonTextProperty, value);
        }

        public bool HasBackButton
        {
            get => (bool)GetValue(HasBackButtonProperty);
            set => SetValue(HasBackButtonProperty, value);
        }

        /// <summary>
        /// Being an async void event handler, this cannot be awaited by whoever raised the click.
        /// </summary>
        private async void ConfirmButton_Clicked(object sender, EventArgs e)
        {
            // OnResult fires before removal, so handlers run while the popup is still shown. With
            // no subscriber the PIN is dropped, and the popup still closes.
            OnResult?.Invoke(_identifier, this, UserText);
            await MopupService.Instance.RemovePageAsync(this, true);
        }

        private async void EscapeButton_Clicked(object sender, EventArgs e)
        {
            // Back reports null in place of the text, then closes the same way.
            OnResult?.Invoke(_identifier, this, null);
            await MopupService.Instance.RemovePageAsync(this, true);
        }
    }
}
