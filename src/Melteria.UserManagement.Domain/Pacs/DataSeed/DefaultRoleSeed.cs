/*
 * Seeds the default roles by publishing one IdentityRoleCreatedEto for each name in Roles, inside
 * a single unit of work. It does not write roles itself. Each event carries the seed context's
 * tenant, which is null when seeding the host.
 */
using System;
using System.Threading.Tasks;
using Volo.Abp.Data;
using Volo.Abp.DependencyInjection;
using Volo.Abp.EventBus.Distributed;
using Volo.Abp.Uow;

namespace Melteria.Pacs.DataSeed;

public class DefaultRoleSeed : IDataSeedContributor, ITransientDependency
{
    private readonly IDistributedEventBus DistributedEventBus;

    private readonly string[] Roles = [
        "Patient",
        "PerformingPhysician",
        "ReferringPhysician",
        "Reception",
        "SystemAdmin"
    ];

    public DefaultRoleSeed(IDistributedEventBus distributedEventBus)
    {
        DistributedEventBus = distributedEventBus;
    }

    [UnitOfWork]
    public virtual async Task SeedAsync(DataSeedContext context)
    {
        foreach (var role in Roles)
        {
            // The two true arguments hold each message until the unit of work completes and allow
            // it to go through the outbox. If the seed's unit of work fails, none of the five
            // events goes out.
            await DistributedEventBus.PublishAsync(new IdentityRoleCreatedEto
            {
                RoleName = role,
                TenantId = context.TenantId
            }, true, true);
        }
        await Task.CompletedTask;
    }
}
