/*
 * Checks AuthorizationHelper.IsAuthorizedForPageAsync against page types that carry only a role
 * attribute. Users are ClaimsPrincipals with one role claim. The helper is built from a provider
 * holding logging and authorization core. The first test hands the user over through an
 * AuthenticationStateProvider, and the second passes the principal directly. Unmarked pages admit
 * an anonymous principal; marked ones do not.
 */
using System.Security.Claims;
using eController.WebUI.Utility.Helper;
using eController.WebUI.Utility.UserManagement;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.DependencyInjection;

namespace eController.WebUI.Tests;

[AuthorizeAdministrator]
public class AdministratorPage;

/// <summary>
/// Per the second test, this attribute admits supervisors and administrators but not plain users or
/// anonymous principals.
/// </summary>
[SupervisorAdministrator]
public class SupervisorPage;

public class OpenPage;

/// <summary>
/// Returns the same user on every call, so a test can hand the helper a provider instead of a
/// principal.
/// </summary>
public class FixedAuthenticationStateProvider(ClaimsPrincipal user) : AuthenticationStateProvider {
    public override Task<AuthenticationState> GetAuthenticationStateAsync() => Task.FromResult(new AuthenticationState(user));
}

public class AuthorizationTests {
    /// <summary>
    /// ActivatorUtilities fills the helper's constructor parameters from this provider, so only
    /// logging and authorization core services are there to draw on.
    /// </summary>
    private static AuthorizationHelper CreateHelper() => ActivatorUtilities.CreateInstance<AuthorizationHelper>(
        new ServiceCollection().AddLogging().AddAuthorizationCore().BuildServiceProvider());

    /// <summary>
    /// The identity has an authentication type, "test", so it counts as authenticated; the role
    /// claim carries the enum name, such as "Supervisor".
    /// </summary>
    private static ClaimsPrincipal UserIn(DefaultUserRoles role) =>
        new(new ClaimsIdentity([new Claim(ClaimTypes.Role, role.ToString())], "test"));

    [Fact]
    public async Task The_signed_in_user_is_checked_against_the_page() {
        var helper = CreateHelper();
        var supervisor = new FixedAuthenticationStateProvider(UserIn(DefaultUserRoles.Supervisor));

        Assert.False(await helper.IsAuthorizedForPageAsync(typeof(AdministratorPage), supervisor));
        Assert.True(await helper.IsAuthorizedForPageAsync(typeof(SupervisorPage), supervisor));
    }

    [Fact]
    public async Task Each_attribute_admits_only_its_roles_and_unmarked_pages_admit_everyone() {
        var helper = CreateHelper();

        Assert.True(await helper.IsAuthorizedForPageAsync(typeof(AdministratorPage), UserIn(DefaultUserRoles.Administrator)));
        Assert.True(await helper.IsAuthorizedForPageAsync(typeof(SupervisorPage), UserIn(DefaultUserRoles.Administrator)));
        Assert.False(await helper.IsAuthorizedForPageAsync(typeof(SupervisorPage), UserIn(DefaultUserRoles.User)));
        // An identity without an authentication type is anonymous, so it fails this marked page
        // but passes OpenPage on the next line.
        Assert.False(await helper.IsAuthorizedForPageAsync(typeof(SupervisorPage), new ClaimsPrincipal(new ClaimsIdentity())));
        Assert.True(await helper.IsAuthorizedForPageAsync(typeof(OpenPage), new ClaimsPrincipal(new ClaimsIdentity())));
    }
}
