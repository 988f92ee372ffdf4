// Stand-in for the ABP Framework (Volo.Abp), which no registry here serves: only what the module calls.
using System.Linq.Expressions;
using Mapster;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.Auditing;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.EventBus.Distributed;
using Volo.Abp.ObjectMapping;

namespace Volo.Abp.ObjectMapping
{
    public interface IObjectMapper
    {
        TDestination Map<TSource, TDestination>(TSource source);
    }

    public class MapsterObjectMapper : IObjectMapper
    {
        private readonly TypeAdapterConfig config = new();

        public MapsterObjectMapper()
        {
            config.Default.EnableNonPublicMembers(true);
        }

        public TDestination Map<TSource, TDestination>(TSource source) => source.Adapt<TSource, TDestination>(config);
    }
}

namespace Volo.Abp.Domain.Repositories
{
    public interface IRepository<TEntity, TKey> where TEntity : Entity<TKey>
    {
        Task<bool> AnyAsync(Expression<Func<TEntity, bool>> predicate);

        Task<TEntity> InsertAsync(TEntity entity);

        Task<TEntity> UpdateAsync(TEntity entity);

        Task<IQueryable<TEntity>> GetQueryableAsync();
    }

    // In place of the database: one store per entity type for the life of the application.
    public class InMemoryRepository<TEntity, TKey> : IRepository<TEntity, TKey> where TEntity : Entity<TKey>
    {
        private readonly List<TEntity> entities = [];

        public Task<bool> AnyAsync(Expression<Func<TEntity, bool>> predicate)
        {
            lock (entities)
            {
                return Task.FromResult(entities.AsQueryable().Any(predicate));
            }
        }

        public Task<TEntity> InsertAsync(TEntity entity)
        {
            if (entity is FullAuditedEntity<TKey> audited && audited.CreationTime == default)
            {
                audited.CreationTime = DateTime.Now;
            }
            lock (entities)
            {
                entities.Add(entity);
            }
            return Task.FromResult(entity);
        }

        public Task<TEntity> UpdateAsync(TEntity entity)
        {
            lock (entities)
            {
                entities[entities.FindIndex(e => EqualityComparer<TKey>.Default.Equals(e.Id, entity.Id))] = entity;
            }
            return Task.FromResult(entity);
        }

        public Task<IQueryable<TEntity>> GetQueryableAsync()
        {
            lock (entities)
            {
                // Returns a copy of the list taken at the call, so later inserts don't appear in
                // it; ABP's EF Core repository returns a query that reads the database when
                // enumerated.
                return Task.FromResult(entities.ToList().AsQueryable());
            }
        }
    }
}

namespace Volo.Abp.EventBus
{
    [AttributeUsage(AttributeTargets.Class)]
    public class EventNameAttribute : Attribute
    {
        public string Name { get; }

        public EventNameAttribute(string name)
        {
            Name = name;
        }
    }
}

namespace Volo.Abp.EventBus.Distributed
{
    public interface IDistributedEventBus
    {
        Task PublishAsync<TEvent>(TEvent eventData, bool onUnitOfWorkComplete = true, bool useOutbox = true) where TEvent : class;
    }

    public interface IDistributedEventHandler<TEvent>
    {
        Task HandleEventAsync(TEvent eventData);
    }

    // In place of the message broker: hands each event at once to every registered handler of its type.
    public class InProcessDistributedEventBus : IDistributedEventBus
    {
        private readonly IServiceProvider serviceProvider;

        public InProcessDistributedEventBus(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }

        /// <summary>
        /// onUnitOfWorkComplete and useOutbox are ignored, and handlers run before this returns;
        /// ABP by default defers publishing until the unit of work completes and can route it
        /// through an outbox.
        /// </summary>
        public async Task PublishAsync<TEvent>(TEvent eventData, bool onUnitOfWorkComplete = true, bool useOutbox = true) where TEvent : class
        {
            foreach (var handler in serviceProvider.GetServices<IDistributedEventHandler<TEvent>>())
            {
                await handler.HandleEventAsync(eventData);
            }
        }
    }
}

namespace Volo.Abp.Domain.Entities.Events.Distributed
{
    public interface IEntityEto<TKey>
    {
        TKey Id { get; }
    }

    public class EntityCreatedEto<TEntityEto>
    {
        public TEntityEto Entity { get; set; }

        public EntityCreatedEto(TEntityEto entity)
        {
            Entity = entity;
        }
    }

    public class EntityUpdatedEto<TEntityEto>
    {
        public TEntityEto Entity { get; set; }

        public EntityUpdatedEto(TEntityEto entity)
        {
            Entity = entity;
        }
    }

    /// <summary>
    /// This stub handles only created and updated events; ABP's EntitySynchronizer also handles
    /// EntityDeletedEto by deleting the local copy.
    /// </summary>
    public abstract class EntitySynchronizer<TEntity, TKey, TSourceEntityEto> :
        IDistributedEventHandler<EntityCreatedEto<TSourceEntityEto>>,
        IDistributedEventHandler<EntityUpdatedEto<TSourceEntityEto>>,
        ITransientDependency
        where TEntity : Entity<TKey>
        where TSourceEntityEto : IEntityEto<TKey>
    {
        protected IObjectMapper ObjectMapper { get; }
        protected IRepository<TEntity, TKey> Repository { get; }

        protected EntitySynchronizer(IObjectMapper objectMapper, IRepository<TEntity, TKey> repository)
        {
            ObjectMapper = objectMapper;
            Repository = repository;
        }

        public virtual Task HandleEventAsync(EntityCreatedEto<TSourceEntityEto> eventData) => CreateOrUpdateAsync(eventData.Entity);

        public virtual Task HandleEventAsync(EntityUpdatedEto<TSourceEntityEto> eventData) => CreateOrUpdateAsync(eventData.Entity);

        protected virtual async Task CreateOrUpdateAsync(TSourceEntityEto eto)
        {
            var localEntity = (await Repository.GetQueryableAsync())
                .FirstOrDefault(e => EqualityComparer<TKey>.Default.Equals(e.Id, eto.Id));
            if (localEntity is null)
            {
                await Repository.InsertAsync(await MapToEntityAsync(eto));
                return;
            }
            if (eto is IHasEntityVersion versionedEto && localEntity is IHasEntityVersion versionedEntity
                && versionedEto.EntityVersion < versionedEntity.EntityVersion)
            {
                return;
            }
            await MapToEntityAsync(eto, localEntity);
            await Repository.UpdateAsync(localEntity);
        }

        protected virtual Task<TEntity> MapToEntityAsync(TSourceEntityEto eto)
        {
            return Task.FromResult(ObjectMapper.Map<TSourceEntityEto, TEntity>(eto));
        }

        protected abstract Task MapToEntityAsync(TSourceEntityEto eto, TEntity localEntity);
    }
}
