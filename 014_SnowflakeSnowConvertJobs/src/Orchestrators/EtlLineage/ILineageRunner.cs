/*
 * Runs ETL lineage synchronously on a CSnakes input and passes output text to onOutput.
 */
using Snowflake.SnowConvert.Jobs.Orchestrators.EtlLineage.Models;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.EtlLineage;

public interface ILineageRunner
{
    EtlLineageRunResult Run(CSnakesEtlLineageInput input, Action<string> onOutput, CancellationToken cancellationToken);
}
