/*
 * Empty ABP module class whose body adds no services or configuration.
 */
using Volo.Abp.Modularity;

namespace Melteria.UserManagement;

public class UserManagementDomainSharedModule : AbpModule
{
}
