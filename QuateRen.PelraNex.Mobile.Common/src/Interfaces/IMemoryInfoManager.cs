/*
 * Supplies MemoryInfo for the device through a single call.
 */
using QuateRen.PelraNex.Mobile.Common.Entities;

namespace QuateRen.PelraNex.Mobile.Common.Interfaces
{
    public interface IMemoryInfoManager
    {
        MemoryInfo GetMemoryInfo();
    }
}
