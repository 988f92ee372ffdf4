/*
 * Streams patients for export in keyset-paged batches. Each round rebuilds the filtered query,
 * keeps only ids after the last one yielded, sorts by Id, takes batchSize rows and maps each to
 * PatientExportData. GetEstimatedCountAsync applies the same filters and counts what lies after
 * LastProcessedId. Paging by id instead of by offset lets a caller resume from the last id it
 * received.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Repositories;

namespace Melteria.UserManagement.Patient;

public class PatientStreamingService : IPatientStreamingService, ITransientDependency
{
    private readonly IRepository<PatientEntity, Guid> PatientRepository;

    public PatientStreamingService(IRepository<PatientEntity, Guid> patientRepository)
    {
        PatientRepository = patientRepository;
    }

    public async IAsyncEnumerable<PatientExportData> StreamPatientsAsync(
        PatientStreamingFilters filters,
        int batchSize = 1000,
        [EnumeratorCancellation] CancellationToken cancellationToken = default)
    {
        var lastProcessedId = filters.LastProcessedId;
        while (true)
        {
            cancellationToken.ThrowIfCancellationRequested();
            // Ordering by Id must agree with the Id > afterId filter; without it, a batch's last
            // row is not the highest id, and later rounds could skip or repeat rows.
            var batch = (await GetFilteredQueryAsync(filters, lastProcessedId))
                .OrderBy(x => x.Id)
                .Take(batchSize)
                .ToList();

            foreach (var patient in batch)
            {
                yield return ToExportData(patient);
            }

            // A short batch ends the stream. With 2,500 rows and batchSize 1000, the batches hold
            // 1000, 1000 and 500 rows, and the stream stops after the third. With exactly 2,000
            // rows, one more round fetches an empty batch.
            if (batch.Count < batchSize)
            {
                yield break;
            }
            lastProcessedId = batch[^1].Id;
        }
    }

    public async Task<long> GetEstimatedCountAsync(
        PatientStreamingFilters filters,
        CancellationToken cancellationToken = default)
    {
        // Counting starts after filters.LastProcessedId, so a resumed export gets the number of
        // rows still to come.
        return (await GetFilteredQueryAsync(filters, filters.LastProcessedId)).LongCount();
    }

    private async Task<IQueryable<PatientEntity>> GetFilteredQueryAsync(PatientStreamingFilters filters, Guid? afterId)
    {
        var query = await PatientRepository.GetQueryableAsync();
        if (afterId.HasValue)
            query = query.Where(x => x.Id > afterId.Value);
        // Code must match exactly; a null, empty or whitespace code adds no filter.
        if (!string.IsNullOrWhiteSpace(filters.Code))
            query = query.Where(x => x.Code == filters.Code);
        if (filters.Gender.HasValue)
            query = query.Where(x => x.Gender == filters.Gender.Value);
        if (filters.IsVip.HasValue)
            query = query.Where(x => x.IsVip == filters.IsVip.Value);
        // Date and creation-time bounds are inclusive at both ends.
        if (filters.DateOfBirthFrom.HasValue)
            query = query.Where(x => x.DateOfBirth >= filters.DateOfBirthFrom.Value);
        if (filters.DateOfBirthTo.HasValue)
            query = query.Where(x => x.DateOfBirth <= filters.DateOfBirthTo.Value);
        if (filters.CreatedFrom.HasValue)
            query = query.Where(x => x.CreationTime >= filters.CreatedFrom.Value);
        if (filters.CreatedTo.HasValue)
            query = query.Where(x => x.CreationTime <= filters.CreatedTo.Value);
        return query;
    }

    private static PatientExportData ToExportData(PatientEntity patient)
    {
        // PhoneNumber is the first Phone contact's value, or null when there is none or the
        // collection is null. Nationality and identity fields are null when their value objects
        // are.
        return new PatientExportData
        {
            Id = patient.Id,
            Code = patient.Code,
            PlatformUniqueId = patient.PlatformUniqueId,
            FirstName = patient.FirstName,
            LastName = patient.LastName,
            Gender = patient.Gender,
            DateOfBirth = patient.DateOfBirth,
            IsVip = patient.IsVip,
            PhoneNumber = patient.PatientContactInfo?.FirstOrDefault(x => x.ContactInfoId == ContactInfo.Phone)?.Value,
            Nationality = patient.Nationality?.NationalityName,
            IdentityType = patient.IdentityType?.IdentityTypeName,
            IdentityValue = patient.IdentityType?.IdentityTypeValue
        };
    }
}
