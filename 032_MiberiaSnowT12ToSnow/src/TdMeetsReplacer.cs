/*
 * Replaces a MEETS predicate with a native PERIOD_MEETS call built by TdPeriodOperatorsHelper, and
 * negates it when the source predicate carried NOT. The replacement only happens when the context
 * uses the period data type.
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
    using Miberia.T12Data.Sql.Ast;

    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdMeetsReplacer : TdSingleReplaceAstDelegate<TdMeetsExpression, SqlExpr, T12ToSnowReplacerContext>
    {
        protected override bool IsApplicable(TdMeetsExpression node, T12ToSnowReplacerContext context)
        {
            // Both the period data type flag and the base class check must pass.
            return context.UsePeriodDatatype && base.IsApplicable(node, context);
        }

        protected override SqlExpr NewNode(TdMeetsExpression node, T12ToSnowReplacerContext ctx)
        {
            var nativeMeets = TdPeriodOperatorsHelper.BuildNativePredicate(node.Left!, node.Right!, "PERIOD_MEETS");
            // A present Not token means the source was NOT MEETS, so the built predicate is
            // wrapped in Sql.Not.
            return node.Not.HasValue ? Sql.Not(nativeMeets) : nativeMeets;
        }
    }
}
