/*
 * Builds a prefix negation node: the dialect NotSymbol operator, made by Instance.Operator with
 * the caller's comments, placed before the operand. CreateNotSymbolOperator passes both to the
 * constructor by position, operator first.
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
        public HvNotSymbolOperator NotSymbolOperator(SqlExpr expr, Comments comments = default)
        {
            return CreateNotSymbolOperator
            (
                notSymbol: Instance.Operator(Ast.Operator.NotSymbol, comments),
                expr: expr
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvNotSymbolOperator CreateNotSymbolOperator(HvOperator notSymbol, SqlExpr expr)
        {
            return new HvNotSymbolOperator
            (
                notSymbol,
                expr
            );
        }
    }
}
