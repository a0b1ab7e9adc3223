using System.Diagnostics.CodeAnalysis;

namespace eController.Util.DependencyInjection;

/// <summary>
/// Extension methods for <see cref="DynamicContainer"/> to simplify the registration of types and factories.
/// </summary>
/// <remarks>
/// These extensions provide generic ergonomic helpers that wrap the underlying <see cref="DynamicContainer.Register(Type, Type)"/>
/// and related methods so callers can register implementations, interface-to-implementation mappings, factories returning T,
/// or self-registration without manual Type wiring.
/// </remarks>
internal static class DynamicContainerExtensions
{
    /// <summary>
    /// Register an implementation type for a given interface/type T.
    /// </summary>
    /// <typeparam name="T">The interface or service type to register.</typeparam>
    /// <param name="container">The dynamic container instance.</param>
    /// <param name="type">The concrete implementation type that will be instantiated when T is resolved.</param>
    /// <returns>A non-nullable <see cref="DynamicContainer.IRegisteredType"/> representing the registration for configuration.</returns>
    public static DynamicContainer.IRegisteredType Register<T>(this DynamicContainer container, Type type)
        => container.Register(typeof(T), type);

    /// <summary>
    /// Register mapping TInterface -> TImplementation.
    /// </summary>
    /// <typeparam name="TInterface">The interface (service) type to register.</typeparam>
    /// <typeparam name="TImplementation">The concrete implementation type that implements/inherits <typeparamref name="TInterface"/>.</typeparam>
    /// <param name="container">The dynamic container instance.</param>
    /// <returns>A non-nullable <see cref="DynamicContainer.IRegisteredType"/> representing the registration for configuration.</returns>
    public static DynamicContainer.IRegisteredType Register<TInterface, TImplementation>(this DynamicContainer container)
        where TImplementation : TInterface
        => container.Register(typeof(TInterface), typeof(TImplementation));

    /// <summary>
    /// Register a factory that creates T (factory results are cast to T when resolving).
    /// </summary>
    /// <typeparam name="T">The service type to register. Callers pass a factory that returns a strongly-typed T to avoid manual casts.</typeparam>
    /// <param name="container">The dynamic container instance.</param>
    /// <param name="factory">Factory function that returns an instance of <typeparamref name="T"/>. The returned value will be cast to <typeparamref name="T"/> at resolution time.</param>
    /// <returns>A non-nullable <see cref="DynamicContainer.IRegisteredType"/> representing the registration for configuration.</returns>
    public static DynamicContainer.IRegisteredType Register<T>(this DynamicContainer container, Func<T> factory)
        => container.Register(typeof(T), () => factory()!);

    /// <summary>
    /// Self-register T.
    /// </summary>
    /// <remarks>
    /// Registers <typeparamref name="T"/> as a class or struct by registering an implementation type equal to <typeparamref name="T"/>.
    /// Cannot be used for interfaces.
    /// </remarks>
    /// <typeparam name="T">The service and implementation type to register. Must be instantiable (cannot be an interface or abstract type).</typeparam>
    /// <param name="container">The dynamic container instance.</param>
    /// <returns>A non-nullable <see cref="DynamicContainer.IRegisteredType"/> representing the registration for configuration.</returns>
    public static DynamicContainer.IRegisteredType Register<T>(this DynamicContainer container)
        => container.Register(typeof(T), typeof(T));
}
