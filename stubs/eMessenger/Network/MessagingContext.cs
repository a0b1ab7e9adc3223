// Stand-in for the outside eMessenger library, which no package registry serves: in-process messaging only.
namespace eMessenger.Network;

/// <summary>
/// This process's place in the messaging network; OwnId is new for every context.
/// </summary>
public class MessagingContext {
    public Guid OwnId { get; } = Guid.NewGuid();
}
