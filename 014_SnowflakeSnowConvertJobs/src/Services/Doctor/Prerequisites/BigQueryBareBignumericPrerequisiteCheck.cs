/*
 * Decides whether a workflow needs the bare BIGNUMERIC check, then builds one
 * INFORMATION_SCHEMA.COLUMNS query per project and dataset group from the workflow's tables and
 * runs each through the source query service. Rows whose type is bare are split: columns the
 * workflow config maps to an explicit numeric target are only counted, and the rest are reported.
 * RunAsync builds the queries before it tests reachability, so an unusable table list is reported
 * as Skipped rather than as an unreachable-source warning. A failing query ends the check as
 * Skipped. With no reported column the check passes; otherwise it fails and lists up to five
 * columns.
 */
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Services.Doctor.Models;
using Snowflake.SnowConvert.Jobs.Services.SourceQuery;

namespace Snowflake.SnowConvert.Jobs.Services.Doctor.Prerequisites;

/// <summary>
/// Flags bare <c>BIGNUMERIC</c>/<c>BIGDECIMAL</c> columns on a BigQuery source, read off
/// <c>INFORMATION_SCHEMA.COLUMNS</c>.
///
/// A column declared plain <c>BIGNUMERIC</c> maps to DECFLOAT, which keeps 38 significant digits.
///
/// The fix is declaring a parameterized form (<c>BIGNUMERIC(p, s)</c>) or an explicit target type
/// through <c>columnTypeMappings</c> / <c>customColumnTransforms</c>.
/// Parameterized columns are therefore deliberately not reported.
/// </summary>
internal sealed class BigQueryBareBignumericPrerequisiteCheck(ISourceQueryService sourceQuery) : ISourcePrerequisiteCheck
{
    public const string Label = "BigQuery BIGNUMERIC";

    public const string Suggestion =
        "Declare the column as BIGNUMERIC(p, s) within Snowflake NUMBER limits (precision 38, "
        + "scale 37), or set columnTypeMappings / customColumnTransforms to an explicit target "
        + "type. Bare BIGNUMERIC becomes DECFLOAT and keeps 38 significant digits.";

    /// <summary>
    /// Compared case-insensitively, once in SQL through UPPER(data_type) and again in IsBare.
    /// </summary>
    internal static readonly string[] BareTypes = new[] { "BIGNUMERIC", "BIGDECIMAL" };
    /// <summary>
    /// Yields 'BIGNUMERIC', 'BIGDECIMAL'. It is built once from the fixed array, not from config,
    /// and spliced into every catalog query.
    /// </summary>
    private static readonly string BareTypeSqlList = string.Join(
        ", ", BareTypes.Select(type => $"'{type}'"));

    /// <summary>
    /// Delegates to the static AppliesTo, which needs neither an instance nor the query service.
    /// </summary>
    public bool Applies(SourcePrerequisiteContext context) => AppliesTo(context);

    /// <summary>
    /// RunAsync issues SQL against the source connection.
    /// </summary>
    public bool QueriesSource => true;

    public static bool AppliesTo(SourcePrerequisiteContext context)
    {
        // Without workflow content there are no tables to inspect, so the check does not apply.
        if (string.IsNullOrWhiteSpace(context.ConfigContent))
        {
            return false;
        }

        // A BigQuery validation workflow names its source platform in the workflow body, so it is
        // self-describing and does not rely on the app config at all.
        if (WorkflowPrerequisiteFacts.IsValidation(context.ConfigContent))
        {
            return WorkflowPrerequisiteFacts.IsSourcePlatform(context.ConfigContent, "BigQuery")
                && WorkflowPrerequisiteFacts.ValidationTables(context.ConfigContent).Count > 0;
        }

        // A migration workflow carries no source kind, so the app config has to supply it.
        return context.SourceCredentials?.DbType == DbType.BigQuery
            && WorkflowPrerequisiteFacts.MigrationTables(context.ConfigContent).Count > 0;
    }

    public async Task<DoctorCheck> RunAsync(
        SourcePrerequisiteContext context,
        CancellationToken cancellationToken)
    {
        if (context.SourceCredentials is null)
        {
            return Skipped("No source connection to inspect BigQuery column types. "
                + "Pass --source or configure the project source connection.");
        }

        // Needed because a validation workflow can make the check apply from its own text,
        // whatever source the app config names.
        if (context.SourceCredentials.DbType != DbType.BigQuery)
        {
            return Skipped($"Bare BIGNUMERIC is a BigQuery prerequisite; source is {context.SourceCredentials.DbType}.");
        }

        // Uses the same workflow-kind split as AppliesTo, so the tables come from the list that
        // made the check apply.
        var catalogTables = WorkflowPrerequisiteFacts.IsValidation(context.ConfigContent)
            ? WorkflowPrerequisiteFacts.ValidationTables(context.ConfigContent)
            : WorkflowPrerequisiteFacts.MigrationTables(context.ConfigContent);
        if (!TryBuildQueries(catalogTables, out var queries, out var rejectReason))
        {
            return Skipped(rejectReason ?? "Could not build the BigQuery catalog query.");
        }

        // An unreachable source is reported as not checked rather than as a failure.
        if (context.SourceUnreachableFromHost is { } unreachableReason)
        {
            return UnreachableFromHost.PrerequisiteNotChecked(
                Label,
                unreachableReason,
                "that no column is a bare BIGNUMERIC or BIGDECIMAL, which maps to DECFLOAT",
                Suggestion);
        }

        // Reported columns as "table.column TYPE", plus a count of bare columns covered by an
        // explicit mapping.
        var bareColumns = new List<string>();
        var mappedColumns = 0;
        foreach (var query in queries)
        {
            var result = await sourceQuery.ExecuteQueryAsync(
                context.SourceCredentials, query, cancellationToken);
            // One failed query abandons the whole check, including columns already found by
            // earlier groups.
            if (!result.Ok || result.Data is null)
            {
                return Skipped("Could not read INFORMATION_SCHEMA.COLUMNS to look for bare BIGNUMERIC columns. "
                    + (result.Error?.Message ?? "The catalog query failed."));
            }

            foreach (var row in result.Data)
            {
                var dataType = PrerequisiteSql.Cell(row, "data_type")?.ToString();
                // The SQL filter already excludes parameterized types such as BIGNUMERIC(38, 9).
                // IsBare rechecks each row after trimming it.
                if (IsBare(dataType))
                {
                    // Missing cells become empty strings, so the mapping lookup and the entry text
                    // still get strings.
                    var table = PrerequisiteSql.Cell(row, "table_name")?.ToString() ?? "";
                    var column = PrerequisiteSql.Cell(row, "column_name")?.ToString() ?? "";
                    // A mapped column is only counted, which lets the pass detail say that the
                    // mappings covered it.
                    if (WorkflowPrerequisiteFacts.HasExplicitNumericTarget(context.ConfigContent, table, column))
                    {
                        mappedColumns++;
                        continue;
                    }

                    // Trim drops trailing whitespace that a padded data_type would leave.
                    bareColumns.Add($"{table}.{column} {dataType}".Trim());
                }
            }
        }

        if (bareColumns.Count == 0)
        {
            // The detail tells whether the pass came from mappings or from the absence of bare
            // columns.
            return new DoctorCheck
            {
                Label = Label,
                Status = DoctorCheckStatus.Pass,
                Detail = mappedColumns > 0
                    ? "Bare BIGNUMERIC or BIGDECIMAL columns have an explicit target type mapping."
                    : "No bare BIGNUMERIC or BIGDECIMAL columns. Parameterized forms stay on the NUMBER path.",
                Section = "Data validation",
            };
        }

        // Only the first five entries are shown, and the total is not stated.
        var shown = string.Join(", ", bareColumns.Take(5));
        return new DoctorCheck
        {
            Label = Label,
            Status = DoctorCheckStatus.Fail,
            Detail = $"Bare BIGNUMERIC/BIGDECIMAL maps to DECFLOAT and drops digits past 38 significant figures: {shown}.",
            Suggestion = Suggestion,
            Section = "Data validation",
        };
    }

    /// <summary>
    /// One catalog query per (database, schema) group, because BigQuery's INFORMATION_SCHEMA is not a
    /// single all-projects table: it is either qualified by project
    /// (<c>project.dataset.INFORMATION_SCHEMA.COLUMNS</c>) or by resolving the dataset name in the
    /// execution project (<c>dataset.INFORMATION_SCHEMA.COLUMNS</c>).
    /// </summary>
    internal static bool TryBuildQueries(
        IReadOnlyList<CatalogTable> tables,
        out IReadOnlyList<string> queries,
        out string? rejectReason)
    {
        var built = new List<string>();
        var rejected = 0;
        // Tables are grouped by (Database, Schema) because each group needs its own
        // INFORMATION_SCHEMA view.
        foreach (var group in tables.GroupBy(t => (t.Database, t.Schema)))
        {
            // An unsafe dataset name, or a non-null unsafe project name, rejects the whole group
            // and adds all of its tables to rejected.
            if (!PrerequisiteSql.IsBigQueryIdentifier(group.Key.Schema)
                || group.Key.Database is not null && !PrerequisiteSql.IsBigQueryIdentifier(group.Key.Database))
            {
                rejected += group.Count();
                continue;
            }

            List<string> names = [];
            foreach (var table in group)
            {
                // An unsafe table name drops only that table from its group.
                if (!PrerequisiteSql.IsBigQueryIdentifier(table.Name))
                {
                    rejected++;
                    continue;
                }

                names.Add($"'{table.Name}'");
            }

            // A group whose tables were all rejected produces no query.
            if (names.Count == 0)
            {
                continue;
            }

            // For example, group (null, sales) with tables a and b gives FROM
            // `sales.INFORMATION_SCHEMA.COLUMNS` WHERE table_name IN ('a', 'b'). In that case the
            // dataset resolves in the execution project.
            var view = group.Key.Database is null
                ? $"`{group.Key.Schema}.INFORMATION_SCHEMA.COLUMNS`"
                : $"`{group.Key.Database}.{group.Key.Schema}.INFORMATION_SCHEMA.COLUMNS`";
            built.Add($"SELECT table_name, column_name, data_type "
                + $"FROM {view} "
                + $"WHERE table_name IN ({string.Join(", ", names)}) "
                + $"AND UPPER(data_type) IN ({BareTypeSqlList})");
        }

        // Assigned before the count check, so a failing call still returns an empty list.
        queries = built;
        if (built.Count == 0)
        {
            // Distinguishes names that were rejected as unsafe from a workflow that lists no
            // tables at all.
            rejectReason = rejected > 0
                ? "Table names in the workflow config are not safe to interpolate into the BigQuery catalog query."
                : "The workflow config names no table to inspect for bare BIGNUMERIC columns.";
            return false;
        }

        rejectReason = null;
        return true;
    }

    /// <summary>
    /// A null data type matches neither entry, so it is never bare.
    /// </summary>
    private static bool IsBare(string? dataType) => BareTypes.Any(type =>
        string.Equals(dataType?.Trim(), type, StringComparison.OrdinalIgnoreCase));

    /// <summary>
    /// Every skipped result carries the suggestion and the Data validation section.
    /// </summary>
    private static DoctorCheck Skipped(string detail) => new()
    {
        Label = Label,
        Status = DoctorCheckStatus.Skipped,
        Detail = detail,
        Suggestion = Suggestion,
        Section = "Data validation",
    };
}
