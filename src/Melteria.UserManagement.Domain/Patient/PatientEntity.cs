/*
 * A tenant-scoped, fully audited patient record holding demographic data, nationality and
 * identity-type value objects, and a collection of contact entries.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace Melteria.UserManagement.Patient;

public class PatientEntity : FullAuditedEntity<Guid>, IMultiTenant
{
    public Guid? TenantId { get; set; }
    public string Code { get; set; }
    public string HashedId { get; set; }
    public string PlatformUniqueId { get; set; }
    public string FirstName { get; set; }
    public string LastName { get; set; }
    public Gender Gender { get; set; }
    public DateTime DateOfBirth { get; set; }
    public bool IsVip { get; set; }
    public PatientNationalityValueObject Nationality { get; set; }
    public PatientIdentityTypeValueObject IdentityType { get; set; }
    public virtual ICollection<PatientContactInfoEntity> PatientContactInfo { get; protected set; }

    /// <summary>
    /// The parameterless constructor leaves PatientContactInfo null and only the Guid constructor
    /// creates the empty collection, so readers such as ToExportData guard it with ?.
    /// </summary>
    protected PatientEntity()
    {
    }

    public PatientEntity(Guid id) : base(id)
    {
        PatientContactInfo = new Collection<PatientContactInfoEntity>();
    }
}
