/*
 * Records, per performing physician, a calculated amount and the services it covers. The entity
 * has a long key and keeps creation, creator and modification data, all with internal setters, so
 * only this assembly can change them. Create sets the physician, the amount and the percentage
 * flag, and the service list is then filled through the mutators. ServiceValueObject rows hold the
 * id of the calculation they belong to.
 */
using System;
using System.Collections.Generic;
using Volo.Abp;
using Volo.Abp.Auditing;
using Volo.Abp.Domain.Entities;

namespace Melteria.UserManagement.PerformingPhysician;

public class PerformingPhysicianServiceCalculationEntity : Entity<long>, IHasCreationTime, IMayHaveCreator, IHasModificationTime
{
    public Guid PerformingPhysicianId { get; internal set; }

    /// <summary>
    /// Backing list exposed only as a read-only view, so outside code changes it through the
    /// methods below.
    /// </summary>
    private readonly List<ServiceValueObject> services = [];
    public IReadOnlyCollection<ServiceValueObject> Services => services;
    public decimal CalculatedValue { get; internal set; }
    /// <summary>
    /// Tells whether CalculatedValue is a percentage or a fixed amount.
    /// </summary>
    public bool IsPercentage { get; internal set; }

    // Auditing fields
    public DateTime CreationTime { get; internal set; }
    public Guid? CreatorId { get; internal set; }
    public DateTime? LastModificationTime { get; internal set; }

    /// <summary>
    /// Private, so instances come only from Create or the ORM.
    /// </summary>
    private PerformingPhysicianServiceCalculationEntity()
    {
    }

    public static PerformingPhysicianServiceCalculationEntity Create(
        Guid performingPhysicianId,
        decimal calculatedValue,
        bool isPercentage)
    {
        return new PerformingPhysicianServiceCalculationEntity
        {
            PerformingPhysicianId = performingPhysicianId,
            CalculatedValue = calculatedValue,
            IsPercentage = isPercentage
        };
    }

    /// <summary>
    /// Appends without checking, so equal services can be added twice.
    /// </summary>
    public void AddService(ServiceValueObject service)
    {
        services.Add(service);
    }

    public void ClearServices()
    {
        services.Clear();
    }

    /// <summary>
    /// Replaces rather than appends: with [c] stored, passing [a, b] leaves [a, b].
    /// </summary>
    public void AddServices(List<ServiceValueObject> servicesList)
    {
        services.Clear();
        services.AddRange(servicesList);
    }
}

/// <summary>
/// Names one service linked to a calculation; equality covers the service id, its name and the
/// owning calculation id.
/// </summary>
public class ServiceValueObject : Volo.Abp.Domain.Values.ValueObject
{
    public Guid ServiceId { get; internal set; }
    public string ServiceName { get; internal set; }
    public long PerformingPhysicianServiceCalculationId { get; internal set; }

    private ServiceValueObject() { }

    public static ServiceValueObject Create(
        long performingPhysicianServiceCalculationId,
        Guid serviceId,
        string serviceName)
    {
        return new ServiceValueObject
        {
            PerformingPhysicianServiceCalculationId = performingPhysicianServiceCalculationId,
            ServiceId = serviceId,
            ServiceName = serviceName
        };
    }

    protected override IEnumerable<object> GetAtomicValues()
    {
        yield return ServiceId;
        yield return ServiceName;
        yield return PerformingPhysicianServiceCalculationId;
    }
}
