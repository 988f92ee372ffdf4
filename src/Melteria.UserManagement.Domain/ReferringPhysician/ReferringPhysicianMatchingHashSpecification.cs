/*
 * Builds a filter matching referring-physician entities whose HashedId equals the hash of a given
 * input, using the expression-tree hash from the injected IHashFunction so the comparison lives
 * entirely inside the returned lambda.
 */
using Melteria.UserManagement.ReferringPhysician;
using System;
using System.Linq.Expressions;
using Volo.Abp.Specifications;

namespace Melteria.UserManagement;

public class ReferringPhysicianMatchingHashSpecification : Specification<ReferringPhysicianEntity>
{
    private readonly string _input;

    private readonly IHashFunction _hashFunction;

    public ReferringPhysicianMatchingHashSpecification(string input, IHashFunction hashFunction)
    {
        _input = input;
        _hashFunction = hashFunction;
    }

    public override Expression<Func<ReferringPhysicianEntity, bool>> ToExpression()
    {
        // A null input adds no filter, while an empty string is hashed like any other value.
        if (_input == null)
        {
            return b => true; // Return all records
        }

        Expression<Func<string, string>> hashExpression = _hashFunction.GetHashExpression();
        var parameter = Expression.Parameter(typeof(ReferringPhysicianEntity));
        var property = Expression.Property(parameter, nameof(ReferringPhysicianEntity.HashedId));
        var inputExpression = Expression.Constant(_input);

        // Compares hash(input), built as an Invoke node over the constant, with the entity's
        // HashedId property.
        var body = Expression.Equal(Expression.Invoke(hashExpression, inputExpression), property);

        return Expression.Lambda<Func<ReferringPhysicianEntity, bool>>(body, parameter);
    }
}
