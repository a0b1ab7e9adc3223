/*
 * Menu item that also carries a page route and its component type.
 */
using eController.WebUI.Utility.DynamicComponent;

namespace eController.WebUI.Utility.Menu;

public class PageMenuItem : MenuItem, IPageMenuItem {
    public string Page { get; init; }
    public Type ComponentType { get; init; }
}
