using Volo.Abp.Data;
using Melteria.UserManagement.UserStorage;
using Volo.Abp.DependencyInjection;
using Volo.Abp.EventBus.Distributed;
using Volo.Abp.Uow;
using Volo.Abp.Domain.Entities.Events.Distributed;
using Volo.Abp.MultiTenancy;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.ObjectMapping;
using PlatformUserEto = Melteria.UserManagement.UserStorage.LocalUserEto;
using UserStorageEntity = Melteria.UserManagement.UserStorage.LocalUserEntity;

namespace Melteria.UserManagement.EventHandler;

public class UserCreatedEventHandler
    : IDistributedEventHandler<EntityUpdatedEto<PlatformUserEto>>,
    IDistributedEventHandler<EntityCreatedEto<PlatformUserEto>>,
    ITransientDependency
{
    private readonly IRepository<UserStorageEntity, Guid> UserStorageRepository;
    private readonly IObjectMapper ObjectMapper;
    private readonly ICurrentTenant CurrentTenant;
    public UserCreatedEventHandler
    (IRepository<UserStorageEntity, Guid> userStorageRepository,
        IObjectMapper objectMapper, ICurrentTenant currentTenant)
    {
        UserStorageRepository = userStorageRepository;
        ObjectMapper = objectMapper;
        CurrentTenant = currentTenant;
    }

    [UnitOfWork]
    public virtual async Task HandleEventAsync(EntityUpdatedEto<PlatformUserEto> eventData)
    {
        using (CurrentTenant.Change(eventData.Entity.TenantId))
        {
            if (await UserStorageRepository.AnyAsync(x => x.Id == eventData.Entity.Id))
            {
                await UserStorageRepository.UpdateAsync(ObjectMapper.Map<PlatformUserEto, UserStorageEntity>(eventData.Entity));
                return;
            }
            await UserStorageRepository.InsertAsync(ObjectMapper.Map<PlatformUserEto, UserStorageEntity>(eventData.Entity));
        }
    }

    [UnitOfWork]
    public virtual async Task HandleEventAsync(EntityCreatedEto<PlatformUserEto> eventData)
    {
        using (CurrentTenant.Change(eventData.Entity.TenantId))
        {
            if (await UserStorageRepository.AnyAsync(x => x.Id == eventData.Entity.Id))
            {
                await UserStorageRepository.UpdateAsync(ObjectMapper.Map<PlatformUserEto, UserStorageEntity>(eventData.Entity));
                return;
            }
            await UserStorageRepository.InsertAsync(ObjectMapper.Map<PlatformUserEto, UserStorageEntity>(eventData.Entity));
        }

    }
}
