// Stands in for Microsoft.Maui.Controls.MessagingCenter (public in MAUI 8, internal in MAUI 10): a small message hub.
// A message reaches the subscriptions made with the same message name and the same sender/argument type arguments.
namespace Microsoft.Maui.Controls;

public class MessagingCenter
{
    private readonly List<(string Message, Type Sender, Type Args, Action<object, object> Callback)> _subscriptions = new();

    public static MessagingCenter Instance { get; } = new();

    public void Send<TSender>(TSender sender, string message) where TSender : class
        => Deliver(message, typeof(TSender), null, sender, null);

    public void Subscribe<TSender>(object subscriber, string message, Action<TSender> callback) where TSender : class
        => Add(message, typeof(TSender), null, (sender, _) => callback((TSender)sender));

    public static void Send<TSender, TArgs>(TSender sender, string message, TArgs args) where TSender : class
        => Instance.Deliver(message, typeof(TSender), typeof(TArgs), sender, args);

    public static void Subscribe<TSender, TArgs>(object subscriber, string message, Action<TSender, TArgs> callback) where TSender : class
        => Instance.Add(message, typeof(TSender), typeof(TArgs), (sender, args) => callback((TSender)sender, (TArgs)args));

    /// <summary>
    /// The subscriber argument is ignored and every subscription is kept for good, unlike MAUI,
    /// which holds subscribers weakly and lets them unsubscribe.
    /// </summary>
    private void Add(string message, Type sender, Type args, Action<object, object> callback)
    {
        lock (_subscriptions)
            _subscriptions.Add((message, sender, args, callback));
    }

    private void Deliver(string message, Type sender, Type args, object senderValue, object argsValue)
    {
        Action<object, object>[] callbacks;
        lock (_subscriptions)
            callbacks = _subscriptions.Where(s => s.Message == message && s.Sender == sender && s.Args == args).Select(s => s.Callback).ToArray();
        foreach (var callback in callbacks)
            callback(senderValue, argsValue);
    }
}
