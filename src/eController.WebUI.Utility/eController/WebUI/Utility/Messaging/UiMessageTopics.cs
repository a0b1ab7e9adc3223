/*
 * Builds topic names by joining a topic with the application's own messaging id. User topics also
 * join a user segment, generated once per instance.
 */
using eMessenger;
using eMessenger.DependencyInjection;
using eMessenger.Network;

namespace eController.WebUI.Utility.Messaging;

internal class UiMessageTopics(MessagingContext messagingContext) : IWebUITopics {

    /// <summary>
    /// Holds the same value as ApplicationTopicSegment; this one is what gets joined into topic
    /// names.
    /// </summary>
    protected string ApplicationTopicSuffix { get; } = messagingContext.OwnId.ToString();

    public string ApplicationTopicSegment { get; } = messagingContext.OwnId.ToString();

    public string GetApplicationScopedTopic(string topic) => Topic.Join(topic, ApplicationTopicSuffix);
}

internal class UiMessageUserTopics : UiMessageTopics, IWebUIScopedTopics {

    public string UserTopicSegment { get; }
    protected string UserTopicSuffix { get; }

    public UiMessageUserTopics(MessagingContext messagingContext) : base(messagingContext) {
        // Next() is never negative, so X8 always gives eight hex digits. For example, 0x1A2B3C4D
        // becomes "1A2B3C4D", and dropping the first digit and adding the "U" prefix gives
        // "UA2B3C4D".
        string uid = Random.Shared.Next().ToString("X8");
        UserTopicSegment = "U" + uid[1..];

        UserTopicSuffix = Topic.Join(ApplicationTopicSuffix, UserTopicSegment);
    }

    public string GetUserScopedTopic(string topic) => Topic.Join(topic, UserTopicSuffix);
}
