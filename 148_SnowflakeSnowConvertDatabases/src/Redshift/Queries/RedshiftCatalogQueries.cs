/*
 * Builds one COUNT(*) statement per object kind against Redshift system views, using the same
 * schema exclusion list that the metadata listing queries use. Materialized views are counted
 * apart from the other kinds. Their backing tables and refresh procedures are excluded by name
 * prefix. Plain views are counted only when no row in svv_mv_info has the same schema and name.
 */
using Snowflake.SnowConvert.Databases.Abstractions.Models;

namespace Snowflake.SnowConvert.Databases.Redshift.Queries;

public static class RedshiftCatalogQueries
{
    /// <summary>
    /// The query compares LEFT(routine_name, Length) with this text, so for "mv_sp__" the first 7
    /// characters are checked. Editing the text changes the compared length along with it.
    /// </summary>
    const string MvRefreshProcPrefix = "mv_sp__";
    /// <summary>
    /// This is compared the same way over 8 characters, which removes tables such as
    /// "mv_tbl__sales" from the table count.
    /// </summary>
    const string MvBackingTablePrefix = "mv_tbl__";

    /// <summary>
    /// Schemas hidden from every catalog query. Materialized-view refresh procs and backing
    /// tables are NOT schema-based — they're identified by name prefix instead.
    /// </summary>
    public static readonly IReadOnlyList<string> ExcludedSchemaNames = [
        "pg_catalog",
        "pg_auto_copy",
        "information_schema"
    ];

    /// <summary>
    /// Gives 'pg_catalog', 'pg_auto_copy', 'information_schema', ready to splice into NOT IN (...).
    /// Static initializers run in text order, so this must stay below ExcludedSchemaNames, or it
    /// would read a null list.
    /// </summary>
    public static string ExcludedSchemaInList { get; } =
        "'" + string.Join("', '", ExcludedSchemaNames) + "'";

    /// <summary>
    /// Any kind other than these five, such as Schema or Database, throws NotSupportedException.
    /// </summary>
    public static string GetCatalogCountQuery(TopLevelObjectType kind) => kind switch
    {
        TopLevelObjectType.Table =>
            $"SELECT COUNT(*) FROM information_schema.tables " +
            $"WHERE table_type = 'BASE TABLE' AND LEFT(table_name, {MvBackingTablePrefix.Length}) <> '{MvBackingTablePrefix}' " +
            $"AND table_schema NOT IN ({ExcludedSchemaInList})",
        TopLevelObjectType.View =>
            $"SELECT COUNT(*) FROM pg_views v " +
            $"LEFT JOIN svv_mv_info m ON v.schemaname = m.schema_name AND v.viewname = m.name " +
            $"WHERE v.schemaname NOT IN ({ExcludedSchemaInList}) AND m.schema_name IS NULL",
        TopLevelObjectType.MaterializedView =>
            $"SELECT COUNT(*) FROM svv_mv_info WHERE schema_name NOT IN ({ExcludedSchemaInList})",
        TopLevelObjectType.Procedure =>
            $"SELECT COUNT(*) FROM information_schema.routines " +
            $"WHERE routine_type = 'PROCEDURE' AND LEFT(routine_name, {MvRefreshProcPrefix.Length}) <> '{MvRefreshProcPrefix}' " +
            $"AND routine_schema NOT IN ({ExcludedSchemaInList})",
        TopLevelObjectType.Function =>
            $"SELECT COUNT(*) FROM information_schema.routines " +
            $"WHERE routine_type = 'FUNCTION' AND LEFT(routine_name, {MvRefreshProcPrefix.Length}) <> '{MvRefreshProcPrefix}' " +
            $"AND routine_schema NOT IN ({ExcludedSchemaInList})",
        _ => throw new NotSupportedException($"Redshift catalog count is not supported for object type '{kind}'.")
    };
}
