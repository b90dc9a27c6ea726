/*
 * Carries the input file name and the orchestration job wrapper that the DAG projection step
 * receives for one sequence job.
 */
using Zenletia.Common.AST;
using Snowflake.SnowConvert.EtlToDbt.FileSystem;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Orchestration;

public class DsxJobType2DagProjectionContext : IDagProjectionContext
{
  public required string InputFileName { get; init; }
  public required DsxOrchestrationJobWrapper Orchestrator { get; init; }
}
