/*
 * Builds the Teradata catalog-listing SQL that enumerates databases, tables, views, procedures,
 * functions, macros and join indexes from the DBC dictionary views. Each listing method starts
 * from a fixed SELECT. It then appends either an IN filter built by CreateInlineInClause from
 * caller-supplied names or, when no names are given, a NOT IN over the shared
 * SystemDatabaseExclusion list, and ends with an ORDER BY. Results are raw-SQL ParameterizedQuery
 * values whose columns hold the object name and its parent. Kinds Teradata lacks return an empty
 * query or throw NotSupportedException.
 */
using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Databases.Abstractions.Queries;
using Snowflake.SnowConvert.Databases.Core.Queries;

namespace Snowflake.SnowConvert.Databases.Teradata.Queries
{
    public class TeradataMetadataQueries : IMetadataQueries
    {
        /// <summary>
        /// A comma-separated list of single-quoted literals, built once at type initialization as
        /// 'DBC', 'SYSADMIN', and so on. It is spliced into NOT IN so that unfiltered listings skip
        /// these system databases. Entries are uppercase because they are compared against
        /// UPPER(TRIM(DatabaseName)).
        /// </summary>
        private static readonly string SystemDatabaseExclusion = string.Join(", ",
            new[] {
                "DBC", "SYSADMIN", "SYSSPATIAL", "SYSLIB", "SYSJDBC", "SYSUIF",
                "SYSTEMFE", "DBCMNGR", "SYS_CALENDAR", "SYSBAR", "SYSUDTLIB",
                "TDSTATS", "TD_SYSXML", "EXTERNAL_AP", "LOCKLOGSHREDDER", "ALL", "DEFAULT",
                "CRASHDUMPS", "TDPUSER", "TDQCD", "TD_SERVER_DB", "TD_SYSFNLIB",
                "TD_SYSGPL", "EXTUSER", "VIEWPOINT", "PUBLIC", "CONSOLE", "SQLJ",
                "TDMAPS", "TD_METRIC_SVC"
            }.Select(d => $"'{d}'"));

        /// <summary>
        /// Lists databases and users (DBKind D or U) by trimmed name. With a non-empty filter only
        /// those names come back; a null list and an empty list both take the exclusion path.
        /// </summary>
        public ParameterizedQuery GetDatabasesQuery(List<string>? databaseFilters = null)
        {
            var sql = """
                SELECT TRIM(T1.DatabaseName) AS name
                FROM DBC.DatabasesV T1
                WHERE T1.DBKind IN ('D', 'U')
                """;

            // Matching is case-insensitive because both sides are uppercased: a filter of sales
            // matches a database stored as Sales.
            if (databaseFilters is { Count: > 0 })
                sql += $"\nAND UPPER(TRIM(T1.DatabaseName)) {CreateInlineInClause(databaseFilters)}";
            else
                sql += $"\nAND UPPER(TRIM(T1.DatabaseName)) NOT IN ({SystemDatabaseExclusion})";

            sql += "\nORDER BY 1;";
            return ParameterizedQuery.FromRawSql(sql);
        }

        /// <summary>
        /// Uses the same base listing as GetDatabasesQuery, but the caller supplies the whole extra
        /// predicate, which is appended verbatim after AND and may refer to alias T1. Blank or
        /// whitespace criteria leave the listing unfiltered, and in that case there is no
        /// system-database exclusion either.
        /// </summary>
        public ParameterizedQuery GetDatabasesWithFilteringQuery(string databaseFilterCriteria)
        {
            var sql = """
                SELECT TRIM(T1.DatabaseName) AS name
                FROM DBC.DatabasesV T1
                WHERE T1.DBKind IN ('D', 'U')
                """;

            if (!string.IsNullOrWhiteSpace(databaseFilterCriteria))
                sql += $"\nAND {databaseFilterCriteria}";

            sql += "\nORDER BY 1;";
            return ParameterizedQuery.FromRawSql(sql);
        }

        /// <summary>
        /// Teradata has one namespace for databases and schemas, so each database row's trimmed
        /// name fills both name and objex_parentdatabase, making every database the parent of its
        /// own schema.
        /// </summary>
        public ParameterizedQuery GetSchemasQuery(List<string>? databaseFilters = null)
        {
            var sql = """
                SELECT
                    TRIM(T1.DatabaseName) AS name,
                    TRIM(T1.DatabaseName) AS objex_parentdatabase
                FROM DBC.DatabasesV T1
                WHERE T1.DBKind IN ('D', 'U')
                """;

            if (databaseFilters is { Count: > 0 })
                sql += $"\nAND UPPER(TRIM(T1.DatabaseName)) {CreateInlineInClause(databaseFilters)}";
            else
                sql += $"\nAND UPPER(TRIM(T1.DatabaseName)) NOT IN ({SystemDatabaseExclusion})";

            sql += "\nORDER BY 1;";
            return ParameterizedQuery.FromRawSql(sql);
        }

        public ParameterizedQuery GetTablesQuery(List<string>? schemaFilters = null)
        {
            // LOCKING ROW FOR ACCESS reads DBC.TablesV under an access lock, so the listing does
            // not wait behind write locks on dictionary rows. TableKind codes T, O and Q are all
            // reported as tables.
            var sql = """
                LOCKING ROW FOR ACCESS
                SELECT
                    TRIM(T1.TableName) AS name,
                    TRIM(T1.DatabaseName) AS objex_parentschema
                FROM DBC.TablesV T1
                WHERE T1.TableKind IN ('T', 'O', 'Q')
                """;

            // The filter list holds database names, since a Teradata schema is a database.
            if (schemaFilters is { Count: > 0 })
                sql += $"\nAND UPPER(TRIM(T1.DatabaseName)) {CreateInlineInClause(schemaFilters)}";
            else
                sql += $"\nAND UPPER(TRIM(T1.DatabaseName)) NOT IN ({SystemDatabaseExclusion})";

            sql += "\nORDER BY T1.DatabaseName, T1.TableName;";
            return ParameterizedQuery.FromRawSql(sql);
        }

        /// <summary>
        /// Same shape as GetTablesQuery, restricted to TableKind V and ordered by database, then
        /// view name.
        /// </summary>
        public ParameterizedQuery GetViewsQuery(List<string>? schemaFilters = null)
        {
            var sql = """
                LOCKING ROW FOR ACCESS
                SELECT
                    TRIM(T1.TableName) AS name,
                    TRIM(T1.DatabaseName) AS objex_parentschema
                FROM DBC.TablesV T1
                WHERE T1.TableKind = 'V'
                """;

            if (schemaFilters is { Count: > 0 })
                sql += $"\nAND UPPER(TRIM(T1.DatabaseName)) {CreateInlineInClause(schemaFilters)}";
            else
                sql += $"\nAND UPPER(TRIM(T1.DatabaseName)) NOT IN ({SystemDatabaseExclusion})";

            sql += "\nORDER BY T1.DatabaseName, T1.TableName;";
            return ParameterizedQuery.FromRawSql(sql);
        }

        /// <summary>
        /// Returns a query with empty text instead of throwing, as do the stage, sequence,
        /// table-type, alias-type and trigger listings. Packages, synonyms and user types throw
        /// NotSupportedException instead.
        /// </summary>
        public ParameterizedQuery GetMaterializedViewsQuery(List<string>? schemaFilters = null)
        {
            // Teradata does not have materialized views
            return new ParameterizedQuery("");
        }

        public ParameterizedQuery GetStagesQuery(List<string>? schemaFilters = null, List<string>? databaseFilters = null)
        {
            // Teradata does not have stages
            return new ParameterizedQuery("");
        }

        /// <summary>
        /// Procedures are stored in DBC.TablesV under TableKind P, so this query has the same shape
        /// as the table listing.
        /// </summary>
        public ParameterizedQuery GetProceduresQuery(List<string>? schemaFilters = null)
        {
            var sql = """
                LOCKING ROW FOR ACCESS
                SELECT
                    TRIM(T1.TableName) AS name,
                    TRIM(T1.DatabaseName) AS objex_parentschema
                FROM DBC.TablesV T1
                WHERE T1.TableKind = 'P'
                """;

            if (schemaFilters is { Count: > 0 })
                sql += $"\nAND UPPER(TRIM(T1.DatabaseName)) {CreateInlineInClause(schemaFilters)}";
            else
                sql += $"\nAND UPPER(TRIM(T1.DatabaseName)) NOT IN ({SystemDatabaseExclusion})";

            sql += "\nORDER BY T1.DatabaseName, T1.TableName;";
            return ParameterizedQuery.FromRawSql(sql);
        }

        public ParameterizedQuery GetFunctionsQuery(List<string>? schemaFilters = null)
        {
            // DBC.FunctionsV can hold several rows per function name, so names are grouped.
            var sql = """
                LOCKING ROW FOR ACCESS
                SELECT
                    TRIM(T1.FunctionName) AS name,
                    TRIM(T1.DatabaseName) AS objex_parentschema
                FROM DBC.FunctionsV T1
                """;

            // The base SELECT has no WHERE, so the filter opens the WHERE clause here instead of
            // adding AND.
            if (schemaFilters is { Count: > 0 })
                sql += $"\nWHERE UPPER(TRIM(T1.DatabaseName)) {CreateInlineInClause(schemaFilters)}";
            else
                sql += $"\nWHERE UPPER(TRIM(T1.DatabaseName)) NOT IN ({SystemDatabaseExclusion})";

            // For example, two FunctionsV rows for CALC in SALES give one result row; ORDER BY 1
            // then sorts by function name alone, not by database.
            sql += "\nGROUP BY 1, 2\nORDER BY 1;";
            return ParameterizedQuery.FromRawSql(sql);
        }

        public ParameterizedQuery GetSequencesQuery(List<string>? schemaFilters = null)
        {
            // Teradata does not have sequences
            return new ParameterizedQuery("");
        }

        public ParameterizedQuery GetTableTypesQuery(List<string>? schemaFilters = null)
        {
            // Teradata does not have table types
            return new ParameterizedQuery("");
        }

        public ParameterizedQuery GetAliasTypesQuery(List<string>? schemaFilters = null)
        {
            // Teradata does not have alias types
            return new ParameterizedQuery("");
        }

        public ParameterizedQuery GetTriggersQuery(List<string>? schemaFilters = null)
        {
            // Trigger listing is not supported for Teradata
            return new ParameterizedQuery("");
        }

        public ParameterizedQuery GetPackagesQuery(List<string>? schemaFilters = null) =>
            throw new NotSupportedException("Teradata does not support packages.");

        public ParameterizedQuery GetSynonymsQuery(List<string>? schemaFilters = null) =>
            throw new NotSupportedException("Teradata does not support synonyms.");

        public ParameterizedQuery GetUserTypesQuery(List<string>? schemaFilters = null) =>
            throw new NotSupportedException("Teradata does not support user types.");

        /// <summary>
        /// Macros are TableKind M in DBC.TablesV and are listed per database like tables.
        /// </summary>
        public ParameterizedQuery GetMacrosQuery(List<string>? schemaFilters = null)
        {
            var sql = """
                LOCKING ROW FOR ACCESS
                SELECT
                    TRIM(T1.TableName) AS name,
                    TRIM(T1.DatabaseName) AS objex_parentschema
                FROM DBC.TablesV T1
                WHERE T1.TableKind = 'M'
                """;

            if (schemaFilters is { Count: > 0 })
                sql += $"\nAND UPPER(TRIM(T1.DatabaseName)) {CreateInlineInClause(schemaFilters)}";
            else
                sql += $"\nAND UPPER(TRIM(T1.DatabaseName)) NOT IN ({SystemDatabaseExclusion})";

            sql += "\nORDER BY T1.DatabaseName, T1.TableName;";
            return ParameterizedQuery.FromRawSql(sql);
        }

        public ParameterizedQuery GetJoinIndexesQuery(List<string>? schemaFilters = null)
        {
            var sql = """
                LOCKING ROW FOR ACCESS
                SELECT
                    TRIM(T1.TableName) AS name,
                    TRIM(T1.DatabaseName) AS objex_parentschema
                FROM DBC.TablesV T1
                WHERE T1.TableKind = 'I'
                """;

            if (schemaFilters is { Count: > 0 })
                sql += $"\nAND UPPER(TRIM(T1.DatabaseName)) {CreateInlineInClause(schemaFilters)}";
            else
                sql += $"\nAND UPPER(TRIM(T1.DatabaseName)) NOT IN ({SystemDatabaseExclusion})";

            sql += "\nORDER BY T1.DatabaseName, T1.TableName;";
            return ParameterizedQuery.FromRawSql(sql);
        }

        /// <summary>
        /// Uppercases each value and doubles single quotes so it stays one literal: for sales and
        /// o'neil the result is IN ('SALES', 'O''NEIL'). Callers only pass non-empty lists.
        /// </summary>
        private static string CreateInlineInClause(List<string> values)
        {
            var quoted = values.Select(v => $"'{v.ToUpperInvariant().Replace("'", "''")}'");
            return $"IN ({string.Join(", ", quoted)})";
        }

        /// <summary>
        /// Frozen set of the eight kinds that have real listings; kinds answered with empty queries
        /// or exceptions are left out.
        /// </summary>
        public IReadOnlySet<TopLevelObjectType> SupportedObjectTypes { get; } = new[]
        {
            TopLevelObjectType.Database,
            TopLevelObjectType.Schema,
            TopLevelObjectType.Table,
            TopLevelObjectType.View,
            TopLevelObjectType.Procedure,
            TopLevelObjectType.Function,
            TopLevelObjectType.Macro,
            TopLevelObjectType.JoinIndex,
        }.ToFrozenSet();
    }
}
