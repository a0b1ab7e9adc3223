/*
 * Checks whether a user may open a component page, using the same authorize data the framework
 * uses for routed views. That data comes through a delegate bound once, by reflection, to the
 * public static GetAuthorizeDataForType method of the AttributeAuthorizeDataCache type in the
 * assembly that holds AuthorizeRouteView. A null result means access is allowed. Otherwise the
 * attributes' policies are combined through the policy provider and evaluated for the user with no
 * resource.
 */
using System.Reflection;
using System.Security.Claims;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Rendering;

namespace eController.WebUI.Utility.Helper;

public class AuthorizationHelper(IAuthorizationPolicyProvider authorizationPolicyProvider, IAuthorizationService authorizationService) {

    /// <summary>
    /// If that type or method cannot be found, static initialization throws, and the class cannot
    /// be used at all.
    /// </summary>
    private static readonly Func<Type, IAuthorizeData[]?> GetAuthorizeDataForType =
        typeof(AuthorizeRouteView)
        .Assembly.GetTypes()
        .First(t => t.Name == "AttributeAuthorizeDataCache")
        .GetMethod(nameof(GetAuthorizeDataForType), BindingFlags.Public | BindingFlags.Static)!
        .CreateDelegate<Func<Type, IAuthorizeData[]?>>();

    public async Task<bool> IsAuthorizedForPageAsync(Type component, AuthenticationStateProvider authenticationStateProvider) {
        // Resolves the current authentication state, then delegates to the ClaimsPrincipal
        // overload.
        var authenticationState = await authenticationStateProvider.GetAuthenticationStateAsync();
        return await IsAuthorizedForPageAsync(component, authenticationState.User);
    }

    public async Task<bool> IsAuthorizedForPageAsync(Type component, ClaimsPrincipal user) {
        // Retrieve the Authorize attributes for the component
        var authorizeAttributes = GetAuthorizeDataForType(component);
        if (authorizeAttributes == null) {
            return true; // No authorization required if no Authorize attribute is present
        }

        // Combine policies from all Authorize attributes
        AuthorizationPolicy policy = await AuthorizationPolicy.CombineAsync(authorizationPolicyProvider, authorizeAttributes);

        // Check if the user satisfies the policy
        AuthorizationResult result = await authorizationService.AuthorizeAsync(user, null, policy);
        return result.Succeeded;
    }
}
