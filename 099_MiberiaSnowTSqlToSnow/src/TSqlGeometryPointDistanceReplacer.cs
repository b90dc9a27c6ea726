/*
 * Replaces, at high priority, a method invocation that TSqlGeometryPointShape accepts as a point
 * distance call with ST_DISTANCE(receiver, firstArgument).
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlGeometryPointDistanceReplacer : TSqlSingleReplaceAstDelegate<SqlDirectInvocation, SqlExpr, TSqlToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.High;

    protected override bool IsApplicable(SqlDirectInvocation node, TSqlToSnowContext context)
        => TSqlGeometryPointShape.IsConvertibleScopeDistance(node, context);

    /// <summary>
    /// ArgumentList.Value and Arguments[0] are read without checks, so the shape check must
    /// guarantee an argument list with at least one entry.
    /// </summary>
    protected override SqlExpr NewNode(SqlDirectInvocation node, TSqlToSnowContext ctx)
        => TSqlGeographyScope.Call(
            "ST_DISTANCE",
            node.ValueExpressionPrimary,
            node.ArgumentList.Value.Arguments[0].GetExpr());
}
