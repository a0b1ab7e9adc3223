/*
 * Three topic messengers that differ only in their GetTopic override. The user-scoped one adds the
 * application and user segment. The two application-scoped ones add the application segment; one
 * is built on the scoped router and the other on the plain messenger. Each exposes its underlying
 * messenger through ITopicMessenger.
 */
using eMessenger;
using eMessenger.DependencyInjection;

namespace eController.WebUI.Utility.Messaging;

public interface ITopicMessenger {
    IMessenger Messenger { get; }
}

internal class UserTopicScopedMessenger(IScopedMessenger router, IWebUIScopedTopics topics) : ScopedTopicMessenger(router), IUserTopicScopedMessenger, ITopicMessenger {
    protected override string GetTopic(string topic) => topics.GetUserScopedTopic(topic);
    IMessenger ITopicMessenger.Messenger => base.Messenger;
}

internal class WebUITopicScopedMessenger(IScopedMessenger router, IWebUITopics topics) : ScopedTopicMessenger(router), IWebUITopicScopedMessenger, ITopicMessenger {
    protected override string GetTopic(string topic) => topics.GetApplicationScopedTopic(topic);
    IMessenger ITopicMessenger.Messenger => base.Messenger;
}

internal class WebUITopicMessenger(IMessenger router, IWebUITopics topics) : TopicMessenger(router), IWebUITopicMessenger, ITopicMessenger {
    protected override string GetTopic(string topic) => topics.GetApplicationScopedTopic(topic);
    IMessenger ITopicMessenger.Messenger => base.Messenger;
}
