/*
 * Stores a patient's nationality as a value object of an id and a display name. Two instances are
 * equal only when both the id and the name match, in that order.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Volo.Abp.Domain.Values;

namespace Melteria.UserManagement.Patient;

public class PatientNationalityValueObject : ValueObject
{
    public Guid NationalityId { get; set; }
    public string NationalityName { get; set; }

    public static PatientNationalityValueObject Create(
        [NotNull] Guid nationalityId,
        [NotNull] string nationalityName)
    {
        return new PatientNationalityValueObject
        {
            NationalityId = nationalityId,
            NationalityName = nationalityName
        };
    }

    protected override IEnumerable<object> GetAtomicValues()
    {
        yield return NationalityId;
        yield return NationalityName;
    }
}
