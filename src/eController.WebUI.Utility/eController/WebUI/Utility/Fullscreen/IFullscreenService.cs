using Microsoft.AspNetCore.Components;

namespace eController.WebUI.Utility.Fullscreen;

/// <summary>
/// Carries the new state after a fullscreen change.
/// </summary>
public class FullscreenChangedEventArgs {
    public required bool IsFullscreenActive { get; set; }
}

/// <summary>
/// Raised through FullscreenChanged with the state after the change.
/// </summary>
public delegate void FullscreenChangedEventHandler(object sender, FullscreenChangedEventArgs e);

public interface IFullscreenService {
    event FullscreenChangedEventHandler FullscreenChanged;
    /// <summary>
    /// Indicates whether it is currently displayed on fullscreen
    /// </summary>
    bool IsFullscreenActive { get; }
    /// <summary>
    /// Indicates the Type of the current fullscreen ui component. Null, if fullscreen is inactive
    /// </summary>
    Type? FullscreenType { get; }
    /// <summary>
    /// Indicates the parameters for the current fullscreen ui component. Is empty, if fullscreen is inactive.
    /// </summary>
    IDictionary<string, object> FullscreenTypeParameters { get; }

    void ShowFullscreen<T>(IDictionary<string, object> parameters) where T : IComponent;
    void ShowCurrentPageFullscreen();
    void DisableFullscreen();
}
