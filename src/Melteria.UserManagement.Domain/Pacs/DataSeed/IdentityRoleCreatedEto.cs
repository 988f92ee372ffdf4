/*
 * Event payload carrying a role name and its tenant id, published under the fixed bus name
 * IdentityRoleCreated.
 */
using System;
using Volo.Abp.EventBus;

namespace Melteria.Pacs.DataSeed;

[EventName("IdentityRoleCreated")]
public class IdentityRoleCreatedEto
{
    public string RoleName { get; set; }
    public Guid? TenantId { get; set; }
}
