/*
 * Topic naming contracts: application-scoped names, extended with user-scoped names.
 */
namespace eController.WebUI.Utility.Messaging;

public interface IWebUITopics {
    string ApplicationTopicSegment { get; }
    string GetApplicationScopedTopic(string topic);
}

public interface IWebUIScopedTopics : IWebUITopics {
    string UserTopicSegment { get; }
    string GetUserScopedTopic(string topic);
}
