/*
 * Records each location change reported by NavigationManager into a queue capped at the 100 most
 * recent URIs, and History returns a snapshot newest first. The location at construction is not
 * recorded, because only changes are captured. It is registered as scoped, so each scope keeps its
 * own history, and Dispose unsubscribes from the event.
 */
using System.Collections.Immutable;

using Microsoft.AspNetCore.Components;

using Microsoft.Extensions.DependencyInjection;

namespace eController.WebUI.Utility.Navigation;

public class NavigationHistoryService : IDisposable {
    private readonly NavigationManager _nav;
    private readonly Queue<Uri> _history = new();

    public ImmutableArray<Uri> History => _history.Reverse().ToImmutableArray();

    public NavigationHistoryService(NavigationManager nav) {
        nav.LocationChanged += LocationHasChanged;
        _nav = nav;
    }

    private void LocationHasChanged(object? sender, Microsoft.AspNetCore.Components.Routing.LocationChangedEventArgs e) {
        _history.Enqueue(new Uri(e.Location));

        // Drops the oldest entries so that no more than 100 are kept.
        while (_history.Count > 100) {
            _ = _history.Dequeue();
        }
    }

    public void Dispose() {
        _nav.LocationChanged -= LocationHasChanged;
    }
}

public static class NavigationHistoryServiceExtension {
    public static void UseNavigationHistory(this IServiceCollection services) {
        services.AddScoped<NavigationHistoryService>();
    }
}
