/*
 * Runs the user-management domain end to end in one process. It builds the provider from the
 * example module and seeds data for a new tenant. It then publishes a created and an updated event
 * for one user, prints the stored users, and lets every claims contributor enrich a principal
 * named after a stored patient's code.
 */
using System.Security.Claims;
using Melteria.UserManagement.Example;
using Melteria.UserManagement.Patient;
using Melteria.UserManagement.UserStorage;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;
using Volo.Abp.Data;
using Volo.Abp.Domain.Entities.Events.Distributed;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.EventBus.Distributed;
using Volo.Abp.Security.Claims;

var services = AbpApplicationFactory.Create<UserManagementExampleModule>();
var tenantId = Guid.NewGuid();

foreach (var contributor in services.GetServices<IDataSeedContributor>())
{
    await contributor.SeedAsync(new DataSeedContext(tenantId));
}

var eventBus = services.GetRequiredService<IDistributedEventBus>();
var userId = Guid.NewGuid();
await eventBus.PublishAsync(new EntityCreatedEto<LocalUserEto>(new LocalUserEto
{
    Id = userId, TenantId = tenantId, UserName = "jdoe", Name = "John", Surname = "Doe",
    Email = "john@example.com", PhoneNumber = "555-0100", EntityVersion = 1
}));
// Same Id as the created event but with a higher EntityVersion, so an EntitySynchronizer-based
// handler maps it onto the stored row instead of skipping it.
await eventBus.PublishAsync(new EntityUpdatedEto<LocalUserEto>(new LocalUserEto
{
    Id = userId, TenantId = tenantId, UserName = "jdoe", Name = "John", Surname = "Doe",
    Email = "john.doe@example.com", PhoneNumber = "555-0199", EntityVersion = 2
}));
var users = await services.GetRequiredService<IRepository<LocalUserEntity, Guid>>().GetQueryableAsync();
foreach (var user in users)
{
    Console.WriteLine($"Stored user: {user.UserName} {user.Name} {user.Surname} {user.Email} {user.PhoneNumber} version {user.EntityVersion} tenant {user.TenantId}");
}

var patient = new PatientEntity(Guid.NewGuid()) { Code = "P-0001", TenantId = tenantId };
await services.GetRequiredService<IRepository<PatientEntity, Guid>>().InsertAsync(patient);
var principal = new ClaimsPrincipal(new ClaimsIdentity(
[
    new Claim(AbpClaimTypes.UserName, patient.Code),
    new Claim(AbpClaimTypes.Role, "Patient")
]));
// The principal's user name is the patient code and its role is Patient. Contributors add claims
// to it in place, so the lookup below sees what they added.
foreach (var contributor in services.GetServices<IAbpClaimsPrincipalContributor>())
{
    await contributor.ContributeAsync(new AbpClaimsPrincipalContributorContext(principal));
}
Console.WriteLine($"PatientId claim: {principal.FindFirst("PatientId")?.Value} (patient {patient.Id})");
