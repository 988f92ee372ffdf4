/*
 * An empty ABP module class with no dependencies or configuration.
 */
using Volo.Abp.Modularity;

namespace Melteria.Shared;

public class sharedDomainModule : AbpModule
{
}
