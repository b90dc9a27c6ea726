/*
 * Turns a period default option into a plain default-option expression that keeps the same period
 * expression. It is exported under the "T12->SqlSnow" contract as an IExtensibleAstDelegate.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Assessment;
using Miberia.T12Data.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdDefaultOptionPeriodReplacer : TdSingleReplaceAstDelegate<TdDefaultOptionPeriod, SqlDefaultOptionExpression, T12ToSnowReplacerContext>
{
    protected override bool IsApplicable(TdDefaultOptionPeriod node, T12ToSnowReplacerContext context)
    {
        // Applies only when the period data type is neither kept nor split.
        // TdDefaultOptionSplitPeriodReplacer covers the split case and differs from this check
        // only in the second flag.
        return !context.UsePeriodDatatype && !context.PeriodDataTypeShouldBeSplitted;
    }

    protected override SqlDefaultOptionExpression NewNode(TdDefaultOptionPeriod node, T12ToSnowReplacerContext ctx)
    {
        // The period expression is passed on unchanged; only the node that wraps it changes type.
        return Sql.DefaultOptionExpression(node.PeriodExpr);
    }
}
