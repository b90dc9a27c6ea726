using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Dsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Order;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Configurators;

/// <summary>
/// Configurator for PxSort stages.
/// </summary>
[Export(typeof(ITransformationConfigurator<StageInfo, DsxProjectorContext>))]
public class DsxPxSortStageConfigurator : BaseDataStageConfigurator, ITransformationConfigurator<StageInfo, DsxProjectorContext>
{
    /// <summary>Matched against the StageType property, case-insensitively.</summary>
    private const string PxSortStageType = "PxSort";
    private const string KeyPropertyName = "key";
    private const string UniquePropertyName = "unique";

    /// <summary>Matches the literal "\(N)" field marker used in the DSX key blob.</summary>
    private static readonly Regex FieldMarkRegex = new(@"\\\([0-9]+\)", RegexOptions.Compiled);

    public ConfiguratorKind Kind => ConfiguratorKind.DefaultPipelineElement;

    public bool IsApplicable(StageInfo pipelineElement, DsxProjectorContext context)
    {
        return string.Equals(
            pipelineElement.Definition.Property("StageType"),
            PxSortStageType,
            StringComparison.OrdinalIgnoreCase);
    }

    public Transformation CreateAndConfigure(StageInfo source, DsxProjectorContext context)
    {
        var transformation = new DsxSortTransformation();
        SetupDefaultProperties(source.Definition, transformation);
        FillColumns(source.Definition, transformation, context);

        // A missing key property becomes an empty blob, which decodes to no sort keys rather than
        // failing.
        string keyBlob = ExtractPropertyValue(source.Definition, KeyPropertyName) ?? string.Empty;
        transformation.SortKeys = DecodeSortKeys(keyBlob);

        string uniqueValue = ExtractPropertyValue(source.Definition, UniquePropertyName) ?? string.Empty;
        // Unique is true only when the property's value is the word "unique" itself; any other
        // value, including empty, leaves it false.
        transformation.Unique = string.Equals(uniqueValue, UniquePropertyName, StringComparison.OrdinalIgnoreCase);

        return transformation;
    }

    /// <summary>
    /// Decodes the DataStage key blob, whose fields are separated by `\(N)` markers.
    /// Each `key` field is followed by the column name and can optionally be followed by an
    /// `asc\\desc` field and its direction; entries without a direction default to ascending.
    /// </summary>
    private static IReadOnlyList<OrderSpecifier> DecodeSortKeys(string keyBlob)
    {
        // Empty or whitespace-only blobs yield an empty list, so a sort stage without keys still
        // produces a transformation.
        if (string.IsNullOrWhiteSpace(keyBlob)) return Array.Empty<OrderSpecifier>();

        // Splitting on the markers and dropping blank pieces turns a blob such as
        // "\(1)key\(2)COL_A\(3)asc\\desc\(4)desc" into ["key", "COL_A", "asc\\desc", "desc"].
        var fields = FieldMarkRegex.Split(keyBlob)
            .Select(s => s.Trim())
            .Where(s => s.Length > 0)
            .ToList();

        var keys = new List<OrderSpecifier>();
        string? pendingName = null;

        // The loop stops one short of the end because every recognised field reads its value from
        // fields[i + 1]; a trailing "key" with no name after it is ignored.
        for (int i = 0; i < fields.Count - 1; i++)
        {
            if (string.Equals(fields[i], KeyPropertyName, StringComparison.OrdinalIgnoreCase))
            {
                // A new "key" arriving before any direction was seen closes the previous column as
                // ascending, so keys keep their blob order.
                if (pendingName != null)
                    keys.Add(new OrderSpecifier(pendingName, OrderDirection.Ascending));
                pendingName = fields[i + 1];
            }
            else if (pendingName != null && string.Equals(fields[i], "asc\\\\desc", StringComparison.OrdinalIgnoreCase))
            {
                // Only "desc" gives Descending; any other direction value, including unexpected
                // text, falls back to Ascending.
                var direction = string.Equals(fields[i + 1], "desc", StringComparison.OrdinalIgnoreCase)
                    ? OrderDirection.Descending
                    : OrderDirection.Ascending;
                keys.Add(new OrderSpecifier(pendingName, direction));
                pendingName = null;
            }
        }

        // The last column can end the blob without a direction field, so it is flushed here as
        // ascending.
        if (pendingName != null)
            keys.Add(new OrderSpecifier(pendingName, OrderDirection.Ascending));

        return keys;
    }

    /// <summary>
    /// Pulls the value of a named property out of the inline F13 (names) / F14 (values) fields,
    /// whose entries are separated by `\V`. Without inline values, the sub-records of the
    /// <see cref="DsxRecord"/> are searched by Name instead.
    /// </summary>
    private static string? ExtractPropertyValue(DsxRecord source, string propertyName)
    {
        var valuesRaw = source.Property("F14");
        if (!string.IsNullOrEmpty(valuesRaw))
        {
            // Names and values are matched by position, so the two lists must stay aligned after
            // splitting on "\V"; a missing F13 gives a single empty name that never matches.
            string[] names = (source.Property("F13") ?? string.Empty).Split("\\V", StringSplitOptions.None);
            string[] values = valuesRaw.Split("\\V", StringSplitOptions.None);
            int index = Array.FindIndex(names, name =>
                string.Equals(name.Trim(), propertyName, StringComparison.OrdinalIgnoreCase));
            // A name with no value at the same position returns empty rather than throwing.
            return index < 0 || index >= values.Length ? string.Empty : values[index];
        }

        // Inline values take precedence: sub-records are consulted only when F14 is empty or
        // absent.
        foreach (var child in source.Content.OfType<DsxSubRecord>())
            if (string.Equals(child.Property("Name"), propertyName, StringComparison.OrdinalIgnoreCase))
                return child.Property("Value") ?? string.Empty;
        return string.Empty;
    }
}
