/*
 * Checks how the WebUI messengers build topics on the shared root messenger. The application topic
 * is the given topic joined with the MessagingContext OwnId, and the user topic adds a per-scope
 * segment. Root subscriptions on the expected joined topics record what arrives. The second test
 * uses two scopes to show that user topics differ per scope while the application segment is
 * shared. The last test covers UiMessage's copying builders and its ToString layout.
 */
using eController.WebUI.Utility.Messaging;
using eMessenger;
using eMessenger.Network;
using Microsoft.Extensions.DependencyInjection;

namespace eController.WebUI.Tests;

public class MessagingTests {
    [Fact]
    public void Every_messenger_sends_on_its_own_topic() {
        // validateScopes makes resolving a scoped service from the root provider throw, so the
        // scoped messengers are taken from the scope.
        using var services = new ServiceCollection().AddMessaging().BuildServiceProvider(validateScopes: true);
        using var scope = services.CreateScope();
        var root = services.GetRequiredService<IMessenger>();
        var id = services.GetRequiredService<MessagingContext>().OwnId.ToString();
        var user = scope.ServiceProvider.GetRequiredService<IWebUIScopedTopics>().UserTopicSegment;
        var received = new List<(string Topic, object Message)>();
        // For topic "t" the application topic is t/OwnId and the user topic is t/OwnId/user
        // segment.
        foreach (var topic in new[] { Topic.Join("t", id), Topic.Join("t", id, user) })
            root.Subscribe(topic, m => received.Add((topic, m)));

        ((IMessenger)services.GetRequiredService<IWebUITopicMessenger>()).Send("t", 1);
        ((IMessenger)scope.ServiceProvider.GetRequiredService<IWebUITopicScopedMessenger>()).Send("t", 2);
        ((IMessenger)scope.ServiceProvider.GetRequiredService<IUserTopicScopedMessenger>()).Send("t", 3);

        // Messages 1 and 2 both land on the application topic and only 3 reaches the user topic,
        // in send order.
        Assert.Equal([(Topic.Join("t", id), 1), (Topic.Join("t", id), 2), (Topic.Join("t", id, user), 3)], received);
        // The root topic messenger wraps the very singleton IMessenger resolved above.
        Assert.Same(root, ((ITopicMessenger)services.GetRequiredService<IWebUITopicMessenger>()).Messenger);
    }

    [Fact]
    public void Each_scope_gets_its_own_user_topic_and_hears_only_its_own_messages() {
        using var services = new ServiceCollection().AddMessaging().BuildServiceProvider(validateScopes: true);
        using var a = services.CreateScope();
        using var b = services.CreateScope();
        var topicsA = a.ServiceProvider.GetRequiredService<IWebUIScopedTopics>();
        var topicsB = b.ServiceProvider.GetRequiredService<IWebUIScopedTopics>();
        var userA = (IMessenger)a.ServiceProvider.GetRequiredService<IUserTopicScopedMessenger>();
        var userB = (IMessenger)b.ServiceProvider.GetRequiredService<IUserTopicScopedMessenger>();
        var heardByB = new List<object>();
        // B subscribes through its own user messenger, so A's message goes to another topic and is
        // not heard.
        userB.Subscribe("t", heardByB.Add);

        userA.Send("t", "for a");
        userB.Send("t", "for b");

        // A user segment is "U" followed by seven uppercase hex digits.
        Assert.Matches("^U[0-9A-F]{7}$", topicsA.UserTopicSegment);
        Assert.NotEqual(topicsA.GetUserScopedTopic("t"), topicsB.GetUserScopedTopic("t"));
        Assert.Equal(topicsA.ApplicationTopicSegment, topicsB.ApplicationTopicSegment);
        Assert.Equal(["for b"], heardByB);
    }

    [Fact]
    public void UiMessage_copies_leave_the_original_and_print_as_one_line() {
        var info = UiMessage.Info("hi");
        // Each With call and Raised return a new message, leaving info untouched; Raised also sets
        // Source and the timestamp.
        var copy = info.WithLevel(UiMessageLevel.Warning).WithMessage("ho").ShowInDialogBox()
            .Raised("Page", new DateTime(2026, 1, 2, 15, 4, 5, 6));

        Assert.Equal((UiMessageLevel.Information, "hi", null, false), (info.Level, info.Message, info.Source, info.InDialogBox));
        Assert.Equal((UiMessageLevel.Warning, "ho", "Page", true), (copy.Level, copy.Message, copy.Source, copy.InDialogBox));
        Assert.Equal(UiMessageLevel.Error, UiMessage.Error("x").Level);
        Assert.Equal(UiMessageLevel.Warning, UiMessage.Warning("x").Level);
        // The layout is the timestamp as yyyy.MM.dd HH:mm:ss.fff, an arrow, then level, source and
        // text in brackets, tab separated.
        Assert.Equal("2026.01.02 15:04:05.006\t --> \t[Warning]\t[Page]\tho", copy.ToString());
        // A message never raised has a null Source, printed as empty brackets.
        Assert.EndsWith("\t[Information]\t[]\thi", info.ToString());
        // RaisedIn takes the source name from the object's type, here Int32.
        Assert.Equal("Int32", info.RaisedIn((object)1).Source);
    }
}
