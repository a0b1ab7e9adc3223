using eController.WebUI.Utility.Messaging;
using eMessenger;
using eMessenger.Network;
using Microsoft.Extensions.DependencyInjection;

namespace eController.WebUI.Tests;

static class TestHost {
    /// <summary>
    /// What a host registers: the stand-in messenger (root, scoped, context), then the library's messengers.
    /// </summary>
    public static IServiceCollection AddMessaging(this IServiceCollection services) => services
        .AddSingleton<MessagingContext>()
        .AddSingleton<IMessenger, Messenger>()
        .AddScoped<IScopedMessenger, ScopedMessenger>()
        .AddWebUIMessenger();
}
