using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;

using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.Snow.BQToSnow
{
    /// <summary>
    /// Handles bare <c>CURRENT_TIME</c> references (without parentheses) that the parser
    /// resolves to <c>SqlSingleNameExpr</c>. Rewrites them to the same <c>TIME</c> cast
    /// produced for <c>CURRENT_TIME()</c>, anchored at UTC.
    /// </summary>
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQCurrentTimeSingleNameExprReplacer
        : SingleReplaceAstDelegate<SqlSingleNameExpr, SqlExpr, BQToSnowContext>
    {
        /// <summary>
        /// This high priority lets the bare name be claimed before other single-name rules act on
        /// it.
        /// </summary>
        public override PriorityLevel SCPriority => PriorityLevel.MoreThanVeryHigh;

        protected override bool IsApplicable(SqlSingleNameExpr node, BQToSnowContext ctx)
        {
            if (!node.Name.Text.Equals("CURRENT_TIME", StringComparison.OrdinalIgnoreCase))
                return false;

            // Skip if part of a function call (those are handled by BQCurrentTimeReplacer).
            if (ctx.Parent is SqlFunctionExpr)
                return false;

            // A parameter or local variable called CURRENT_TIME must keep its meaning, so such
            // symbols are excluded from the rewrite.
            var symbol = ctx.SymbolResolver.GetSymbol(
                Miberia.AnsiSql.SymbolTable.SqlSymbolKeyFactory.Instance.CreateKey(node.GetName(NameFormat.SimpleQualified)));
            return !(symbol is IParameterSymbol) && !(symbol is ILocalVariableSymbol);
        }

        protected override SqlExpr NewNode(SqlSingleNameExpr node, BQToSnowContext ctx)
        {
            // A bare reference has no timezone argument, so it is anchored at UTC like
            // CURRENT_TIME().
            return BQCurrentTimeReplacer.BuildConvertTimezoneCast(Sql.LiteralExpr((SqlLiteral)"UTC"));
        }
    }
}
