/*
 * Builds an equality expression using the dialect Equals operator from Instance.Operator, placed
 * between two caller-supplied operands. It sits beside DoubleEqlExpr, which builds the same shape
 * with the DoubleEqual operator, and only the operator token receives the comments.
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
        public HvEqualExpr EqualExpr(SqlExpr left, SqlExpr right, Comments comments = default)
        {
            return CreateEqualExpr
            (
                left: left,
                equals: Instance.Operator(Ast.Operator.Equals, comments),
                right: right
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvEqualExpr CreateEqualExpr(SqlExpr left, HvOperator equals, SqlExpr right)
        {
            return new HvEqualExpr
            (
                left: left,
                equals: equals,
                right: right
            );
        }
    }
}
