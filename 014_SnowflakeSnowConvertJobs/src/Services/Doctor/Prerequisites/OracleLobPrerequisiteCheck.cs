using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Snowflake.SnowConvert.Jobs.Services.Doctor.Models;
using Snowflake.SnowConvert.Jobs.Services.SourceQuery;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.Doctor.Prerequisites;

/// <summary>
/// L3 row validation hashes Oracle XMLTYPE and SDO_GEOMETRY columns with <c>DBMS_CRYPTO.HASH</c>,
/// and hashes CLOB, NCLOB, and BLOB columns only when they are index columns or when the table
/// opts in with <c>include_lob_columns_in_row_validation: true</c>. So the check is scoped to the
/// tables the validation config names, and it passes when no table has such a column and
/// nothing opts in.
/// </summary>
internal sealed class OracleLobPrerequisiteCheck : ISourcePrerequisiteCheck
{
    public const string Label = "Oracle DBMS_CRYPTO";

    /// <summary>
    /// The probe needs only DBMS_CRYPTO.HASH itself, so it names no user table and any failure is
    /// read as a missing grant.
    /// </summary>
    public const string ProbeSql = "SELECT RAWTOHEX(DBMS_CRYPTO.HASH(TO_CLOB('test'), 2)) FROM DUAL";

    public const string Suggestion =
        "GRANT EXECUTE ON DBMS_CRYPTO TO <dv_user>; The grant is required for L3 on XMLTYPE and " +
        "SDO_GEOMETRY columns, and on CLOB, NCLOB, and BLOB columns that are index columns or on a " +
        "table with include_lob_columns_in_row_validation: true.";

    const string AlwaysHashedTypes = "'XMLTYPE', 'SDO_GEOMETRY'";
    const string SkippableLobTypes = "'CLOB', 'NCLOB', 'BLOB'";
    /// <summary>
    /// The opted-in set is the union of both lists, so a table that opts in or cannot be pruned is
    /// matched on all five types.
    /// </summary>
    const string OptedInHashedTypes = SkippableLobTypes + ", " + AlwaysHashedTypes;

    readonly ISourceQueryService _sourceQuery;

    public OracleLobPrerequisiteCheck(ISourceQueryService sourceQuery) => _sourceQuery = sourceQuery;

    public bool Applies(SourcePrerequisiteContext context) => AppliesTo(context);

    public bool QueriesSource => true;

    public static bool AppliesTo(SourcePrerequisiteContext context) =>
        WorkflowPrerequisiteFacts.IsValidation(context.ConfigContent)
        && WorkflowPrerequisiteFacts.RequestsRowValidation(context.ConfigContent)
        && (WorkflowPrerequisiteFacts.IsSourcePlatform(context.ConfigContent, "Oracle")
            || context.SourceCredentials?.DbType == Databases.Abstractions.DbType.Oracle);

    public async Task<DoctorCheck> RunAsync(SourcePrerequisiteContext context, CancellationToken cancellationToken)
    {
        // A null connection and a non-Oracle connection skip, since AppliesTo can be true from the
        // config's platform alone.
        if (context.SourceCredentials is null)
            return Skipped("No source connection to verify DBMS_CRYPTO. Pass --source or configure the project source connection.");

        if (context.SourceCredentials.DbType != Databases.Abstractions.DbType.Oracle)
            return Skipped($"DBMS_CRYPTO is an Oracle L3 prerequisite; source is {context.SourceCredentials.DbType}.");

        // The catalog query is built before the reachability test, so a config with no usable
        // tables skips with that reason rather than an unreachable-host result.
        if (!TryBuildCatalogSql(
                WorkflowPrerequisiteFacts.RowValidationTables(context.ConfigContent),
                out var catalogSql,
                out var skipReason))
        {
            return Skipped(skipReason ?? "Could not build the Oracle catalog query.");
        }

        // The check reads the source catalog. If this host cannot reach that source we cannot see
        // what the run actually uses, so do not compare against a catalog read elsewhere.
        if (context.SourceUnreachableFromHost is { } unreachable)
        {
            return UnreachableFromHost.PrerequisiteNotChecked(
                Label, unreachable,
                "whether L3 needs EXECUTE on DBMS_CRYPTO for XMLTYPE, SDO_GEOMETRY or LOB columns, or that the grant is in place",
                Suggestion);
        }

        var catalog = await _sourceQuery.ExecuteQueryAsync(
            context.SourceCredentials, catalogSql, cancellationToken);

        if (!catalog.Ok || catalog.Data is null)
            return Skipped(
                "Could not read ALL_TAB_COLUMNS to see whether any table has a column L3 hashes with DBMS_CRYPTO. " +
                $"{catalog.Error?.Message ?? "The catalog query failed."}");

        // An empty catalog result passes without probing, so a user who lacks the grant still
        // passes when no table has a hashed column.
        if (catalog.Data.Count == 0)
        {
            return new DoctorCheck
            {
                Label = Label,
                Status = DoctorCheckStatus.Pass,
                Detail = "No XMLTYPE or SDO_GEOMETRY columns, and no CLOB, NCLOB, or BLOB columns that are index columns " +
                    "or on a table with include_lob_columns_in_row_validation: true. EXECUTE on DBMS_CRYPTO is not required.",
                Section = "Data validation"
            };
        }

        // The probe runs only after the catalog finds at least one hashed column, so the grant is
        // never required for tables that would not use it.
        var probe = await _sourceQuery.ExecuteQueryAsync(context.SourceCredentials, ProbeSql, cancellationToken);

        if (probe.Ok)
        {
            return new DoctorCheck
            {
                Label = Label,
                Status = DoctorCheckStatus.Pass,
                Detail = "DBMS_CRYPTO.HASH is callable. L3 can hash XMLTYPE, SDO_GEOMETRY and opted-in LOB columns.",
                Section = "Data validation"
            };
        }

        // Only the first five matching columns are named, which keeps the failure detail short on
        // wide schemas.
        var columns = string.Join(", ", catalog.Data.Take(5).Select(DescribeColumn));

        return new DoctorCheck
        {
            Label = Label,
            Status = DoctorCheckStatus.Fail,
            Detail =
                $"L3 row validation hashes these columns ({columns}) with DBMS_CRYPTO, but the probe failed: " +
                $"{probe.Error?.Message ?? "DBMS_CRYPTO.HASH is not available"}",
            Suggestion = Suggestion,
            Section = "Data validation"
        };
    }

    internal static bool TryBuildCatalogSql(
        IReadOnlyList<RowValidationTable> tables,
        out string sql,
        out string? rejectReason)
    {
        sql = string.Empty;
        var predicates = new List<string>();

        // Tables without a schema, or whose schema or name fails IsIdentifier, are dropped
        // silently, because they would be interpolated into the SQL as literals.
        foreach (var (table, includesLobColumns, indexColumns) in tables)
        {
            var schema = table.Schema;

            if (schema is null
                || !PrerequisiteSql.IsIdentifier(schema)
                || !PrerequisiteSql.IsIdentifier(table.Name))
            {
                continue;
            }

            predicates.Add(
                $"(UPPER(OWNER) = '{schema.ToUpperInvariant()}' AND UPPER(TABLE_NAME) = '{table.Name.ToUpperInvariant()}' " +
                $"AND {HashedColumnsPredicate(includesLobColumns, indexColumns)})");
        }

        // When every table is dropped no query is built; the reason tells an empty table list
        // apart from names that were all rejected.
        if (predicates.Count == 0)
        {
            // rejectReason is set on both paths, so the caller's fallback text applies only if
            // this assignment is removed.
            rejectReason = tables.Count == 0
                ? "The validation config names no table to inspect for XMLTYPE, SDO_GEOMETRY or LOB columns."
                : "Table names in the validation config are not safe to interpolate into the catalog query.";

            return false;
        }

        rejectReason = null;

        // OWNER and TABLE_NAME are selected alongside COLUMN_NAME and DATA_TYPE so that a
        // failure can name each hashed column fully.
        sql = "SELECT OWNER, TABLE_NAME, COLUMN_NAME, DATA_TYPE FROM ALL_TAB_COLUMNS WHERE " +
              string.Join(" OR ", predicates);
        return true;
    }

    /// <summary>
    /// <c>XMLTYPE</c> and <c>SDO_GEOMETRY</c> are always hashed; <c>CLOB</c>, <c>NCLOB</c>, and
    /// <c>BLOB</c> are only when the column is an index column or the table sets
    /// <c>include_lob_columns_in_row_validation: true</c>. An index column that is not a safe
    /// identifier means every LOB column of the table is considered, so the check does not prune it.
    /// </summary>
    static string HashedColumnsPredicate(bool includesLobColumns, IReadOnlyList<string> indexColumns)
    {
        // One unsafe index column cannot go into the IN list, so the whole table is widened to
        // every LOB type instead of being narrowed; this may over-report but never misses a
        // column.
        var cannotPruneByColumn = includesLobColumns || indexColumns.Any(column => !PrerequisiteSql.IsIdentifier(column));

        if (cannotPruneByColumn)
            return $"DATA_TYPE IN ({OptedInHashedTypes})";

        // With no index columns and no opt-in, only XMLTYPE and SDO_GEOMETRY are hashed, so LOB
        // columns are left out.
        if (indexColumns.Count == 0)
            return $"DATA_TYPE IN ({AlwaysHashedTypes})";

        // Names are upper-cased here and compared against UPPER(COLUMN_NAME), so matching ignores
        // case on both sides. For example, "Doc_Body" becomes 'DOC_BODY'.
        var indexColumnList = string.Join(", ", indexColumns.Select(column => $"'{column.ToUpperInvariant()}'"));

        return $"(DATA_TYPE IN ({AlwaysHashedTypes}) " +
               $"OR (DATA_TYPE IN ({SkippableLobTypes}) AND UPPER(COLUMN_NAME) IN ({indexColumnList})))";
    }

    static string DescribeColumn(IReadOnlyDictionary<string, object?> row)
    {
        var owner = PrerequisiteSql.Cell(row, "OWNER")?.ToString() ?? "";
        var table = PrerequisiteSql.Cell(row, "TABLE_NAME")?.ToString() ?? "";
        var column = PrerequisiteSql.Cell(row, "COLUMN_NAME")?.ToString() ?? "";
        var type = PrerequisiteSql.Cell(row, "DATA_TYPE")?.ToString() ?? "";
        // Missing cells become empty strings, and Trim drops the trailing space when the type is
        // absent, giving "..COL" rather than a null reference.
        return $"{owner}.{table}.{column} {type}".Trim();
    }

    static DoctorCheck Skipped(string detail) => new()
    {
        Label = Label,
        Status = DoctorCheckStatus.Skipped,
        Detail = detail,
        Suggestion = Suggestion,
        Section = "Data validation"
    };
}
