using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using Microsoft.Extensions.DependencyInjection;

namespace System;

/// <summary>
/// Extensions for Services which allow property-to-service injection via attributes.
/// </summary>
/// <remarks>
/// Moved from the ASP.Net_Common project to the WebUI.Util project because the ASP.Net_Common project is a
/// shared project and thus <i>Microsoft.Extensions.DependencyInjection.Abstractions</i> is not available.
///
/// (This only permitted in WebUI-Class projects)
/// </remarks>
internal static class InjectionExtensions
{
    /// <summary>
    /// Attributes are matched by simple type name only, so any class named InjectAttribute, in any
    /// namespace, marks a property for injection.
    /// </summary>
    internal const string InjectAttributeName = "InjectAttribute";
    /// <summary>
    /// Covers instance members of every visibility; static properties are never injected.
    /// </summary>
    internal const BindingFlags FindAll = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    public static T Construct<T>(this IServiceProvider services) =>
        (T)Construct(services, typeof(T));

    public static object Construct(this IServiceProvider services, Type type)
    {
        var constructor = FindBestConstructor(type);
        return Construct(services, constructor);
    }

    public static T Construct<T>(this IServiceProvider services, InjectionInfo injectionInfo) =>
        (T)Construct(services, injectionInfo);

    public static object Construct(this IServiceProvider services, InjectionInfo injectionInfo) =>
        Construct(services, injectionInfo.MainConstructor);

    public static T Construct<T>(this IServiceProvider services, ConstructorInfo constructor) =>
        (T)Construct(services, constructor);

    /// <summary>
    /// Every constructor parameter must be registered, because GetRequiredService throws otherwise.
    /// Optional parameter defaults are not used.
    /// </summary>
    public static object Construct(this IServiceProvider services, ConstructorInfo constructor)
    {
        // ActivatorUtilities also supports construction of internal types, but we don't want to use that here.

        // Per type always use the same constructor.
        var args = constructor.GetParameters().Select(p => services.GetRequiredService(p.ParameterType)).ToArray();

        // [Inject] properties are filled only after the constructor has run, so the constructor
        // sees them unset.
        var obj = constructor.Invoke(args);

        // Inject properties with [Inject] attribute.
        InjectByAttribute(services, obj);

        return obj;
    }

    /// <summary>
    /// Injects properties with [Inject] attribute.
    /// </summary>
    private static void InjectByAttribute(this IServiceProvider services, object obj)
    {
        NullabilityInfoContext? nullabilityContext = null;
        var type = obj.GetType();

        // Private properties declared on base classes are not returned here and are not injected.
        foreach (PropertyInfo prop in type.GetProperties(FindAll))
        {
            // Search for custom attribute by name, not actual type!
            // This makes it possible for users to use their own [Inject] attributes.
            if (prop.CustomAttributes.Any(attr => attr.AttributeType.Name == InjectAttributeName) == false)
                continue;

            // This is an optional lookup. When no service is registered, the property's
            // nullability below decides what happens.
            var instance = services.GetService(prop.PropertyType);
            if (instance != null)
            {
                // Successfully resolved, inject
                InitProperty(prop, type, obj, instance);
            }
            else
            {
                // No instance found, if nullable, inject null, otherwise throw.
                nullabilityContext ??= new NullabilityInfoContext();
                var nullability = nullabilityContext.Create(prop);

                // A get-only property has no setter whose nullability could be read, so its read
                // nullability decides.
                var state = prop.SetMethod == null ? nullability.ReadState : nullability.WriteState;
                switch (state)
                {
                    case NullabilityState.NotNull:
                        throw new InvalidOperationException($"No service for declaration '{prop.PropertyType.Name} {prop.Name}' has been registered.");
                    case NullabilityState.Nullable:
                        // Sets null for reference types and Nullable<T>, and a new default
                        // instance for other value types.
                        InitProperty(prop, type, obj, prop.PropertyType.GetDefaultValue());
                        break;
                    // Code with nullable annotations off leaves the property as the constructor
                    // left it.
                    case NullabilityState.Unknown:
                    default:
                        // If state is unknown, leave it be.
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Get-only auto-properties are written through the compiler's backing field. That field is
    /// looked up on objType, so one declared privately in a base class is not found and this
    /// throws.
    /// </summary>
    private static void InitProperty(PropertyInfo prop, Type objType, object obj, object? value)
    {
        if (prop.SetMethod != null)
            prop.SetValue(obj, value);
        else
        {
            // get backing field
            var backingField = objType.GetField($"<{prop.Name}>k__BackingField", FindAll);
            if (backingField != null)
                backingField.SetValue(obj, value);
            else
                throw new InvalidOperationException($"Declaration '{prop.PropertyType.Name} {prop.Name}' has no setter method or implicit backing field.");
        }
    }

    /// <summary>
    /// A constructor marked ActivatorUtilitiesConstructor wins. Otherwise the first public
    /// constructor is used, then the first non-public one, with reflection order deciding among
    /// equals. A type without instance constructors makes First throw.
    /// </summary>
    public static ConstructorInfo FindBestConstructor(Type type)
    {
        var ctors = type.GetConstructors(FindAll);

        var defined = ctors.FirstOrDefault(ctor => ctor.IsDefined(typeof(ActivatorUtilitiesConstructorAttribute)));
        if (defined != null)
            return defined;
        return ctors.OrderBy(x => x.IsPublic ? 0 : 1).First();
    }
}

/// <summary>
/// Information about <see cref="InjectionExtensions.Construct(IServiceProvider, InjectionInfo)"/>
/// </summary>
internal class InjectionInfo
{
    public ConstructorInfo MainConstructor { get; }

    public IReadOnlyCollection<InjectionPart> InitList { get; }

    private InjectionInfo(ConstructorInfo mainConstructor, IReadOnlyCollection<InjectionPart> initList)
    {
        MainConstructor = mainConstructor;
        InitList = initList;
    }

    public static InjectionInfo OfType(Type type)
    {
        var constructor = InjectionExtensions.FindBestConstructor(type);
        return OfType(type, constructor);
    }

    /// <summary>
    /// Lists what Construct would request, in the same order, without creating anything. The assert
    /// runs in debug builds only.
    /// </summary>
    public static InjectionInfo OfType(Type type, ConstructorInfo constructor)
    {
        Debug.Assert(constructor.DeclaringType == type, "Constructor does not belong to the given type");

        var initList = new List<InjectionPart>();

        // Constructor parameters come first, then [Inject] properties, matching the order
        // Construct resolves them.
        initList.AddRange(
            constructor.GetParameters().Select(x => new InjectionPart(x.ParameterType, InjectionPartKind.Constructor))
        );

        initList.AddRange(
            type.GetProperties(InjectionExtensions.FindAll)
            .Where(prop => prop.CustomAttributes.Any(attr => attr.AttributeType.Name == InjectionExtensions.InjectAttributeName))
            .Select(x => new InjectionPart(x.PropertyType, InjectionPartKind.InjectAttribute))
        );

        return new InjectionInfo(constructor, initList);
    }
}

internal record InjectionPart(Type InjectedType, InjectionPartKind Kind);
