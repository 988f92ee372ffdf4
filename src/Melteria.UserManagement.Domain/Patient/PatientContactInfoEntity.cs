/*
 * Stores one contact value for a patient as an audited, soft-deletable child row linked by
 * PatientId. The parameterless constructor lets the ORM materialize rows, and the public one sets
 * the key and all data.
 */
using System;
using JetBrains.Annotations;
using Volo.Abp;
using Volo.Abp.Domain.Entities.Auditing;

namespace Melteria.UserManagement.Patient
{
    public class PatientContactInfoEntity : FullAuditedEntity<Guid>
    {
        public Guid PatientId { get; set; }

        public ContactInfo ContactInfoId { get; set; }
        public string Value { get; set; }

        // Navigation property for EF Core
        public virtual PatientEntity Patient { get; set; }

        /// <summary>
        /// Protected so only the ORM and subclasses can build an empty instance.
        /// </summary>
        protected PatientContactInfoEntity()
        {
        }
        public PatientContactInfoEntity(
            Guid id,
            Guid patientId,
            [NotNull] ContactInfo contactInfoId,
            [NotNull] string value)
            : base(id)
        {
            PatientId = patientId;
            ContactInfoId = contactInfoId;
            Value = value;
        }
    }
}
