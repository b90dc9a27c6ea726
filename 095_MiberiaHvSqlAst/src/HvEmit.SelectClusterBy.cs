/*
 * Builds a CLUSTER BY clause for a select from the ANSI CLUSTER and BY keywords and a
 * comma-separated list of order-by values. Both keywords come from SqlEmit with the same comments.
 * A null columns list becomes an empty sequence, and CreateSelectClusterBy only calls the
 * constructor.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvSelectClusterBy SelectClusterBy(Sequence<SqlOrderByValue, SqlComma>? columns = null, Comments comments = default)
        {
            return CreateSelectClusterBy
            (
                cluster: SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Cluster, comments),
                by: SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.By, comments),
                columns: columns is null ? Sequence<SqlOrderByValue, SqlComma>.Empty : columns
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvSelectClusterBy CreateSelectClusterBy(SqlKeyword cluster, SqlKeyword by, Sequence<SqlOrderByValue, SqlComma> columns)
        {
            return new HvSelectClusterBy
            (
                cluster: cluster,
                by: by,
                columns: columns
            );
        }
    }
}
