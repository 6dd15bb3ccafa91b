using QuateRen.PelraNex.Data.Common;
using QuateRen.PelraNex.Log;
using QuateRen.PelraNex.Mobile.Common.BaseClasses;
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.PassengerApp.Models;
using QuateRen.PelraNex.Mobile.Common.Views;
using QuateRen.PelraNex.Mobile.PassengerApp.ViewModels;
using QuateRen.PelraNex.ServiceData.Classes;
using Microsoft.Maui.Maps;
using static QuateRen.PelraNex.Mobile.Common.Entities.CommonMobileEnumValues;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Views;

public partial class FinancesView : ViewBase
{
}
