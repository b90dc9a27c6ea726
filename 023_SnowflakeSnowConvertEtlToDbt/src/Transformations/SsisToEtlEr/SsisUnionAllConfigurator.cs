/*
 * Builds a union transformation from an SSIS Union All component, and is exported through MEF so
 * the SSIS registry picks it up. IsApplicable requires the Union All class ID, at least one input
 * and column metadata on the first output. CreateAndConfigure relies on those checks when it
 * dereferences the output columns with the null-forgiving operator. Configuration sets the
 * defaults, then the union output columns, then the inputs matched against those outputs, and
 * finally runs the shared output-column processing.
 */
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.SsisToEtlEr;

[Export(typeof(ITransformationConfigurator<DtsxComponent, SsisProjectionContext>))]
public class SsisUnionAllConfigurator : SsisUnionConfiguratorBase, ITransformationConfigurator<DtsxComponent, SsisProjectionContext>
{
    public ConfiguratorKind Kind => ConfiguratorKind.DefaultPipelineElement;

    public bool IsApplicable(DtsxComponent pipelineElement, SsisProjectionContext context)
    {
        return pipelineElement.ComponentClassID.Value.AsString() == "Microsoft.UnionAll"
            && pipelineElement.Inputs.Any()
            && pipelineElement.Outputs.FirstOrDefault()?.OutputColumns.Value?.Columns is not null;
    }

    public Transformation CreateAndConfigure(DtsxComponent source, SsisProjectionContext context)
    {
        var transformation = new UnionTransformation();

        SetupDefaultProperties(source, transformation);

        var outputColumns = source.Outputs.FirstOrDefault()?.OutputColumns.Value?.Columns;
        // Output columns are recorded before the inputs, and the same sequence is handed to the
        // input step so that each input column can resolve which output it feeds.
        ProcessUnionOutputColumns(outputColumns!, transformation);
        ProcessUnionInputColumns(source, context, outputColumns!, transformation);
        ProcessOutputColumns(source, transformation, context, true, true);
        return transformation;
    }
}
