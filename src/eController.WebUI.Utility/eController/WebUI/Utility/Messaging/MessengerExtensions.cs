/*
 * Registers the web UI messaging services. Application topics and the plain topic messenger are
 * singletons. User topics and both scoped messengers are scoped, so each scope gets its own user
 * segment.
 */
using Microsoft.Extensions.DependencyInjection;

namespace eController.WebUI.Utility.Messaging;

public static class MessengerExtensions {
    public static IServiceCollection AddWebUIMessenger(this IServiceCollection services) {
        return services
            .AddScoped<IWebUITopicScopedMessenger, WebUITopicScopedMessenger>()
            .AddScoped<IUserTopicScopedMessenger, UserTopicScopedMessenger>()
            .AddSingleton<IWebUITopicMessenger, WebUITopicMessenger>()
            .AddScoped<IWebUIScopedTopics, UiMessageUserTopics>()
            .AddSingleton<IWebUITopics, UiMessageTopics>();
    }
}
