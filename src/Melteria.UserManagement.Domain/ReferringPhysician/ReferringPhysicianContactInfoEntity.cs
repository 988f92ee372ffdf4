/*
 * Child row holding one contact value for a referring physician, identified by the physician's id
 * and a ContactInfo kind. The aggregate creates it in AddContactInfo and afterwards updates only
 * Value.
 */
using System;
using Volo.Abp.Domain.Entities.Auditing;

namespace Melteria.UserManagement.ReferringPhysician;

public class ReferringPhysicianContactInfoEntity : FullAuditedEntity<Guid>
{
    public Guid ReferringPhysicianId { get; set; }
    public Melteria.ContactInfo ContactInfoId { get; set; }
    public string Value { get; set; }
    public virtual ReferringPhysicianEntity ReferringPhysician { get; set; }

    protected ReferringPhysicianContactInfoEntity()
    {
    }

    public ReferringPhysicianContactInfoEntity(Guid id, Guid referringPhysicianId, Melteria.ContactInfo contactInfoId, string value) : base(id)
    {
        ReferringPhysicianId = referringPhysicianId;
        ContactInfoId = contactInfoId;
        Value = value;
    }
}
