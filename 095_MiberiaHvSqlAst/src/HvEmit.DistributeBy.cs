/*
 * Builds a DISTRIBUTE BY clause from the dialect DISTRIBUTE keyword, the ANSI BY keyword and a
 * comma-separated list of order-by values. The two keywords come from different factories to match
 * the HvKeyword and SqlKeyword parameters of CreateDistributeBy. A null columns list becomes an
 * empty sequence.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvDistributeBy DistributeBy(Sequence<SqlOrderByValue, SqlComma>? columns = null, Comments comments = default)
        {
            return CreateDistributeBy
            (
                distribute: Instance.Keyword(Ast.Keyword.Distribute, comments),
                by: SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.By, comments),
                columns: columns is null ? Sequence<SqlOrderByValue, SqlComma>.Empty : columns
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvDistributeBy CreateDistributeBy(HvKeyword distribute, SqlKeyword by, Sequence<SqlOrderByValue, SqlComma> columns)
        {
            return new HvDistributeBy
            (
                distribute: distribute,
                by: by,
                columns: columns
            );
        }
    }
}
