/*
 * Child row holding one contact value for a performing physician, identified by the physician's id
 * and a ContactInfo kind. The aggregate creates it in AddContactInfo and afterwards updates only
 * Value.
 */
using System;
using Volo.Abp.Domain.Entities.Auditing;

namespace Melteria.UserManagement.PerformingPhysician;

public class PerformingPhysicianContactInfoEntity : FullAuditedEntity<Guid>
{
    public Guid PerformingPhysicianId { get; set; }
    public Melteria.ContactInfo ContactInfoId { get; set; }
    public string Value { get; set; }
    public virtual PerformingPhysicianEntity PerformingPhysician { get; set; }

    protected PerformingPhysicianContactInfoEntity()
    {
    }

    public PerformingPhysicianContactInfoEntity(Guid id, Guid performingPhysicianId, Melteria.ContactInfo contactInfoId, string value) : base(id)
    {
        PerformingPhysicianId = performingPhysicianId;
        ContactInfoId = contactInfoId;
        Value = value;
    }
}
