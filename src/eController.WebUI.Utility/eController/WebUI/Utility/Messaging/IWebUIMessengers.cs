namespace eController.WebUI.Utility.Messaging;

/// <summary>
/// Sends on the current user's scoped topic; cast to eMessenger.IMessenger to send or subscribe.
/// </summary>
public interface IUserTopicScopedMessenger;

/// <summary>
/// Sends on the application topic through the scoped messenger.
/// </summary>
public interface IWebUITopicScopedMessenger;

/// <summary>
/// Sends on the application topic through the root messenger.
/// </summary>
public interface IWebUITopicMessenger;
