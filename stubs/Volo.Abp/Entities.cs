// Stand-in for the ABP Framework (Volo.Abp), which no registry here serves: only what the module calls.

namespace Volo.Abp.Domain.Entities
{
    public abstract class Entity<TKey>
    {
        public virtual TKey Id { get; protected set; }

        protected Entity()
        {
        }

        protected Entity(TKey id)
        {
            Id = id;
        }
    }
}

namespace Volo.Abp.Domain.Entities.Auditing
{
    /// <summary>
    /// This stub's FullAuditedEntity carries only CreationTime; ABP's also has creator, modifier
    /// and soft-delete members such as IsDeleted.
    /// </summary>
    public abstract class FullAuditedEntity<TKey> : Entity<TKey>
    {
        public virtual DateTime CreationTime { get; set; }

        protected FullAuditedEntity()
        {
        }

        protected FullAuditedEntity(TKey id) : base(id)
        {
        }
    }
}

namespace Volo.Abp.Domain.Values
{
    public abstract class ValueObject
    {
        protected abstract IEnumerable<object> GetAtomicValues();

        public override bool Equals(object obj)
        {
            return obj is ValueObject other && other.GetType() == GetType() && GetAtomicValues().SequenceEqual(other.GetAtomicValues());
        }

        public override int GetHashCode()
        {
            var hash = new HashCode();
            foreach (var value in GetAtomicValues())
            {
                hash.Add(value);
            }
            return hash.ToHashCode();
        }
    }
}

namespace Volo.Abp.Auditing
{
    public interface IHasCreationTime
    {
        DateTime CreationTime { get; }
    }

    public interface IMayHaveCreator
    {
        Guid? CreatorId { get; }
    }

    public interface IHasModificationTime
    {
        DateTime? LastModificationTime { get; }
    }

    public interface IHasEntityVersion
    {
        int EntityVersion { get; }
    }
}

namespace Volo.Abp.Specifications
{
    public abstract class Specification<T>
    {
        public abstract System.Linq.Expressions.Expression<Func<T, bool>> ToExpression();
    }
}
