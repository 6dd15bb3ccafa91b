namespace QuateRen.PelraNex.Mobile.Common.Tasks;

/// <summary>
/// Back-off for a failing sender: the wait doubles with each failed iteration, from 5 s up to 5 min.
/// </summary>
public class DelayConfiguration
{
    private static readonly TimeSpan FirstDelay = TimeSpan.FromSeconds(5);
    private static readonly TimeSpan MaximumDelay = TimeSpan.FromMinutes(5);

    private int _iteration;

    public void IncreaseIteration() => Interlocked.Increment(ref _iteration);

    public void ResetIteration() => Interlocked.Exchange(ref _iteration, 0);

    public TimeSpan GetDelay()
    {
        double seconds = FirstDelay.TotalSeconds * Math.Pow(2, Math.Max(0, Volatile.Read(ref _iteration) - 1));
        return TimeSpan.FromSeconds(Math.Min(seconds, MaximumDelay.TotalSeconds));
    }
}
