/*
 * Contract for one pass that turns enrichment inputs into a list of table states.
 */
using System.Collections.Generic;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Coordination;

internal interface ITableEnrichmentPass
{
    IReadOnlyList<TestbedTableState> Enrich(TableEnrichmentInputs inputs);
}
