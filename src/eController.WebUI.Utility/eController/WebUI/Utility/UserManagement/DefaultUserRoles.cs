namespace eController.WebUI.Utility.UserManagement {
    /// <summary>
    /// Enum representing default user roles.
    /// </summary>
    public enum DefaultUserRoles {
        /// <summary>
        /// Administrator role.
        /// </summary>
        Administrator,

        /// <summary>
        /// Supervisor role.
        /// </summary>
        Supervisor,

        /// <summary>
        /// Regular user role.
        /// </summary>
        User
    }
}
