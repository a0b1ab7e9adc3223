namespace eController.WebUI.Utility.Menu;

public class MenuGroupItem : MenuItem, IMenuGroupItem {
    
    public List<PageMenuItem> Children { get; set; } = [];

    /// <summary>
    /// Read-only view over the same list, so later changes to Children show through it.
    /// </summary>
    IReadOnlyList<IPageMenuItem> IMenuGroupItem.Children => Children;
}

/// <summary>
/// Custom Attribute to add additional information to Components
/// </summary>
[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
public sealed class MenuGroupItemAttribute(int id, string text, string icon, string css = "", bool display = true) : Attribute {

    // Define properties to hold additional data
    public int Id { get; init; } = id;
    /// <summary>
    /// Unlike MenuItemAttribute, Id must be passed here and all properties are init-only.
    /// </summary>
    public bool Display { get; init; } = display;
    public string Text { get; init; } = text;
    public string Icon { get; init; } = icon;
    public string Css { get; init; } = css;
}
