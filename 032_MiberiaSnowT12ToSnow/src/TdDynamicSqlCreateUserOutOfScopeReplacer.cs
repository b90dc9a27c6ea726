using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.Assessment.AssessmentMode;
using Miberia.Snow.Common;
using Miberia.T12Data.Script.Ast;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Comments out CREATE USER statements that are reached through dynamic SQL.
///
/// Scope guards:
///   1. IsInsideDynamicSqlBlock: CREATE USER reachable only through dynamic SQL is removed.
///      A top-level CREATE USER is not touched.
/// </summary>
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdDynamicSqlCreateUserOutOfScopeReplacer
    : TdSingleReplaceAstDelegate<TdCreateUser, TdCreateUser, T12ToSnowReplacerContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Normal;

    protected override bool IsApplicable(TdCreateUser node, T12ToSnowReplacerContext context)
        => context.IsInsideDynamicSqlBlock
           && base.IsApplicable(node, context);

    protected override void BeforeChildren(TdCreateUser node, T12ToSnowReplacerContext ctx)
    {
        // Children are still visited, so nested nodes keep their own rewrites before the statement
        // is commented out.
        ctx.Visitor.SkipChildren(false);
    }

    protected override TdCreateUser NewNode(TdCreateUser node, T12ToSnowReplacerContext ctx)
    {
        // The issue is attached before commenting out, so it is placed above the commented text
        // and shows the statement's friendly name.
        EwiProcessor.AddEwiDecoration(node, ctx, Issues.IssueName.DynamicSqlCreateUserRemoved, CommentPos.Above,
            node.GetFriendlyName());

        PrettyPrinter.CommentOut(ctx.ItemInstance, node);
        // The marker records that this node is already commented out, so later passes can tell it
        // was deliberately disabled.
        Decorations.SetHasCommentOutMarker(node, ctx.ItemInstance);

        // Marking the node as transformed keeps the returned node, which is the same instance as
        // the input, from being seen as unchanged.
        node.MarkTransformation(ctx);

        return node;
    }
}
