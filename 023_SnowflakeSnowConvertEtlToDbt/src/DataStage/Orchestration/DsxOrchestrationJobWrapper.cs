/*
 * Adapts a parsed DataStage job to the generic orchestrator interface by reading its DsxRecord
 * content. The ROOT record supplies the name. Stage records whose type ends in Activity,
 * Sequencer, Cond or Handler become tasks. Links are rebuilt by following each record's output
 * pins to their pin records and then to the partner stage.
 */
using Snowflake.Etl.AST;
using Snowflake.SnowConvert.Dsx.AST;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Orchestration;

public class DsxOrchestrationJobWrapper : IEtlOrchestrator
{
  private DsxJob job;

  public DsxOrchestrationJobWrapper(DsxJob job)
  {
    this.job = job;
  }

  public DsxJob Job => job;

  public string GetName()
  {
    var root = job.Content.OfType<DsxRecord>()
      .FirstOrDefault(r => r.Property("Identifier")?.Equals("ROOT") ?? false);
    // Falls back from the ROOT record's Name to the job's Identifier, then to a placeholder, so a
    // name is always returned.
    return root?.Property("Name") ?? job.Property("Identifier") ?? "<NOT AVAILABLE>";
  }

  public string GetDescription() => string.Empty;

  public IEnumerable<IEtlOrchestratorTaskLink> GetLinks()
  {
    var records = job.Content.OfType<DsxRecord>().ToList();
    foreach (var record in records)
    {
      var sourceNodeId = record.Property("Identifier") ?? "<NOT AVAILABLE>";
      // OutputPins holds pin identifiers separated by '|'; records without it contribute no links.
      var outputPins = record.Property("OutputPins")?.Split("|");
      if (outputPins == null)
      {
        continue;
      }
      foreach (var outputPinId in outputPins)
      {
        // Each pin id is resolved by scanning the whole record list; pins with no matching record
        // are skipped.
        var outputDefinition = records.FirstOrDefault(rec => rec.Property("Identifier")?.Equals(outputPinId) ?? false);
        if (outputDefinition == null)
        {
          continue;
        }
        var partner = outputDefinition.Property("Partner");
        if (partner == null || partner.IndexOf('|') == -1)
        {
          continue;
        }
        // Partner is read as target stage and pin joined by '|'; for example "S2|P1" yields target
        // "S2". Partners without '|' are skipped.
        var targetNodeId = partner.Split("|")[0];
        yield return new DsxOrchestrationStageLink(sourceNodeId, targetNodeId, record, outputDefinition);
      }
    }
  }

  public IEnumerable<IEtlOrchestratorTask> GetInnerTasks()
  {
    var orchestratorTasks = job.Content.OfType<DsxRecord>();
    foreach (var record in orchestratorTasks)
    {
      var stageType = record.Property("StageType");
      if (stageType == null)
      {
        continue;
      }
      // Suffix checks are case-sensitive; records with any other stage type, or none, are not
      // tasks.
      if (stageType.EndsWith("Activity") || stageType.EndsWith("Sequencer") || stageType.EndsWith("Cond") || stageType.EndsWith("Handler"))
      {
        yield return new DsRecordEtlTaskWrapper(record);
      }
    }
  }
}
