/*
 * Comments out semicolon-terminated statements that sit inside a dynamic SQL block and carry the
 * CREATE USER recovery-tail decoration. The node is kept in the tree and tagged with a comment-out
 * marker.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Delegates.DynamicSqlAnalysis;
using Miberia.T12Data.Script.Ast;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Comments out statement tails inside dynamic SQL that are marked as CREATE USER recovery tails.
/// </summary>
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdDynamicSqlCreateUserRecoveryTailReplacer
    : TdSingleReplaceAstDelegate<TdsStatementSColon, TdsStatementSColon, T12ToSnowReplacerContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Normal;

    /// <summary>
    /// Both conditions must hold, so a statement with the recovery-tail decoration outside dynamic
    /// SQL is printed as is.
    /// </summary>
    protected override bool IsApplicable(TdsStatementSColon node, T12ToSnowReplacerContext context)
        => context.IsInsideDynamicSqlBlock
           && TdDecorations.IsCreateUserRecoveryTail(node, context.ItemInstance);

    protected override void BeforeChildren(TdsStatementSColon node, T12ToSnowReplacerContext ctx)
    {
        ctx.Visitor.SkipChildren(false);
    }

    protected override TdsStatementSColon NewNode(TdsStatementSColon node, T12ToSnowReplacerContext ctx)
    {
        // The same node is returned, so only its printed form changes; the marker records the
        // comment-out against the item instance.
        PrettyPrinter.CommentOut(ctx.ItemInstance, node);
        Decorations.SetHasCommentOutMarker(node, ctx.ItemInstance);
        return node;
    }
}
