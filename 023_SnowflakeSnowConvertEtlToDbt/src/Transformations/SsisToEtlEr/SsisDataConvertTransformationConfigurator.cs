/*
 * Maps an SSIS data conversion component to a DataConversionTransformation whose ColumnConversions
 * pair each output column of the non-error outputs with the input column it converts, matched by
 * lineage ID. BuildColumnConversions is public and static, so the list can be built from a
 * component without a configurator instance. CreateAndConfigure sets the default properties and
 * columns, appends that list, and then records which error output is connected.
 */
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.SsisToEtlEr;

[Export(typeof(ITransformationConfigurator<DtsxComponent, SsisProjectionContext>))]
public class SsisDataConvertTransformationConfigurator: BaseSsisConfigurator,
    ITransformationConfigurator<DtsxComponent, SsisProjectionContext>
{
    public bool IsApplicable(DtsxComponent component, SsisProjectionContext context)
    {
        var componentClassId = component.ComponentClassID.Value.AsString();
        
        return componentClassId == "Microsoft.DataConvert";
    }

    public ConfiguratorKind Kind => ConfiguratorKind.DefaultPipelineElement;

    /// <summary>
    /// Static method to build column conversions from a component.
    /// This can be called from both the configurator and the class instance to generate YAML.
    /// </summary>
    public static List<ColumnConversion> BuildColumnConversions(DtsxComponent instance)
    {
        // One conversion is produced per output column, in output order and then column order. The
        // list is empty when every output is an error output or has no columns.
        var conversions = new List<ColumnConversion>();

        foreach (var output in instance.Outputs)
        {
            // Error outputs carry no conversions, so their columns are skipped.
            if ((bool)output.IsErrorOut) continue;
            
            if (output.OutputColumns.HasValue)
            {
                foreach (var outputColumn in output.OutputColumns.Value.Columns)
                {
                    var targetType = outputColumn.DataType.Value?.Value.AsString();
                    var targetName = EtlNameUtilities.SanitizeIdentifier(outputColumn.Name.Value?.Value.AsString(), true);
                    var targetLength = outputColumn.Length.Value?.Value.AsString();
                    var targetPrecision = outputColumn.Precision.Value?.Value.AsString();
                    var targetScale = outputColumn.Scale.Value?.Value.AsString();
                    
                    // The first property of the output column is read as the reference to its
                    // source input column. Its leading '#' and '{' and trailing '}' are stripped,
                    // so "#{42}" becomes "42" before it is compared with input LineageId values.
                    var outputColumnLineageId = outputColumn.Properties.Value.Properties.First.TextContents
                        .Value.AsString()
                        .TrimStart('#', '{')
                        .TrimEnd('}');

                    // All inputs are searched and the first column whose LineageId matches wins.
                    // When nothing matches, SourceType stays null.
                    var correspondingInput = instance.Inputs
                        .SelectMany(i => i.InputColumns.Columns).FirstOrDefault(
                            ic => ic.LineageId.Value.AsString() == outputColumnLineageId);

                    // Length, precision, scale and code page are passed through as raw strings.
                    // Only the target type gets a fallback, VARCHAR, when the output column has
                    // none.
                    conversions.Add(new ColumnConversion
                    {
                        SourceName = EtlNameUtilities.SanitizeIdentifier(correspondingInput?.CachedName.Value?.Value.AsString(), true),
                        SourceType = correspondingInput?.CachedDataType.Value?.Value.AsString(),
                        TargetName = targetName,
                        TargetType = targetType ?? "VARCHAR",
                        TargetLength = targetLength,
                        TargetPrecision = targetPrecision,
                        TargetScale = targetScale,
                        TargetCodePage = outputColumn.CodePage.Value?.Value.AsString(),
                        ErrorRowDisposition = outputColumn.ErrorRowDisposition.Value?.Value.AsString(),
                        TruncationRowDisposition = outputColumn.TruncationRowDisposition.Value?.Value.AsString()
                    });
                }
            }
        }

        return conversions;
    }

    public Transformation CreateAndConfigure(DtsxComponent instance, SsisProjectionContext context)
    {
        var instanceTransformation = new DataConversionTransformation();
        SetupDefaultProperties(instance, instanceTransformation);
        FillColumns(instance, instanceTransformation, context, true, true, true);
        
        // Build and add column conversions using static method
        instanceTransformation.ColumnConversions.AddRange(BuildColumnConversions(instance));
        // The connected error output reference is looked up through the projection context after
        // the conversions have been added.
        instanceTransformation.ErrorOutputRefId = GetConnectedErrorOutputRefId(instance, context);
        return instanceTransformation;
    }
}
