/*
 * Backs the popup that shows bank-transfer details for an unpaid ride. The constructor copies the
 * brand name, account number and transfer description from the given UnpaidRide into bindable
 * properties. CloseCommand removes the popup from the Mopups stack.
 */
using Microsoft.Maui.Controls;
using QuateRen.PelraNex.Mobile.Common.ViewModels;
using QuateRen.PelraNex.Mobile.PassengerApp.Views.Popups;
using QuateRen.PelraNex.ServiceData.DTOs.CustomerRide.PendingRide;
using QuateRen.PelraNex.Mobile.Common.Extensions;

namespace QuateRen.PelraNex.Mobile.PassengerApp.ViewModels;

internal class UnpaidRideBankTransferPopupViewModel : QuateRen.PelraNex.Mobile.Common.ViewModels.ViewModel
{
    #region private backings
    private string _brandName;
    private string _brandBankAccountNumber;
    private string _bankTransferDescriptionInfo;
    private Command? _closeCommand;
    #endregion

    #region public props
    public string BrandName
    {
        get => _brandName;
        set
        {
            SetProperty(ref _brandName, value);
        }
    }

    public string BrandBankAccountNumber
    {
        get => _brandBankAccountNumber;
        set
        {
            SetProperty(ref _brandBankAccountNumber, value);
        }
    }

    public string BankTransferDescriptionInfo
    {
        get => _bankTransferDescriptionInfo;
        set
        {
            SetProperty(ref _bankTransferDescriptionInfo, value);
        }
    }
    #endregion

    #region ctor
    /// <summary>
    /// The values are copied once, so later changes to unpaidRide are not reflected. A null
    /// unpaidRide throws on the first property read.
    /// </summary>
    public UnpaidRideBankTransferPopupViewModel(UnpaidRide unpaidRide)
    {
        BrandName = unpaidRide.BrandName;
        BrandBankAccountNumber = unpaidRide.BrandBankAccountNumber;
        BankTransferDescriptionInfo = unpaidRide.BankTransferDescriptionInfo;
    }
    #endregion

    #region commands
    /// <summary>
    /// The command parameter is ignored, and executing the command always closes the popup.
    /// </summary>
    public Command CloseCommand => _closeCommand ??= new Command(
        execute: (rideFinancialTransactionId) =>
        {
            ClosePopup();
        }
    );
    #endregion

    #region private methods
    private void ClosePopup()
    {
        // Pops the most recent UnpaidRideBankTransferPopup with animation without awaiting the
        // task. The null-conditional skips the call when MopupService.Instance is null.
        Mopups.Services.MopupService.Instance?.PopLastByTypeAsync<UnpaidRideBankTransferPopup>(true);
    }
    #endregion
}
