using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Dsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.DataStageSpecific;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Configurators;

/// <summary>
/// Configurator that converts a vertical PxPivot DataStage stage into a
/// <see cref="DsxPxPivotVerticalTransformation"/>.
///
/// The stage applies only when its <c>pivot_type</c> sub-record property is
/// <c>verticalpivot</c>. When the <c>VerticalPivotCustomOSH</c> contract cannot be
/// decoded, the standard unsupported-issue fallback is produced instead.
/// </summary>
[Export(typeof(ITransformationConfigurator<StageInfo, DsxProjectorContext>))]
public class DsxPxPivotVerticalStageConfigurator
    : BaseDataStageConfigurator, ITransformationConfigurator<StageInfo, DsxProjectorContext>
{
    /// <inheritdoc />
    public ConfiguratorKind Kind => ConfiguratorKind.PipelineElementAndCondition;

    /// <inheritdoc />
    public bool IsApplicable(StageInfo pipelineElement, DsxProjectorContext context)
    {
        // Stage type comparison is exact and case-sensitive here.
        var stageType = pipelineElement.Definition.Property("StageType");

        if (stageType != "PxPivot")
        {
            return false;
        }

        var pivotType = DsxPxPivotOshParser.GetNamedSubRecordValue(
            pipelineElement.Definition,
            "pivot_type");

        // Only vertical pivots are taken. Other PxPivot types are left to other configurators.
        return pivotType == "verticalpivot";
    }

    /// <inheritdoc />
    public Transformation CreateAndConfigure(StageInfo source, DsxProjectorContext context)
    {
        // Parsing is done before any default setup. A failed parse therefore leaves no
        // half-configured transformation behind.
        var parsed = DsxPxPivotVerticalOshParser.TryParse(source);

        if (parsed is null)
        {
            // Returns the shared fallback, so an undecodable contract is reported as unsupported
            // rather than converted by guessing.
            return CreateUnsupportedFallback(source, context, Miberia.Snow.Issues.IssueName.DsxPxPivotStageUnsupported);
        }

        // Defaults and columns are applied to the parsed object itself, and that same object is
        // returned.
        SetupDefaultProperties(source.Definition, parsed);
        FillColumns(source.Definition, parsed, context);

        return parsed;
    }
}
