/*
 * Maps any SSIS component whose class id is Microsoft.Multicast to a plain SelectTransformation
 * carrying the default properties and the columns filled by the base FillColumns. Its outputs are
 * not treated differently from one another.
 */
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.SsisToEtlEr;

[Export(typeof(ITransformationConfigurator<DtsxComponent,SsisProjectionContext>))]
public class
    SsisMulticastConfigurator : BaseSsisConfigurator, ITransformationConfigurator<DtsxComponent,SsisProjectionContext>
{
    /// <inheritdoc />
    public ConfiguratorKind Kind => ConfiguratorKind.DefaultPipelineElement;

    /// <inheritdoc />
    public bool IsApplicable(DtsxComponent pipelineElement, SsisProjectionContext context)
    {
        // Unlike the merge join check, this one puts no limit on how many inputs or outputs the
        // component has.
        return pipelineElement.ComponentClassID.Value.AsString() == "Microsoft.Multicast";
    }

    /// <inheritdoc />
    public Transformation CreateAndConfigure(DtsxComponent source, SsisProjectionContext context)
    {
        var transformation = new SelectTransformation();
        SetupDefaultProperties(source, transformation);
        FillColumns(source, transformation, context, true, true, true);
        return transformation;
    }
}
