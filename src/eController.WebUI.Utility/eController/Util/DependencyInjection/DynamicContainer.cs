namespace eController.Util.DependencyInjection;

/// <summary>
/// Maps service types to an implementation type or a factory. A later registration of the same
/// service type replaces the earlier one.
/// </summary>
internal class DynamicContainer
{
    public interface IRegisteredType;

    private sealed record RegisteredType(Type ServiceType, Type? ImplementationType, Func<object>? Factory) : IRegisteredType;

    private readonly Dictionary<Type, RegisteredType> _registrations = [];

    public IRegisteredType Register(Type serviceType, Type implementationType)
        => _registrations[serviceType] = new(serviceType, implementationType, null);

    public IRegisteredType Register(Type serviceType, Func<object> factory)
        => _registrations[serviceType] = new(serviceType, null, factory);
}
