using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using Miberia.Snow.Issues;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Shared handler for TSql DDL statements that have no Snowflake equivalent (CREATE
/// PARTITION SCHEME, CREATE XML SCHEMA COLLECTION, DROP DATABASE, DROP ROUTE). Flags the
/// statement with a specific issue and emits it as a comment in the Snowflake script via
/// <see cref="PrettyPrinter.CommentOut"/> and the <c>HasCommentOut</c> decoration marker.
/// </summary>
public abstract class TSqlUnsupportedDdlCommentOutReplacer<TNode> :
  BaseTopLevelReplaceAstDelegate<TNode, TNode, TSqlToSnowContext>
  where TNode : class, ICompound
{
  protected abstract IssueName Issue { get; }

  public override PriorityLevel SCPriority => PriorityLevel.High;

  /// <summary>
  /// Defaults to no arguments; subclasses override this when their issue message needs text filled
  /// in.
  /// </summary>
  protected virtual string[] IssueArguments => [];

  protected override void BeforeChildren(TNode node, TSqlToSnowContext ctx)
  {
    base.BeforeChildren(node, ctx);
    // Child nodes are not visited, so nothing inside the statement is rewritten before it is
    // commented out.
    ctx.Visitor.SkipChildren();
  }

  protected override TNode NewNode(TNode node, TSqlToSnowContext ctx)
  {
    // The warning goes before the statement, so it sits above the comment block the next call
    // produces.
    EwiProcessor.AddEwiDecoration(node, ctx, Issue, CommentPos.CommentBefore, IssueArguments);
    PrettyPrinter.CommentOut(ctx.ItemInstance, node);
    // The marker records that this node was commented out in this item; the printer relies on it
    // alongside CommentOut.
    node.SetHasCommentOutMarker(ctx.ItemInstance);
    return node;
  }
}
