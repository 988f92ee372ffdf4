/*
 * Holds a patient's title as a value object; equality compares TitleId first and then TitleName,
 * so a renamed title with the same id differs.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Volo.Abp.Domain.Values;

namespace Melteria.UserManagement.Patient;

public class PatientTitleValueObject : ValueObject
{
    public Guid TitleId { get; set; }
    public string TitleName { get; set; }

    public static PatientTitleValueObject Create(
        [NotNull] Guid titleId,
        [NotNull] string titleName)
    {
        return new PatientTitleValueObject
        {
            TitleId = titleId,
            TitleName = titleName
        };
    }

    protected override IEnumerable<object> GetAtomicValues()
    {
        yield return TitleId;
        yield return TitleName;
    }
}
