/*
 * Read, Unread and Deleted message states, tagged with the UserMessageState_Caption caption key.
 */
using QuateRen.PelraNex.CodeBackBone;

namespace QuateRen.PelraNex.ServiceData.DTOs.Brand
{
  [Caption("UserMessageState_Caption")]
  [GenerateCaption]
  public enum UserMessageState
  {
    Read = 1,
    Unread = 2,
    Deleted = 3
  }
}
