/*
 * Value pairing a modality group's id and name with the id of the calculation it belongs to. The
 * private constructor and internal setters mean that, outside this assembly, new values come only
 * from Create.
 */
using System;
using Volo.Abp.Domain.Values;
using Volo.Abp.Domain.Entities;
using System.Collections.Generic;

namespace Melteria.UserManagement.PerformingPhysician;

public class ModalityGroupValueObject : ValueObject
{
    public long PerformingPhysicianModalityGroupCalculationId { get; internal set; }
    public Guid ModalityGroupId { get; internal set; }
    public string ModalityGroupName { get; internal set; }
    
    private ModalityGroupValueObject() { }

    public static ModalityGroupValueObject Create(long performingPhysicianModalityGroupCalculationId , Guid modalityGroupId, string modalityGroupName)
    {
        return new ModalityGroupValueObject
        {
            PerformingPhysicianModalityGroupCalculationId = performingPhysicianModalityGroupCalculationId,
            ModalityGroupId = modalityGroupId,
            ModalityGroupName = modalityGroupName
        };
    }

    /// <summary>
    /// Equality compares all three values, so the same group id and name under two different
    /// calculation ids counts as two distinct values.
    /// </summary>
    protected override IEnumerable<object> GetAtomicValues()
    {
        yield return ModalityGroupId;
        yield return ModalityGroupName;
        yield return PerformingPhysicianModalityGroupCalculationId;
    }
}
