/*
 * Base for components that expose their runtime type and route. GetRouteFromType reads the first
 * RouteAttribute and returns null when there is none. When the template is empty, it falls back to
 * the type's full name with dots replaced by slashes. It throws for templates with parameters, so
 * "/item/{id}" fails.
 */
using Microsoft.AspNetCore.Components;

namespace eController.WebUI.Utility.DynamicComponent;

public abstract class DynamicComponentBase : MessageComponent, IDynamicComponent {
    public Type Component => this.GetType();
    public string? Page => GetRouteFromType(Component);

    public static string? GetRouteFromType(Type component) {
        var attributes = component.GetCustomAttributes(true);
        RouteAttribute? routeAttribute = attributes.OfType<RouteAttribute>().FirstOrDefault();
        if (routeAttribute == null) {
            return null;
        }
        string route = routeAttribute.Template;
        if (string.IsNullOrEmpty(route)) {
            route = component.FullName?.Replace('.', '/')!;
        }

        if (route.Contains('{')) {
            throw new Exception($"RouteAttribute for component '{component.Name}' contains route values. Route values are invalid for prerendering");
        }

        return route;
    }
}
