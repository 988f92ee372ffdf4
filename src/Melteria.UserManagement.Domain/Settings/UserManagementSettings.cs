/*
 * Declares the constant group name for this module's settings.
 */
namespace Melteria.UserManagement.Settings;

public static class UserManagementSettings
{
    public const string GroupName = "UserManagement";
}
