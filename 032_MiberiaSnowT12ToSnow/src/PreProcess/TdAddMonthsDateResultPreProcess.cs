/*
 * Classifies Teradata ADD_MONTHS calls as returning a date or not, and stores that kind as a
 * decoration on each visited expression. An ADD_MONTHS call gets its kind from its first
 * argument's resolved type, or from that argument's existing decoration. A parenthesis around one
 * expression copies its inner kind. Any other expression that has a decorated expression on its
 * frontier is marked NotDate. All three rules read decorations already set on child expressions,
 * so the results depend on children being decorated before their parents.
 */
using System;
using System.ComponentModel.Composition;
using Miberia.Snow.Common.Utils;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow.PreProcess
{
    /// <summary>
    /// Decorates result-type frontiers around Teradata ADD_MONTHS functions.
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TdAddMonthsDateResultPreProcess
        : BaseSearchAstDelegate<SqlExpr, T12PreProcessContext>
    {
        protected override void Visit(SqlExpr node, T12PreProcessContext ctx)
        {
            // Decorations are keyed by the item instance, so without one the node is left
            // undecorated.
            if (ctx.ItemInstance == null)
            {
                return;
            }

            if (node is SqlFunctionExpr function
                && FunctionArgumentUtils.CompareFunctionName(
                    function,
                    "ADD_MONTHS",
                    StringComparison.OrdinalIgnoreCase))
            {
                TdDecorations.SetAddMonthsResultKind(
                    node,
                    ctx.ItemInstance,
                    ClassifyAddMonths(function, ctx));
                return;
            }

            // Given (ADD_MONTHS(d, 1)), the parenthesis takes the inner Date kind unchanged; if
            // the inner kind is None, the parenthesis stays undecorated rather than becoming
            // NotDate.
            if (node is SqlParenthesizedExpr parenthesized
                && parenthesized.Expr != null
                && parenthesized.Expr.Count == 1)
            {
                AddMonthsResultKind innerKind = TdDecorations.GetAddMonthsResultKind(
                    parenthesized.Expr[0],
                    ctx.ItemInstance);

                if (innerKind != AddMonthsResultKind.None)
                {
                    TdDecorations.SetAddMonthsResultKind(node, ctx.ItemInstance, innerKind);
                }

                return;
            }

            // For example, ADD_MONTHS(d, 1) + 1 is marked NotDate even when the call itself is
            // Date.
            if (FrontierHasAddMonths(node, ctx.ItemInstance))
            {
                TdDecorations.SetAddMonthsResultKind(
                    node,
                    ctx.ItemInstance,
                    AddMonthsResultKind.NotDate);
            }
        }

        private static AddMonthsResultKind ClassifyAddMonths(
            SqlFunctionExpr function,
            T12PreProcessContext ctx)
        {
            // A qualified name or an argument count other than two is classified NotDate without
            // consulting types.
            if (!(function.Name is SqlSingleNameExpr)
                || function.ArgumentList == null
                || function.ArgumentList.Arguments == null
                || function.ArgumentList.Arguments.Count != 2)
            {
                return AddMonthsResultKind.NotDate;
            }

            SqlExpr monthsArgument = FunctionArgumentUtils.GetExpression(function.ArgumentList.Arguments.First);
            if (monthsArgument == null || ctx.SymbolResolver == null)
            {
                return AddMonthsResultKind.NotDate;
            }

            // Given ADD_MONTHS(ADD_MONTHS(d, 1), 2), the inner call's stored kind is reused and
            // the type solver is skipped.
            AddMonthsResultKind nested = TdDecorations.GetAddMonthsResultKind(
                monthsArgument,
                ctx.ItemInstance);

            if (nested != AddMonthsResultKind.None)
            {
                return nested;
            }

            Func<ISymbolKey, Miberia.Common.SymbolTable.Interfaces.ISymbol> resolve = key =>
                ctx.SymbolResolver.GetSymbol(key, null);

            SqlSymbolType type = ctx.TypeSolver.GetType(
                monthsArgument,
                resolve,
                null,
                true);

            // Only a resolved DATE type yields Date; a null type or any other type falls through
            // to NotDate.
            if (type != null && type.Value == SqlType.Date)
            {
                return AddMonthsResultKind.Date;
            }

            return AddMonthsResultKind.NotDate;
        }

        private static bool FrontierHasAddMonths(ICompound node, IDecorable instance)
        {
            // The search stops at the first expression on each path: a child expression is checked
            // only for its own decoration, while non-expression children are searched recursively.
            foreach (Compound child in node.Children())
            {
                if (child is SqlExpr expr)
                {
                    if (TdDecorations.GetAddMonthsResultKind(expr, instance) != AddMonthsResultKind.None)
                    {
                        return true;
                    }

                    continue;
                }

                if (FrontierHasAddMonths(child, instance))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
