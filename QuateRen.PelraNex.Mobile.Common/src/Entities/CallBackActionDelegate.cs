/*
 * Synchronous callback that receives a poll factory result.
 */
using QuateRen.PelraNex.Mobile.Common.Interfaces;

namespace QuateRen.PelraNex.Mobile.Common.Entities
{
    public delegate void CallBackActionDelegate(IPollFactoryResult result);

}
