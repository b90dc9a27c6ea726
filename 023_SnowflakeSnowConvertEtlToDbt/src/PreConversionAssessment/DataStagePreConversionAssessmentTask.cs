/*
 * Specializes the assessment for DsxSource input. The context carries the builder, the item name
 * and a resolved project id. ShouldAssess gates each file on how many top-level units it holds:
 * DataStageArrangementGate counts and classifies them, and only its Collect decision lets the
 * traversal run. The SkipUnarranged decision also logs a warning naming the file and the count.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Zenletia.Common.Tools.Transform;
using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Dsx.AST;
using Snowflake.SnowConvert.EtlToDbt.DataStage;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Context;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.DataStage;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment;

[Export(typeof(IEtlPreConversionAssessmentTask))]
public class DataStagePreConversionAssessmentTask : BaseEtlPreConversionAssessmentTask<DataStagePreConversionAssessmentContext>
{
    private readonly ILogger logger;

    [ImportingConstructor]
    public DataStagePreConversionAssessmentTask(
        TransformationVisitors transformationVisitors,
        ILogger logger)
        : base(transformationVisitors)
    {
        this.logger = logger;
    }

    public override string SourceType => "DsxSource";

    protected override string PreConversionAssessmentContract => "DataStagePreConversionAssessment";

    protected override DataStagePreConversionAssessmentContext CreateContext(IAstSource source, ref AstSourceBuilder builder)
    {
        // Fallback project id for sources that are not DsxSource; DSX sources get theirs from
        // DsxProjectIdResolver.
        var projectId = "NO_PROJECT";

        if (source is DsxSource dsxSource)
        {
            projectId = DsxProjectIdResolver.Resolve(dsxSource);
        }

        return new DataStagePreConversionAssessmentContext
        {
            ItemInstance = builder,
            ParentFilePath = source.GetItemName(),
            ProjectId = projectId
        };
    }

    protected override bool ShouldAssess(IAstSource source)
    {
        // Sources that are not DSX, and DSX sources without a parsed unit, bypass the gate and are
        // always assessed.
        if (source is not DsxSource dsxSource || dsxSource.Unit is not { } unit)
        {
            return true;
        }

        var unitCount = DataStageArrangementGate.CountUnits(unit.TopLevelElements);
        var decision = DataStageArrangementGate.Evaluate(unitCount);
        if (decision == DataStageArrangementGate.DataStageCollectionDecision.SkipUnarranged)
        {
            logger.LogWarning(
                "[CUR-DATASTAGE] {Path} is not arranged ({UnitCount} jobs and shared containers); the DataStage registry needs arranged input (a single job or shared container per file). Skipping registry collection for this file - run via `scai code add` or pass `--etl-arrange`.",
                source.GetItemName(),
                unitCount);
        }

        // Any decision other than Collect skips the file, but only SkipUnarranged logs a warning.
        return decision == DataStageArrangementGate.DataStageCollectionDecision.Collect;
    }
}
