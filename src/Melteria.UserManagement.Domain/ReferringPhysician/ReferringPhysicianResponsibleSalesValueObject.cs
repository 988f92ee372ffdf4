/*
 * Value naming a referring physician's responsible sales user by id and full name. Setters are
 * internal, so outside this assembly new values come from Create.
 */
using System;
using System.Collections.Generic;
using Volo.Abp.Domain.Values;

namespace Melteria.UserManagement.ReferringPhysician
{
    public class ReferringPhysicianResponsibleSalesValueObject : ValueObject
    {
        public Guid UserId { get; internal set; }
        public string UserFullName { get; internal set; }

        public static ReferringPhysicianResponsibleSalesValueObject Create(Guid userId, string userFullName)
        {
            return new ReferringPhysicianResponsibleSalesValueObject
            {
                UserId = userId,
                UserFullName = userFullName
            };
        }

        /// <summary>
        /// Both parts count for equality, so the same user id with a changed full name gives an
        /// unequal value.
        /// </summary>
        protected override IEnumerable<object> GetAtomicValues()
        {
            yield return UserId;
            yield return UserFullName;
        }
    }
}
