/*
 * Maps an SSIS Merge component onto a UnionTransformation tagged with the MergeNoSortedInput
 * issue. It applies only when the component has exactly two inputs and its first output carries
 * columns. The base union mapping runs on the output columns first, then on the inputs, and the
 * general output column processing runs last.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.SsisToEtlEr;

/// <summary>
/// Configures transformations for SSIS Microsoft.Merge components.
/// Only a two-input Merge is applicable.
/// </summary>
[Export(typeof(ITransformationConfigurator<DtsxComponent, SsisProjectionContext>))]
public class SsisMergeConfigurator : SsisUnionConfiguratorBase,
    ITransformationConfigurator<DtsxComponent, SsisProjectionContext>
{
    private const int RequiredInputCount = 2;

    public ConfiguratorKind Kind => ConfiguratorKind.DefaultPipelineElement;

    /// <summary>
    /// The check on the first output's columns lets CreateAndConfigure read
    /// First().OutputColumns.Value without a guard.
    /// </summary>
    public bool IsApplicable(DtsxComponent pipelineElement, SsisProjectionContext context)
        => pipelineElement.ComponentClassID.Value.AsString() == "Microsoft.Merge"
           && pipelineElement.Inputs.Count == RequiredInputCount
           && pipelineElement.Outputs.FirstOrDefault()?.OutputColumns.Value?.Columns is not null;

    public Transformation CreateAndConfigure(DtsxComponent source, SsisProjectionContext context)
    {
        var transformation = new UnionTransformation
            { IssuesToAdd = [Miberia.Snow.Issues.IssueName.SSC_EWI_SSIS_MergeNoSortedInput] };

        SetupDefaultProperties(source, transformation);

        // These are the same columns IsApplicable already checked for null.
        var outputColumns = source.Outputs.First().OutputColumns.Value.Columns;
        ProcessUnionOutputColumns(outputColumns, transformation);
        ProcessUnionInputColumns(source, context, outputColumns, transformation);

        ProcessOutputColumns(source, transformation, context, true, true);

        return transformation;
    }
}
