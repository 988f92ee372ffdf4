/*
 * Wraps a patient's identity document type and its value as a value object. Create sets all three
 * members, and equality compares the id, the name and the value, so the same type with a different
 * value counts as a different identity.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Volo.Abp.Domain.Values;

namespace Melteria.UserManagement.Patient;

public class PatientIdentityTypeValueObject : ValueObject
{
    public Guid IdentityTypeId { get; set; }
    public string IdentityTypeName { get; set; }
    public string IdentityTypeValue { get; set; }

    /// <summary>
    /// The NotNull attributes are hints for analyzers; no runtime check is made.
    /// </summary>
    public static PatientIdentityTypeValueObject Create(
        [NotNull] Guid identityTypeId,
        [NotNull] string identityTypeName,
        [NotNull] string identityTypeValue)
    {
        return new PatientIdentityTypeValueObject
        {
            IdentityTypeId = identityTypeId,
            IdentityTypeName = identityTypeName,
            IdentityTypeValue = identityTypeValue
        };
    }

    protected override IEnumerable<object> GetAtomicValues()
    {
        yield return IdentityTypeId;
        yield return IdentityTypeName;
        yield return IdentityTypeValue;
    }
}
