/*
 * Handles arithmetic operations whose context passes TSqlRoundDecimalArithmetic.IsRoundValue and
 * splits them by HasApproximateOperand, so at most one of the two replacers applies to a node. The
 * decimal replacer also needs TryRewrite to succeed, and it calls TryRewrite again in NewNode to
 * obtain the replacement. The approximate replacer keeps the node and only adds an issue
 * decoration. Both inspect the context's original calculation when there is one.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using ExtendedAstDelegate = Miberia.Snow.TSqlToSnow.TSqlSingleReplaceAstDelegate<Miberia.AnsiSql.AST.SqlCalculationOperation, Miberia.AnsiSql.AST.SqlExpr, Miberia.Snow.TSqlToSnow.TSqlToSnowContext>;

namespace Miberia.Snow.TSqlToSnow.Functions;

/// <summary>
/// Rewrites an arithmetic expression whose operand has a static-boundary decimal result. This mirrors
/// the T-SQL engine: <c>ROUND(decimalValue, small)</c> is not approximate and keeps its value.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlRoundDecimalArithmeticReplacer : ExtendedAstDelegate
{
    public override PriorityLevel SCPriority { get; } = PriorityLevel.Low;

    protected override bool IsApplicable(SqlCalculationOperation node, TSqlToSnowContext context)
    {
        // The operand checks read the original calculation from the context, falling back to the
        // current node when the context holds none.
        SqlCalculationOperation original = context.OriginalNode as SqlCalculationOperation ?? node;
        // The checks run in order, so the rewrite is only attempted once the value qualifies and
        // no operand is approximate.
        return TSqlRoundDecimalArithmetic.IsRoundValue(context)
            && !TSqlRoundDecimalArithmetic.HasApproximateOperand(original, context)
            && TSqlRoundDecimalArithmetic.TryRewrite(original, node, context, out _);
    }

    protected override SqlExpr NewNode(SqlCalculationOperation node, TSqlToSnowContext ctx)
    {
        // IsApplicable already saw TryRewrite succeed for these same inputs, so the bool is
        // discarded and only the replacement is used.
        _ = TSqlRoundDecimalArithmetic.TryRewrite(ctx.OriginalNode as SqlCalculationOperation ?? node, node, ctx, out SqlExpr replacement);
        return replacement;
    }
}

/// <summary>
/// Marks an arithmetic expression whose result type is only known to the engine as approximate.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlRoundApproximateArithmeticReplacer : ExtendedAstDelegate
{
    public override PriorityLevel SCPriority { get; } = PriorityLevel.Low;

    protected override bool IsApplicable(SqlCalculationOperation node, TSqlToSnowContext context)
    {
        SqlCalculationOperation original = context.OriginalNode as SqlCalculationOperation ?? node;
        // This is the complement of the decimal replacer's operand test under the same
        // IsRoundValue condition.
        return TSqlRoundDecimalArithmetic.IsRoundValue(context)
            && TSqlRoundDecimalArithmetic.HasApproximateOperand(original, context);
    }

    protected override SqlExpr NewNode(SqlCalculationOperation node, TSqlToSnowContext ctx)
    {
        // The node is returned unchanged; the StatusCode_00020 decoration is the only effect.
        EwiProcessor.AddEwiDecoration(node, ctx, IssueName.StatusCode_00020);
        return node;
    }
}
