/*
 * Represents one directed edge between two sequence-job stages, named by source and target stage
 * identifiers. It also keeps the source stage record and its output pin record, so callers can
 * read link properties such as the pin's ConditionType.
 */
using Snowflake.Etl.AST;
using Snowflake.SnowConvert.Dsx.AST;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Orchestration;

public class DsxOrchestrationStageLink : IEtlOrchestratorTaskLink
{
  private readonly DsxRecord outputDefinition;
  private readonly string sourceCompId;
  private readonly string targetCompId;
  private readonly DsxRecord sourceRecord;

  public DsxOrchestrationStageLink(string sourceCompId, string targetCompId, DsxRecord record, DsxRecord outputDef)
  {
    this.sourceCompId = sourceCompId;
    this.targetCompId = targetCompId;
    sourceRecord = record;
    outputDefinition = outputDef;
  }

  public DsxRecord SourceRecord => sourceRecord;

  public DsxRecord OutputDefinition => outputDefinition;

  public string? ConditionType => outputDefinition.Property("ConditionType");

  /// <summary>
  /// Returns the stage identifier, not a display name; the same holds for the final task name.
  /// </summary>
  public string GetInitialTaskName()
  {
    return sourceCompId;
  }

  public string GetFinalTaskName()
  {
    return targetCompId;
  }
}
