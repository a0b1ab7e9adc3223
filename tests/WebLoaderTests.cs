/*
 * Checks the calls JsLoadService makes to the page's loadContent function through bUnit's JS
 * interop. Loaded reads each recorded call as its content and its content type number. Relative
 * URLs get the library's _content prefix, while other URLs and code pass as given. The last tests
 * cover how a cancelled or failing loadContent reaches the caller and how RunJsCode returns the
 * page's result.
 */
using Bunit;
using eController.WebUI.Utility.StateManagement;
using eController.WebUI.Utility.WebLoader;
using Microsoft.Extensions.DependencyInjection;

namespace eController.WebUI.Tests;

public class WebLoaderTests : BunitContext {
    public WebLoaderTests() {
        Services.AddJsLoadService();
        // Loose mode answers calls that have no setup with defaults, so only the two setups in the
        // cancel test need declaring.
        JSInterop.Mode = JSRuntimeMode.Loose;
    }

    private IJsLoadService<StateManager> Loader => Services.GetRequiredService<IJsLoadService<StateManager>>();

    /// <summary>
    /// The second argument is the content type as an int; per these asserts, 0 is a script URL, 1
    /// script code, 3 a CSS URL and 4 CSS code.
    /// </summary>
    private IEnumerable<(string, int)> Loaded => JSInterop.Invocations["loadContent"].Select(i => ((string)i.Arguments[0]!, (int)i.Arguments[1]!));

    [Fact]
    public async Task Scripts_and_styles_go_to_the_pages_loadContent_with_their_type() {
        // LoadJsAsync sends the prefixed URL first, then the second string as type 2 and the third
        // as type 1.
        await Loader.LoadJsAsync("js/a.js", "export const x = 1;", "alert(1)");
        await Loader.LoadCssAsync("css/site.css", "p { color: red; }");

        Assert.Equal([
            ("_content/eController.WebUI.Utility/js/a.js", 0),
            ("export const x = 1;", 2),
            ("alert(1)", 1),
            ("_content/eController.WebUI.Utility/css/site.css", 3),
            ("p { color: red; }", 4)], Loaded);
    }

    [Fact]
    public async Task Only_relative_urls_get_the_content_prefix_and_raw_loads_pass_as_given() {
        // A leading slash, an existing _content path, an absolute URL or a data URL keeps the
        // value unchanged, and code is never prefixed; LoadContentRawAsync skips the prefix even
        // for the relative e.js.
        await Loader.LoadContentAsync("/js/b.js", ContentType.ScriptUrl);
        await Loader.LoadContentAsync("_content/Other/c.css", ContentType.CssUrl);
        await Loader.LoadContentAsync("https://cdn.example/f.js", ContentType.ScriptUrl);
        await Loader.LoadContentAsync("data:text/css,p{}", ContentType.CssUrl);
        await Loader.LoadContentAsync("d.js", ContentType.ScriptCode);
        await Loader.LoadContentRawAsync("e.js", ContentType.ScriptUrl);

        Assert.Equal([("/js/b.js", 0), ("_content/Other/c.css", 3), ("https://cdn.example/f.js", 0), ("data:text/css,p{}", 3), ("d.js", 1), ("e.js", 0)], Loaded);
    }

    [Fact]
    public async Task A_cancelled_load_is_only_logged_while_other_script_errors_reach_the_caller() {
        // These setups match on both arguments, the content and 1 for ScriptCode.
        JSInterop.Setup<bool>("loadContent", "slow.js", 1).SetCanceled();
        JSInterop.Setup<bool>("loadContent", "broken.js", 1).SetException(new InvalidOperationException());

        // The cancelled load completes without throwing, while the failing one rethrows
        // InvalidOperationException.
        await Loader.LoadContentRawAsync("slow.js", ContentType.ScriptCode);
        await Assert.ThrowsAsync<InvalidOperationException>(() => Loader.LoadContentRawAsync("broken.js", ContentType.ScriptCode));
    }

    [Fact]
    public async Task RunJsCode_returns_what_the_pages_runJsCode_returns() {
        JSInterop.Setup<object?>("runJsCode", "1 + 1").SetResult(2);

        Assert.Equal(2, await JSInterop.JSRuntime.RunJsCode("1 + 1"));
    }
}
