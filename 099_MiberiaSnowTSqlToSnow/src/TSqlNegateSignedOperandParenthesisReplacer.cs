/*
 * Wraps the operand of a negation in parentheses when that operand is itself a negation, a unary
 * plus, or a numeric literal with an explicit sign. For example, - -5 becomes -(-5), which avoids
 * adjacent signs such as --, since in SQL -- starts a line comment.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow
{
    [Export(DelegateCatalog.TSqlContracts.TSqlToSnow, typeof(IExtensibleAstDelegate))]
    [Export(DelegateCatalog.SyContracts.SyToSnow, typeof(IExtensibleAstDelegate))]
    public class TSqlNegateSignedOperandParenthesisReplacer : TSqlSingleReplaceAstDelegate<SqlNegate, SqlExpr, TSqlToSnowContext>
    {
        protected override bool IsApplicable(SqlNegate node, TSqlToSnowContext context)
            => node.Expr is SqlNegate or SqlPositive or SqlSignedNumericLiteral { Sign.HasValue: true };

        protected override SqlExpr NewNode(SqlNegate node, TSqlToSnowContext ctx)
        {
            // The negation is copied with a one-element parenthesized sequence as its new operand.
            return node.Copy(Sql.ParenthesizedExpr(
                    Sequence.Create<SqlExpr, SqlComma>(
                        node.Expr))
                , ctx);
        }
    }
}
