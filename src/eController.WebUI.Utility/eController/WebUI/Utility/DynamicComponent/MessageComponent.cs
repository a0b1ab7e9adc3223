/*
 * Component base with three injected messengers and helpers that publish UiMessage values. Each
 * helper builds a message at the matching level and stamps it with the source from
 * GetMessageSource, which is the runtime type name unless overridden. It then sets the dialog flag
 * and sends the message under UiMessage.Topic through the user-scoped messenger.
 */
using eController.WebUI.Utility.Messaging;

using eMessenger;

using Microsoft.AspNetCore.Components;

namespace eController.WebUI.Utility.DynamicComponent;

public abstract class MessageComponent : ComponentBase {
    [Inject]
    public required IUserTopicScopedMessenger UserTopicScopedMessenger { get; init; }

    [Inject]
    public required IWebUITopicScopedMessenger WebUITopicScopedMessenger { get; init; }

    [Inject]
    public required IScopedMessenger ScopedMessenger { get; init; }

    protected virtual void RaiseInformation(string txt, bool showInDialogBox = false) => RaiseMessage(UiMessage.Info(txt), showInDialogBox);
    protected virtual void RaiseWarning(string txt, bool showInDialogBox = false) => RaiseMessage(UiMessage.Warning(txt), showInDialogBox);
    protected virtual void RaiseError(string txt, bool showInDialogBox = false) => RaiseMessage(UiMessage.Error(txt), showInDialogBox);
    /// <summary>
    /// Only e.Message is sent; the stack trace and inner exceptions are dropped.
    /// </summary>
    protected virtual void RaiseError(Exception e, bool showInDialogBox = false) => RaiseMessage(UiMessage.Error(e.Message), showInDialogBox);
    protected virtual void RaiseMessage(UiMessage message, bool showInDialogBox = false) {
        ((IMessenger)UserTopicScopedMessenger).Send(UiMessage.Topic, message.RaisedIn(GetMessageSource()).ShowInDialogBox(showInDialogBox));
    }
    /// <summary>
    /// Override to report a source name other than the concrete type name.
    /// </summary>
    protected virtual string GetMessageSource() => this.GetType().Name;
}
