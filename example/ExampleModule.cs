using eController.WebUI.PlugIn;

namespace Example;

/// <summary>
/// A server extension module: Configure adds the /extension endpoint, ConfigureScope logs that it ran.
/// </summary>
public class ExampleModule : ServerExtensionService {
    public override Task Configure(IApplicationBuilder app) {
        app.Map("/extension", branch => branch.Run(context => context.Response.WriteAsync("Configured by ExampleModule")));
        return Task.CompletedTask;
    }

    public override Task ConfigureScope(IServiceProvider services) {
        services.GetRequiredService<ILogger<ExampleModule>>().LogInformation("ExampleModule configured a service scope");
        return Task.CompletedTask;
    }
}
