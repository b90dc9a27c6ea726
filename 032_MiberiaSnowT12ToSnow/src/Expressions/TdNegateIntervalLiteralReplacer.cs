/*
 * Drops the unary minus in front of an interval literal and returns the bare literal in its place.
 */
using Miberia.AnsiSql.AST;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.T12Data.SymbolTable;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;
using Newtonsoft.Json;
namespace Miberia.Snow.T12ToSnow.Expressions
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdNegateIntervalLiteralReplacer : TdSingleReplaceAstDelegate<SqlNegate, SqlExpr, T12ToSnowReplacerContext>
    {
        protected override bool IsApplicable(SqlNegate node, T12ToSnowReplacerContext context)
        {
            // A negation directly under a cast operand is kept with its sign.
            return node.Expr is SqlIntervalLiteral && context.Parent is not SqlCastOperand;
        }

        protected override SqlExpr NewNode(SqlNegate node, T12ToSnowReplacerContext ctx)
        {
            return node.Expr;
        }
    }
}
