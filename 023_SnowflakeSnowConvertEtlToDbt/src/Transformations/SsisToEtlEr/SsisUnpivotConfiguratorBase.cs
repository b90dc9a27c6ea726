/*
 * Helpers shared by the configurators that turn an SSIS component whose class ID is
 * "Microsoft.UnPivot" into an unpivot transformation model. They read custom properties on the
 * component's columns. PivotKey marks the output column that receives the key. PivotKeyValue and
 * DestinationColumn on each input column say which key value that column carries and which output
 * it feeds. CountDestinationColumnGroups counts distinct destinations so subclasses can pick
 * single-target or multi-target handling, and the other helpers classify and resolve columns while
 * the model is built. A text value made of two quote characters is treated as no value throughout.
 */
using Zenletia.Common.AST;
using Microsoft.Extensions.Logging.Abstractions;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.SsisToEtlEr;

public abstract class SsisUnpivotConfiguratorBase : BaseSsisConfigurator
{
    /// <summary>
    /// Subclasses store this as KeyValueColumnName when IdentifyPivotKey cannot find exactly one
    /// key column.
    /// </summary>
    public const string MissingPivotKeyName = "NO_PIVOT_KEY";
    private const string PivotKeyPropertyName = "PivotKey";
    private const string PivotKeyValuePropertyName = "PivotKeyValue";
    private const string DestinationColumnPropertyName = "DestinationColumn";
    private const string TruePropertyValue = "true";
    private const string EmptyTextContextArtifact = "\"\"";
    /// <summary>
    /// A DestinationColumn value of "-1" means the input column feeds no destination, so
    /// TryGetRelevantProperties rejects it.
    /// </summary>
    private const string MissingDestinationColumnSentinel = "-1";
    private const string NullDataTypeName = "System.Null";
    private const string StringDataTypeName = "System.String";

    protected static bool IsUnpivotComponent(DtsxComponent pipelineElement)
    {
        return string.Equals(pipelineElement.ComponentClassID.Value.AsString(), "Microsoft.UnPivot", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Only the first input is read, and a component with no inputs gives 0. A column counts only
    /// if its PivotKeyValue text is neither empty nor the quoted-empty artifact. Destinations are
    /// grouped by exact text, so two columns pointing at "#{A}" and one at "#{B}" give 2.
    /// </summary>
    protected static int CountDestinationColumnGroups(DtsxComponent pipelineElement)
    {
        if (pipelineElement.Inputs.Count == 0) return 0;

        return pipelineElement.Inputs[0].InputColumns.Columns
            .Where(col => col.Properties.Any(prop => prop.Name.Value.AsString() == PivotKeyValuePropertyName && !string.IsNullOrEmpty(WorkaroundForEmptyTextContext(prop.TextContents.Value.AsString()))))
            .SelectMany(col => col.Properties.Where(prop => prop.Name.Value.AsString() == DestinationColumnPropertyName))
            .GroupBy(prop => prop.TextContents.Value.AsString())
            .Count();
    }

    /// <summary>
    /// Both the property name and the "true" value match case-insensitively. A name is returned
    /// only when exactly one output column is marked, so zero or several marked columns both give
    /// null.
    /// </summary>
    protected static string IdentifyPivotKey(DtsxComponent source)
    {
        var candidates = new List<string>();
        foreach (var output in source.Outputs)
        {
            if (!output.OutputColumns.HasValue)
                continue;

            foreach (var outCol in output.OutputColumns.Value.Columns)
            {
                if (outCol.Properties.HasValue
                    && PropertyHasValue(outCol.Properties.Value.Properties, PivotKeyPropertyName, TruePropertyValue))
                {
                    candidates.Add(outCol.Name.Value.AsString());
                }
            }
        }

        return candidates.Count == 1 ? candidates[0] : null;
    }

    /// <summary>
    /// A reference must look like "#{id}". Substring drops the two leading characters and the
    /// closing brace, so "#{X}" (length 4) becomes Substring(2, 1) = "X", which is then compared
    /// with each output column's RefId. Any other format, or no matching output column, gives null.
    /// </summary>
    protected static string ResolveDestinationColumnName(DtsxComponent source, string destinationColumnRef)
    {
        if (!destinationColumnRef.StartsWith("#{") || !destinationColumnRef.EndsWith("}"))
            return null;

        string refId = destinationColumnRef.Substring(2, destinationColumnRef.Length - 3);
        var matchingOutputColumn = source.Outputs
            .SelectMany(m => m.OutputColumns.Value?.Columns ?? Enumerable.Empty<DtsxOutputColumn>())
            .FirstOrDefault(outCol => outCol.RefId.Value.AsString() == refId);
        return matchingOutputColumn?.Name.Value.AsString();
    }

    /// <summary>
    /// Returns false when either property is missing or when the destination is blank or "-1". A
    /// PivotKeyValue typed System.Null marks a passthrough column, which succeeds with
    /// pivotKeyValue left null. Any other column succeeds only when its key is typed System.String
    /// and is non-empty. destinationColumn may already be set when false is returned.
    /// </summary>
    protected static bool TryGetRelevantProperties(DtsxInputColumn inputCol, out string pivotKeyValue,
        out string destinationColumn, out bool isPassthrough)
    {
        pivotKeyValue = null;
        destinationColumn = null;
        isPassthrough = false;

        var pivotKeyValueProperty = inputCol.Properties.FirstOrDefault(property => property.Name.Value.AsString() == PivotKeyValuePropertyName);
        var destinationColumnProperty = inputCol.Properties.FirstOrDefault(property => property.Name.Value.AsString() == DestinationColumnPropertyName);

        if (pivotKeyValueProperty == null || destinationColumnProperty == null)
            return false;

        destinationColumn = WorkaroundForEmptyTextContext(destinationColumnProperty.TextContents.AsString());
        if (string.IsNullOrWhiteSpace(destinationColumn) ||
            string.Equals(destinationColumn, MissingDestinationColumnSentinel, StringComparison.Ordinal))
        {
            return false;
        }

        string pivotKeyDataType = null;
        if (pivotKeyValueProperty.DataType.HasValue)
        {
            pivotKeyDataType = pivotKeyValueProperty.DataType.Value.Value.AsString();
        }

        // The passthrough check comes before the key value is read, so passthrough columns need no
        // key value.
        if (string.Equals(pivotKeyDataType, NullDataTypeName, StringComparison.Ordinal))
        {
            isPassthrough = true;
            return true;
        }

        pivotKeyValue = WorkaroundForEmptyTextContext(pivotKeyValueProperty.TextContents.AsString());
        return string.Equals(pivotKeyDataType, StringDataTypeName, StringComparison.Ordinal) &&
               !string.IsNullOrEmpty(pivotKeyValue);
    }

    /// <summary>
    /// Turning the two-quote artifact into null lets callers' IsNullOrEmpty checks treat it as
    /// empty.
    /// </summary>
    protected static string WorkaroundForEmptyTextContext(string textContentsValue)
    {
        if (textContentsValue == EmptyTextContextArtifact) return null;
        return textContentsValue;
    }

    /// <summary>
    /// A missing or unparsable precision or scale stays 0, because TryParse yields 0 on failure.
    /// Both values are passed by ref to TypeMapper, and the possibly adjusted values are stored on
    /// the Column.
    /// </summary>
    protected Column CreateColumnRepresentation(DtsxOutputColumn outcol)
    {
        int.TryParse(outcol.Precision.Value?.Value.AsString() ?? "0", out var precision);
        int.TryParse(outcol.Scale.Value?.Value.AsString() ?? "0", out var scale);
        var datatype = TypeMapper.MapToSnowflakeType(outcol.DataType.Value.Value.AsString(), ref precision, ref scale);
        return new Column
        {
            Name = outcol.Name.Value.AsString(),
            DataType = datatype,
            Precision = precision,
            Scale = scale
        };
    }

    private static bool PropertyHasValue(
        IEnumerable<DtsxProperty> properties, string propertyName, string propertyValue)
    {
        return properties.Any(prop =>
            prop.Name.Value.AsString().Equals(propertyName, StringComparison.InvariantCultureIgnoreCase) &&
            prop.TextContents.Value.AsString().Equals(propertyValue, StringComparison.InvariantCultureIgnoreCase));
    }
}
