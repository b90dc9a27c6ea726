/*
 * Builds a PostgreSQL catalog query that returns at most one prune column, taken from one of three
 * candidates in order. First is the first declarative partition-key column. Second is the first
 * column of a BRIN minmax index, and only when its statistics suggest the data is well ordered.
 * Third is the first column of the clustered index. Schema and table names are matched exactly,
 * and the database argument is unused.
 */
namespace Snowflake.SnowConvert.Jobs.Services.Doctor.PhysicalKeys;

/// <summary>
/// Postgres variants use declarative partition keys, BRIN minmax indexes or clustered index columns.
/// </summary>
public sealed class PostgresqlPhysicalKeyCatalog : PhysicalKeyCatalog
{
    /// <summary>
    /// A key entry of 0 marks an expression, which has no pg_attribute row, so the "&gt; 0" checks
    /// drop such keys. The BRIN candidate needs abs(correlation) ≥ 0.9, no nulls, and fresh
    /// statistics. With 1000 live rows, up to 200 modifications since analyze pass; 201 fail,
    /// unless all 1000 were modified. GREATEST keeps the bound at 0.2 when the table has zero live
    /// rows.
    /// </summary>
    private const string Query = """
        SELECT {0} FROM (SELECT a.attname AS {0}, 1 AS priority FROM pg_partitioned_table AS pt INNER JOIN pg_class AS t ON t.oid = pt.partrelid INNER JOIN pg_namespace AS n ON n.oid = t.relnamespace INNER JOIN pg_attribute AS a ON a.attrelid = t.oid AND a.attnum = pt.partattrs[0] WHERE n.nspname = '{1}' AND t.relname = '{2}' AND pt.partattrs[0] > 0 UNION ALL SELECT a.attname, 2 FROM pg_class AS ct INNER JOIN pg_namespace AS n ON n.oid = ct.relnamespace INNER JOIN pg_index AS ix ON ix.indrelid = ct.oid INNER JOIN pg_class AS ic ON ic.oid = ix.indexrelid INNER JOIN pg_am AS am ON am.oid = ic.relam AND am.amname = 'brin' INNER JOIN pg_attribute AS a ON a.attrelid = ct.oid AND a.attnum = ix.indkey[0] AND NOT a.attisdropped INNER JOIN pg_opclass AS opc ON opc.oid = ix.indclass[0] INNER JOIN pg_stats AS s ON s.schemaname = n.nspname AND s.tablename = ct.relname AND s.attname = a.attname AND s.inherited = false INNER JOIN pg_stat_user_tables AS st ON st.schemaname = n.nspname AND st.relname = ct.relname WHERE n.nspname = '{1}' AND ct.relname = '{2}' AND ct.relkind = 'r' AND ix.indisvalid AND ix.indisready AND ix.indpred IS NULL AND ix.indexprs IS NULL AND ix.indkey[0] > 0 AND (right(opc.opcname, 17) = '_minmax_multi_ops' OR right(opc.opcname, 11) = '_minmax_ops') AND abs(s.correlation) >= 0.9 AND s.null_frac = 0 AND (st.n_mod_since_analyze <= 0.2 * GREATEST(st.n_live_tup, 1) OR (st.n_live_tup > 0 AND st.n_mod_since_analyze = st.n_live_tup)) UNION ALL SELECT a.attname, 3 FROM pg_index AS i INNER JOIN pg_class AS t ON t.oid = i.indrelid INNER JOIN pg_namespace AS n ON n.oid = t.relnamespace INNER JOIN pg_attribute AS a ON a.attrelid = t.oid AND a.attnum = i.indkey[0] WHERE i.indisclustered AND i.indisvalid AND i.indpred IS NULL AND i.indexprs IS NULL AND i.indkey[0] > 0 AND n.nspname = '{1}' AND t.relname = '{2}') AS prune_candidates ORDER BY priority LIMIT 1
        """;

    private PostgresqlPhysicalKeyCatalog()
    {
    }

    public override string BuildQuery(string? database, string schema, string table) =>
        string.Format(Query, PruneColumnAlias, Literal(schema), Literal(table));

    /// <summary>
    /// Singleton instance.
    /// </summary>
    public static PostgresqlPhysicalKeyCatalog Instance { get; } = new();
}
