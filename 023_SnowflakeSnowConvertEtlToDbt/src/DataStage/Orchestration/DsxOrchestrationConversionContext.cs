/*
 * Extends the shared orchestration conversion context with DataStage-only state. The optional
 * consolidation scope is fixed at construction. The list of sequence parameter plans can be
 * replaced later and is searched by sequence name.
 */
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.FileSystem;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Orchestration;

public class DsxOrchestrationConversionContext : OrchestrationConversionContext
{
  /// <summary>
  /// Defaults to an empty array so FindParameterPlan works before any plans are assigned.
  /// </summary>
  public IReadOnlyList<DsxSequenceParameterPlan> ParameterPlans { get; set; } = Array.Empty<DsxSequenceParameterPlan>();
  public DsxOrchestrationConversionContext(
    string inputFilePath,
    MigrationPathInfo paths,
    IEtlAssessmentBuilderForFile assessmentBuilder,
    string fileName,
    IFileSystemService fileSystemService,
    IDecorated decoratedSource,
    DataStageConsolidationScope? consolidationScope = null)
    : base(inputFilePath, paths, assessmentBuilder, fileName, fileSystemService, decoratedSource)
  {
    ConsolidationScope = consolidationScope;
  }

  public DataStageConsolidationScope? ConsolidationScope { get; }

  public DsxSequenceParameterPlan? FindParameterPlan(string sequenceName)
  {
    // Matches names exactly and case-sensitively. Returns the first plan when several share a
    // name, or null when none match.
    return ParameterPlans.FirstOrDefault(plan =>
      string.Equals(plan.SequenceName, sequenceName, StringComparison.Ordinal));
  }
}
