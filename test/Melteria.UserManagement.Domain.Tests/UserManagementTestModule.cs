/*
 * Test ABP module that depends on the domain module, plus a transient distributed event handler
 * that records every IdentityRoleCreatedEto it receives in a static concurrent queue for
 * assertions.
 */
using System.Collections.Concurrent;
using Melteria.Pacs.DataSeed;
using Volo.Abp.DependencyInjection;
using Volo.Abp.EventBus.Distributed;
using Volo.Abp.Modularity;

namespace Melteria.UserManagement.Tests;

[DependsOn(typeof(UserManagementDomainModule))]
public class UserManagementTestModule : AbpModule
{
}

public class IdentityRoleCreatedRecorder : IDistributedEventHandler<IdentityRoleCreatedEto>, ITransientDependency
{
    /// <summary>
    /// Static, so every handler instance and every test's container appends to the same queue, and
    /// readers must filter it, for example by tenant.
    /// </summary>
    public static ConcurrentQueue<IdentityRoleCreatedEto> Received { get; } = new();

    public Task HandleEventAsync(IdentityRoleCreatedEto eventData)
    {
        Received.Enqueue(eventData);
        return Task.CompletedTask;
    }
}
