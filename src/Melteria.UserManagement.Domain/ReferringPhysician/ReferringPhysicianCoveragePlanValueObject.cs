/*
 * Value naming a coverage plan and its provider for a referring physician, each by id and display
 * name. Setters are internal and the constructor private, so new values come from Create.
 */
using System;
using System.Collections.Generic;
using Volo.Abp.Domain.Values;

namespace Melteria.UserManagement.ReferringPhysician;

public class ReferringPhysicianCoveragePlanValueObject : ValueObject
{
    public Guid CoveragePlanId { get; internal set; }
    public string CoveragePlanName { get; internal set; }
    public Guid ProviderId { get; internal set; }
    public string ProviderName { get; internal set; }

    private ReferringPhysicianCoveragePlanValueObject()
    {

    }

    /// <summary>
    /// Takes the provider before the plan, the reverse of the property order.
    /// </summary>
    public static ReferringPhysicianCoveragePlanValueObject Create(Guid providerId, string providerName, Guid coveragePlanId, string coveragePlanName)
    {
        return new ReferringPhysicianCoveragePlanValueObject
        {
            CoveragePlanId = coveragePlanId,
            CoveragePlanName = coveragePlanName,
            ProviderId = providerId,
            ProviderName = providerName
        };
    }

    /// <summary>
    /// Equality uses ids and names together, so the same plan id with a changed name compares
    /// unequal.
    /// </summary>
    protected override IEnumerable<object> GetAtomicValues()
    {
        yield return CoveragePlanId;
        yield return CoveragePlanName;
        yield return ProviderId;
        yield return ProviderName;
    }
}
