/*
 * Exercises the domain's data seeding, local user synchronisation and claims enrichment through a
 * real ABP container built from the test module. xUnit builds a new class instance for each test,
 * so each test gets its own service provider and a new tenant id. Helpers build user events for
 * that tenant, read back the stored users and run every claims contributor over a small principal.
 */
using System.Security.Claims;
using Melteria.Pacs.DataSeed;
using Melteria.UserManagement.EventHandler;
using Melteria.UserManagement.Patient;
using Melteria.UserManagement.UserStorage;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;
using Volo.Abp.Data;
using Volo.Abp.Domain.Entities.Events.Distributed;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Security.Claims;
using Xunit;

namespace Melteria.UserManagement.Tests;

public class JobTests
{
    private readonly IServiceProvider services = AbpApplicationFactory.Create<UserManagementTestModule>();
    private readonly Guid tenantId = Guid.NewGuid();

    [Fact]
    public async Task DefaultRoleSeed_announces_the_five_roles_for_the_seeded_tenant()
    {
        // Runs every registered seed contributor for this test's tenant; the role events are
        // expected to reach IdentityRoleCreatedRecorder through the distributed event bus.
        foreach (var contributor in services.GetServices<IDataSeedContributor>())
        {
            await contributor.SeedAsync(new DataSeedContext(tenantId));
        }

        // The recorder's queue is static and shared with every other test, so only events for this
        // tenant are compared, and Assert.Equal on sequences also checks the order of the five
        // names.
        Assert.Equal(
            ["Patient", "PerformingPhysician", "ReferringPhysician", "Reception", "SystemAdmin"],
            IdentityRoleCreatedRecorder.Received.Where(e => e.TenantId == tenantId).Select(e => e.RoleName));
    }

    [Fact]
    public async Task LocalUserSyncronizer_stores_then_updates_a_user_and_ignores_an_older_version()
    {
        var synchronizer = services.GetRequiredService<LocalUserSyncronizer>();
        var id = Guid.NewGuid();

        // Version 1 creates the row and version 2 updates it; the third event repeats version 1
        // with another email, and the assertions expect it to be dropped because it is not newer
        // than the stored 2.
        await synchronizer.HandleEventAsync(new EntityCreatedEto<LocalUserEto>(User(id, "old@example.com", 1)));
        await synchronizer.HandleEventAsync(new EntityUpdatedEto<LocalUserEto>(User(id, "new@example.com", 2)));
        await synchronizer.HandleEventAsync(new EntityUpdatedEto<LocalUserEto>(User(id, "stale@example.com", 1)));

        // Assert.Single also proves that neither the update nor the stale event added a second
        // row.
        var stored = Assert.Single(await StoredUsersAsync());
        Assert.Equal((id, tenantId, "new@example.com", 2), (stored.Id, stored.TenantId, stored.Email, stored.EntityVersion));
    }

    [Fact]
    public async Task UserCreatedEventHandler_stores_a_new_user_and_updates_a_known_one_under_the_event_tenant()
    {
        var handler = services.GetRequiredService<UserCreatedEventHandler>();
        var id = Guid.NewGuid();

        // The stored row is expected to carry the tenant taken from the event, here this test's
        // tenantId.
        await handler.HandleEventAsync(new EntityCreatedEto<LocalUserEto>(User(id, "old@example.com", 1)));
        var created = Assert.Single(await StoredUsersAsync());
        Assert.Equal((id, tenantId, "jdoe", "old@example.com"), (created.Id, created.TenantId, created.UserName, created.Email));

        // A second event for the same id must change the existing row rather than insert another.
        await handler.HandleEventAsync(new EntityUpdatedEto<LocalUserEto>(User(id, "new@example.com", 2)));
        Assert.Equal("new@example.com", Assert.Single(await StoredUsersAsync()).Email);
    }

    [Fact]
    public async Task CustomClaimsPrincipalContributor_gives_a_patient_its_PatientId_and_other_roles_nothing()
    {
        // The principal below uses this Code as its user name, and the Patient role is then
        // expected to gain a PatientId claim equal to patient.Id.
        var patient = new PatientEntity(Guid.NewGuid()) { Code = "P-0001" };
        await services.GetRequiredService<IRepository<PatientEntity, Guid>>().InsertAsync(patient);

        Assert.Equal(patient.Id.ToString(), (await ContributeAsync("P-0001", "Patient")).FindFirst("PatientId")?.Value);
        // The same user name with the Reception role yields no PatientId claim, so the role
        // decides, not the name alone.
        Assert.Null((await ContributeAsync("P-0001", "Reception")).FindFirst("PatientId"));
    }

    /// <summary>
    /// Only id, email and version vary; the user name is always jdoe and the tenant is always this
    /// test's tenantId.
    /// </summary>
    private LocalUserEto User(Guid id, string email, int entityVersion)
    {
        return new LocalUserEto
        {
            Id = id, TenantId = tenantId, UserName = "jdoe", Name = "John", Surname = "Doe",
            Email = email, PhoneNumber = "555-0100", EntityVersion = entityVersion
        };
    }

    private async Task<List<LocalUserEntity>> StoredUsersAsync()
    {
        return (await services.GetRequiredService<IRepository<LocalUserEntity, Guid>>().GetQueryableAsync()).ToList();
    }

    /// <summary>
    /// Each contributor adds claims to the same principal in place, so the returned principal holds
    /// every contribution.
    /// </summary>
    private async Task<ClaimsPrincipal> ContributeAsync(string userName, string role)
    {
        var principal = new ClaimsPrincipal(new ClaimsIdentity(
            [new Claim(AbpClaimTypes.UserName, userName), new Claim(AbpClaimTypes.Role, role)]));
        foreach (var contributor in services.GetServices<IAbpClaimsPrincipalContributor>())
        {
            await contributor.ContributeAsync(new AbpClaimsPrincipalContributorContext(principal));
        }
        return principal;
    }
}
