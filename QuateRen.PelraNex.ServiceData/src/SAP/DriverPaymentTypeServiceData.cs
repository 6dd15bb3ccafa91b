/*
 * Driver payment type: Cash 1 or BankTransfer 2.
 */
using QuateRen.PelraNex.CodeBackBone;

namespace QuateRen.PelraNex.ServiceData.DTOs.SAP
{
  public enum DriverPaymentTypeServiceData
  {
    Cash = 1,
    BankTransfer = 2
  }
}
