/*
 * Shows a popup where the user can take a camera photo, pick one from the gallery, or cancel. Its
 * four labels are filled from translations when it is built. When a choice finishes, the handler
 * stores the result in the public photo field, raises OnResult with the construction identifier
 * and the popup itself, and then removes the last popup of this type from the Mopups stack. The
 * camera path first asks for storage-write and camera permissions and stops if either is refused.
 */
using QuateRen.PelraNex.Mobile.Common.Extensions;
using QuateRen.PelraNex.Mobile.Common.IOC;
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.Mobile.Common.Services;
using Mopups.Services;
using System.Collections.Concurrent;

namespace QuateRen.PelraNex.Mobile.Common.Views.Popups;

public partial class ProfilePhotoDialogPopup
{
    /// <summary>
    /// Sent with every result so a listener can tell which request this popup answers.
    /// </summary>
    Guid _identifier;
    /// <summary>
    /// Listeners read the result here from the popup passed to OnResult; cancel sets it to null.
    /// </summary>
    public string? photo;
    /// <summary>
    /// Raised before the popup is popped, so handlers run while it is still on the stack.
    /// </summary>
    public event Action<Guid, object> OnResult;

    public ProfilePhotoDialogPopup(Guid identifier)
    {
        InitializeComponent();
        _identifier = identifier;
        // The labels are looked up once, for the culture that is current at construction.
        TitleText = TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ProfilePhotoChangePopupTitle");
        PhotoText = TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ProfilePhotoChangePopupPhoto");
        GalleryText = TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ProfilePhotoChangePopupGallery");
        CancelText = TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture("ProfilePhotoChangePopupCancel");
    }

    async void CancelButton_Clicked(object sender, EventArgs e)
    {
        // Cleared so that listeners can treat null as a cancelled choice.
        photo = null;
        OnResult?.Invoke(_identifier, this);
        await MopupService.Instance.PopLastByTypeAsync<ProfilePhotoDialogPopup>(true);
    }

    async void PhotoButton_Clicked(object sender, EventArgs e)
    {
        // If either permission is refused, the handler returns without raising OnResult and the
        // popup stays open.
        if (!await RequestPermissionsAsync()) return;
        // The task is started here and awaited below, and its value is stored in photo.
        var photoStream = DependencyService.Get<IPhotoPickerService>().GetCameraPhotoStreamAsync();
        if (photoStream != null)
        {
            photo = await photoStream;
            OnResult?.Invoke(_identifier, this);
            await MopupService.Instance.PopLastByTypeAsync<ProfilePhotoDialogPopup>(true);
        }
    }

    async void GalleryButton_Clicked(object sender, EventArgs e)
    {
        // No permissions are requested on this path, and the awaited value is reported as it is.
        photo = await DependencyService.Get<IPhotoPickerService>().GetGalleryPhotoStreamAsync();
        OnResult?.Invoke(_identifier, this);
        await MopupService.Instance.PopLastByTypeAsync<ProfilePhotoDialogPopup>(true);
    }

    async Task<bool> RequestPermissionsAsync()
    {
        PermissionPluginManager permissionManager = Resolver.Resolve<PermissionPluginManager>();
        // Both requests always run in turn, so camera access is still requested even when storage
        // is refused.
        bool canWriteStorage = await permissionManager.RequestPermissionIfNeeded<Permissions.StorageWrite>();
        bool couldGetCamAccess = await permissionManager.RequestPermissionIfNeeded<Permissions.Camera>();
        return canWriteStorage && couldGetCamAccess;
    }

    #region Bindable props

    /// <summary>
    /// XAML Title BindableProperty
    /// </summary>
    public static readonly BindableProperty TitleTextProperty = BindableProperty.Create(
     nameof(TitleText),
     typeof(string),
     typeof(YesNoPopupDialog),
     defaultValue: null);

    /// <summary>
    /// XAML Photo BindableProperty
    /// </summary>
    public static readonly BindableProperty PhotoTextProperty = BindableProperty.Create(
     nameof(PhotoText),
     typeof(string),
     typeof(ProfilePhotoDialogPopup),
     defaultValue: null);

    public static readonly BindableProperty GalleryTextProperty = BindableProperty.Create(
     nameof(GalleryText),
     typeof(string),
     typeof(ProfilePhotoDialogPopup),
     defaultValue: null);

    public static readonly BindableProperty CancelTextProperty = BindableProperty.Create(
     nameof(CancelText),
     typeof(string),
     typeof(ProfilePhotoDialogPopup),
     defaultValue: null);

    /// <summary>
    /// Wraps the bindable property so XAML bindings and code read and write one stored value.
    /// </summary>
    public string TitleText
    {
        get => (string)GetValue(TitleTextProperty);
        set => SetValue(TitleTextProperty, value);
    }

    public string PhotoText
    {
        get => (string)GetValue(PhotoTextProperty);
        set => SetValue(PhotoTextProperty, value);
    }

    public string GalleryText
    {
        get => (string)GetValue(GalleryTextProperty);
        set => SetValue(GalleryTextProperty, value);
    }

    public string CancelText
    {
        get => (string)GetValue(CancelTextProperty);
        set => SetValue(CancelTextProperty, value);
    }

    #endregion

}
