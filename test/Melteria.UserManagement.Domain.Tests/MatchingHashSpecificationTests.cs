/*
 * Checks the injected hash function and the three hash-matching specifications for patients,
 * performing physicians and referring physicians. A shared generic helper stores two entities
 * whose HashedId is the compiled hash of two different inputs. It then filters the repository with
 * a specification built from a plain input: that input must pick out exactly the matching entity,
 * and a null input must let both through.
 */
using Melteria.UserManagement.Patient;
using Melteria.UserManagement.PerformingPhysician;
using Melteria.UserManagement.ReferringPhysician;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Specifications;
using Xunit;

namespace Melteria.UserManagement.Tests;

public class MatchingHashSpecificationTests
{
    private readonly IServiceProvider services = AbpApplicationFactory.Create<UserManagementTestModule>();

    [Fact]
    public void The_hash_is_the_hexadecimal_SHA256_of_the_input()
    {
        // GetHashExpression yields an expression; Compile turns it into a delegate that can be
        // called directly on a string.
        var hash = services.GetRequiredService<IHashFunction>().GetHashExpression().Compile();

        // The expected value is a fixed 64-character lowercase hex string, so upper-case or any
        // other encoding fails.
        Assert.Equal("ba7816bf8f01cfea414140de5dae2223b00361a396177a9cb410ff61f20015ad", hash("abc"));
    }

    [Fact]
    public Task PatientMatchingHashSpecification_selects_the_patient_of_the_input_and_all_for_null() =>
        AssertSelectsAsync(
            (id, hashedId) => new PatientEntity(id) { HashedId = hashedId },
            (input, hashFunction) => new PatientMatchingHashSpecification(input, hashFunction));

    [Fact]
    public Task PerformingPhysicianMatchingHashSpecification_selects_the_physician_of_the_input_and_all_for_null() =>
        AssertSelectsAsync(
            (id, hashedId) => new PerformingPhysicianEntity(id) { HashedId = hashedId },
            (input, hashFunction) => new PerformingPhysicianMatchingHashSpecification(input, hashFunction));

    [Fact]
    public Task ReferringPhysicianMatchingHashSpecification_selects_the_physician_of_the_input_and_all_for_null() =>
        AssertSelectsAsync(
            (id, hashedId) => new ReferringPhysicianEntity(id) { HashedId = hashedId },
            (input, hashFunction) => new ReferringPhysicianMatchingHashSpecification(input, hashFunction));

    /// <summary>
    /// create builds an entity from an id and a stored hash; specification builds the filter from a
    /// plain input and the hash function.
    /// </summary>
    private async Task AssertSelectsAsync<TEntity>(
        Func<Guid, string, TEntity> create,
        Func<string, IHashFunction, Specification<TEntity>> specification) where TEntity : Entity<Guid>
    {
        var hashFunction = services.GetRequiredService<IHashFunction>();
        var hash = hashFunction.GetHashExpression().Compile();
        var repository = services.GetRequiredService<IRepository<TEntity, Guid>>();
        // Only this entity's HashedId matches the input used in the first assertion; the second
        // entity hashes a different input.
        var matching = await repository.InsertAsync(create(Guid.NewGuid(), hash("12345678901")));
        await repository.InsertAsync(create(Guid.NewGuid(), hash("10987654321")));
        var query = await repository.GetQueryableAsync();

        Assert.Equal(matching.Id, Assert.Single(query.Where(specification("12345678901", hashFunction).ToExpression())).Id);
        // The count of 2 expects the repository to hold only the two rows inserted here, both
        // passing the null filter.
        Assert.Equal(2, query.Count(specification(null, hashFunction).ToExpression()));
    }
}
