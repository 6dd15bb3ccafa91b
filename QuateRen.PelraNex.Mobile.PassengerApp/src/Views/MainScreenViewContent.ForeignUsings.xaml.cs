using QuateRen.PelraNex.Mobile.Common.Resources;
using QuateRen.PelraNex.Mobile.PassengerApp.Models;
using QuateRen.PelraNex.Mobile.PassengerApp.ViewModels;
using QuateRen.PelraNex.ServiceData.ViewModels;
using QuateRen.PelraNex.Mobile.Common.Views;
using QuateRen.PelraNex.ServiceData;
using Microsoft.Maui.Controls;
using QuateRen.PelraNex.Mobile.PassengerApp.Services;
using QuateRen.PelraNex.Mobile.Common.Components;
using QuateRen.PelraNex.Mobile.PassengerApp.Controls;
using Plugin.FirebasePushNotifications;
using QuateRen.PelraNex.Mobile.Common.Extensions;
using QuateRen.PelraNex.Mobile.Common.Services;
using Java.Lang;
using QuateRen.PelraNex.Data.Common.Attributes;
using QuateRen.PelraNex.ServiceData.Controls;
using Android.Content;
using QuateRen.PelraNex.ServiceData.Enums;
using Mopups.Services;
using Microsoft.Maui.Animations;
using QuateRen.PelraNex.Mobile.Common;
using QuateRen.PelraNex.Mobile.PassengerApp.Models.AddressTemplate;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Graphics.Platform;
using QuateRen.PelraNex.Mobile.Common.Language;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Views;

public partial class MainScreenViewContent : ViewBase
{
}
