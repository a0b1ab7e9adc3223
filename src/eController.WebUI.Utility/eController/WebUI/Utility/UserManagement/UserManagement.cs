using Microsoft.AspNetCore.Authorization;

namespace eController.WebUI.Utility.UserManagement;

/// <summary>
/// This is a custom attribute which can be used for easier to use authorization for user role "Administrator".
/// </summary>
public class AuthorizeAdministrator : AuthorizeAttribute
{
    public AuthorizeAdministrator()
    {
        // Role names come from the enum member names, so stored user roles must spell them
        // exactly.
        Roles = DefaultUserRoles.Administrator.ToString();
    }
}

/// <summary>
/// This is a custom attribute which can be used for easier to use authorization for user role "Administrator" or "Supervisor".
/// </summary>
public class SupervisorAdministrator : AuthorizeAttribute
{
    public SupervisorAdministrator()
    {
        // The comma-separated list means holding either role grants access.
        Roles = $"{DefaultUserRoles.Administrator},{DefaultUserRoles.Supervisor}";
    }
}
