using eController.WebUI.PlugIn;
using eController.WebUI.Utility.Messaging;
using eController.WebUI.Utility.StateManagement;
using eController.WebUI.Utility.WebLoader;
using eMessenger;
using eMessenger.Network;
using Example;
using Example.Components;

var builder = WebApplication.CreateBuilder(args);
// Serves the libraries' static files (_content/...) from the build output, whatever the environment.
builder.WebHost.UseStaticWebAssets();
builder.Services.AddRazorComponents().AddInteractiveServerComponents();
builder.Services
    .AddSingleton<MessagingContext>()
    .AddSingleton<IMessenger, Messenger>()
    .AddScoped<IScopedMessenger, ScopedMessenger>()
    .AddWebUIMessenger()
    .AddJsLoadService()
    .AddScoped<StateManager>();

var app = builder.Build();

// This app is the host of server extension modules: it creates each one and calls its hooks.
ServerExtensionService module = new ExampleModule();
await module.Configure(app);
using (var scope = app.Services.CreateScope())
    await module.ConfigureScope(scope.ServiceProvider);

app.UseAntiforgery();
app.MapStaticAssets();
app.MapRazorComponents<App>().AddInteractiveServerRenderMode();
app.Run();
