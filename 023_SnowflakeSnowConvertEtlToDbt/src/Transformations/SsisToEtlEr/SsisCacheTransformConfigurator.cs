using System;
using System.ComponentModel.Composition;
using System.Linq;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Transformations;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.SsisToEtlEr;

/// <summary>
/// Creates a SelectTransformation from SSIS Cache Transform components.
/// Passthrough transform that preserves external columns with no schema change.
/// Duplicate key behavior (TreatDuplicateKeysAsError) is preserved as a property.
/// </summary>
[Export(typeof(ITransformationConfigurator<DtsxComponent, SsisProjectionContext>))]
public class SsisCacheTransformConfigurator : BaseSsisConfigurator,
    ITransformationConfigurator<DtsxComponent, SsisProjectionContext>
{
    public ConfiguratorKind Kind => ConfiguratorKind.DefaultPipelineElement;

    public bool IsApplicable(DtsxComponent pipelineElement, SsisProjectionContext context)
    {
        return pipelineElement.ComponentClassID.Value.AsString() == "Microsoft.Cache";
    }

    public Models.Transformation CreateAndConfigure(DtsxComponent source, SsisProjectionContext context)
    {
        // Columns pass through unchanged; the only extra state is the duplicate-key flag.
        var transformation = new SelectTransformation();

        // Setup properties
        SetupDefaultProperties(source, transformation);

        // Cache Transform is a passthrough — columns from external cache are preserved as-is
        FillColumns(source, transformation, context, true, true, true);

        // Parse TreatDuplicateKeysAsError setting
        var dupKeysProp = source.Properties?.FirstOrDefault(p =>
            string.Equals(p.Name?.Value?.AsString(), "TreatDuplicateKeysAsError", StringComparison.OrdinalIgnoreCase));
        // The property name match ignores case. When the property is absent or not a valid
        // boolean, TreatDuplicateKeysAsError keeps whatever default SelectTransformation gives it.
        if (dupKeysProp != null && bool.TryParse(dupKeysProp.TextContents?.Value?.AsString(), out var treatDupKeysError))
        {
            transformation.TreatDuplicateKeysAsError = treatDupKeysError;
        }

        return transformation;
    }
}
