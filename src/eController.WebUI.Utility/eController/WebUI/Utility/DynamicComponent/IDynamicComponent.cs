/*
 * Component contracts that expose the component's type and its optional page route.
 */
using Microsoft.AspNetCore.Components;

namespace eController.WebUI.Utility.DynamicComponent;
public interface IDynamicComponent : IDynamicComponentMetaData {
    Type Component { get; }
}
public interface IDynamicComponentMetaData {
    string? Page { get; }
}
