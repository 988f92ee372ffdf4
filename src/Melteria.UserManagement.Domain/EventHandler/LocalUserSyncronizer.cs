/*
 * Keeps a local copy of users in step with user entity events from elsewhere, building on the
 * framework's EntitySynchronizer, which uses the injected repository and mapper. The base class
 * calls the one-argument MapToEntityAsync when no local row exists and the two-argument overload
 * to refresh one that does. Both copy EntityVersion, so the stored row carries the version of the
 * last applied event.
 */
using System;
using System.Threading.Tasks;
using Melteria.UserManagement.UserStorage;
using Volo.Abp.Domain.Entities.Events.Distributed;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.ObjectMapping;

namespace Melteria.UserManagement.EventHandler
{
    public class LocalUserSyncronizer : EntitySynchronizer<LocalUserEntity, Guid, LocalUserEto>
    {
        public LocalUserSyncronizer(IObjectMapper objectMapper, IRepository<LocalUserEntity, Guid> repository) : base(objectMapper, repository)
        {
        }

        /// <summary>
        /// Creates the entity with the event's Id as its key, so later events for the same user
        /// find this row; TenantId is set only here.
        /// </summary>
        protected override Task<LocalUserEntity> MapToEntityAsync(LocalUserEto eto)
        {
            return Task.FromResult(new LocalUserEntity(eto.Id)
            {
                Email = eto.Email,
                Name = eto.Name,
                Surname = eto.Surname,
                PhoneNumber = eto.PhoneNumber,
                UserName = eto.UserName,
                TenantId = eto.TenantId,
                EntityVersion = eto.EntityVersion

            });
        }

        /// <summary>
        /// Overwrites the contact and name fields in place and keeps the stored Id and TenantId as
        /// they are.
        /// </summary>
        protected override Task MapToEntityAsync(LocalUserEto eto, LocalUserEntity localEntity)
        {
            localEntity.EntityVersion = eto.EntityVersion;
            localEntity.Email = eto.Email;
            localEntity.PhoneNumber = eto.PhoneNumber;
            localEntity.Name = eto.Name;
            localEntity.Surname = eto.Surname;
            localEntity.UserName = eto.UserName;

            return Task.CompletedTask;
        }
    }
}
