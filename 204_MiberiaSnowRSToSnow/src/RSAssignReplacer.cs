/*
 * Rewrites assignments to variables that the context lists as holding dynamic SQL. On the first
 * pass, the assigned expression goes through RSEmbeddedTransformer, and the variable is registered
 * together with whether dynamic SQL was found. Once the context is marked as analyzed, the
 * replacer instead records variables whose resolved query is invalid and leaves the node
 * unchanged.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.RSToSnow;

/// <summary>
/// Converts the dynamic SQL code assigned to variables that hold dynamic SQL.
/// </summary>
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSAssignReplacer : SingleReplaceAstDelegate<PgAssignStat, PgAssignStat, RSToSnowContext>
{
    public override PriorityLevel SCPriority => (PriorityLevel)10;

    protected override bool IsApplicable(PgAssignStat node, RSToSnowContext context)
        => context.AssignWithDynamicSql != null && context.AssignWithDynamicSql.Contains(GetQueryName(node));

    protected override bool ReplaceNode(PgAssignStat node, RSToSnowContext ctx, out PgAssignStat result)
    {
        // Returning false after analysis means no replacement happens; this pass only collects
        // invalid variables.
        if (Decorations.WasAnalyzedForDynamicSql(ctx))
        {
            if (Decorations.HasInvalidResolvedQuery((SqlExpr)node.Value, ctx.ItemInstance))
            {
                ctx.DynamicSqlInvalidQueryVariables.Add(GetQueryName(node));
            }

            result = node;
            return false;
        }

        var transformer = new RSEmbeddedTransformer<RSToSnowContext>(ctx);

        bool hasDynamicSql = DynamicSqlTransformationHelper<CollectDynamicRSInfoContext>.TransformEmbeddedCodeExpression
            ((SqlExpr)node.Value, ctx, transformer, out var newExpression);

        // Registration runs even when no dynamic SQL was found; the flag tells the context which
        // case applies.
        DynamicSqlTransformationHelper<CollectDynamicRSInfoContext>.RegisterExecuteVariableInContext(
            GetQueryName(node), ctx, hasDynamicSql);

        result = node.Copy(null, null, newExpression, ctx);
        return true;
    }

    /// <summary>
    /// Only a plain single-name target yields a name; any other target maps to an empty string.
    /// </summary>
    private string GetQueryName(PgAssignStat node)
    {
        if (node.Variable is not SqlSingleNameExpr ssne)
        {
            return string.Empty;
        }

        return ssne.Name.Text;
    }
}
