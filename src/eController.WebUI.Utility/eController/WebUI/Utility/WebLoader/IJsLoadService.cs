namespace eController.WebUI.Utility.WebLoader;

/// <summary>
/// Service for dynamically loading JavaScript and CSS at runtime.
/// Bootstraption code for <see cref="LoadContentAsync"/> should be aimed to permit usage of <typeparamref name="TMarker"/>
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
public interface IJsLoadService<TMarker> : IJsLoadService;
