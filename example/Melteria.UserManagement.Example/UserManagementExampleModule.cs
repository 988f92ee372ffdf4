using System;
using System.Threading.Tasks;
using Melteria.Pacs.DataSeed;
using Volo.Abp.DependencyInjection;
using Volo.Abp.EventBus.Distributed;
using Volo.Abp.Modularity;

namespace Melteria.UserManagement.Example;

[DependsOn(typeof(UserManagementDomainModule))]
public class UserManagementExampleModule : AbpModule
{
}

// The identity service's side of the bus: prints each role that the seed announces.
public class IdentityRoleCreatedPrinter : IDistributedEventHandler<IdentityRoleCreatedEto>, ITransientDependency
{
    public Task HandleEventAsync(IdentityRoleCreatedEto eventData)
    {
        Console.WriteLine($"IdentityRoleCreated: {eventData.RoleName} (tenant {eventData.TenantId})");
        return Task.CompletedTask;
    }
}
