/*
 * Replaces an OVERLAPS predicate in one of two ways depending on the context's period data type
 * flag. With the flag on, it emits the native PERIOD_OVERLAPS predicate. Otherwise it hands the
 * node to TdPeriodOperatorsHelper.ReplaceNode with a function name, a message text and
 * EwiProcessor.
 */
namespace Miberia.Snow.T12ToSnow
{
    using System.ComponentModel.Composition;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Tools.Composition;
    using Miberia.Snow.Common;
    using Miberia.AnsiSql.AST;
    using Miberia.AnsiSql.SymbolTable;
    using Miberia.T12Data.SymbolTable;

    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdOverlapsPeriodReplacer : TdSingleReplaceAstDelegate<SqlOverlapsExpression, SqlExpr, T12ToSnowReplacerContext>
    {
        private const string FunctionName = "PERIOD_OVERLAPS_UDF";
        /// <summary>
        /// This text is passed to ReplaceNode together with EwiProcessor on the non-native path.
        /// </summary>
        private const string ErrorMessage = "THE OVERLAPS OPERATOR FOR SPLIT PERIOD DATA TYPES";

        protected override SqlExpr NewNode(SqlOverlapsExpression node, T12ToSnowReplacerContext ctx)
        {
            // The native path ignores FunctionName and ErrorMessage and uses PERIOD_OVERLAPS
            // directly.
            if (ctx.UsePeriodDatatype)
            {
                return TdPeriodOperatorsHelper.BuildNativePredicate(node.Left!, node.Right!, "PERIOD_OVERLAPS");
            }

            return TdPeriodOperatorsHelper.ReplaceNode<SqlOverlapsExpression>(node, node.Left, node.Right, ctx, FunctionName, ErrorMessage, EwiProcessor);
        }
    }
}
