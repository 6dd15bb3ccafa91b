namespace QuateRen.PelraNex.Mobile.Common.Interfaces
{
    /// <summary>
    /// Marks what a PollFactory task's executing action returns to its callback.
    /// </summary>
    public interface IPollFactoryResult
    {
    }
}
