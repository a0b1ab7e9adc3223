/*
 * Menu item contracts: display data shared by every item, plus a route and component type for page
 * entries.
 */
using eController.WebUI.Utility.DynamicComponent;

namespace eController.WebUI.Utility.Menu;

public interface IMenuItem {

    int Id { get; }
    bool Display { get; }
    string Text { get; }
    string Icon { get; }
    string Css { get; }
}

public interface IPageMenuItem : IMenuItem {

    string Page { get; }
    Type ComponentType { get; }
}
