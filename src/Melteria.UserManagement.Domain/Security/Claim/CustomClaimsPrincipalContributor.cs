/*
 * Adds a PatientId claim to a user's principal when that user holds the Patient role. It reads the
 * user name and role claims from the first identity and looks up the patient whose Code equals the
 * user name. It then attaches that patient's id as the claim value.
 */
using System;
using System.Linq;
using System.Security.Claims;
using System.Security.Principal;
using System.Threading.Tasks;
using Melteria.UserManagement.Patient;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Security.Claims;

namespace Melteria.UserManagement;

public class CustomClaimsPrincipalContributor : IAbpClaimsPrincipalContributor, ITransientDependency
{
    private IAbpLazyServiceProvider AbpLazyServiceProvider;

    public CustomClaimsPrincipalContributor(IAbpLazyServiceProvider abpLazyServiceProvider)
    {
        AbpLazyServiceProvider = abpLazyServiceProvider;
    }

    public async Task ContributeAsync(AbpClaimsPrincipalContributorContext context)
    {
        var identity = context.ClaimsPrincipal.Identities.FirstOrDefault();
        var userId = identity?.FindUserId();
        var username = identity.FindFirst(AbpClaimTypes.UserName);

        var userRoles = identity.FindAll(AbpClaimTypes.Role).Select(x => x.Value).ToList();
        if (userRoles.Contains("Patient"))
        {
            // Resolved lazily, so the repository is created only for principals carrying the
            // Patient role.
            var patientRepository = AbpLazyServiceProvider
                .GetRequiredService<IRepository<PatientEntity, Guid>>();
            var query = await patientRepository.GetQueryableAsync();
            // The match on Code is exact and takes the first hit. When no patient has that code,
            // no claim is added. AddIfNotContains skips a claim that is already present.
            var patient = query.FirstOrDefault(x => x.Code == username.Value);

            if (patient is not null)
                identity.AddIfNotContains(new Claim("PatientId", patient.Id.ToString()));
            
        }
    }
}
