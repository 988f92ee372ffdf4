/*
 * Builds a filter matching performing-physician entities whose HashedId equals the hash of a given
 * input, so a record can be found by its raw value. The injected IHashFunction supplies the hash
 * as an expression tree rather than a computed string.
 */
using Melteria.UserManagement.PerformingPhysician;
using System;
using System.Linq.Expressions;
using Volo.Abp.Specifications;

namespace Melteria.UserManagement;

public class PerformingPhysicianMatchingHashSpecification : Specification<PerformingPhysicianEntity>
{
    private readonly string _input;

    private readonly IHashFunction _hashFunction;

    public PerformingPhysicianMatchingHashSpecification(string input, IHashFunction hashFunction)
    {
        _input = input;
        _hashFunction = hashFunction;
    }

    public override Expression<Func<PerformingPhysicianEntity, bool>> ToExpression()
    {
        // Only null skips filtering; an empty string is still hashed and compared.
        if (_input == null)
        {
            return b => true; // Return all records
        }

        Expression<Func<string, string>> hashExpression = _hashFunction.GetHashExpression();
        var parameter = Expression.Parameter(typeof(PerformingPhysicianEntity));
        var property = Expression.Property(parameter, nameof(PerformingPhysicianEntity.HashedId));
        var inputExpression = Expression.Constant(_input);

        // The hash expression is invoked on the constant input inside the returned lambda, giving
        // HashedId == hash(input) wherever the expression is evaluated.
        var body = Expression.Equal(Expression.Invoke(hashExpression, inputExpression), property);

        return Expression.Lambda<Func<PerformingPhysicianEntity, bool>>(body, parameter);
    }
}
