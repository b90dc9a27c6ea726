/*
 * Applies an enrichment JSON string to a workspace asynchronously and returns a Result that wraps
 * the enrichment diff.
 */
using System.Threading;
using System.Threading.Tasks;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Testbed.Spec;

public interface IEnrichmentApplier
{
    Task<Result<EnrichmentDiff>> ApplyAsync(string workspace, string enrichmentJson, CancellationToken cancellationToken = default);
}
