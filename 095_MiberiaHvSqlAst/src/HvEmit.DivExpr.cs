/*
 * Builds a division expression with the dialect Div operator, created by Instance.Operator with
 * the caller's comments, between two operands passed unchanged. CreateDivExpr takes an HvOperator,
 * so an ANSI operator cannot be substituted here.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvDivExpr DivExpr(SqlExpr left, SqlExpr right, Comments comments = default)
        {
            return CreateDivExpr
            (
                left: left,
                div: Instance.Operator(Ast.Operator.Div, comments),
                right: right
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvDivExpr CreateDivExpr(SqlExpr left, HvOperator div, SqlExpr right)
        {
            return new HvDivExpr
            (
                left: left,
                div: div,
                right: right
            );
        }
    }
}
