/*
 * Builds a binary expression node whose operator is the dialect's Caret operator, placed between
 * two caller-supplied operands.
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
        public HvBitwiseExpr BitwiseExpr(SqlExpr left, SqlExpr right, Comments comments = default)
        {
            return CreateBitwiseExpr
            (
                left: left,
                caret: Instance.Operator(Ast.Operator.Caret, comments),
                right: right
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvBitwiseExpr CreateBitwiseExpr(SqlExpr left, HvOperator caret, SqlExpr right)
        {
            return new HvBitwiseExpr
            (
                left,
                caret,
                right
            );
        }
    }
}
