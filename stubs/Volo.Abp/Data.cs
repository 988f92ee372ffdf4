// Stand-in for the ABP Framework (Volo.Abp), which no registry here serves: only what the module calls.
namespace Volo.Abp.MultiTenancy
{
    public interface IMultiTenant
    {
        Guid? TenantId { get; }
    }

    public interface ICurrentTenant
    {
        Guid? Id { get; }

        IDisposable Change(Guid? id);
    }

    public class CurrentTenant : ICurrentTenant
    {
        private readonly AsyncLocal<Guid?> current = new();

        public Guid? Id => current.Value;

        /// <summary>
        /// Unlike ABP's CurrentTenant, this stub tracks only the id: it keeps no tenant name, and
        /// Change takes no name argument.
        /// </summary>
        public IDisposable Change(Guid? id)
        {
            var previous = current.Value;
            current.Value = id;
            return new RestoreTenant(() => current.Value = previous);
        }

        private sealed class RestoreTenant : IDisposable
        {
            private readonly Action restore;

            public RestoreTenant(Action restore)
            {
                this.restore = restore;
            }

            public void Dispose() => restore();
        }
    }
}

namespace Volo.Abp.Data
{
    public interface IHasExtraProperties
    {
        ExtraPropertyDictionary ExtraProperties { get; }
    }

    public class ExtraPropertyDictionary : Dictionary<string, object>
    {
    }

    public interface IDataSeedContributor
    {
        Task SeedAsync(DataSeedContext context);
    }

    public class DataSeedContext
    {
        public Guid? TenantId { get; set; }

        public DataSeedContext(Guid? tenantId = null)
        {
            TenantId = tenantId;
        }
    }
}

namespace Volo.Abp.Settings
{
    public interface ISettingDefinitionContext
    {
    }

    public abstract class SettingDefinitionProvider
    {
        public abstract void Define(ISettingDefinitionContext context);
    }
}
