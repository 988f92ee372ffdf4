/*
 * Connection string name, table prefix and schema for this module. The schema defaults to null.
 */
namespace Melteria.UserManagement;

public static class UserManagementDbProperties
{
    public const string ConnectionStringName = "UserManagement";
    
    public static string DbTablePrefix { get; set; } = "UserManagement";

    public static string DbSchema { get; set; } = null;
}
