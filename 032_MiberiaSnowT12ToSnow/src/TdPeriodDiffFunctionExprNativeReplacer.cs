/*
 * With the period datatype enabled, replaces an LDIFF or RDIFF period call with a native predicate
 * built by TdPeriodOperatorsHelper. The keyword subtype selects the function name, and both period
 * operands are passed on in their original order.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Native PERIOD_LDIFF / PERIOD_RDIFF emitter. Fires only when
/// <see cref="T12ToSnowReplacerContext.UsePeriodDatatype"/> is true; otherwise the
/// UDF replacer handles the rewrite.
/// </summary>
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdPeriodDiffFunctionExprNativeReplacer : TdSingleReplaceAstDelegate<TdPeriodDiffFunctionExpr, SqlExpr, T12ToSnowReplacerContext>
{
    protected override bool IsApplicable(TdPeriodDiffFunctionExpr node, T12ToSnowReplacerContext context)
    {
        // The flag is tested first, so with the period datatype off this replacer declines before
        // the base check runs.
        return context.UsePeriodDatatype && base.IsApplicable(node, context);
    }

    protected override SqlExpr NewNode(TdPeriodDiffFunctionExpr node, T12ToSnowReplacerContext ctx)
    {
#pragma warning disable S2219
        // Only the two keyword subtypes are mapped; any other subtype, or a null keyword, reaches
        // the throwing arm.
        string udfName = node.Keyword switch
        {
            TdLdiffKeyword => "PERIOD_LDIFF",
            TdRdiffKeyword => "PERIOD_RDIFF",
            _ => throw new InvalidOperationException($"Unhandled TdRdiffLdiffKeyword subtype: {node.Keyword?.GetType().Name}")
        };
#pragma warning restore S2219

        return TdPeriodOperatorsHelper.BuildNativePredicate(node.LeftPeriodVariableExpr, node.RightPeriodVariableExpr, udfName);
    }
}
