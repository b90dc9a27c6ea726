/*
 * Rewrites built-in ORA_HASH calls with one argument to HASH with the same argument, keeping the
 * rest of the node through Copy, and flags the result as a functional difference.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

namespace Miberia.Snow.OraToSnow.Functions;

[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraOraHashPlainFunctionReplacer : OraOraHashFunctionBaseReplacer
{
    private const int PlainArity = 1;

    public override PriorityLevel SCPriority => PriorityLevel.Medium;

    protected override bool IsApplicable(SqlFunctionExpr node, OraToSnowContext context)
    {
        return IsBuiltInCall(node, context)
               && node.ArgumentList.Arguments.Count == PlainArity
               && FunctionArgumentUtils.GetExpression(node.ArgumentList.Arguments[0]) != null;
    }

    protected override SqlExpr NewNode(SqlFunctionExpr node, OraToSnowContext ctx)
    {
        var argumentList = node.ArgumentList.Copy(trackerTokenSource: ctx);
        // Only the name changes. The argument list is copied with the context as tracker token
        // source, as the other ORA_HASH replacers do.
        var functionExpr = node.Copy(Sql.SingleNameExpr((SqlIdent)"HASH"), argumentList, ctx);
        ReportFunctionalDifference(functionExpr, ctx);
        return functionExpr;
    }
}
