/*
 * A Mopups pop-up page that shows a title, a body and one button per result value.
 * InitializeDynamicPopup loads the XAML and fills the page, so it must run before the page is
 * shown. Each button raises OnResult with the pop-up's identifier, its paired result and the page
 * itself, then removes the page from the pop-up stack.
 */
using QuateRen.PelraNex.Mobile.Common.Extensions;
using Mopups.Pages;
using Mopups.Services;

namespace QuateRen.PelraNex.Mobile.Common.Views.Popups;

/// <summary>
/// Used to create the pop-up dynamically.
/// Specify buttons you want and in which order.
/// </summary>
public partial class DynamicPopup : PopupPage
{
    public static readonly BindableProperty TitleTextProperty = BindableProperty.Create(
        nameof(TitleText), typeof(string), typeof(DynamicPopup), null, BindingMode.TwoWay);

    public static readonly BindableProperty BodyTextProperty = BindableProperty.Create(
        nameof(BodyText), typeof(string), typeof(DynamicPopup), null, BindingMode.TwoWay);

    public static readonly BindableProperty DisagreeTextProperty = BindableProperty.Create(
        nameof(DisagreeText), typeof(string), typeof(DynamicPopup), null, BindingMode.TwoWay);

    /// <summary>
    /// Set only by InitializeDynamicPopup and passed back through OnResult, so a listener can tell
    /// which pop-up answered.
    /// </summary>
    public Guid Identifier { get; private set; }

    /// <summary>
    /// Pairs results with button texts by position: results {true, false} with texts "Yes", "No"
    /// make "Yes" report true and "No" report false.
    /// </summary>
    public void InitializeDynamicPopup<TResult>(Guid identifier, string title, string body, IEnumerable<TResult> resultSet,
        params string[] buttonTexts)
    {
        InitializeComponent();
        resultSet.ThrowIfNull();
        buttonTexts.ThrowIfNull();

        // Count() enumerates resultSet; a count mismatch throws before any property or button is
        // set.
        if (resultSet.Count() != buttonTexts.Count())
        {
            throw new InvalidOperationException("Count of resultSet does not match the count of buttonTexts");
        }

        Identifier = identifier;
        TitleText = title;
        BodyText = body;
        CreateAnswerButtonsDynamically(resultSet, buttonTexts);
    }

    private void CreateAnswerButtonsDynamically<TResult>(IEnumerable<TResult> resultSet, params string[] buttonTexts)
    {
        // With no texts, no buttons are added.
        if (buttonTexts.Length == 0)
        {
            return;
        }

        // ElementAt(i) may walk resultSet again on each pass when it is not an indexable
        // collection.
        for (var i = 0; i < buttonTexts.Length; i++)
        {
            //copy that value otherwise lambda will following bizarre[for us] classics work incorrectly
            //https://youtu.be/CuN-fqYNdSo?t=917
            var result = resultSet.ElementAt(i);

            // The button style is looked up by the "Secondary" key in the application resources.
            var button = new Button
            {
                HorizontalOptions = LayoutOptions.Fill,
                Text = buttonTexts[i],
                Style = (Style)Application.Current.Resources["Secondary"],
                Command = new Command(async void () =>
                {
                    // invoke and go away from this silence
                    OnResult?.Invoke(Identifier, result, this);
                    // OnResult runs before the removal, so handlers see the pop-up while it is
                    // still open; the page is removed even when no one subscribes.
                    await MopupService.Instance.RemovePageAsync(this, true);
                })
            };

            // Each button gets its own Auto-height row at index i, so buttons stack in the order
            // of buttonTexts.
            Grid.SetRow(button, i);
            buttonContainer.RowDefinitions.Add(new RowDefinition(GridLength.Auto));
            buttonContainer.Children.Add(button);
        }
    }

    public string TitleText
    {
        get => (string)GetValue(TitleTextProperty);
        set => SetValue(TitleTextProperty, value);
    }

    public string BodyText
    {
        get => (string)GetValue(BodyTextProperty);
        set => SetValue(BodyTextProperty, value);
    }

    //BindingMode.OneWayToSource must be used, but does not work.
    //https://github.com/dotnet/maui/issues/10877#issuecomment-1558301661
    //05.06.23 issue is still there
    private string _agreeText;

    public string AgreeText
    {
        get => _agreeText;
        set
        {
            // Raises PropertyChanged only when the value actually changes.
            if (_agreeText == value)
            {
                return;
            }

            _agreeText = value;
            OnPropertyChanged();
        }
    }

    public string DisagreeText
    {
        get => (string)GetValue(DisagreeTextProperty);
        set => SetValue(DisagreeTextProperty, value);
    }

    /// <summary>
    /// The result arrives boxed as object, and the last argument is the pop-up that raised the
    /// event.
    /// </summary>
    public event Action<Guid, object, object> OnResult;
}
