// Stand-in for the outside eMessenger library, which no package registry serves: in-process messaging only.
namespace eMessenger;

/// <summary>
/// Sends and subscribes through the root messenger and ends its own subscriptions when the DI scope
/// disposes it.
/// </summary>
public sealed class ScopedMessenger(IMessenger messenger) : IScopedMessenger, IDisposable {
    private readonly List<IDisposable> _subscriptions = [];

    public void Send(string topic, object message) => messenger.Send(topic, message);

    public IDisposable Subscribe(string topic, Action<object> handler) {
        var subscription = messenger.Subscribe(topic, handler);
        lock (_subscriptions)
            _subscriptions.Add(subscription);
        return subscription;
    }

    public void Dispose() {
        lock (_subscriptions) {
            foreach (var subscription in _subscriptions)
                subscription.Dispose();
            _subscriptions.Clear();
        }
    }
}
