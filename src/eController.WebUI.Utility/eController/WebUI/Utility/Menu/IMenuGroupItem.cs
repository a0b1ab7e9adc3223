/*
 * Menu group contract that exposes its page items as a read-only list.
 */
using eController.WebUI.Utility.DynamicComponent;

namespace eController.WebUI.Utility.Menu;

public interface IMenuGroupItem {

    IReadOnlyList<IPageMenuItem> Children { get; }
}
