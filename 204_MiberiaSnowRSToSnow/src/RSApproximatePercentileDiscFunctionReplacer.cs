/*
 * Replaces an RSApproximatePercentileDiscFunction node with the PERCENTILE_DISC expression it
 * wraps. It marks that expression on the pre-rewrite node as pending migration and attaches a
 * FunctionNotSupported issue decoration to the returned node.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.RS.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.RSToSnow;

namespace Miberia.Snow.RSToSnow;

/// <summary>
/// Replaces APPROXIMATE PERCENTILE_DISC aggregates with the equivalent PERCENTILE_DISC
/// aggregate, reporting a function-not-supported issue for manual review.
/// </summary>
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSApproximatePercentileDiscFunctionReplacer
    : SingleReplaceAstDelegate<RSApproximatePercentileDiscFunction, SqlExpr, RSToSnowContext>
{
    protected override SqlExpr NewNode(RSApproximatePercentileDiscFunction node, RSToSnowContext ctx)
    {
        // The status is set on the original node held by the context, not on the node being
        // rewritten; when the context holds some other node type, no status is recorded.
        if (ctx.OriginalNode is RSApproximatePercentileDiscFunction originalNode)
            originalNode.PercentileDisc.SetMigrationStatus(ctx.ItemInstance, FunctionMigrationStatus.Pending);

        var result = node.PercentileDisc;

        // The decoration goes on the returned expression itself, so the issue travels with the
        // node that replaces the Redshift call.
        EwiProcessor.AddEwiDecoration(
            convertedNode: result,
            context: ctx,
            issue: IssueName.FunctionNotSupported,
            position: default(CommentPos),
            Array.Empty<string>());

        return result;
    }
}
