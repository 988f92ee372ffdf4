/*
 * Selects patients whose stored HashedId equals the hash of a plain input value. The predicate is
 * built as an expression tree, so it composes with other specifications and queries.
 */
using System;
using System.Linq.Expressions;
using Melteria.UserManagement.Patient;
using Volo.Abp.Specifications;

namespace Melteria.UserManagement;

public class PatientMatchingHashSpecification : Specification<PatientEntity>
{
    private readonly string _input;
    private readonly IHashFunction _hashFunction;

    public PatientMatchingHashSpecification(string input, IHashFunction hashFunction)
    {
        _input = input;
        _hashFunction = hashFunction;
    }
    
    public override Expression<Func<PatientEntity, bool>> ToExpression()
    {
        if (_input == null)
        {
            // A null input turns filtering off, so every patient matches.
            return b => true;
        }
        
        var hashFunc = _hashFunction.GetHashExpression();
        var param = Expression.Parameter(typeof(PatientEntity));
        var prop = Expression.Property(param, "HashedId");
        var constant = Expression.Constant(_input);
        // The hash expression is invoked on the constant input inside the tree, not run here. Its
        // result type must match HashedId's type, or Expression.Equal throws.
        var hashConst = Expression.Invoke(hashFunc, constant);
        var equal = Expression.Equal(hashConst, prop);
        return Expression.Lambda<Func<PatientEntity, bool>>(equal, param);
    }
}
