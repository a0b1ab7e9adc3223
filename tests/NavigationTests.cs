/*
 * Checks that NavigationHistoryService keeps the newest 100 URIs, newest first, and records
 * nothing once disposed.
 */
using Bunit;
using eController.WebUI.Utility.Navigation;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;

namespace eController.WebUI.Tests;

public class NavigationTests : BunitContext {
    [Fact]
    public void History_is_newest_first_keeps_100_and_stops_after_dispose() {
        Services.UseNavigationHistory();
        var history = Services.GetRequiredService<NavigationHistoryService>();
        var navigation = Services.GetRequiredService<NavigationManager>();

        for (var i = 1; i <= 105; i++)
            navigation.NavigateTo($"/page/{i}");
        history.Dispose();
        navigation.NavigateTo("/after");

        // Of pages 1 to 105 the first five fall out, so the oldest kept is page 6; the later
        // /after navigation is absent because of the Dispose.
        Assert.Equal(100, history.History.Length);
        Assert.Equal(new Uri("http://localhost/page/105"), history.History[0]);
        Assert.Equal(new Uri("http://localhost/page/6"), history.History[^1]);
    }
}
