/*
 * Empty ABP module that only declares dependencies, so the shared, DDD domain and domain-shared
 * modules load first.
 */
using Melteria.Shared;
using Volo.Abp.Auditing;
using Volo.Abp.Domain;
using Volo.Abp.MultiTenancy;
using Volo.Abp.Modularity;

namespace Melteria.UserManagement;

[DependsOn(
    typeof(sharedDomainModule),
    typeof(AbpDddDomainModule),
    typeof(UserManagementDomainSharedModule)
)]
public class UserManagementDomainModule : AbpModule
{
}
