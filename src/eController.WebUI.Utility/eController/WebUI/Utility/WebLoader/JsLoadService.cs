using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;

namespace eController.WebUI.Utility.WebLoader;

/// <summary>
/// Service for dynamically loading JavaScript and CSS at runtime.
/// </summary>
/// <typeparam name="TMarker">
/// A marker type whose assembly contains the JavaScript files to be loaded.
/// Typically implemented as an empty class within the target assembly.
/// </typeparam>
/// <remarks>
/// This service allows runtime loading of JavaScript and CSS files, which is useful for:
/// - Dynamic UI component loading
/// - On-demand feature activation
/// - Reducing initial page load time by loading scripts only when needed
///
/// The loader uses JavaScript Interop to inject the scripts into the DOM, leveraging the browser's
/// native script loading mechanics.
///
/// File paths are resolved relative to the project root during development, and from the assembly
/// root during deployment.
///
/// Example usage for a calendar component library:
/// <code>
/// @inject IJsLoadService&lt;MyCalendarMarker&gt; JsLoader;
///
/// private async Task LoadCalendarScripts()
/// {
///     await JsLoader.LoadJsAsync(
///         "js/calendar.js",
///         "js/calendar-utils.js"
///     );
///
///     await JsLoader.LoadCssAsync(
///         "css/calendar.css",
///         "css/calendar-theme.css"
///     );
/// }
/// </code>
/// </remarks>
internal class JsLoadService<TMarker>(ILogger<JsLoadService<TMarker>> logger, IJSRuntime js)
    : IJsLoadService<TMarker>
{
    /// <summary>
    /// The marker's assembly name is the folder under _content where a Razor class library's static
    /// files are served.
    /// </summary>
    private readonly string _moduleName = typeof(TMarker).Assembly.GetName().Name!;

    public Task LoadContentAsync(string data, ContentType type)
    {
        // Only URL types are rewritten; inline code passes through unchanged. Strings starting
        // with "_content" or "/" are kept as given, so "/js/a.js" stays site-rooted. For assembly
        // My.Lib, "js/a.js" becomes "_content/My.Lib/js/a.js".
        // Absolute URLs with a scheme ("https:", "data:") are kept as given too.
        if (type is ContentType.ScriptUrl or ContentType.CssUrl)
        {
            // Automatically add base path for JavaScript URLs
            // Example path when serving wwwroot content from a razor class library:
            //
            // Relative to wwwroot: "img/logo.png"
            // Full path: "_content/Some.Razor.Project/img/logo.png"
            // Full path: "/_content/Some.Razor.Project/img/logo.png" (with leading slash, also supported)
            // URL: "https://site.example/_content/Some.Razor.Project/img/logo.png"

            if (!data.StartsWith("_content") && !data.StartsWith('/') && !Uri.TryCreate(data, UriKind.Absolute, out _))
                data = "_content/" + _moduleName + "/" + data.TrimStart('/');
        }
        return LoadContentRawAsync(data, type);
    }

    /// <summary>
    /// Sends the string as given. The page must define a global loadContent function. The type is
    /// passed as its integer value, so the ContentType numbering must match the script side.
    /// </summary>
    public async Task LoadContentRawAsync(string data, ContentType type)
    {
        // Why create a CTS and cancellation token? What's the cost?

        // Calling LoadContentRawAsync(...) creates a Task, which carries ~40–100 bytes of allocation (depending on platform),
        // plus exceptions are allocated only if thrown.

        // The cancellation is not required in this case, but don't remove it.
        // Cold loading by server by default blocks indefinitely, which causes significant startup delay due to blocking client-side code,
        // even though the scripts are loaded asynchronously (obvious, the client has already rendered itself).
        using var cts = new CancellationTokenSource();
        // After 15 seconds the interop call is cancelled instead of waiting indefinitely.
        cts.CancelAfter(TimeSpan.FromSeconds(15));
        try
        {
            // Should not load twice, and the script is injected into DOM tree anyways; so omit the returned boolean
            await js.InvokeAsync<bool>("loadContent", cts.Token, [data, (int)type]);
        }
        catch (OperationCanceledException)
        {
            // Only cancellation is caught. The load then counts as finished for the caller, while
            // other interop errors still propagate.
            logger.LogError("Failed to load {Type} script: {Data}", type, data);
        }
    }
}
