/*
 * Tenant-scoped child row holding one searchable text value for a referring physician, with an
 * extra-properties dictionary for additional data. The aggregate creates these rows in
 * AddSearchClusterEntry.
 */
using System;
using Volo.Abp.Auditing;
using Volo.Abp.Data;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace Melteria.UserManagement.ReferringPhysician;

public class ReferringPhysicianSearchClusterEntity : FullAuditedEntity<Guid>, IMultiTenant, IHasExtraProperties
{
    public Guid? TenantId { get; set; }
    public Guid ReferringPhysicianId { get; set; }
    public string Value { get; set; }
    public virtual ReferringPhysicianEntity ReferringPhysician { get; set; }
    public ExtraPropertyDictionary ExtraProperties { get; set; }

    protected ReferringPhysicianSearchClusterEntity()
    {
    }

    /// <summary>
    /// The tenant id is passed in rather than read from context. This constructor leaves
    /// ExtraProperties unassigned.
    /// </summary>
    public ReferringPhysicianSearchClusterEntity(Guid id, Guid referringPhysicianId, string value,
        Guid? tenantId) : base(id)
    {
        ReferringPhysicianId = referringPhysicianId;
        Value = value;
        TenantId = tenantId;
    }
}
