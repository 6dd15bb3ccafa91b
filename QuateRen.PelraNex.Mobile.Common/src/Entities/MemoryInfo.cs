/*
 * Immutable pair of managed and native heap sizes in bytes, with their sum and a megabyte summary
 * string.
 */
namespace QuateRen.PelraNex.Mobile.Common.Entities
{
  /// <summary>
  /// Platform-independent struct that holds memory infomations.
  /// </summary>
  public class MemoryInfo
  {
    public MemoryInfo(long managedHeapInBytes, long nativeHeapInBytes)
    {
      this.ManagedHeapInBytes = managedHeapInBytes;
      this.NativeHeapInBytes = nativeHeapInBytes;
    }

    public long ManagedHeapInBytes { get; }
    public long NativeHeapInBytes { get; }
    public long TotalInBytes => ManagedHeapInBytes + NativeHeapInBytes;

    public override string ToString()
    {
      // Divides by 2^20 and rounds to two decimals, e.g. 1,572,864 bytes gives 1.5 MB; Invariant
      // keeps the decimal point fixed regardless of culture.
      static double BytesToMegabytes(long byteCount) => Math.Round(byteCount / Math.Pow(2, 20), 2);
      return FormattableString.Invariant($"{{ Total={BytesToMegabytes(TotalInBytes)} MB | Managed={BytesToMegabytes(ManagedHeapInBytes)} MB | Native={BytesToMegabytes(NativeHeapInBytes)} MB }}");
    }
  }
}
