/*
 * Turns a PxPivot stage whose pivot_type is "pivot" into a pivot transformation. The class is
 * exported through MEF under the configurator interface. CreateAndConfigure parses the stage and
 * returns an unsupported-transform fallback when parsing gives null. Otherwise it applies default
 * properties and then fills the columns on the parsed transformation, which it returns.
 */
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Dsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Configurators;

[Export(typeof(ITransformationConfigurator<StageInfo, DsxProjectorContext>))]
public class DsxPxPivotStageConfigurator : BaseDataStageConfigurator, ITransformationConfigurator<StageInfo, DsxProjectorContext>
{
    public ConfiguratorKind Kind => ConfiguratorKind.PipelineElementAndCondition;

    public bool IsApplicable(StageInfo pipelineElement, DsxProjectorContext context)
    {
        // The comparison is exact and case-sensitive, and a missing StageType makes the stage not
        // applicable.
        if (pipelineElement.Definition.Property("StageType") != "PxPivot")
        {
            return false;
        }

        // The Pivot Enterprise plugin emits this OSH key for every PxPivot stage, including 'rotate'.
        // Only the 'pivot' variant is handled here; the 'rotate' variant has a different output schema.
        var pivotType = DsxPxPivotOshParser.GetNamedSubRecordValue(pipelineElement.Definition, "pivot_type");
        return pivotType == "pivot";
    }

    public Transformation CreateAndConfigure(StageInfo source, DsxProjectorContext context)
    {
        var pivotTransformation = DsxPxPivotOshParser.TryParse(source);
        if (pivotTransformation is null)
        {
            return CreateUnsupportedFallback(
                source,
                context,
                Miberia.Snow.Issues.IssueName.UnsupportedTransform);
        }

        // Default properties are set before the columns are filled, and both calls work on the
        // same parsed object that is returned.
        SetupDefaultProperties(source.Definition, pivotTransformation);
        FillColumns(source.Definition, pivotTransformation, context);

        return pivotTransformation;
    }
}
