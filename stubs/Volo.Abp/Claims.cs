// Stand-in for the ABP Framework (Volo.Abp), which no registry here serves: only what the module calls.
using System.Security.Claims;
using Volo.Abp.Security.Claims;

namespace Volo.Abp.Security.Claims
{
    public interface IAbpClaimsPrincipalContributor
    {
        Task ContributeAsync(AbpClaimsPrincipalContributorContext context);
    }

    public class AbpClaimsPrincipalContributorContext
    {
        public ClaimsPrincipal ClaimsPrincipal { get; }

        public AbpClaimsPrincipalContributorContext(ClaimsPrincipal claimsPrincipal)
        {
            ClaimsPrincipal = claimsPrincipal;
        }
    }

    public static class AbpClaimTypes
    {
        public static string UserName { get; set; } = ClaimTypes.Name;

        public static string Role { get; set; } = ClaimTypes.Role;

        public static string UserId { get; set; } = ClaimTypes.NameIdentifier;
    }
}

namespace System.Security.Principal
{
    public static class AbpClaimsIdentityExtensions
    {
        public static Guid? FindUserId(this ClaimsIdentity identity)
        {
            return Guid.TryParse(identity.FindFirst(AbpClaimTypes.UserId)?.Value, out var userId) ? userId : null;
        }

        public static ClaimsIdentity AddIfNotContains(this ClaimsIdentity identity, Claim claim)
        {
            // Claim types are compared case-sensitively in this stub, while ABP's AddIfNotContains
            // ignores case when looking for a claim of the same type.
            if (!identity.HasClaim(c => c.Type == claim.Type))
            {
                identity.AddClaim(claim);
            }
            return identity;
        }
    }
}
