/*
 * Renders FrameworkComponent subclasses with bUnit to check re-rendering on DataContext changes,
 * debounced rendering, detaching from INotifyPropertyChanged contexts, route lookup and raised UI
 * messages. The test context registers messaging through AddMessaging, so components can publish
 * on the user's scoped topic. CounterView shows DataContext.Count and exposes the protected
 * DebouncedRender and Raise methods. WatchedContext exposes its handler field, so attaching and
 * detaching can be observed.
 */
using System.ComponentModel;
using Bunit;
using eController.WebUI.Utility.DynamicComponent;
using eController.WebUI.Utility.Messaging;
using eMessenger;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.DependencyInjection;

namespace eController.WebUI.Tests;

[Route("/counter")]
public class CounterView : FrameworkComponent<CounterState> {
    /// <summary>
    /// Sequence number 0 is the only frame, so Markup is just the count text that the tests
    /// compare.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder) => builder.AddContent(0, DataContext.Count);

    public void RenderLater() => DebouncedRender(TimeSpan.FromMilliseconds(50));

    public void RaiseAll() {
        RaiseInformation("saved");
        RaiseWarning("careful", showInDialogBox: true);
        RaiseError(new InvalidOperationException("boom"));
    }
}

public class PlainView : FrameworkComponent;

[Route("")]
public class UnnamedRouteView : PlainView;

[Route("/item/{id}")]
public class ItemView : PlainView;

/// <summary>
/// The explicit add and remove accessors store handlers in a public field; once the last handler is
/// removed the field becomes null, which the tests check.
/// </summary>
public class WatchedContext : INotifyPropertyChanged {
    public PropertyChangedEventHandler? Handlers;
    public event PropertyChangedEventHandler? PropertyChanged { add => Handlers += value; remove => Handlers -= value; }
}

public class ComponentTests : BunitContext {
    public ComponentTests() => Services.AddMessaging();

    private IRenderedComponent<CounterView> RenderCounter(CounterState state) =>
        Render<CounterView>(p => p.Add(c => c.DataContext, state));

    [Fact]
    public void FrameworkComponent_renders_again_when_its_DataContext_changes() {
        var state = new CounterState();
        var cut = RenderCounter(state);

        // Setting Count raises PropertyChanged, which leads to the second render; WaitForAssertion
        // allows for that render arriving later.
        state.Count = 5;

        cut.WaitForAssertion(() => Assert.Equal("5", cut.Markup));
        Assert.Equal(2, cut.RenderCount);
    }

    [Fact]
    public void DebouncedRender_renders_once_after_the_delay() {
        var cut = RenderCounter(new CounterState());

        // Two calls inside 50 ms collapse into one render: the count stays 1 right away, reaches 2
        // after the delay, and is still 2 after another 200 ms.
        cut.Instance.RenderLater();
        cut.Instance.RenderLater();

        Assert.Equal(1, cut.RenderCount);
        cut.WaitForAssertion(() => Assert.Equal(2, cut.RenderCount));
        Thread.Sleep(200);
        Assert.Equal(2, cut.RenderCount);
    }

    [Fact]
    public void Dispose_and_a_new_DataContext_detach_from_the_old_one() {
        var first = new WatchedContext();
        var second = new WatchedContext();
        var cut = Render<PlainView>(p => p.Add(c => c.DataContext, first));
        Assert.NotNull(first.Handlers);

        // Rendering with a new DataContext unsubscribes from the first context and subscribes to
        // the second.
        cut.Render(p => p.Add(c => c.DataContext, second));
        Assert.Null(first.Handlers);
        Assert.NotNull(second.Handlers);

        // Disposing the component removes its handler from the current context.
        cut.Instance.Dispose();
        Assert.Null(second.Handlers);
    }

    [Fact]
    public void A_page_knows_its_route_and_type() {
        var cut = RenderCounter(new CounterState());

        // Page comes from the Route template, and Component is the runtime type.
        Assert.Equal("/counter", cut.Instance.Page);
        Assert.Equal(typeof(CounterView), cut.Instance.Component);
    }

    [Fact]
    public void Routes_without_a_template_use_the_type_name_and_route_values_throw() {
        // A type without a Route attribute gives null.
        Assert.Null(DynamicComponentBase.GetRouteFromType(typeof(PlainView)));
        // An empty template maps to the full type name with each '.' turned into '/'.
        Assert.Equal("eController/WebUI/Tests/UnnamedRouteView", DynamicComponentBase.GetRouteFromType(typeof(UnnamedRouteView)));
        // A template holding a route value such as {id} throws a plain Exception.
        Assert.Throws<Exception>(() => DynamicComponentBase.GetRouteFromType(typeof(ItemView)));
    }

    [Fact]
    public void Raised_messages_reach_a_subscriber_of_this_users_topic() {
        var received = new List<UiMessage>();
        // Resolved from the same Services the component uses, so it subscribes to the user topic
        // the component sends on.
        var user = (IMessenger)Services.GetRequiredService<IUserTopicScopedMessenger>();
        using var subscription = user.Subscribe(UiMessage.Topic, m => received.Add((UiMessage)m));
        var cut = RenderCounter(new CounterState());

        // Each Raise sends a UiMessage with the component type name as Source; only the warning
        // asks for a dialog box.
        cut.Instance.RaiseAll();

        Assert.Equal([
            (UiMessageLevel.Information, "saved", "CounterView", false),
            (UiMessageLevel.Warning, "careful", "CounterView", true),
            (UiMessageLevel.Error, "boom", "CounterView", false)],
            received.Select(m => (m.Level, m.Message, m.Source, m.InDialogBox)));
    }
}
