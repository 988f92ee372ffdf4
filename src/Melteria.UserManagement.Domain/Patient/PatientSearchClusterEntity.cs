/*
 * Stores one searchable text value per row for a patient, scoped to a tenant and carrying extra
 * properties. PatientId links the row to its patient, and the constructor sets the key, link,
 * value and tenant together.
 */
using System;
using JetBrains.Annotations;
using Volo.Abp;
using Volo.Abp.Data;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace Melteria.UserManagement.Patient;

public class PatientSearchClusterEntity : FullAuditedEntity<Guid>, IMultiTenant, IHasExtraProperties
{
    public Guid? TenantId { get; set; }
    public Guid PatientId { get; set; }
    public string Value { get; set; }
    public virtual PatientEntity PatientEntity { get; set; }

    /// <summary>
    /// Initialised to default, so it stays null until something assigns it.
    /// </summary>
    public ExtraPropertyDictionary ExtraProperties { get; set; } = default!;

    protected PatientSearchClusterEntity()
    {
    }

    public PatientSearchClusterEntity(
        Guid id,
        Guid patientId,
        [NotNull] string value,
        Guid? tenantId) : base(id)
    {
        PatientId = patientId;
        Value = value;
        TenantId = tenantId;
    }
}
