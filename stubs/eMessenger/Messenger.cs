// Stand-in for the outside eMessenger library, which no package registry serves: in-process messaging only.
namespace eMessenger;

/// <summary>
/// The root messenger of one process. Handlers run synchronously on the sending thread.
/// </summary>
public class Messenger : IMessenger {
    private readonly Dictionary<string, List<Action<object>>> _handlers = [];
    private readonly Lock _lock = new();

    public void Send(string topic, object message) {
        Action<object>[] handlers;
        lock (_lock)
            handlers = _handlers.TryGetValue(topic, out var list) ? [.. list] : [];
        foreach (var handler in handlers)
            handler(message);
    }

    public IDisposable Subscribe(string topic, Action<object> handler) {
        lock (_lock) {
            if (!_handlers.TryGetValue(topic, out var list))
                _handlers[topic] = list = [];
            list.Add(handler);
        }
        return new Subscription(() => {
            lock (_lock) {
                var list = _handlers[topic];
                if (list.Remove(handler) && list.Count == 0)
                    _handlers.Remove(topic);
            }
        });
    }
}

/// <summary>
/// Ends a subscription once, however often it is disposed.
/// </summary>
internal sealed class Subscription(Action unsubscribe) : IDisposable {
    private Action? _unsubscribe = unsubscribe;

    public void Dispose() => Interlocked.Exchange(ref _unsubscribe, null)?.Invoke();
}
