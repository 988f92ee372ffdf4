/*
 * Holds one searchable text value for a performing physician as an audited, multi-tenant row with
 * extra properties. PerformingPhysicianId ties the row to its physician, and the navigation
 * property lets the ORM load that physician. The public constructor sets the key, link, value and
 * tenant in one step.
 */
using System;
using JetBrains.Annotations;
using Volo.Abp;
using Volo.Abp.Data;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace Melteria.UserManagement.PerformingPhysician
{
    public class PerformingPhysicianSearchClusterEntity : FullAuditedEntity<Guid>, IMultiTenant, IHasExtraProperties
    {
        public Guid? TenantId { get; set; }

        public Guid PerformingPhysicianId { get; set; }

        public string Value { get; set; }

        public virtual PerformingPhysicianEntity PerformingPhysician { get; set; }

        public ExtraPropertyDictionary ExtraProperties { get; set; } = default!;

        /// <summary>
        /// Empty constructor reserved for the ORM and subclasses.
        /// </summary>
        protected PerformingPhysicianSearchClusterEntity()
        {
        }

        public PerformingPhysicianSearchClusterEntity(
            Guid id,
            Guid performingPhysicianId,
            [NotNull] string value,
            Guid? tenantId) : base(id)
        {
            PerformingPhysicianId = performingPhysicianId;
            Value = value;
            TenantId = tenantId;
        }
    }
}
