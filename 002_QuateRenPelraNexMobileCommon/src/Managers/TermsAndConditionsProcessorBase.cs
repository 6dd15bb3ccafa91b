namespace QuateRen.PelraNex.Mobile.Common.Managers
{
    /// <summary>
    /// Base of the app's terms-and-conditions processors; each drops its own event subscribers.
    /// </summary>
    public abstract class TermsAndConditionsProcessorBase
    {
        protected abstract void UnsubscribeFromEvents();
    }
}
