/*
 * Mirrors user records from distributed entity events into a local repository. Both handlers
 * switch to the event's tenant, look up the user by Id, and then update the stored row or insert a
 * new one, both mapped from the event payload. Each call runs in its own unit of work.
 */
using Volo.Abp.Data;
using Melteria.UserManagement.UserStorage;
using Volo.Abp.DependencyInjection;
using Volo.Abp.EventBus.Distributed;
using Volo.Abp.Uow;
using Volo.Abp.Domain.Entities.Events.Distributed;
using Volo.Abp.MultiTenancy;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.ObjectMapping;

namespace Melteria.UserManagement.EventHandler;

public class UserCreatedEventHandler
    : IDistributedEventHandler<EntityUpdatedEto<LocalUserEto>>,
    IDistributedEventHandler<EntityCreatedEto<LocalUserEto>>,
    ITransientDependency
{
    private readonly IRepository<LocalUserEntity, Guid> UserStorageRepository;
    private readonly IObjectMapper ObjectMapper;
    private readonly ICurrentTenant CurrentTenant;
    public UserCreatedEventHandler
    (IRepository<LocalUserEntity, Guid> userStorageRepository,
        IObjectMapper objectMapper, ICurrentTenant currentTenant)
    {
        UserStorageRepository = userStorageRepository;
        ObjectMapper = objectMapper;
        CurrentTenant = currentTenant;
    }

    [UnitOfWork]
    public virtual async Task HandleEventAsync(EntityUpdatedEto<LocalUserEto> eventData)
    {
        // Tenant scope makes repository queries and writes apply to the user's tenant; disposing
        // it restores the previous tenant.
        using (CurrentTenant.Change(eventData.Entity.TenantId))
        {
            // Upsert: an update for a user not yet stored inserts it, so out-of-order or missed
            // events still converge.
            if (await UserStorageRepository.AnyAsync(x => x.Id == eventData.Entity.Id))
            {
                await UserStorageRepository.UpdateAsync(ObjectMapper.Map<LocalUserEto, LocalUserEntity>(eventData.Entity));
                return;
            }
            await UserStorageRepository.InsertAsync(ObjectMapper.Map<LocalUserEto, LocalUserEntity>(eventData.Entity));
        }
    }

    [UnitOfWork]
    public virtual async Task HandleEventAsync(EntityCreatedEto<LocalUserEto> eventData)
    {
        using (CurrentTenant.Change(eventData.Entity.TenantId))
        {
            // A created event for an existing Id, such as a redelivery, overwrites the row instead
            // of failing on a duplicate insert.
            if (await UserStorageRepository.AnyAsync(x => x.Id == eventData.Entity.Id))
            {
                await UserStorageRepository.UpdateAsync(ObjectMapper.Map<LocalUserEto, LocalUserEntity>(eventData.Entity));
                return;
            }
            await UserStorageRepository.InsertAsync(ObjectMapper.Map<LocalUserEto, LocalUserEntity>(eventData.Entity));
        }

    }
}
