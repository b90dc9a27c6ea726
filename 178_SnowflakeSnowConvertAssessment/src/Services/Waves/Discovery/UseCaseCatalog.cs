/*
 * Holds a use-case catalog artifact together with its business use-cases bridge file as one
 * record.
 */
using Snowflake.SnowConvert.Assessment.Models.Waves.Discovery;
using Snowflake.SnowConvert.Assessment.Models.Waves.UseCases;

namespace Snowflake.SnowConvert.Assessment.Services.Waves.Discovery
{
    internal sealed record UseCaseCatalog(UseCaseCatalogArtifact Catalog, BusinessUseCasesFile Bridge);
}
