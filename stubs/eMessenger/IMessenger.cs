// Stand-in for the outside eMessenger library, which no package registry serves: in-process messaging only.
namespace eMessenger;

/// <summary>
/// Delivers a message to the handlers subscribed to exactly the same topic.
/// </summary>
public interface IMessenger {
    void Send(string topic, object message);

    /// <summary>
    /// The subscription ends when the returned object is disposed.
    /// </summary>
    IDisposable Subscribe(string topic, Action<object> handler);
}

/// <summary>
/// A messenger for one DI scope: its subscriptions end with the scope.
/// </summary>
public interface IScopedMessenger : IMessenger;
