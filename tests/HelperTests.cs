/*
 * Covers the Uri.Append extension and the menu types. A MenuGroupItem exposes its children
 * read-only through IMenuGroupItem. The MenuItem and MenuGroupItem attributes carry the id, text
 * and icon used to build menu entries.
 */
using System.Reflection;
using eController.WebUI.Utility.Helper;
using eController.WebUI.Utility.Menu;

namespace eController.WebUI.Tests;

[MenuItem("Users", "user")]
[MenuGroupItem(3, "Admin", "gear")]
public class MenuPage;

public class HelperTests {
    [Fact]
    public void Append_adds_trimmed_segments_and_drops_query_and_fragment() {
        // Slashes around each segment are trimmed, and the base URI's query and fragment are
        // dropped, leaving a trailing slash.
        Assert.Equal(new Uri("http://host/a/b/c/"), new Uri("http://host/a/?q=1#top").Append("/b/", "c"));
    }

    [Fact]
    public void A_menu_group_shows_its_children_read_only_and_the_attributes_describe_a_page() {
        var group = new MenuGroupItem { Id = 1, Display = true, Text = "Admin", Icon = "gear" };
        IMenuGroupItem view = group;
        var item = typeof(MenuPage).GetCustomAttribute<MenuItemAttribute>()!;
        var groupAttribute = typeof(MenuPage).GetCustomAttribute<MenuGroupItemAttribute>()!;

        // An item added through the concrete Children list shows up in the interface view.
        group.Children.Add(new() { Id = item.Id, Display = item.Display, Text = item.Text, Icon = item.Icon, Page = "/users", ComponentType = typeof(MenuPage) });

        Assert.Equal("/users", Assert.Single(view.Children).Page);
        // Values left out default to Id -1 for MenuItem, Display true and an empty Css.
        Assert.Equal((-1, true, "Users", ""), (item.Id, item.Display, item.Text, item.Css));
        Assert.Equal((3, true, "Admin", ""), (groupAttribute.Id, groupAttribute.Display, groupAttribute.Text, groupAttribute.Css));
    }
}
