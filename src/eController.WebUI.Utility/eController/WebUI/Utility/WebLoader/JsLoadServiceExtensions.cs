using Microsoft.Extensions.DependencyInjection;
using Microsoft.JSInterop;

namespace eController.WebUI.Utility.WebLoader;

/// <summary>
/// Extension methods for <see cref="IJsLoadService"/> providing convenient helpers to load
/// JavaScript, CSS and inline code on the current page. These extensions wrap the core
/// LoadContentAsync/LoadContentRawAsync APIs with sensible defaults so callers don't need to
/// pick the correct <see cref="ContentType"/> manually.
/// </summary>
public static class JsLoadServiceExtensions
{
    #region Public helpers (params / IEnumerable)

    /// <summary>
    /// Load JavaScript resources using params-based API.
    ///
    /// Each string item is heuristically classified using LoadJsInternal:
    /// - "*.js" => ScriptUrl
    /// - "html*" => ScriptUrl
    /// - Strings that look like module code (start with "import"/"export") => ScriptCodeEsm
    /// - Otherwise the string is treated as inline JavaScript code => ScriptCode
    ///
    /// Example:
    /// <code>
    /// await js.LoadJsAsync("/js/load-on-demand.js", "html?AppJs/MyModal/load-on-demand.js");
    /// </code>
    /// </summary>
    /// <param name="js">The IJsLoadService instance.</param>
    /// <param name="data">Array of resource descriptors (paths, html? descriptors or inline code).</param>
    /// <returns>Task that completes after all resources are queued/attempted.</returns>
    public static Task LoadJsAsync(this IJsLoadService js, params string[] data)
        => js.LoadJsAsync((IEnumerable<string>)data);

    /// <summary>
    /// Load JavaScript resources from an enumerable source.
    /// Each string item is classified using LoadJsInternal (same heuristics as params overload).
    ///
    /// Example:
    /// <code>
    /// var sources = new[] { "/js/load-on-demand.js", "html?AppJs/MyModal/load-on-demand.js" };
    /// await js.LoadJsAsync(sources);
    /// </code>
    /// </summary>
    /// <param name="js">The IJsLoadService instance.</param>
    /// <param name="data">Enumerable of resource descriptors (paths, html? descriptors or inline code).</param>
    /// <returns>Task that completes after all resources are queued/attempted.</returns>
    public static async Task LoadJsAsync(
        this IJsLoadService js,
        IEnumerable<string> data)
    {
        // Items load one after another, each awaited before the next, so list dependencies before
        // the scripts that use them.
        foreach (var content in data)
        {
            // If one load throws, the remaining items are not attempted.
            await js.LoadJsInternalAsync(content);
        }
    }

    #endregion // Public helpers

    #region Internal helper classification and CSS

    /// <summary>
    /// Internal heuristic loader for a single JavaScript string.
    ///
    /// Rules implemented:
    /// - If the string ends with ".js" or starts with "html" => ScriptUrl (treated as an external script URL to inject)
    /// - Else if string trimmed starts with "import" or "export" => treated as ESM inline => ScriptCodeEsm
    /// - Else => treated as plain inline script code => ScriptCode
    ///
    /// Example:
    /// <code>
    /// await js.LoadJsInternalAsync("/js/load-on-demand.js");
    /// await js.LoadJsInternalAsync("import { thing } from '/js/module.js'; thing();");
    /// </code>
    /// </summary>
    /// <param name="js">The IJsLoadService instance.</param>
    /// <param name="data">Descriptor string (url or code).</param>
    /// <returns>Task that completes after the request is queued/attempted.</returns>
    private static Task LoadJsInternalAsync(this IJsLoadService js, string data)
    {
        // The URL test runs first, so any string ending in ".js" counts as a URL whatever it
        // contains. The "html" prefix is matched case-insensitively, as in "html?AppJs/x.js".
        if (data.EndsWith(".js", StringComparison.OrdinalIgnoreCase) || data.StartsWith("html", StringComparison.OrdinalIgnoreCase))
        {
            // This goes through LoadContentAsync, so JsLoadService adds the _content prefix to
            // relative paths.
            return js.LoadContentAsync(data, ContentType.ScriptUrl);
        }

        // Leading whitespace is ignored only for the keyword test; the untrimmed text is what gets
        // loaded.
        var trimmed = data.AsSpan().TrimStart();
        // This is a case-sensitive prefix match. "Import x" is treated as plain code, while
        // "exportData();" also counts as a module.
        if (trimmed.StartsWith("import", StringComparison.Ordinal) || trimmed.StartsWith("export", StringComparison.Ordinal))
        {
            return js.LoadContentAsync(data, ContentType.ScriptCodeEsm);
        }

        // Anything else runs as a classic, non-module script.
        return js.LoadContentAsync(data, ContentType.ScriptCode);
    }

    /// <summary>
    /// Load CSS resources using params-based API. Arguments are classified as either a stylesheet URL
    /// (ends with .css) or inline CSS code and loaded via LoadCssInternal heuristics.
    ///
    /// Example:
    /// <code>
    /// await js.LoadCssAsync("/css/load-on-demand.css", ".my-panel { color: red; }");
    /// </code>
    /// </summary>
    /// <param name="js">The IJsLoadService instance.</param>
    /// <param name="data">Array of CSS resource descriptors (paths or inline CSS).</param>
    /// <returns>Task that completes after all CSS requests are queued/attempted.</returns>
    public static Task LoadCssAsync(this IJsLoadService js, params string[] data)
        => js.LoadCssAsync((IEnumerable<string>)data);

    /// <summary>
    /// Load CSS resources from an enumerable source. Each string is classified by
    /// LoadCssInternal: if it ends with ".css" it is treated as a stylesheet URL; otherwise it's treated as
    /// inline CSS text.
    ///
    /// Example:
    /// <code>
    /// var stylesheets = new[] { "/css/load-on-demand.css", ".my-panel { color: red; }" };
    /// await js.LoadCssAsync(stylesheets);
    /// </code>
    /// </summary>
    /// <param name="js">The IJsLoadService instance.</param>
    /// <param name="data">Enumerable of CSS resource descriptors (paths or inline CSS).</param>
    /// <returns>Task that completes after all CSS requests are queued/attempted.</returns>
    public static async Task LoadCssAsync(
        this IJsLoadService js,
        IEnumerable<string> data)
    {
        // The same one-at-a-time ordering and stop-on-failure rule as for scripts applies here.
        foreach (var content in data)
        {
            await js.LoadCssInternalAsync(content);
        }
    }

    /// <summary>
    /// Internal heuristic loader for CSS strings.
    ///
    /// Rules implemented:
    /// - If the string ends with ".css" or starts with "html" => CssUrl (external stylesheet URL to inject)
    /// - Else => CssCode (inline stylesheet code)
    ///
    /// Example:
    /// <code>
    /// await js.LoadCssInternalAsync("/css/load-on-demand.css");
    /// await js.LoadCssInternalAsync(".my-panel { color: red; }");
    /// </code>
    /// </summary>
    /// <param name="js">The IJsLoadService instance.</param>
    /// <param name="data">Descriptor string (stylesheet url or inline css).</param>
    /// <returns>Task that completes after the CSS request is queued/attempted.</returns>
    private static Task LoadCssInternalAsync(this IJsLoadService js, string data)
    {
        // CSS has no module branch. URL detection mirrors the script rule, using ".css" in place
        // of ".js".
        if (data.EndsWith(".css", StringComparison.OrdinalIgnoreCase) || data.StartsWith("html", StringComparison.OrdinalIgnoreCase))
        {
            return js.LoadContentAsync(data, ContentType.CssUrl);
        }

        return js.LoadContentAsync(data, ContentType.CssCode);
    }

    #endregion // Internal helpers

    #region JS Runtime helper

    /// <summary>
    /// Runs a Javascript method which exists inside the current web application instance.
    /// </summary>
    /// <param name="js">Current Jsruntime instance.</param>
    /// <param name="code">The javascript code to run.</param>
    /// <returns>Task result of javascript code.</returns>
    public static async Task<object?> RunJsCode(this IJSRuntime js, string code)
    {
        // The page must define a global runJsCode function. Unlike content loading, there is no
        // timeout, so this waits as long as the script does. The result arrives untyped, and
        // callers must convert it.
        return await js.InvokeAsync<object?>("runJsCode", [code]);
    }

    #endregion // JS Runtime helper

    #region Service registration

    /// <summary>
    /// Registers the JS load service in the dependency injection container for use across the application.
    ///
    /// Example:
    /// <code>
    /// // In Program.cs or Startup.cs
    /// builder.Services.AddJsLoadService();
    /// </code>
    /// </summary>
    /// <param name="services">The IServiceCollection instance.</param>
    /// <returns>The modified IServiceCollection instance.</returns>
    public static IServiceCollection AddJsLoadService(this IServiceCollection services)
            => services.AddScoped(typeof(IJsLoadService<>),typeof(JsLoadService<>));

    #endregion // Service registration
}
