/*
 * Aggregate for a performing physician: a tenant-scoped profile plus child collections for contact
 * info, search-cluster entries, modality-group calculations and service calculations. Callers
 * build it with one of the public constructors and then shape it through methods that return the
 * same instance, so calls can be chained. Contact info is kept at one entry per ContactInfo kind,
 * while search-cluster entries are keyed by their own id. The two calculation lists are private
 * behind read-only views, so they change only through the Add, Clear and replace methods here.
 */
using System;
using Volo.Abp.Auditing;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Security.Cryptography;

namespace Melteria.UserManagement.PerformingPhysician;

public class PerformingPhysicianEntity : FullAuditedEntity<Guid>, IMultiTenant, Melteria.IIsActive, Melteria.IHasCode, IHasEntityVersion
{
    public Guid? TenantId { get; set; }
    public bool IsActive { get; set; }
    public string Code { get; set; }
    public string HashedId { get; set; }
    public string PerformingPhysicianName { get; set; }
    public string SecondaryLanguageName { get; set; }
    public string Speciality { get; set; }
    public string UserName { get; set; }
    public string Email { get; set; }
    public string Password { get; set; }
    public string Notes { get; set; }
    public Guid? LinkedUserId { get; set; }
    public int EntityVersion { get; set; }

    /// <summary>
    /// Backing lists for ModalityGroups and Services. The concrete List type lets AddModalityGroups
    /// and AddServices refill them with AddRange.
    /// </summary>
    private readonly List<PerformingPhysicianModalityGroupCalculationEntity> modalityGroups = [];
    private readonly List<PerformingPhysicianServiceCalculationEntity> services = [];

    /// <summary>
    /// Unlike the calculation lists, these two are replaceable. SetPerformingPhysicianSearchCluster
    /// swaps the whole reference rather than copying entries into it.
    /// </summary>
    public virtual ICollection<PerformingPhysicianSearchClusterEntity> PerformingPhysicianSearchCluster { get; protected set; }        
    public virtual ICollection<PerformingPhysicianContactInfoEntity> PerformingPhysicianContactInfo { get; protected set; }        
    public IReadOnlyCollection<PerformingPhysicianModalityGroupCalculationEntity> ModalityGroups => modalityGroups;
    public IReadOnlyCollection<PerformingPhysicianServiceCalculationEntity> Services => services;

    protected PerformingPhysicianEntity() {}
    
    /// <summary>
    /// Creates only empty child collections. Name, credentials and IsActive stay at their defaults,
    /// so IsActive is false here, unlike the full constructor where it defaults to true.
    /// </summary>
    public PerformingPhysicianEntity(Guid id) : base(id)
    {
        PerformingPhysicianSearchCluster = new Collection<PerformingPhysicianSearchClusterEntity>();
        PerformingPhysicianContactInfo = new Collection<PerformingPhysicianContactInfoEntity>();
    }

    public PerformingPhysicianEntity(Guid id, string performingPhysicianName, string secondaryLanguageName,
        string userName, string email, string speciality, string password, string notes, bool isActive = true) : base(id)
    {
        PerformingPhysicianName = performingPhysicianName;
        SecondaryLanguageName = secondaryLanguageName;
        UserName = userName;
        Email = email;
        Speciality = speciality;
        // A null, empty or whitespace-only password is replaced by a random six-character one. Any
        // other value is stored exactly as given.
        Password = string.IsNullOrWhiteSpace(password) ? RandomString(6) : password;
        Notes = notes;
        IsActive = isActive;
        PerformingPhysicianSearchCluster = new Collection<PerformingPhysicianSearchClusterEntity>();
        PerformingPhysicianContactInfo = new Collection<PerformingPhysicianContactInfoEntity>();
    }

    private static string RandomString(int length)
    {
        return new string(Enumerable.Repeat("ABCDEFGHJKLMNPQRSTUVWXYZ0123456789", length)
            .Select(s => s[RandomNumberGenerator.GetInt32(s.Length)]).ToArray());
    }

    public PerformingPhysicianEntity DeActivate()
    {
        IsActive = false;
        return this;
    }
    public PerformingPhysicianEntity Activate()
    {
        IsActive = true;
        return this;
    }

    public PerformingPhysicianEntity SetLinkedUser(Guid linkedUserId)
    {
        LinkedUserId = linkedUserId;
        return this;
    }

    public PerformingPhysicianEntity SetPerformingPhysicianSearchCluster(ICollection<PerformingPhysicianSearchClusterEntity> performingPhysicianSearchCluster)
    {
        PerformingPhysicianSearchCluster = performingPhysicianSearchCluster;
        return this;
    }

    public PerformingPhysicianEntity CleanSearchCluster()
    {
        PerformingPhysicianSearchCluster.Clear();
        return this;
    }

    public PerformingPhysicianEntity AddContactInfo(Guid id, Melteria.ContactInfo contactInfo, string contactInfoValue)
    {
        // Matches on ContactInfo kind, not on id. The first call for a kind creates a child with
        // the given id and this physician's Id. A later call for the same kind only overwrites
        // Value and ignores the new id.
        var performingPhysicianContactInfo = PerformingPhysicianContactInfo.Where(x => x.ContactInfoId == contactInfo).FirstOrDefault();
        if (performingPhysicianContactInfo is null)
        {
            PerformingPhysicianContactInfo.Add(new PerformingPhysicianContactInfoEntity(id, Id, contactInfo, contactInfoValue));
        }
        else
        {
            var value = PerformingPhysicianContactInfo.Where(x => x.ContactInfoId == contactInfo).FirstOrDefault();
            value.Value = contactInfoValue;
        }
        return this;
    }

    public PerformingPhysicianEntity AddSearchClusterEntry(Guid id, string contactInfoValue)
    {
        // Matches on the entry's own id, so a repeated id is ignored even when its text differs.
        var performingPhysicianSearchCluster = PerformingPhysicianSearchCluster.Where(x => x.Id == id).FirstOrDefault();
        if (performingPhysicianSearchCluster is null)
        {
            // The new entry copies TenantId as it is at this moment. A later change to TenantId is
            // not carried into entries already added.
            PerformingPhysicianSearchCluster.Add(new PerformingPhysicianSearchClusterEntity(id, Id, contactInfoValue, TenantId));
        }
        return this;
    }

    /// <summary>
    /// Appends with no duplicate check, so the same calculation can be added twice.
    /// </summary>
    public void AddModalityGroup(PerformingPhysicianModalityGroupCalculationEntity modalityGroup)
    {
        modalityGroups.Add(modalityGroup);
    }

    public void ClearModalityGroups()
    {
        modalityGroups.Clear();
    }
    
    /// <summary>
    /// Replaces rather than appends. The current calculations are cleared first, so passing an
    /// empty list leaves none.
    /// </summary>
    public void AddModalityGroups(List<PerformingPhysicianModalityGroupCalculationEntity> modalityGroupsList)
    {
        modalityGroups.Clear();
        modalityGroups.AddRange(modalityGroupsList);
    }

    public void AddService(PerformingPhysicianServiceCalculationEntity service)
    {
        services.Add(service);
    }

    public void ClearServices()
    {
        services.Clear();
    }
    
    /// <summary>
    /// Replaces rather than appends. The current services are cleared first, so passing an empty
    /// list leaves none.
    /// </summary>
    public void AddServices(List<PerformingPhysicianServiceCalculationEntity> servicesList)
    {
        services.Clear();
        services.AddRange(servicesList);
    }
}
