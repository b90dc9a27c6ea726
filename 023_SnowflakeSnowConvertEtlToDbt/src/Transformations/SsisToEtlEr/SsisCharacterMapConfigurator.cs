using System;
using System.ComponentModel.Composition;
using System.Linq;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.SsisToEtlEr;

/// <summary>
/// MEF exports this under the shared configurator contract; IsApplicable picks it out by component
/// class ID among the other exports.
/// </summary>
[Export(typeof(ITransformationConfigurator<DtsxComponent, SsisProjectionContext>))]
public class SsisCharacterMapConfigurator : BaseSsisConfigurator,
    ITransformationConfigurator<DtsxComponent, SsisProjectionContext>
{
    /// <summary>
    /// Property name for MapFlags on input columns (used for in-place mappings)
    /// </summary>
    private const string MapFlagsPropertyName = "MapFlags";

    /// <summary>
    /// Property name for InputColumnLineageID on output columns (used for new column mappings)
    /// </summary>
    private const string InputColumnLineageIdPropertyName = "InputColumnLineageID";

    public bool IsApplicable(DtsxComponent component, SsisProjectionContext context)
    {
        var componentClassId = component.ComponentClassID.Value.AsString();
        
        // Match by ComponentClassID (Microsoft.CharacterMap)
        return componentClassId == "Microsoft.CharacterMap";
    }

    public ConfiguratorKind Kind => ConfiguratorKind.DefaultPipelineElement;

    public Transformation CreateAndConfigure(DtsxComponent instance, SsisProjectionContext context)
    {
        // Column mappings are appended after FillColumns, so the column list is already built when
        // the in-place and new-column mappings are added.
        var transformation = new CharacterMapTransformation();
        SetupDefaultProperties(instance, transformation);
        // Character map typically operates on all columns
        FillColumns(instance, transformation, context, true, true, false);
        
        // Parse character map-specific properties from the component
        ParseInPlaceMappings(instance, transformation);
        // In-place mappings are added first, then new-column mappings; both go into the same
        // ColumnMappings list in that order.
        ParseNewColumnMappings(instance, transformation);
        
        return transformation;
    }

    /// <summary>
    /// Parses in-place column transformations from readWrite input columns.
    /// These columns have MapFlags property indicating the transformation type.
    /// </summary>
    private void ParseInPlaceMappings(DtsxComponent instance, CharacterMapTransformation transformation)
    {
        // Scan input columns for readWrite usage type (in-place transformations)
        foreach (var input in instance.Inputs)
        {
            foreach (var inputColumn in input.InputColumns.Columns)
            {
                // Only readWrite input columns are changed in place; readOnly columns just pass
                // through and get no mapping.
                if (string.Equals(inputColumn.UsageType.Value?.AsString(), "readWrite", StringComparison.OrdinalIgnoreCase))
                {
                    // This column has an in-place transformation - check for MapFlags property
                    var mapFlagsValue = inputColumn.Properties
                        .SingleOrDefault(prop => prop.Name.Value.AsString() == MapFlagsPropertyName)
                        ?.TextContents.Value.AsString();
                    
                    // A missing, empty or non-numeric MapFlags value skips the column silently,
                    // and so does a negative value, since it is parsed as uint.
                    if (!string.IsNullOrEmpty(mapFlagsValue) && uint.TryParse(mapFlagsValue, out var mapFlags))
                    {
                        // The cached name of an in-place column is also its output name, so no
                        // source column is recorded for it.
                        var columnName = EtlNameUtilities.SanitizeIdentifier(inputColumn.CachedName.Value?.Value.AsString() ?? "Unknown", true);
                        
                        transformation.ColumnMappings.Add(new CharacterMapColumnMapping
                        {
                            ColumnName = columnName,
                            MapFlags = mapFlags
                        });
                    }
                }
            }
        }
    }

    /// <summary>
    /// Parses new column transformations from the output columns.
    /// These columns have a MapFlags property; the source column is resolved from InputColumnLineageId.
    /// </summary>
    private void ParseNewColumnMappings(DtsxComponent instance, CharacterMapTransformation transformation)
    {
        // Scan output columns for ones with MapFlags (new columns being created)
        foreach (var output in instance.Outputs)
        {
            // Error outputs reuse column names but carry no character mapping, so they are left
            // out.
            if ((bool)output.IsErrorOut) continue;
            
            if (output.OutputColumns.HasValue)
            {
                foreach (var outputColumn in output.OutputColumns.Value.Columns)
                {
                    var mapFlagsValue = GetOutputColumnStringProperty(outputColumn, MapFlagsPropertyName);
                    
                    if (!string.IsNullOrEmpty(mapFlagsValue) && uint.TryParse(mapFlagsValue, out var mapFlags))
                    {
                        var columnName = EtlNameUtilities.SanitizeIdentifier(outputColumn.Name.Value.Value.AsString(), true);
                        // May be empty when the lineage ID cannot be resolved; the mapping is
                        // still added with an empty source.
                        var sourceColumnName = ResolveSourceColumnName(outputColumn, instance);
                        
                        transformation.ColumnMappings.Add(new CharacterMapColumnMapping
                        {
                            ColumnName = columnName,
                            SourceColumnName = sourceColumnName,
                            MapFlags = mapFlags
                        });
                    }
                }
            }
        }
    }

    /// <summary>
    /// Resolves the source column name from an output column's InputColumnLineageId.
    /// The lineage ID is typically in the format {GUID} or similar, and we need to find the actual column.
    /// </summary>
    private static string ResolveSourceColumnName(DtsxOutputColumn outputColumn, DtsxComponent component)
    {
        var lineageIdValue = GetOutputColumnStringProperty(outputColumn, InputColumnLineageIdPropertyName);
        
        if (string.IsNullOrEmpty(lineageIdValue))
        {
            return string.Empty;
        }

        // LineageId often contains format like {GUID} or Column ID
        // Remove leading/trailing braces for matching
        var lineageId = lineageIdValue.TrimStart('#', '{').TrimEnd('}');

        // Find the source column by LineageId
        var sourceColumn = component.Inputs
            .SelectMany(i => i.InputColumns.Columns)
            .FirstOrDefault(ic => ic.LineageId.Value.AsString() == lineageId);

        if (sourceColumn is not null)
        {
            return EtlNameUtilities.SanitizeIdentifier(sourceColumn.CachedName.Value?.Value.AsString() ?? "Unknown", true);
        }

        // If not found by exact match, try to extract the column name from the lineage ID
        // Pattern: Package\Path\Columns[ColumnName]
        var columnsPrefix = "Columns[";
        // LastIndexOf takes the innermost "Columns[" segment when a path holds more than one.
        var idx = lineageId.LastIndexOf(columnsPrefix, StringComparison.OrdinalIgnoreCase);
        if (idx >= 0)
        {
            var endIdx = lineageId.IndexOf(']', idx + columnsPrefix.Length);
            // Requires at least one character between the brackets; "Columns[]" gives no name and
            // falls through to empty.
            if (endIdx > idx + columnsPrefix.Length)
            {
                // For example, "Package\Path\Columns[Name]" gives idx at "Columns[", and the 4
                // characters between the brackets yield "Name".
                var extractedName = lineageId.Substring(idx + columnsPrefix.Length, endIdx - idx - columnsPrefix.Length);
                return EtlNameUtilities.SanitizeIdentifier(extractedName, true);
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// Gets a string property value from an output column's Properties.
    /// </summary>
    private static string? GetOutputColumnStringProperty(DtsxOutputColumn outputColumn, string propertyName)
    {
        // Returns null when the column has no properties block, which callers treat like an empty
        // value.
        if (!outputColumn.Properties.HasValue) return null;
        
        // FirstOrDefault rather than SingleOrDefault here, so a duplicated property name gives the
        // first value instead of throwing.
        return outputColumn.Properties.Value.Properties
            .FirstOrDefault(prop => prop.Name.Value.AsString() == propertyName)
            ?.TextContents.Value.AsString();
    }
}
