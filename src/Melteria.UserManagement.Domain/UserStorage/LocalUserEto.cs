/*
 * A user event payload keyed by Id. It carries tenant, names, contact data and EntityVersion,
 * which synchronizers compare to drop stale updates.
 */
using System;
using Volo.Abp.Auditing;
using Volo.Abp.Domain.Entities.Events.Distributed;

namespace Melteria.UserManagement.UserStorage;

public class LocalUserEto : IEntityEto<Guid>, IHasEntityVersion
{
    public Guid Id { get; set; }

    public Guid? TenantId { get; set; }

    public string UserName { get; set; }

    public string Name { get; set; }

    public string Surname { get; set; }

    public string Email { get; set; }

    public string PhoneNumber { get; set; }

    public int EntityVersion { get; set; }
}
