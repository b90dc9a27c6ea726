/*
 * Rewrites built-in ORA_HASH calls that have two arguments into a bucketed hash. The input is
 * hashed with HASH, the shared base helpers fold it into 0 through the bucket bound, and the call
 * is then flagged as a functional difference.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

namespace Miberia.Snow.OraToSnow.Functions;

[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraOraHashBucketedFunctionReplacer : OraOraHashFunctionBaseReplacer
{
    /// <summary>
    /// Only calls with exactly two arguments match, so the one- and three-argument forms fall to
    /// the sibling replacers that share the ORA_HASH key.
    /// </summary>
    private const int BucketedArity = 2;

    public override PriorityLevel SCPriority => PriorityLevel.Medium;

    protected override bool IsApplicable(SqlFunctionExpr node, OraToSnowContext context)
    {
        return IsBuiltInCall(node, context)
               && node.ArgumentList.Arguments.Count == BucketedArity
               && FunctionArgumentUtils.GetExpression(node.ArgumentList.Arguments[0]) != null
               && FunctionArgumentUtils.GetExpression(node.ArgumentList.Arguments[1]) != null;
    }

    protected override SqlExpr NewNode(SqlFunctionExpr node, OraToSnowContext ctx)
    {
        var arguments = node.ArgumentList.Copy(trackerTokenSource: ctx).Arguments;
        var inputExpression = FunctionArgumentUtils.ToRegularArgument(arguments[0]).Expr;
        var maxBucketExpression = FunctionArgumentUtils.ToRegularArgument(arguments[1]).Expr;
        // ORA_HASH(x, 9) becomes MOD(ABS(HASH(x)), 9 + 1), so a hash of -23 becomes 23 and then
        // bucket 3.
        var result = BuildBucketedExpression(BuildHashCall(inputExpression), maxBucketExpression);
        ReportFunctionalDifference(result, ctx);
        return result;
    }
}
