/*
 * Builds the intermediate transformation for SSIS row count components, which the component's
 * comment describes as writing the input row count into a variable. The class is exported through
 * MEF as a transformation configurator, and the import is chosen by its "SsisToDbt" contract name.
 * IsApplicable selects components by their exact class ID. CreateAndConfigure then fills a new
 * RowCountTransformation in a fixed order: default properties, variable references, then columns.
 */
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.SsisToEtlEr.Configurators.SsisConfigurators;

/// <summary>
/// RowCount (Microsoft.RowCount): writes the input row count into a variable.
/// </summary>
[Export(typeof(ITransformationConfigurator<DtsxComponent, SsisProjectionContext>))]
[method: ImportingConstructor]
public class RowCountTransformationConfigurator(
    [Import("SsisToDbt")]
    IEtlVariableReferenceExtractionService variableReferenceService)
    : BaseSsisConfigurator, ITransformationConfigurator<DtsxComponent, SsisProjectionContext>
{
    public Transformation CreateAndConfigure(DtsxComponent source, SsisProjectionContext context)
    {
        var result = new RowCountTransformation();
        SetupDefaultProperties(source, result);

        // Variable references are gathered by the injected service, which is where the target row
        // count variable is expected to be recorded.
        CollectVariableReferences(source, result, context, variableReferenceService);

        FillColumns(source, result, context, true, true, true);

        return result;
    }

    public bool IsApplicable(DtsxComponent pipelineElement, SsisProjectionContext context)
    {
        // The check is an exact, case-sensitive comparison, so a class ID that differs only in
        // casing is not matched.
        return pipelineElement.ComponentClassID.Value.AsString() == "Microsoft.RowCount";
    }

    public ConfiguratorKind Kind => ConfiguratorKind.DefaultPipelineElement;
}
