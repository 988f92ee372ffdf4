/*
 * Local, tenant-scoped copy of a user's identity details: user name, names, email and phone with
 * their confirmation flags, plus an entity version. It has no behaviour of its own. The protected
 * constructor serves persistence, and the public one sets the id.
 */
using System;
using Volo.Abp.Auditing;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;

namespace Melteria.UserManagement.UserStorage;

public class LocalUserEntity : Entity<Guid>, IMultiTenant, IHasEntityVersion
{
    public Guid? TenantId { get; set; }
    
    public string UserName { get; set; }
    
    public string Name { get; set; }
    
    public string Surname { get; set; }
    
    public string Email { get; set; }
    
    public bool EmailConfirmed { get; set; }
    
    public string PhoneNumber { get; set; }
    
    public bool PhoneNumberConfirmed { get; set; }
    
    protected LocalUserEntity()
    {
    }
    
    public LocalUserEntity(Guid id) : base(id)
    {
    }

    public int EntityVersion { get; set; }
}
