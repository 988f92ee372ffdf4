/*
 * Defines the contract for exporting patients as a stream of flat PatientExportData rows. The rows
 * are narrowed by PatientStreamingFilters and pulled in batches of batchSize, which defaults to
 * 1000. GetEstimatedCountAsync takes the same filters, so a caller can size progress reporting
 * before or while streaming.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Melteria.UserManagement.Patient;

public interface IPatientStreamingService
{
    /// <summary>
    /// Yields rows lazily, and the token can stop the enumeration between items.
    /// </summary>
    IAsyncEnumerable<PatientExportData> StreamPatientsAsync(
        PatientStreamingFilters filters,
        int batchSize = 1000,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Returns a long so counts past int.MaxValue fit.
    /// </summary>
    Task<long> GetEstimatedCountAsync(
        PatientStreamingFilters filters,
        CancellationToken cancellationToken = default);
}

public class PatientExportData
{
    public Guid Id { get; set; }
    public string Code { get; set; }
    public string PlatformUniqueId { get; set; }
    public string FirstName { get; set; }
    public string LastName { get; set; }
    public Gender Gender { get; set; }
    public DateTime DateOfBirth { get; set; }
    public bool IsVip { get; set; }
    public string PhoneNumber { get; set; }
    public string Nationality { get; set; }
    public string IdentityType { get; set; }
    public string IdentityValue { get; set; }
}

public class PatientStreamingFilters
{
    public string Code { get; set; }
    public Gender? Gender { get; set; }
    public bool? IsVip { get; set; }
    /// <summary>
    /// Nullable, like every criterion here, so a caller can leave it unset.
    /// </summary>
    public Guid? LastProcessedId { get; set; }
    public DateTime? DateOfBirthFrom { get; set; }
    public DateTime? DateOfBirthTo { get; set; }
    public DateTime? CreatedFrom { get; set; }
    public DateTime? CreatedTo { get; set; }
}
