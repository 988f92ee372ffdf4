/*
 * Holds a patient address as an immutable-by-value object whose equality comes from its parts, not
 * from an identity. Create fills all five members in one call, and GetAtomicValues feeds the
 * framework's ValueObject comparison.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Volo.Abp.Domain.Values;

namespace Melteria.UserManagement.Patient
{
    public class PatientAddressValueObject : ValueObject
    {
        public Guid RegionId { get; set; }
        public string RegionName { get; set; }
        public string CityName { get; set; }
        public string StateName { get; set; }
        public string CountryName { get; set; }

        /// <summary>
        /// The NotNull attributes are annotations only; nothing here rejects a null string.
        /// </summary>
        public static PatientAddressValueObject Create(
            [NotNull] Guid regionId,
            [NotNull] string regionName,
            [NotNull] string cityName,
            [NotNull] string stateName,
            [NotNull] string countryName)
        {
            return new PatientAddressValueObject
            {
                RegionId = regionId,
                RegionName = regionName,
                CityName = cityName,
                StateName = stateName,
                CountryName = countryName
            };
        }

        /// <summary>
        /// Members are compared in this order, so two addresses with the same RegionId but a
        /// different CityName are not equal.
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
}
