using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Transformations;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.SsisToEtlEr;

/// <summary>
/// Creates an SsisAggregateTransformation from an SSIS Microsoft.Aggregate component.
/// </summary>
[Export(typeof(ITransformationConfigurator<DtsxComponent, SsisProjectionContext>))]
public class SsisAggregateConfigurator : BaseSsisConfigurator,
    ITransformationConfigurator<DtsxComponent, SsisProjectionContext>
{
    private const string AggregationTypePropertyName = "AggregationType";
    private const string AggregationColumnIdPropertyName = "AggregationColumnId";
    private const string AggregationComparisonFlagsPropertyName = "AggregationComparisonFlags";

    /// <summary>
    /// Determines whether this component is an SSIS Aggregate component.
    /// </summary>
    public bool IsApplicable(DtsxComponent component, SsisProjectionContext context)
    {
        return component.ComponentClassID.Value.AsString() == "Microsoft.Aggregate";
    }

    /// <summary>
    /// This configurator applies only to components defined in the pipeline.
    /// </summary>
    public ConfiguratorKind Kind => ConfiguratorKind.DefaultPipelineElement;

    /// <summary>
    /// Creates and configures an SsisAggregateTransformation from the DTSX component XML definition.
    /// </summary>
    public Models.Transformation CreateAndConfigure(DtsxComponent instance, SsisProjectionContext context)
    {
        var transformation = new SsisAggregateTransformation();

        SetupDefaultProperties(instance, transformation);

        // Columns are forced into existence here; the output columns and aggregate columns are
        // then replaced below by the ones parsed from the component's own column definitions.
        FillColumns(instance, transformation, context, true, true, false);

        var (outputColumns, aggregateColumns) = ParseOutputColumns(instance);
        transformation.OutputColumns = outputColumns;
        transformation.AggregateColumns = aggregateColumns;

        transformation.HasNonDefaultComparisonFlags = HasNonDefaultComparisonFlags(instance);

        // Error outputs are excluded, so a component with one normal output and one error output
        // yields 1.
        transformation.OutputCount = instance.Outputs
            .Count(o => !(bool)o.IsErrorOut);

        return transformation;
    }

    /// <summary>
    /// Collects output columns and builds AggregateOutputColumn entries from the non-error output column definitions.
    /// </summary>
    private static (List<Column> Columns, IReadOnlyList<AggregateOutputColumn> AggregateColumns) ParseOutputColumns(
        DtsxComponent component)
    {
        var columns = new List<Column>();
        var aggregateColumns = new List<AggregateOutputColumn>();

        foreach (var outputColumn in GetAllOutputColumns(component))
        {
            var name = EtlNameUtilities.SanitizeIdentifier(outputColumn.Name.Value?.Value.AsString());
            var dataType = outputColumn.DataType.Value?.Value.AsString() ?? "wstr";
            // A missing or non-numeric AggregationType property falls back to GroupBy, so an
            // unannotated column is treated as a grouping key.
            var aggregationType = (SsisAggregationType)(GetOutputColumnIntProperty(outputColumn,
                    AggregationTypePropertyName)
                ?? (int)SsisAggregationType.GroupBy);

            // The casted integer may lie outside the enum. An undefined value such as 99 is also
            // reduced to GroupBy rather than kept as an unnamed enum value.
            if (!Enum.IsDefined(typeof(SsisAggregationType), aggregationType))
            {
                aggregationType = SsisAggregationType.GroupBy;
            }

            // Empty when no source can be resolved; callers receive an AggregateOutputColumn with
            // an empty SourceColumnName rather than an exception.
            var sourceColumnName = ResolveSourceColumnName(outputColumn, component);

            var scaleStr = outputColumn.Scale.Value?.Value.AsString() ?? "0";
            // A non-numeric scale leaves scale at 0, because TryParse sets the out value to zero
            // on failure.
            int.TryParse(scaleStr, out var scale);

            // Columns and aggregateColumns are filled in the same loop, so index i in both lists
            // describes the same output column.
            columns.Add(new Column
            {
                Name = name,
                DataType = dataType,
                Scale = scale
            });

            aggregateColumns.Add(new AggregateOutputColumn
            {
                Name = name,
                AggregationType = aggregationType,
                SourceColumnName = sourceColumnName,
                DataType = dataType,
                Scale = scale
            });
        }

        return (columns, aggregateColumns);
    }

    /// <summary>
    /// Resolves the source column name by matching the AggregationColumnId to an input column's CachedName.
    /// The AggregationColumnId is a lineage reference like <c>#{c4e8d12a-...}</c> or
    /// <c>PKG\Samples\...\Test CSV File.Outputs[Flat File Output].Columns[CustomerID]</c>.
    /// </summary>
    private static string ResolveSourceColumnName(DtsxOutputColumn outputColumn, DtsxComponent component)
    {
        // A missing AggregationColumnId is treated as an empty one.
        var aggregationColumnId = GetOutputColumnStringProperty(outputColumn, AggregationColumnIdPropertyName);

        // A missing or empty reference yields an empty name, not null.
        if (string.IsNullOrEmpty(aggregationColumnId))
        {
            return string.Empty;
        }

        // Extract the lineage ID: strip the "#{" prefix and "}" suffix, or use the whole value.
        var lineageId = aggregationColumnId.TrimStart('#', '{').TrimEnd('}');

        // Search all input columns across all inputs on the parent component for a matching lineage ID.
        var matchedInputColumn = component.Inputs
            .SelectMany(i => i.InputColumns.Columns)
            .FirstOrDefault(ic => ic.LineageId.Value.AsString() == lineageId);

        if (matchedInputColumn is not null)
        {
            // A lineage match wins over the path-style parse below, even if the value also
            // contains "Columns[".
            return EtlNameUtilities.SanitizeIdentifier(matchedInputColumn.CachedName.Value.Value.AsString());
        }

        // Fallback: try to extract from the path-style reference, e.g. ...Columns[CustomerID].
        const string ColumnsPrefix = "Columns[";
        // LastIndexOf picks the final "Columns[" segment, so a path with several such segments
        // resolves to the innermost column name. Example: "...Outputs[Flat File
        // Output].Columns[CustomerID]" gives "CustomerID".
        var columnsIndex = lineageId.LastIndexOf(ColumnsPrefix, StringComparison.OrdinalIgnoreCase);

        if (columnsIndex >= 0)
        {
            var nameStart = columnsIndex + ColumnsPrefix.Length;
            var nameEnd = lineageId.IndexOf(']', nameStart);

            // An empty bracket pair "Columns[]" or a missing closing bracket falls through to the
            // empty result.
            if (nameEnd > nameStart)
            {
                return EtlNameUtilities.SanitizeIdentifier(lineageId.Substring(nameStart, nameEnd - nameStart));
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// Searches the DtsxOutputColumn's <c>properties</c> collection for an integer-valued property.
    /// the aggregation properties are stored as a wrapper element,
    /// e.g. <c>&lt;properties&gt;&lt;property name="AggregationType"&gt;2&lt;/property&gt;&lt;/properties&gt;</c>.
    /// </summary>
    private static int? GetOutputColumnIntProperty(DtsxOutputColumn outputColumn, string propertyName)
    {
        // Columns without a properties element report no value rather than throwing.
        if (!outputColumn.Properties.HasValue)
        {
            return null;
        }

        var valueStr = outputColumn.Properties.Value.Properties
            .FirstOrDefault(prop => prop.Name.Value.AsString() == propertyName)
            ?.TextContents.Value.AsString();

        // Empty text and unparsable text both yield null, so callers apply their own defaults.
        if (string.IsNullOrEmpty(valueStr) || !int.TryParse(valueStr, out var result))
        {
            return null;
        }

        return result;
    }

    /// <summary>
    /// Gets a string-valued property from the output column's <c>properties</c> collection.
    /// </summary>
    private static string? GetOutputColumnStringProperty(DtsxOutputColumn outputColumn, string propertyName)
    {
        if (!outputColumn.Properties.HasValue)
        {
            return null;
        }

        return outputColumn.Properties.Value.Properties
            .FirstOrDefault(prop => prop.Name.Value.AsString() == propertyName)
            ?.TextContents.Value.AsString();
    }

    /// <summary>
    /// Checks whether any output column has non-default AggregationComparisonFlags (value > 0).
    /// </summary>
    private static bool HasNonDefaultComparisonFlags(DtsxComponent component)
    {
        return GetAllOutputColumns(component)
            .Any(col =>
            {
                var flags = GetOutputColumnIntProperty(col, AggregationComparisonFlagsPropertyName);
                // Absent or zero flags count as default. Only a positive value marks the
                // transformation.
                return flags.HasValue && flags.Value > 0;
            });
    }

    /// <summary>
    /// Gets all output columns from non-error outputs of the component.
    /// </summary>
    private static IEnumerable<DtsxOutputColumn> GetAllOutputColumns(DtsxComponent component)
    {
        // Both the column parser and the flag check read this same set, so error-output columns
        // never affect either.
        return component.Outputs
            .Where(o => !(bool)o.IsErrorOut && o.OutputColumns.HasValue)
            .SelectMany(o => o.OutputColumns.Value.Columns);
    }
}
