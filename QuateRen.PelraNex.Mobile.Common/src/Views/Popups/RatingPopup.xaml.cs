/*
 * A popup page collects a driver and a car rating for one ride, then switches to a commentary mode
 * in which predefined texts are fetched through a caller-supplied callback and shown as
 * checkboxes. Finally it reports the outcome to OnResult subscribers and closes itself. The
 * constructor stores the identifier, ride id and callback and creates the RatingResult that the
 * star controls and later steps read. ChangeUIModeCommand checks that something was rated, starts
 * the fetch in the background and switches UIMode, while a continuation rebuilds the checkbox list
 * on the dispatcher. SendRating copies the ticked text ids into the result, or reports null when
 * nothing was rated, before popping the page.
 */
using System.Runtime.CompilerServices;
using System.ComponentModel;
using Mopups.Pages;
using Mopups.Services;
using System.Collections.ObjectModel;
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.Mobile.Common.UIHelpers;
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.UserControls;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.Extensions;
namespace QuateRen.PelraNex.Mobile.Common.Views.Popups;
public partial class RatingPopup:PopupPage, INotifyPropertyChanged
{
    Guid _identifier;
    Func<int?, int?, Task<Dictionary<long, string>>> _getRatingFunction;
    long _rideId;
    public event Action<Guid, RatingResult, object> OnResult;
    private RatingResult _result;
    /// <summary>
    /// Change notification is raised only when a different instance is assigned, not when fields
    /// inside the same RatingResult change.
    /// </summary>
    public RatingResult Result { get => _result; set { if (_result == value) return; _result = value; OnPropertyChanged(nameof(Result)); } }
    private ObservableCollection<PredefinedRatingTextItem> _availablePredefinedTexts;
    /// <summary>
    /// No change notification is raised here; the checkboxes are rebuilt directly by
    /// OnGetPredefinedTextsCompleted.
    /// </summary>
    public ObservableCollection<PredefinedRatingTextItem> AvailablePredefinedTexts { get => _availablePredefinedTexts; set { if (_availablePredefinedTexts == value) return; _availablePredefinedTexts = value; } }

    /// <summary>
    /// With no loaded texts this yields the translated placeholder; otherwise it joins the ticked
    /// texts, so ticking "Clean" and "Quiet" gives "Clean, Quiet", and ticking none gives an empty
    /// string.
    /// </summary>
    public string SelectedPredefinedTextsString => ((AvailablePredefinedTexts == null) || (AvailablePredefinedTexts.Count == 0)) ? TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("PlaceholderRaterPopupPredefinedText") : String.Join(", ", AvailablePredefinedTexts.Where(y => y.IsSelected).Select(y => y.Text));

    private CommonMobileEnumValues.RatingPopupUIMode _uiMode;
    public CommonMobileEnumValues.RatingPopupUIMode UIMode
    {
        get => _uiMode;
        set { if (_uiMode == value) return; _uiMode = value; OnPropertyChanged(nameof(UIMode)); }
    }
    Command _changeUIModeCommand;
    /// <summary>
    /// Created on first access and reused after that.
    /// </summary>
    public Command ChangeUIModeCommand => _changeUIModeCommand ?? (_changeUIModeCommand = new Command(ChangeUIModeToCommentary));
    private async void ChangeUIModeToCommentary(object obj)
    {
        MobileLogger.Instance.LogInfo($"COMMENTARY");
        // Both ratings at zero means nothing was chosen, so the user is alerted and the popup
        // stays in rating mode.
        if(Result.CarRating == 0 && Result.DriverRating == 0)
        {
            //display alert:
            await DialogHelper.DisplayAlertDialog(TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("TitleRaterPopupRatingNeeded"),
            TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ContentRaterPopupRatingNeeded"),
            TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("OK"));
             return;

        }
        if (_getRatingFunction != null && Result != null)
        {
            // A zero is sent as null, so driver 4 and car 0 call the callback with (4, null).
            int? driverRating = (Result.DriverRating == 0) ? null : Result.DriverRating;
            int? carRating = (Result.CarRating == 0) ? null : Result.CarRating;
            // The callback runs on a pool thread and is awaited there with .Result, keeping the UI
            // thread free.
            Task<Dictionary<long, string>> task = new Task<Dictionary<long, string>>(() =>
            {
                return _getRatingFunction(driverRating,carRating).Result;
            });
            // The continuation is attached before Start, so it cannot miss completion.
            task.ContinueWith(OnGetPredefinedTextsCompleted);
            task.Start();
        }
        MobileLogger.Instance.LogInfo($"RatingPopupDialog UIMode change to Commentary. SelectedRates: {CommonMobileEnumValues.RatingEnumName.CarRating.ToString()}:{Result.CarRating}, {CommonMobileEnumValues.RatingEnumName.DriverRating.ToString()}:{Result.DriverRating}");
        // The mode switches at once, without waiting for the texts to arrive.
        UIMode = CommonMobileEnumValues.RatingPopupUIMode.Commentary;
    }

    private void OnGetPredefinedTextsCompleted(Task<Dictionary<long, string>> pedefinedTexts)
    {
        if (pedefinedTexts == null) return;
        if (!pedefinedTexts.IsCompleted) return;
        // A null dictionary produces an empty collection, and every item starts unticked.
        AvailablePredefinedTexts = new ObservableCollection<PredefinedRatingTextItem>((pedefinedTexts.Result != null) ? pedefinedTexts.Result.Select(z => new PredefinedRatingTextItem { IsSelected = false, Id = z.Key, Text = z.Value }) : new List<PredefinedRatingTextItem>());
        // Child controls may only be changed on the UI thread, so the rebuild is marshalled there.
        Application.Current.Dispatcher.Dispatch(() =>
        {
            try
            {
                MobileLogger.Instance.LogInfo("PREDEFINED TEXTS SET");
                // Clearing first keeps the list from doubling when the command runs again.
                PredefinedTextContainer.Children.Clear();
                foreach (PredefinedRatingTextItem predefinedRatingText in AvailablePredefinedTexts)
                {
                    Checkbox checkboxPredefinedText = new Checkbox();
                    // Binding to the item means that ticking a box sets IsSelected, which
                    // SendRating reads.
                    checkboxPredefinedText.SetBinding(Checkbox.IsCheckedProperty, new Binding("IsSelected", source: predefinedRatingText));
                    checkboxPredefinedText.SetBinding(Checkbox.TextProperty, new Binding("Text", source: predefinedRatingText));
                    PredefinedTextContainer.Children.Add(checkboxPredefinedText);
                }
            }
            catch (Exception ex)
            {
                MobileLogger.Instance.LogException(ex, "Could not display predefined texts on rating screen");
            }
        });
    }

    public RatingPopup(Guid identifier, long rideId, Func<int?, int?, Task<Dictionary<long, string>>> getRatingFunction)
    {
        InitializeComponent();
        _identifier = identifier;
        _getRatingFunction = getRatingFunction;
        _rideId = rideId;
        // RideId is set once here and carried in every result reported.
        Result = new RatingResult();
        Result.RideId = _rideId;
        MobileLogger.Instance.LogInfo("RATINGPOPUP DISPLAYED");
    }

    private async void SendRating(object sender, EventArgs e)
    {
        MobileLogger.Instance.LogInfo($"{nameof(RatingPopup)} at {nameof(SendRating)}: {nameof(Result)}={Result.ToDebugString()}");
        // A missing result is replaced and the popup stays open, with nothing reported.
        if (Result == null)
        {
            MobileLogger.Instance.LogError($"{nameof(RatingPopup)} at {nameof(SendRating)}: Value of property named {nameof(Result)} is null, returning.");
            Result = new RatingResult();
            return;
        }
        if (Result.DriverRating == 0 && Result.CarRating == 0)
        {
            // Subscribers receive null as the signal that no rating was given.
            Result = null;
        }
        else
        {
            // Text ids are collected only if the texts have loaded; otherwise
            // SelectedPredefinedTextIds is left untouched.
            if (AvailablePredefinedTexts != null)
                Result.SelectedPredefinedTextIds = AvailablePredefinedTexts.Where(apt => apt.IsSelected).Select(apt => apt.Id).ToList();
        }
            // The identifier lets the caller match this popup, and the page itself is passed as
            // the third argument.
            OnResult?.Invoke(_identifier, Result, this);


        // The animated close happens only after subscribers have been notified.
        await MopupService.Instance.PopAsync(true);
    }
}
