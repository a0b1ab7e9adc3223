/*
 * Defines the menu item data class and a class-level attribute carrying the same fields. On the
 * class, the display fields must be set at initialization and Css defaults to empty. On the
 * attribute, Css defaults to empty, Display to true and Id to -1.
 */
namespace eController.WebUI.Utility.Menu;

public class MenuItem : IMenuItem {
    public required int Id { get; init; }
    public required bool Display { get; init; }
    public required string Text { get; init; }
    public required string Icon { get; init; }
    public string Css { get; init; } = "";
}

/// <summary>
/// Custom Attribute to add additional information to Components
/// </summary>
[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
public sealed class MenuItemAttribute(string text, string icon, string css = "", bool display = true, int id = -1) : Attribute {
    public int Id { get; set; } = id;
    public bool Display { get; set; } = display;
    public string Text { get; set; } = text;
    public string Icon { get; set; } = icon;
    public string Css { get; set; } = css;
}
