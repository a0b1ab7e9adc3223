/*
 * Holds one instance per State type. Each instance is created through the service provider's
 * Construct extension on first registration and disposed along with the manager. RegisterState
 * throws on a duplicate, Get throws KeyNotFoundException for an unregistered type, and
 * GetOrRegister creates the instance on demand.
 */
using eController.WebUI.Utility.DynamicComponent;

namespace eController.WebUI.Utility.StateManagement;

public class StateManager(IServiceProvider serviceProvider) : IDisposable {
    private readonly Dictionary<Type, object> _states = new();

    public StateManager RegisterState<T>() where T : State {
        if (_states.ContainsKey(typeof(T)))
            throw new InvalidDataException($"Type {typeof(T).Name} is already registered");
        Register<T>();
        return this;
    }

    public T Get<T>() where T : State
        => (T)_states[typeof(T)];

    public T GetOrRegister<T>() where T : State {
        if (!_states.TryGetValue(typeof(T), out object? v))
            v = Register<T>();
        return (T)v;
    }

    private object Register<T>() where T : State {
        var state = serviceProvider.Construct(typeof(T));
        _states[typeof(T)] = state;
        return state;
    }

    public void Dispose() {
        // Copying to an array first means disposing cannot alter the collection while it is being
        // enumerated.
        foreach (var item in _states.Values.OfType<IDisposable>().ToArray())
            item.Dispose();
    }
}
