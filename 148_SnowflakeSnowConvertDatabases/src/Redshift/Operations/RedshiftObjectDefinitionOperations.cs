/*
 * Supplies Redshift object definitions (DDL), deciding which object kinds are handled and
 * reshaping the DDL text. Definition queries run through the base class's multi-row reader, which
 * joins DDL returned over several rows into one string. For a table's SHOW TABLE output, the async
 * path then reads the catalog's column names, sort key columns, dist key and key constraints for
 * the same selector. It passes all of them to RedshiftQueryUtils.FormatShowTableDdl.
 * FormatDdlStatement separately qualifies table, view and procedure DDL with database and schema
 * names, falling back to the public schema when none is given.
 */
using System.Data.Common;
using Snowflake.DataMigrator.Core.DbExecutors;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Core.Identifiers;
using Snowflake.SnowConvert.Databases.Core.Operations;
using Snowflake.SnowConvert.Databases.Core.Queries;
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Databases.Redshift.Queries;
using Snowflake.SnowConvert.Databases.Redshift.Utils;
using Microsoft.Extensions.Logging;

namespace Snowflake.SnowConvert.Databases.Redshift.Operations;

public class RedshiftObjectDefinitionOperations : DefaultObjectDefinitionOperations
{
    /// <summary>
    /// Values that mark a catalog boolean flag as true (such as is_dist_key);
    /// compared case-insensitively. Anything else counts as false.
    /// </summary>
    private static readonly HashSet<string> TrueFlagValues =
        new(StringComparer.OrdinalIgnoreCase) { "true", "t", "1" };

    public RedshiftObjectDefinitionOperations(
        IQueryProvider queryProvider,
        IExecutorProvider executorProvider,
        ILogger<RedshiftObjectDefinitionOperations> logger
    )
        : base(queryProvider, executorProvider, logger) { }

    /// <summary>
    /// Any other object kind, such as sequences, stages or triggers, gets false.
    /// </summary>
    public override bool SupportsObjectType(TopLevelObjectType objectType) =>
        objectType switch
        {
            // Redshift supports these object types
            TopLevelObjectType.Database
            or TopLevelObjectType.Schema
            or TopLevelObjectType.Table
            or TopLevelObjectType.View
            or TopLevelObjectType.MaterializedView
            or TopLevelObjectType.Procedure
            or TopLevelObjectType.Function
                => true,
            _ => false,
        };

    protected override Task<string> ExecuteObjectDefinitionQuery(
        ParameterizedQuery query,
        IDbExecutor executor
    )
    {
        // The DDL comes back spread over multiple rows, so concatenate them
        // before formatting.
        return ExecuteObjectDefinitionQueryFromMultiRowDdl(query, executor);
    }

    protected override async Task<string> ExecuteObjectDefinitionQueryAsync(
        ParameterizedQuery query,
        IDbExecutor executor,
        ObjectSelector objectSelector
    )
    {
        // This goes through the override above, so multi-row DDL is already joined before the SHOW
        // TABLE check.
        var ddl = await ExecuteObjectDefinitionQuery(query, executor);

        // Not a table's SHOW DDL: no catalog lookup to do, the DDL passes through as is
        if (string.IsNullOrEmpty(ddl) || !RedshiftObjectDefinitionQueries.IsShowTableQuery(query))
            return ddl;

        // SHOW TABLE keeps the column names as written, so the catalog's column
        // names, sort key and dist key are read to format the DDL.
        var columnNames = new List<string>();
        // Names are kept with their ordinals so the sort key can be ordered after the loop,
        // whatever order the catalog returns the columns in.
        var sortKeyColumns = new List<(string Name, int Ordinal)>();
        // Stays null when no column is flagged, and is passed to FormatShowTableDdl that way.
        string? detectedDistKey = null;

        var columnsQuery = RedshiftObjectDefinitionQueries.GetTableColumnNamesQuery(objectSelector);
        var columns = await executor.ExecuteQueryAsync(columnsQuery.Query, columnsQuery.Parameters!);

        foreach (var column in columns)
        {
            // A row with a null column_name is skipped entirely and adds nothing to the names, the
            // sort key or the dist key.
            var columnName = column["column_name"]?.ToString();

            if (columnName is not null)
            {
                columnNames.Add(columnName);

                var ordinal = SortKeyOrdinal(column);
                // Zero means the column is not in the sort key; the sign is dropped and only the
                // magnitude orders the columns. For example, a with 0, b with 2 and c with -1 give
                // [(b,2),(c,1)], which orders to c, b.
                if (ordinal != 0)
                    sortKeyColumns.Add((columnName, Math.Abs(ordinal)));

                // The first column flagged as dist key is taken
                if (IsDistKey(column) && detectedDistKey is null)
                    detectedDistKey = columnName;
            }
        }

        var sortKey = sortKeyColumns.OrderBy(column => column.Ordinal)
            .Select(column => column.Name)
            .ToList();

        // The warning is only logged; formatting still runs with the empty name list.
        if (columnNames.Count == 0)
        {
            Logger.LogWarning(
                "Found no catalog column names for table '{ObjectName}' in schema '{SchemaName}'; its SHOW TABLE DDL keeps the column names as written, unquoted.",
                objectSelector.ObjectName,
                objectSelector.ParentSchema);
        }

        var keyConstraints = await ReadKeyConstraintColumnsAsync(executor, objectSelector);

        // The schema and table names are unquoted before formatting, while the database name is
        // passed as given and an absent one becomes an empty string.
        return RedshiftQueryUtils.FormatShowTableDdl(
            ddl,
            objectSelector.ParentDatabase ?? "",
            RedshiftIdentifiers.UnquoteIdentifierPart(objectSelector.ParentSchema ?? ""),
            RedshiftIdentifiers.UnquoteIdentifierPart(objectSelector.ObjectName),
            columnNames,
            sortKey,
            detectedDistKey,
            keyConstraints
        );
    }

    /// <summary>
    /// Reads the selector table's key constraint columns from the catalog,
    /// grouped per constraint in the order the rows are returned. A constraint
    /// type of "p" marks a primary key.
    /// </summary>
    private static async Task<List<KeyConstraint>> ReadKeyConstraintColumnsAsync(
        IDbExecutor executor,
        ObjectSelector objectSelector
    )
    {
        var query = RedshiftObjectDefinitionQueries.GetTableKeyConstraintsQuery(objectSelector);
        var rows = await executor.ExecuteQueryAsync(query.Query, query.Parameters!);

        // A list is used instead of a dictionary to keep row order, so only consecutive rows that
        // share a constraint_id are merged.
        var groups = new List<(string ConstraintId, bool IsPrimaryKey, List<string> Columns)>();

        foreach (var row in rows)
        {
            var constraintId = row.GetValueOrDefault("constraint_id")?.ToString();
            var columnName = row.GetValueOrDefault("column_name")?.ToString();

            // A row missing either value is dropped without closing the current group.
            if (constraintId is null || columnName is null)
                continue;

            // A new group starts whenever the id differs from the last group's, so an id that
            // reappears after another id opens a second group. For example, rows (k1,p,a),
            // (k1,p,b), (k2,u,x) give a primary key on a,b and a non-primary constraint on x.
            if (groups.Count == 0 || groups[^1].ConstraintId != constraintId)
            {
                // Only the first row of each group sets the primary-key flag; later rows'
                // constraint_type is not read.
                var isPrimaryKey = row.GetValueOrDefault("constraint_type")?.ToString() == "p";
                groups.Add((constraintId, isPrimaryKey, new List<string>()));
            }

            groups[^1].Columns.Add(columnName);
        }

        return groups
            .Select(constraint => new KeyConstraint(constraint.IsPrimaryKey, constraint.Columns))
            .ToList();
    }

    /// <summary>
    /// Returns 0 when sort_key_ordinal is missing, null or not an integer, which the caller treats
    /// as not part of the sort key.
    /// </summary>
    private static int SortKeyOrdinal(IReadOnlyDictionary<string, object?> row)
    {
        if (!row.TryGetValue("sort_key_ordinal", out var value) ||
            !int.TryParse(value?.ToString(), out var ordinal))
        {
            return 0;
        }

        return ordinal;
    }

    private static bool IsDistKey(IReadOnlyDictionary<string, object?> row)
    {
        // A missing key or a null value counts as false, because the empty string is not in
        // TrueFlagValues.
        return row.TryGetValue("is_dist_key", out var value) &&
               TrueFlagValues.Contains(value?.ToString() ?? string.Empty);
    }

    /// <summary>
    /// Only tables, views and procedures are rewritten; materialized views, functions and every
    /// other kind are returned unchanged.
    /// </summary>
    public override string FormatDdlStatement(string ddlStatement, ObjectSelector objectSelector)
    {
        // Format the DDL statement based on the object type
        if (objectSelector.ObjectType is not (TopLevelObjectType.Table or TopLevelObjectType.View or
            TopLevelObjectType.Procedure))
        {
            return ddlStatement;
        }

        string schemaName;
        // A whitespace-only schema name counts as missing and also falls back to public.
        if (string.IsNullOrWhiteSpace(objectSelector.ParentSchema))
        {
            Logger.LogWarning(
                "ObjectSelector for {ObjectType} '{ObjectName}' does not have a schema specified. Defaulting to 'public'.",
                objectSelector.ObjectType,
                objectSelector.ObjectName);
            schemaName = "public";
        }
        else
        {
            schemaName = objectSelector.ParentSchema;
        }

        var databaseName = objectSelector.ParentDatabase ?? "";

        // Apply the database and schema qualification
        return RedshiftQueryUtils.GetDatabaseQualifiedObjectName(
            ddlStatement,
            objectSelector.ObjectType,
            schemaName,
            databaseName);
    }
}
