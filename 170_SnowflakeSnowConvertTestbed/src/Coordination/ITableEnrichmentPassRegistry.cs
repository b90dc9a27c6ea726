/*
 * Exposes the list of table enrichment passes that a registry holds.
 */
using System.Collections.Generic;

namespace Snowflake.SnowConvert.Testbed.Coordination;

internal interface ITableEnrichmentPassRegistry
{
    IReadOnlyList<ITableEnrichmentPass> Passes { get; }
}
