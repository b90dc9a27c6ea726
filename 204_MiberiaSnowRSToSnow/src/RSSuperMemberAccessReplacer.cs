/*
 * Turns a chained member access with no call arguments, whose root names a SUPER column, into
 * Snowflake semi-structured path access. IsApplicable and NewNode both read the chain from the
 * original node held by the context when one exists, falling back to the node being rewritten.
 * IsSuperPath walks down through array accesses and argument-less invocations to the leading name.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.RSToSnow;

namespace Miberia.Snow.RSToSnow;

/// <summary>
/// Converts raw RS match aliases into Snowflake SEMI_STRUCTURED path access syntax.
/// </summary>
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSSuperMemberAccessReplacer : SingleReplaceAstDelegate<SqlDirectInvocation, SqlExpr, RSToSnowContext>
{
    protected override bool IsApplicable(SqlDirectInvocation node, RSToSnowContext context)
    {
        var sourceNode = GetSourceNode(node, context);
        return !sourceNode.ArgumentList.HasValue && IsSuperPath(sourceNode.ValueExpressionPrimary, context);
    }

    protected override SqlExpr NewNode(SqlDirectInvocation node, RSToSnowContext ctx)
    {
        SqlExpr expression = node.ValueExpressionPrimary;
        // Each name in the chain adds one access level in order; for names b and c over prefix p,
        // p is wrapped first with b and then with c, each key taken from GetAttributeKey.
        foreach (var attributeName in GetSourceNode(node, ctx).MethodName.Names)
        {
            expression = Sf.SemiStructuredAccessExpression(
                expression,
                Sql.SimpleName(RSPartiqlPathUtils.GetAttributeKey(attributeName)));
        }

        return expression;
    }

    private static SqlDirectInvocation GetSourceNode(SqlDirectInvocation node, RSToSnowContext context)
        => context.OriginalNode as SqlDirectInvocation ?? node;

    private static bool IsSuperPath(SqlExpr expression, RSToSnowContext context) => expression switch
    {
        SqlArrayAccess access => IsSuperPath(access.Expr, context),
        SqlDirectInvocation { ArgumentList.HasValue: false } directInvocation => IsSuperPath(
            directInvocation.ValueExpressionPrimary,
            context),
        SqlExprName prefixName => RSPartiqlPathUtils.GetSuperColumnNameCount(prefixName, context) > 0,
        _ => false,
    };
}
