/*
 * Record serialized to JSON as one object's manifest entry, holding row counts, branch provenance,
 * columns, delivery details and source and target names. written_by_etl has order 1, so it is
 * written after every default-ordered property. delivery, fk_parents and unplaced_branch_ids are
 * left out when null. The static Unrecorded helper compares a set of branch ids against the rows'
 * recorded ids and returns the missing ones in sorted order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Testbed.Emit;

/// <summary>One object's entry in the cluster manifest.</summary>
internal sealed record ManifestEntry(
    [property: JsonPropertyName("baseline_row_count")] int? BaselineRowCount,
    [property: JsonPropertyName("branch_rows")] IReadOnlyList<RowBranchProvenance> BranchRows,
    [property: JsonPropertyName("cluster_id")] int ClusterId,
    [property: JsonPropertyName("columns")] IReadOnlyList<ManifestColumn> Columns,
    [property: JsonPropertyName("csv_path")] string CsvPath,
    [property: JsonPropertyName("delivery"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)] ManifestDelivery? Delivery,
    [property: JsonPropertyName("fk_parents"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)] IReadOnlyList<string>? FkParents,
    [property: JsonPropertyName("is_load_target")] bool IsLoadTarget,
    [property: JsonPropertyName("kind")] string Kind,
    [property: JsonPropertyName("load_level")] int LoadLevel,
    [property: JsonPropertyName("object")] string Object,
    [property: JsonPropertyName("row_count")] int RowCount,
    [property: JsonPropertyName("source_database")] string SourceDatabase,
    [property: JsonPropertyName("source_name")] string SourceName,
    [property: JsonPropertyName("source_schema")] string SourceSchema,
    [property: JsonPropertyName("target_database")] string TargetDatabase,
    [property: JsonPropertyName("target_name")] string TargetName,
    [property: JsonPropertyName("target_schema")] string TargetSchema,
    [property: JsonPropertyName("written_by_etl"), JsonPropertyOrder(1)] bool WrittenByEtl,
    [property: JsonPropertyName("unplaced_branch_ids"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)] IReadOnlyList<string>? UnplacedBranchIds = null)
{
    // Fixed lower-case, underscore-separated tag strings of the same string type as Kind.
    internal const string TableKind = "table";
    internal const string FlatFileKind = "flat_file";
    internal const string InputFileKind = "input_file";
    internal const string ExcelFileKind = "excel_file";
    internal const string JsonFileKind = "json_file";
    internal const string HttpResponseKind = "http_response";

    /// <summary>The given branch ids that no row records, deduplicated and ordered, or null when
    /// every id is recorded.</summary>
    internal static IReadOnlyList<string>? Unrecorded(
        IEnumerable<string> branchIds,
        IReadOnlyList<RowBranchProvenance> branchRows)
    {
        // Pools the ids from every row into one ordinal, case-sensitive set, so duplicates
        // collapse. An empty branchRows gives an empty set, which makes every given id unrecorded.
        var recorded = new HashSet<string>(
            branchRows.SelectMany(row => row.BranchIds),
            StringComparer.Ordinal);
        // Filters out recorded ids, then dedupes and sorts ordinally. For example, branchIds [b,
        // a, b, c] with only c recorded gives [a, b].
        var unrecorded = branchIds
            .Where(branchId => !recorded.Contains(branchId))
            .Distinct(StringComparer.Ordinal)
            .Order(StringComparer.Ordinal)
            .ToArray();
        // An empty result becomes null rather than an empty array. This covers both an empty
        // branchIds and the case where every id is recorded.
        return unrecorded.Length > 0 ? unrecorded : null;
    }
}
