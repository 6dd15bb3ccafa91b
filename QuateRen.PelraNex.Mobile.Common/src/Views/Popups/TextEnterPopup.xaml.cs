/*
 * Popup page that asks the user for a line of text and reports the outcome through the OnResult
 * event. The constructor stores a caller-supplied identifier and fills the title, content and
 * button label properties. The confirm handler raises OnResult with the identifier, the popup
 * itself and the current UserText, and the escape handler raises it with null text. Each handler
 * then removes the popup with animation through MopupService, so callers should subscribe to
 * OnResult before showing it.
 */
namespace QuateRen.PelraNex.Mobile.Common.Views.Popups {
    using System;
    using Microsoft.Maui;
    using Microsoft.Maui.Controls;
    using Microsoft.Maui.Controls.Xaml;
    using Mopups.Services;
    
    
    public partial class TextEnterPopup : Mopups.Pages.PopupPage {
        
        /// <summary>
        /// Passed back unchanged with every result, so one handler shared by several popups can
        /// tell which one answered.
        /// </summary>
        private readonly Guid _identifier;
        
        /// <summary>
        /// Arguments are the identifier, this popup, and the entered text or null when the back
        /// button was used.
        /// </summary>
        public event Action<Guid, object, string> OnResult;
        
        /// <summary>
        /// Starts as null, so confirming before any value reaches UserText also reports null, the
        /// same text the back button sends.
        /// </summary>
        public static readonly BindableProperty UserTextProperty = BindableProperty.Create(nameof(UserText), typeof(string), typeof(View), default(string), defaultBindingMode: BindingMode.OneWay);
        
        public static readonly BindableProperty TitleTextProperty = BindableProperty.Create(nameof(TitleText), typeof(string), typeof(View), default(string), defaultBindingMode: BindingMode.OneWay);
        
        /// <summary>Content Text Property</summary>
        public static readonly BindableProperty ContentTextProperty = BindableProperty.Create(nameof(ContentText), typeof(string), typeof(View), default(string), defaultBindingMode: BindingMode.OneWay);
        
        public static readonly BindableProperty ConfirmButtonTextProperty = BindableProperty.Create(nameof(ConfirmButtonText), typeof(string), typeof(View), default(string), defaultBindingMode: BindingMode.OneWay);
        
        public static readonly BindableProperty BackButtonTextProperty = BindableProperty.Create(nameof(BackButtonText), typeof(string), typeof(View), default(string), defaultBindingMode: BindingMode.OneWay);
        
        public TextEnterPopup(Guid identifier, string title, string content, string confirmButton, string backButton) {
            InitializeComponent();
            _identifier = identifier;
            TitleText = title;
            ContentText = content;
            ConfirmButtonText = confirmButton;
            BackButtonText = backButton;
        }
        
        public string UserText {
            get { return (string)GetValue(UserTextProperty); }
            set { SetValue(UserTextProperty, value); }
        }
        
        public string TitleText {
            get { return (string)GetValue(TitleTextProperty); }
            set { SetValue(TitleTextProperty, value); }
        }
        
        public string ContentText {
            get { return (string)GetValue(ContentTextProperty); }
            set { SetValue(ContentTextProperty, value); }
        }
        
        public string ConfirmButtonText {
            get { return (string)GetValue(ConfirmButtonTextProperty); }
            set { SetValue(ConfirmButtonTextProperty, value); }
        }
        
        public string BackButtonText {
            get { return (string)GetValue(BackButtonTextProperty); }
            set { SetValue(BackButtonTextProperty, value); }
        }
        
        private async void ConfirmButton_Clicked(object sender, EventArgs e) {
            // Raised before removal, so handlers run while the page is still shown; the true
            // argument animates the removal.
            OnResult?.Invoke(_identifier, this, UserText);
            await MopupService.Instance.RemovePageAsync(this, true);
        }
        
        private async void EscapeButton_Clicked(object sender, EventArgs e) {
            // Null text marks the cancel path for the receiver.
            OnResult?.Invoke(_identifier, this, null);
            await MopupService.Instance.RemovePageAsync(this, true);
        }
    }
}
