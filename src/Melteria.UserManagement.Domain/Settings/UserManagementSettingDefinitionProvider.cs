/*
 * Registers no settings: Define is empty, so this module contributes no setting definitions.
 */
using Volo.Abp.Settings;

namespace Melteria.UserManagement.Settings;

public class UserManagementSettingDefinitionProvider : SettingDefinitionProvider
{
    public override void Define(ISettingDefinitionContext context)
    {
    }
}
