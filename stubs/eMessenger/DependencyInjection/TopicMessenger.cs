// Stand-in for the outside eMessenger library, which no package registry serves: in-process messaging only.
namespace eMessenger.DependencyInjection;

/// <summary>
/// Sends and subscribes through the router on the topic that GetTopic makes of the given one.
/// </summary>
public abstract class TopicMessenger(IMessenger router) : IMessenger {
    public IMessenger Messenger { get; } = router;

    protected abstract string GetTopic(string topic);

    public void Send(string topic, object message) => Messenger.Send(GetTopic(topic), message);

    public IDisposable Subscribe(string topic, Action<object> handler) => Messenger.Subscribe(GetTopic(topic), handler);
}

/// <summary>
/// A topic messenger over the scoped messenger, so its subscriptions end with the scope.
/// </summary>
public abstract class ScopedTopicMessenger(IScopedMessenger router) : TopicMessenger(router);
