/*
 * Three order sources: the customer application and normal or pre-order dispatcher orders,
 * numbered 1 to 3.
 */
using QuateRen.PelraNex.CodeBackBone;

namespace QuateRen.PelraNex.ServiceData.DTOs.Common
{
	/// <summary>
	/// Rendelő típusa
	/// </summary>
  [Caption("DispoType_Caption")]
  [GenerateCaption]
  [EnumJavaScriptSource(true)]
  public enum DispoTypeDTO
  {
    CustomerApplication = 1,
    DispatcherNormal = 2,
    DispatcherPreOrder = 3
  }
}
