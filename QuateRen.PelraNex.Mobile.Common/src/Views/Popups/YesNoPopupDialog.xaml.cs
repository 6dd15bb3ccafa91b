/*
 * A Mopups popup page shows a title, a body and two buttons, reports the chosen answer through
 * OnResult together with its identifier, and then removes itself from the popup stack. When an
 * auto-dismiss time is given, a one-second dispatcher timer relabels the agree button with the
 * whole seconds left, counted from the opened time passed in rather than from construction. The
 * two click handlers are the only code here that raises OnResult.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Dispatching;
using Mopups.Pages;
using Mopups.Services;
using System;

namespace QuateRen.PelraNex.Mobile.Common.Views.Popups;

public partial class YesNoPopupDialog : PopupPage
{
    public static readonly BindableProperty TitleTextProperty = BindableProperty.Create("TitleText", typeof(string), typeof(YesNoPopupDialog), default(string?), defaultBindingMode: BindingMode.TwoWay, validateValue: null, propertyChanged: null);
    public static readonly BindableProperty BodyTextProperty = BindableProperty.Create("BodyText", typeof(string), typeof(YesNoPopupDialog), default(string?), defaultBindingMode: BindingMode.TwoWay, validateValue: null, propertyChanged: null);

    private string _defaultAgreeText;
    private DateTime _opened;
    private TimeSpan _autoDismissTime;
    private IDispatcherTimer _autoDismissTimer;

    public YesNoPopupDialog(Guid identifier, string title, string body, string accept, string decline, DateTime openedDateTime, TimeSpan? autoDismissTime)
    {
        InitializeComponent();

        this.Identifier = identifier;
        this.TitleText = title;
        this.BodyText = body;
        this.AgreeText = accept;
        this.DisagreeText = decline;
        _opened = openedDateTime;

        if (autoDismissTime != null)
        {
            _defaultAgreeText = accept;
            _autoDismissTime = autoDismissTime.Value;
            // Called once directly so the countdown shows at once instead of after the first tick.
            UpdateAgreeTextWithCountdown(this, null);
            _autoDismissTimer = Dispatcher.CreateTimer();
            _autoDismissTimer.Interval = TimeSpan.FromSeconds(1);
            _autoDismissTimer.IsRepeating = true;
            _autoDismissTimer.Tick += UpdateAgreeTextWithCountdown;
            _autoDismissTimer.Start();
        }
    }

    private void UpdateAgreeTextWithCountdown(object sender, EventArgs e)
    {
        // Seconds left until opened plus the auto-dismiss time, truncated toward zero: opened
        // 10:00:00 with 30 s, now 10:00:12.6 gives 17.4, shown as 17. It can be zero or negative
        // if the opened time is old.
        int countdown = (int)(_opened.Add(_autoDismissTime) - DateTime.Now).TotalSeconds;

        // The null check matters because the constructor's direct call runs before the timer
        // exists. Stopping and unhooking keeps the last label.
        if (countdown < 1 && _autoDismissTimer != null)
        {
            _autoDismissTimer.Stop();
            _autoDismissTimer.Tick -= UpdateAgreeTextWithCountdown;
        }

        // Built from the saved accept text, not the current AgreeText, so suffixes never stack.
        this.AgreeText = _defaultAgreeText + " (" + countdown + ")";
    }

    public Guid Identifier { get; private set; }

    public event Action<Guid, bool, object?> OnResult;

    private async void YesButton_Clicked(object sender, EventArgs e)
    {
        // The dialog passes itself as the third argument, and handlers run before removal starts.
        this.OnResult?.Invoke(Identifier, true, this);
        await MopupService.Instance.RemovePageAsync(this);
    }

    public string TitleText
    {
        get { return (string)GetValue(TitleTextProperty); }
        set { SetValue(TitleTextProperty, value); }
    }

    public string BodyText
    {
        get { return (string)GetValue(BodyTextProperty); }
        set { SetValue(BodyTextProperty, value); }
    }

    private string _agreeText;
    /// <summary>
    /// A plain property with manual change notification; equal values raise nothing.
    /// </summary>
    public string AgreeText
    {
        get { return _agreeText; }
        set
        {
            if (_agreeText == value) return;

            _agreeText = value;
            OnPropertyChanged("AgreeText");
        }
    }

    public static readonly BindableProperty DisagreeTextProperty = BindableProperty.Create("DisagreeText", typeof(string), typeof(YesNoPopupDialog), default(string?), defaultBindingMode: BindingMode.TwoWay, validateValue: null, propertyChanged: null);
    public string DisagreeText
    {
        get { return (string)GetValue(DisagreeTextProperty); }
        set { SetValue(DisagreeTextProperty, value); }
    }

    private async void NoButton_Clicked(object sender, EventArgs e)
    {
        this.OnResult?.Invoke(Identifier, false, this);
        await MopupService.Instance.RemovePageAsync(this);
    }
}
