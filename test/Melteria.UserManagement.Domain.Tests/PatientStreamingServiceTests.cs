/*
 * Tests the patient streaming service, which yields export rows in batches. The constructor stores
 * five patients, P-0 to P-4, whose fields are derived from their index. It then sorts the local
 * list by Id, because the stream is expected to come out in that order. Each test drains the async
 * stream into a list and compares it with that list, with the expected result of a filter, and
 * with GetEstimatedCountAsync.
 */
using Melteria.UserManagement.Patient;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;
using Volo.Abp.Domain.Repositories;
using Xunit;

namespace Melteria.UserManagement.Tests;

public class PatientStreamingServiceTests
{
    private readonly IServiceProvider services = AbpApplicationFactory.Create<UserManagementTestModule>();
    private readonly List<PatientEntity> patients = [];

    public PatientStreamingServiceTests()
    {
        var repository = services.GetRequiredService<IRepository<PatientEntity, Guid>>();
        for (var i = 0; i < 5; i++)
        {
            // The index drives every field: even i is Female and odd i Male, birth year and
            // creation day both step by one per index, and only i equal to 3 is a VIP.
            var patient = new PatientEntity(Guid.NewGuid())
            {
                Code = $"P-{i}", PlatformUniqueId = $"U-{i}", FirstName = $"First{i}", LastName = $"Last{i}",
                Gender = i % 2 == 0 ? Gender.Female : Gender.Male, DateOfBirth = new DateTime(1980 + i, 1, 1),
                IsVip = i == 3, CreationTime = new DateTime(2026, 1, 1 + i),
                Nationality = PatientNationalityValueObject.Create(Guid.NewGuid(), "Irish"),
                IdentityType = PatientIdentityTypeValueObject.Create(Guid.NewGuid(), "Passport", $"X{i}")
            };
            patient.PatientContactInfo.Add(new PatientContactInfoEntity(Guid.NewGuid(), patient.Id, ContactInfo.Email, "p@example.com"));
            patient.PatientContactInfo.Add(new PatientContactInfoEntity(Guid.NewGuid(), patient.Id, ContactInfo.Phone, $"555-010{i}"));
            // .Result blocks because a constructor cannot await; each patient already holds one
            // email and one phone contact.
            patients.Add(repository.InsertAsync(patient).Result);
        }
        // Sorts in Guid.CompareTo order, the order the stream is expected to follow, so
        // patients[1] holds the second-smallest id.
        patients.Sort((a, b) => a.Id.CompareTo(b.Id));
    }

    [Fact]
    public async Task Streams_every_patient_once_in_id_order_over_several_batches_with_its_fields()
    {
        // A batch size of 2 over five patients gives batches of 2, 2 and 1, so rows at batch
        // boundaries must be neither repeated nor skipped.
        var rows = await StreamAsync(new PatientStreamingFilters(), batchSize: 2);

        Assert.Equal(patients.Select(p => p.Id), rows.Select(r => r.Id));
        var patient = patients.Single(p => p.Code == "P-3");
        var row = rows.Single(r => r.Id == patient.Id);
        // For P-3 the index is odd, so the patient is Male and the VIP, and PhoneNumber must come
        // from the Phone contact, not the Email one.
        Assert.Equal(
            ("P-3", "U-3", "First3", "Last3", Gender.Male, new DateTime(1983, 1, 1), true, "555-0103", "Irish", "Passport", "X3"),
            (row.Code, row.PlatformUniqueId, row.FirstName, row.LastName, row.Gender, row.DateOfBirth, row.IsVip,
                row.PhoneNumber, row.Nationality, row.IdentityType, row.IdentityValue));
    }

    /// <summary>
    /// Each case sets one filter: the birth range selects i equal to 1 and 2 and the creation range
    /// selects 3 and 4, so both bounds are expected to be inclusive.
    /// </summary>
    public static TheoryData<PatientStreamingFilters, string[]> Filters => new()
    {
        { new PatientStreamingFilters { Code = "P-2" }, ["P-2"] },
        { new PatientStreamingFilters { Gender = Gender.Male }, ["P-1", "P-3"] },
        { new PatientStreamingFilters { IsVip = true }, ["P-3"] },
        { new PatientStreamingFilters { DateOfBirthFrom = new DateTime(1981, 1, 1), DateOfBirthTo = new DateTime(1982, 1, 1) }, ["P-1", "P-2"] },
        { new PatientStreamingFilters { CreatedFrom = new DateTime(2026, 1, 4), CreatedTo = new DateTime(2026, 1, 5) }, ["P-3", "P-4"] }
    };

    [Theory]
    [MemberData(nameof(Filters))]
    public async Task Each_filter_narrows_the_rows_and_the_estimated_count_agrees(PatientStreamingFilters filters, string[] codes)
    {
        var rows = await StreamAsync(filters, batchSize: 1);

        // Codes are sorted here because rows arrive in id order, not code order.
        Assert.Equal(codes, rows.Select(r => r.Code).Order());
        // With this little data the estimate is expected to equal the exact row count.
        Assert.Equal(codes.Length, await services.GetRequiredService<IPatientStreamingService>().GetEstimatedCountAsync(filters));
    }

    [Fact]
    public async Task LastProcessedId_starts_after_that_id()
    {
        // LastProcessedId is exclusive: rows start at patients[2], leaving three, and the estimate
        // counts the same three.
        var filters = new PatientStreamingFilters { LastProcessedId = patients[1].Id };

        Assert.Equal(patients.Skip(2).Select(p => p.Id), (await StreamAsync(filters, batchSize: 2)).Select(r => r.Id));
        Assert.Equal(3, await services.GetRequiredService<IPatientStreamingService>().GetEstimatedCountAsync(filters));
    }

    private async Task<List<PatientExportData>> StreamAsync(PatientStreamingFilters filters, int batchSize)
    {
        var rows = new List<PatientExportData>();
        await foreach (var row in services.GetRequiredService<IPatientStreamingService>().StreamPatientsAsync(filters, batchSize))
        {
            rows.Add(row);
        }
        return rows;
    }
}
