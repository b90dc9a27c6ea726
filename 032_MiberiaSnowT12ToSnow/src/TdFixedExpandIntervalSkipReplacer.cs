/*
 * Pairs with TdExpandOnReplacer, which declines in exactly the case this one accepts, so an
 * interval under a planned SELECT is not commented out by that replacer.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Skips expand intervals of a select for which TdFixedIntervalExpander finds a plan.
    /// </summary>
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdFixedExpandIntervalSkipReplacer : Common.BaseSkipReplacer<Miberia.T12Data.Sql.Ast.TdExpandInterval, T12ToSnowReplacerContext>
    {
        protected override bool IsApplicable(Miberia.T12Data.Sql.Ast.TdExpandInterval node, T12ToSnowReplacerContext context)
        {
            // Only whether a plan exists matters: the plan itself is discarded. The lookup uses
            // the nearest SqlSelectBody among the context's parents.
            return TdFixedIntervalExpander.TryGetPlan(
                context.GetParents().FirstOfType<Miberia.AnsiSql.AST.SqlSelectBody>(context),
                context,
                out _);
        }
    }
}
