/*
 * Value describing a referring physician's region by id, together with its region, city, state and
 * country names. The private constructor and internal setters mean new values come from Create,
 * which takes city before state.
 */
using System;
using System.Collections.Generic;
using Volo.Abp.Domain.Values;

namespace gardenor.lims.adminpanel.Doctor;

public sealed class ReferringPhysicianAddressValueObject : ValueObject
{
    public Guid RegionId { get; internal set; }
    public string RegionName { get; internal set; }
    public string CityName { get; internal set; }
    public string StateName { get; internal set; }
    public string CountryName { get; internal set; }

    private ReferringPhysicianAddressValueObject()
    {
        
    }

    public static ReferringPhysicianAddressValueObject Create(Guid regionId, string regionName, string cityName, string stateName, string countryName)
    {
        return new ReferringPhysicianAddressValueObject
        {
            RegionId = regionId,
            RegionName = regionName,
            CityName = cityName,
            StateName = stateName,
            CountryName = countryName
        };
    }

    /// <summary>
    /// All five parts take part in equality, so the same RegionId with a different city name is a
    /// different address.
    /// </summary>
    protected override IEnumerable<object> GetAtomicValues()
    {
        yield return RegionId;
        yield return RegionName;
        yield return CityName;
        yield return StateName;
        yield return CountryName;
    }
}
