/*
 * Invoice 1 or Receipt 2; under DataContract, only EnumMember-marked values serialize.
 */
using System.Runtime.Serialization;

namespace QuateRen.PelraNex.ServiceData.DTOs.RideTransfer6x6.RideNotice
{
  [DataContract]
  public enum InvoiceType
  {
    [EnumMember] Invoice = 1,
    [EnumMember] Receipt = 2,
  }
}
