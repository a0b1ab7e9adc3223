/*
 * Runs a ServerExtensionService's Configure and ConfigureScope hooks the way a host does. It then
 * checks the status code of a request sent through the built pipeline. TeapotModule adds a
 * terminal middleware, while EmptyModule keeps the base defaults.
 */
using eController.WebUI.PlugIn;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;

namespace eController.WebUI.Tests;

public class EmptyModule : ServerExtensionService;

public class TeapotModule : ServerExtensionService {
    public override Task Configure(IApplicationBuilder app) {
        app.Run(context => {
            context.Response.StatusCode = StatusCodes.Status418ImATeapot;
            return Task.CompletedTask;
        });
        return Task.CompletedTask;
    }
}

public class PlugInTests {
    /// <summary>
    /// The pipeline is built after both hooks have run, so anything Configure added is in it;
    /// ConfigureScope gets a scope that is disposed right afterwards.
    /// </summary>
    private static async Task<int> StatusAfterHostCalls(ServerExtensionService module) {
        using var services = new ServiceCollection().BuildServiceProvider();
        var app = new ApplicationBuilder(services);
        await module.Configure(app);
        using (var scope = services.CreateScope())
            await module.ConfigureScope(scope.ServiceProvider);
        var context = new DefaultHttpContext();
        await app.Build()(context);
        return context.Response.StatusCode;
    }

    [Fact]
    public async Task The_host_runs_a_modules_hooks_and_the_defaults_change_nothing() {
        Assert.Equal(StatusCodes.Status418ImATeapot, await StatusAfterHostCalls(new TeapotModule()));
        // With nothing added, ApplicationBuilder's final step answers 404, which shows that the
        // default hooks register no middleware.
        Assert.Equal(StatusCodes.Status404NotFound, await StatusAfterHostCalls(new EmptyModule()));
    }
}
