/*
 * Builds an expression that SHA-256 hashes a string's UTF-8 bytes into 64 lowercase hex
 * characters.
 */
using System;
using System.Linq.Expressions;
using System.Security.Cryptography;
using System.Text;
using Volo.Abp.DependencyInjection;

namespace Melteria.UserManagement;

public class Sha256HashFunction : IHashFunction, ITransientDependency
{
    public Expression<Func<string, string>> GetHashExpression()
    {
        return input => Convert.ToHexStringLower(SHA256.HashData(Encoding.UTF8.GetBytes(input)));
    }
}
