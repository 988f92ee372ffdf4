/*
 * Aggregate for a referring physician. It holds a tenant-scoped profile with commission settings,
 * patient priority, portal login and ERP code, a region address, optional coverage-plan and
 * responsible-sales value objects, and child collections for contact info and search-cluster
 * entries. The full constructor builds the address from separate region, state, city and country
 * arguments and fills a blank password with a random six-character one. Mutators return the same
 * instance for chaining. Contact info stays at one entry per ContactInfo kind, while
 * search-cluster entries are added only for ids not yet present.
 */
using System;
using Melteria.Masterdata.Enums;
using Volo.Abp.Auditing;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;
using gardenor.lims.adminpanel.Doctor;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Security.Cryptography;

namespace Melteria.UserManagement.ReferringPhysician;

public class ReferringPhysicianEntity : FullAuditedEntity<Guid>, IMultiTenant, Melteria.IIsActive, Melteria.IHasCode, IHasEntityVersion
{
    public Guid? TenantId { get; set; }
    public bool IsActive { get; set; }
    public string Code { get; set; }
    public string HashedId { get; set; }
    public string ReferringPhysicianName { get; set; }
    public string SecondaryLanguageName { get; set; }
    public CommissionType CommissionTypeId { get; set; }
    public double CommissionValue { get; set; }
    public string Speciality { get; set; }
    public string Password { get; set; }
    public string Notes { get; set; }
    public Guid? LinkedUserId { get; set; }
    public Guid? AssignedUserId { get; set; }
    public ReferringPhysicianAddressValueObject Address { get; set; }
    public Priority PatientPriority { get; set; }
    public bool PortalLoginAccess { get; set; }
    public string PortalLoginPassword { get; set; }
    public string ERPCode { get; set; }
    public bool SkipNotification { get; set; }
    public bool MarkPatientsAsVip { get; set; }
    public virtual ICollection<ReferringPhysicianSearchClusterEntity> ReferringPhysicianSearchCluster { get; protected set; }
    public virtual ICollection<ReferringPhysicianContactInfoEntity> ReferringPhysicianContactInfo { get; protected set; }

    public int EntityVersion { get; set; }
    public ReferringPhysicianCoveragePlanValueObject CoveragePlan { get; set; }
    public ReferringPhysicianResponsibleSalesValueObject ResponsibleSales { get; set; }

    protected ReferringPhysicianEntity()
    {

    }

    /// <summary>
    /// Creates only empty child collections. Address, CoveragePlan and ResponsibleSales stay null
    /// and IsActive stays false.
    /// </summary>
    public ReferringPhysicianEntity(Guid id) : base(id)
    {
        ReferringPhysicianSearchCluster = new Collection<ReferringPhysicianSearchClusterEntity>();
        ReferringPhysicianContactInfo = new Collection<ReferringPhysicianContactInfoEntity>();
    }

    public ReferringPhysicianEntity(Guid id, string referringPhysicianName, string secondaryLanguageName,
        CommissionType commissionType, double commissionValue,
        string speciality, string password, string notes,
        Guid regionId, string regionName, string stateName, string cityName, string countryName,
        Priority patientPriority, bool portalLoginAccess, string portalLoginPassword, string erpCode,
        bool skipNotification, bool markPatientsAsVip, bool isActive = true, ReferringPhysicianCoveragePlanValueObject coveragePlan = null, ReferringPhysicianResponsibleSalesValueObject responsibleSales = null) : base(id)
    {
        ReferringPhysicianName = referringPhysicianName;
        SecondaryLanguageName = secondaryLanguageName;
        CommissionTypeId = commissionType;
        CommissionValue = commissionValue;
        Speciality = speciality;
        // Only Password gets the random fallback. PortalLoginPassword is stored exactly as passed,
        // even when it is blank.
        Password = string.IsNullOrWhiteSpace(password) ? RandomString(6) : password;
        Notes = notes;
        PatientPriority = patientPriority;

        PortalLoginAccess = portalLoginAccess;
        PortalLoginPassword = portalLoginPassword;
        ERPCode = erpCode;
        SkipNotification = skipNotification;
        MarkPatientsAsVip = markPatientsAsVip;
        IsActive = isActive;
        ReferringPhysicianSearchCluster = new Collection<ReferringPhysicianSearchClusterEntity>();
        ReferringPhysicianContactInfo = new Collection<ReferringPhysicianContactInfoEntity>();
        // Both value objects default to null, so a physician may have no coverage plan or
        // responsible sales.
        CoveragePlan = coveragePlan;
        ResponsibleSales = responsibleSales;
        // This constructor takes state before city, but Create takes city before state. The
        // arguments here are passed in Create's order.
        Address = ReferringPhysicianAddressValueObject.Create(regionId, regionName, cityName, stateName, countryName);
    }

    public ReferringPhysicianEntity DeActivate()
    {
        IsActive = false;
        return this;
    }
    public ReferringPhysicianEntity Activate()
    {
        IsActive = true;
        return this;
    }

    public ReferringPhysicianEntity SetLinkedUser(Guid linkedUserId)
    {
        LinkedUserId = linkedUserId;
        return this;
    }

    /// <summary>
    /// Swaps the reference wholesale. Entries in the old collection are not carried over.
    /// </summary>
    public ReferringPhysicianEntity SetReferringPhysicianSearchCluster(ICollection<ReferringPhysicianSearchClusterEntity> referringPhysicianSearchCluster)
    {
        ReferringPhysicianSearchCluster = referringPhysicianSearchCluster;
        return this;
    }

    
    public ReferringPhysicianEntity AddContactInfo(Guid id, Melteria.ContactInfo contactInfo, string contactInfoValue)
    {
        // Keyed by ContactInfo kind. A second call for the same kind overwrites Value and discards
        // the passed id.
        var referingDoctorContactInfo = ReferringPhysicianContactInfo.Where(x => x.ContactInfoId == contactInfo).FirstOrDefault();
        if (referingDoctorContactInfo is null)
        {
            ReferringPhysicianContactInfo.Add(new ReferringPhysicianContactInfoEntity(id, Id, contactInfo, contactInfoValue));
        }
        else
        {
            var value = ReferringPhysicianContactInfo.Where(x => x.ContactInfoId == contactInfo).FirstOrDefault();
            value.Value = contactInfoValue;
        }
        return this;
    }

    public ReferringPhysicianEntity AddSearchClusterEntry(Guid id, string contactInfoValue)
    {
        // Keyed by entry id, so a repeated id is ignored even when its text differs. A new entry
        // copies the current TenantId.
        var referingDoctorSearchCluster = ReferringPhysicianSearchCluster.Where(x => x.Id == id).FirstOrDefault();
        if (referingDoctorSearchCluster is null)
        {
            ReferringPhysicianSearchCluster.Add(new ReferringPhysicianSearchClusterEntity(id, Id, contactInfoValue, TenantId));
        }
        return this;
    }

    public ReferringPhysicianEntity CleanSearchCluster()
    {
        // Empties the current collection in place. After SetReferringPhysicianSearchCluster, that
        // is the very instance the caller passed in.
        ReferringPhysicianSearchCluster.Clear();
        return this;
    }

    private static string RandomString(int length)
    {
        // Six independent picks from the same 34-character set, giving about 1.5 billion possible
        // passwords.
        return new string(Enumerable.Repeat("ABCDEFGHJKLMNPQRSTUVWXYZ0123456789", length)
            .Select(s => s[RandomNumberGenerator.GetInt32(s.Length)]).ToArray());
    }
}
