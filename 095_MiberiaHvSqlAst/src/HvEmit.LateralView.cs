/*
 * Builds a LATERAL VIEW clause from an expression, an optional table alias and a comma-separated
 * list of column aliases. LATERAL and VIEW are ANSI keywords from SqlEmit with the same comments.
 * The alias goes through Option.New, and a null columns list becomes an empty sequence, so the
 * node never gets a null list.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvLateralView LateralView(SqlExpr expr, SqlName? tableAlias = null, Sequence<SqlAsClause, SqlComma>? columns = null, Comments comments = default)
        {
            return CreateLateralView
            (
                lateral: SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Lateral, comments),
                view: SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.View, comments),
                expr: expr,
                tableAlias: Option.New(tableAlias),
                columns: columns is null ? Sequence<SqlAsClause, SqlComma>.Empty : columns
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvLateralView CreateLateralView(SqlKeyword lateral, SqlKeyword view, SqlExpr expr, Option<SqlName> tableAlias, Sequence<SqlAsClause, SqlComma> columns)
        {
            return new HvLateralView
            (
                lateral: lateral,
                view: view,
                expr: expr,
                tableAlias: tableAlias,
                columns: columns
            );
        }
    }
}
