/*
 * Turns a DataStage stage whose StageType is PxLookup into a lookup transformation. IsApplicable
 * accepts the stage only when DsxPxLookupStageDecoder.TryDecode returns a result, and
 * CreateAndConfigure decodes it again, falling back to an unsupported transformation with a
 * decoding-failure issue if that yields null. A decoded stage's stream link, stream upstream
 * stage, reference links and projected columns are copied onto a DsxLookupTransformation, and then
 * each projected column becomes an output column.
 */
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.Dsx.AST;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Configurators;

/// <summary>
/// Configures the DataStage <c>PxLookup</c> stage as a lookup transformation.
/// </summary>
[Export(typeof(ITransformationConfigurator<StageInfo, DsxProjectorContext>))]
public class DsxPxLookupStageConfigurator : BaseDataStageConfigurator, ITransformationConfigurator<StageInfo, DsxProjectorContext>
{
    private const string PxLookupStageType = "PxLookup";

    public ConfiguratorKind Kind => ConfiguratorKind.DefaultPipelineElement;

    public bool IsApplicable(StageInfo pipelineElement, DsxProjectorContext context)
    {
        // A stage with no StageType property fails this ordinal, case-insensitive comparison and
        // is rejected.
        if (!PxLookupStageType.Equals(pipelineElement.Definition.Property("StageType"),
                                      StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        // Only a stage that decodes is configured here.
        return DsxPxLookupStageDecoder.TryDecode(pipelineElement.Definition, context) is not null;
    }

    public Transformation CreateAndConfigure(StageInfo source, DsxProjectorContext context)
    {
        // Decoding is repeated here rather than carried over from IsApplicable, so this method
        // handles a stage that does not decode on its own.
        var decoded = DsxPxLookupStageDecoder.TryDecode(source.Definition, context);

        if (decoded is null)
        {
            // A stage that does not decode falls back to an unsupported transformation.
            return CreateUnsupportedFallback(source, context, IssueName.DataStagePxLookupDecodingFailure);
        }

        var transformation = new DsxLookupTransformation();
        SetupDefaultProperties(source.Definition, transformation);

        transformation.StreamLinkName = decoded.StreamLinkName;
        transformation.StreamUpstreamStageId = decoded.StreamUpstreamStageId;
        transformation.ReferenceLinks = decoded.ReferenceLinks;
        transformation.ProjectedColumns = decoded.ProjectedColumns;

        FillOutputColumns(transformation, decoded);

        return transformation;
    }

    private static void FillOutputColumns(DsxLookupTransformation transformation, DsxPxLookupDecodedLookup decoded)
    {
        // One output column per projected column, in order.
        foreach (var projected in decoded.ProjectedColumns)
        {
            // Only the name is carried over from the projected column.
            var column = new Column
            {
                Name = projected.Name
            };

            // The same Column instance goes into both OutputColumns and Columns, so both lists
            // refer to one object.
            transformation.OutputColumns.Add(column);
            transformation.Columns.Add(column);
        }
    }
}
