/*
 * Rewrites built-in ORA_HASH(input, bound, seed) calls. The input and the seed both go into one
 * HASH call, the shared ABS/MOD wrapper reduces that to 0 through the bound, and the result is
 * flagged as a functional difference.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

namespace Miberia.Snow.OraToSnow.Functions;

[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraOraHashSeededFunctionReplacer : OraOraHashFunctionBaseReplacer
{
    private const int SeededArity = 3;

    public override PriorityLevel SCPriority => PriorityLevel.Medium;

    /// <summary>
    /// All three arguments must yield an expression, otherwise this replacer leaves the call alone.
    /// </summary>
    protected override bool IsApplicable(SqlFunctionExpr node, OraToSnowContext context)
    {
        return IsBuiltInCall(node, context)
               && node.ArgumentList.Arguments.Count == SeededArity
               && FunctionArgumentUtils.GetExpression(node.ArgumentList.Arguments[0]) != null
               && FunctionArgumentUtils.GetExpression(node.ArgumentList.Arguments[1]) != null
               && FunctionArgumentUtils.GetExpression(node.ArgumentList.Arguments[2]) != null;
    }

    protected override SqlExpr NewNode(SqlFunctionExpr node, OraToSnowContext ctx)
    {
        var arguments = node.ArgumentList.Copy(trackerTokenSource: ctx).Arguments;
        var inputExpression = FunctionArgumentUtils.ToRegularArgument(arguments[0]).Expr;
        var maxBucketExpression = FunctionArgumentUtils.ToRegularArgument(arguments[1]).Expr;
        var seedExpression = FunctionArgumentUtils.ToRegularArgument(arguments[2]).Expr;
        // The argument order changes: ORA_HASH(x, 9, 5) becomes MOD(ABS(HASH(x, 5)), 9 + 1), so
        // the seed is hashed together with the input instead of staying third.
        var result = BuildBucketedExpression(BuildHashCall(inputExpression, seedExpression), maxBucketExpression);
        ReportFunctionalDifference(result, ctx);
        return result;
    }
}
