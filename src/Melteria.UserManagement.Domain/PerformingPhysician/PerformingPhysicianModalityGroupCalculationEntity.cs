/*
 * One calculated value for a performing physician, read as a percentage or a fixed amount
 * according to IsPercentage, that applies to a set of modality groups held as value objects. It
 * has a long key and creation and modification timestamps. Its setters are internal and its
 * constructor private, so it is built through Create and then filled by the group methods.
 */
using System;
using System.Collections.Generic;
using Volo.Abp.Auditing;
using Volo.Abp.Domain.Entities;

namespace Melteria.UserManagement.PerformingPhysician;

public class PerformingPhysicianModalityGroupCalculationEntity : Entity<long>, IHasCreationTime, IMayHaveCreator,
    IHasModificationTime
{
    public Guid PerformingPhysicianId { get; internal set; }

    public IReadOnlyCollection<ModalityGroupValueObject> ModalityGroups => modalityGroups;

    public decimal CalculatedValue { get; internal set; }

    public bool IsPercentage { get; internal set; }

    public DateTime CreationTime { get; internal set; }

    public Guid? CreatorId { get; internal set; }

    public DateTime? LastModificationTime { get; internal set; }

    private readonly List<ModalityGroupValueObject> modalityGroups = [];

    private PerformingPhysicianModalityGroupCalculationEntity()
    {
    }

    /// <summary>
    /// Sets only the three arguments. Id, CreationTime, CreatorId and LastModificationTime stay at
    /// their defaults in this method.
    /// </summary>
    public static PerformingPhysicianModalityGroupCalculationEntity Create(Guid performingPhysicianId,
        decimal calculatedValue, bool isPercentage)
    {
        return new PerformingPhysicianModalityGroupCalculationEntity
        {
            PerformingPhysicianId = performingPhysicianId,
            CalculatedValue = calculatedValue,
            IsPercentage = isPercentage
        };
    }

    public void AddModalityGroup(ModalityGroupValueObject modalityGroup)
    {
        modalityGroups.Add(modalityGroup);
    }

    public void ClearModalityGroups()
    {
        modalityGroups.Clear();
    }
    
    /// <summary>
    /// Replaces rather than appends. The current groups are cleared before the new list is copied
    /// in.
    /// </summary>
    public void AddModalityGroups(List<ModalityGroupValueObject> modalityGroupsList)
    {
        modalityGroups.Clear();
        modalityGroups.AddRange(modalityGroupsList);
    }
}
