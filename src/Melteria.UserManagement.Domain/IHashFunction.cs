/*
 * Supplies string hashing as an expression tree, not a compiled delegate.
 */
using System;
using System.Linq.Expressions;

namespace Melteria.UserManagement;

public interface IHashFunction
{
    Expression<Func<string, string>> GetHashExpression();
}
