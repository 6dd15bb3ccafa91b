/*
 * Reports current memory use as two numbers, passed to MemoryInfo in this order. The first is the
 * Java heap in use, computed as the runtime's total memory minus its free memory. The second is
 * the native heap allocated size minus the native heap free size. Example: a 64 MB total with 24
 * MB free gives 40 MB for the first number.
 */
using Android.OS;
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.Interfaces;
using Java.Lang;
using Runtime = Java.Lang.Runtime;

namespace QuateRen.PelraNex.Mobile.Common.Platforms.Androidd.Managers;

/// <summary>
/// The memory info manager.
/// </summary>
public class MemoryInfoManager : IMemoryInfoManager
{
    /// <summary>
    /// Gets the memory info.
    /// </summary>
    /// <returns>The <see cref="MemoryInfo"/>.</returns>
    public MemoryInfo GetMemoryInfo()
    {
        var nativeHeapAllocatedSize = Debug.NativeHeapAllocatedSize;
        var nativeHeapFreeSize = Debug.NativeHeapFreeSize;

        var runtime = Runtime.GetRuntime();
        var totalMemory = runtime.TotalMemory();
        var freeMemory = runtime.FreeMemory();

        return new MemoryInfo((totalMemory - freeMemory), nativeHeapAllocatedSize - nativeHeapFreeSize);
    }
}
