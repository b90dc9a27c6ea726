/*
 * Builds a comparison expression whose operator is the dialect DoubleEqual operator, placed
 * between the caller's left and right operands. The operator token comes from Instance.Operator
 * and is the only part that receives the comments; CreateDoubleEqlExpr only calls the constructor.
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
        public HvDoubleEqlExpr DoubleEqlExpr(SqlExpr left, SqlExpr right, Comments comments = default)
        {
            return CreateDoubleEqlExpr
            (
                left: left,
                doubleEqual: Instance.Operator(Ast.Operator.DoubleEqual, comments),
                right: right
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvDoubleEqlExpr CreateDoubleEqlExpr(SqlExpr left, HvOperator doubleEqual, SqlExpr right)
        {
            return new HvDoubleEqlExpr
            (
                left: left,
                doubleEqual: doubleEqual,
                right: right
            );
        }
    }
}
