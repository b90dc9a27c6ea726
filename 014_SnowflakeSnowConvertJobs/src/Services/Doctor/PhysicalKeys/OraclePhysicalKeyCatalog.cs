/*
 * Builds an Oracle dictionary query that returns at most one prune column. The first choice is the
 * table's first partition-key column. The fallback is the first primary-key column, but only when
 * the table is index-organized. Owner and name are compared case-insensitively through UPPER.
 */
namespace Snowflake.SnowConvert.Jobs.Services.Doctor.PhysicalKeys;

/// <summary>
/// Oracle exposes first partitioning/index columns through data dictionary views.
/// </summary>
public sealed class OraclePhysicalKeyCatalog : PhysicalKeyCatalog
{
    /// <summary>
    /// ROWNUM = 1 is applied outside the ordered subquery, so it keeps the lowest priority row
    /// rather than an arbitrary one.
    /// </summary>
    private const string Query = """
        SELECT {0} FROM (SELECT column_name AS {0}, 1 AS priority FROM all_part_key_columns WHERE UPPER(owner) = UPPER('{1}') AND UPPER(name) = UPPER('{2}') AND object_type = 'TABLE' AND column_position = 1 UNION ALL SELECT acc.column_name, 2 FROM all_tables t INNER JOIN all_constraints ac ON ac.owner = t.owner AND ac.table_name = t.table_name AND ac.constraint_type = 'P' INNER JOIN all_cons_columns acc ON acc.owner = ac.owner AND acc.constraint_name = ac.constraint_name AND acc.position = 1 WHERE UPPER(t.owner) = UPPER('{1}') AND UPPER(t.table_name) = UPPER('{2}') AND t.iot_type = 'IOT' ORDER BY priority) WHERE ROWNUM = 1
        """;

    private OraclePhysicalKeyCatalog()
    {
    }

    /// <summary>
    /// The database argument is ignored, and the schema is matched as the owner.
    /// </summary>
    public override string BuildQuery(string? database, string schema, string table) =>
        string.Format(Query, PruneColumnAlias, Literal(schema), Literal(table));

    /// <summary>
    /// Singleton instance.
    /// </summary>
    public static OraclePhysicalKeyCatalog Instance { get; } = new();
}
