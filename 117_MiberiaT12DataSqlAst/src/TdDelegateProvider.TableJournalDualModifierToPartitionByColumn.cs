/*
 * Supplies per-node-type visitor handlers for table journal, log, queue and merge-block-ratio
 * options, ordering and parameter nodes, and partition clauses. None of these handlers does work
 * of its own: each passes the same node and context to the handler of a more general node
 * category, such as the table option, compound or partitioning-level handler. Each method carries
 * a DelegateRequestAttribute naming one VisitorRequest kind (Visit, BeforeChildren, AfterChildren,
 * EnterNode or ExitNode), together with a number it shares with the other handlers for the same
 * node type, and each forwards to the handler of that same kind. Every handler is protected
 * virtual, so a derived provider can override one specific handler to treat a single node type
 * differently, or override the general one to change every node type that forwards to it. The
 * context is passed along untouched and this class declares no fields, so any data gathered during
 * a walk lives in TContext or in a derived class.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
namespace Miberia.T12Data.Sql.Ast
{
  [DelegateProviderRootAttribute(1, 871)]
  public abstract partial class TdDelegateProvider<TContext> : SqlDelegateProvider<TContext>
  {
    /// <summary>
    /// Passes a dual journal modifier to the general journal modifier handler before its children
    /// are processed. The node is passed without a cast, so this line compiles only while
    /// TdTableJournalDualModifierOption converts implicitly to that handler's parameter type; a
    /// change to the node hierarchy would surface here as a compile error, not a run-time failure.
    /// </summary>
    [DelegateRequestAttribute(1, 628, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTableJournalDualModifierOption(TdTableJournalDualModifierOption node, TContext ctx)
    {
      this.BeforeChildrenTableJournalModifierOption(node, ctx);
    }

    [DelegateRequestAttribute(1, 628, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTableJournalDualModifierOption(TdTableJournalDualModifierOption node, TContext ctx)
    {
      this.AfterChildrenTableJournalModifierOption(node, ctx);
    }

    /// <summary>
    /// Enter and exit for the dual modifier follow the same pattern. Whatever a derived class does
    /// in EnterNodeTableJournalModifierOption also runs for dual modifiers, unless an override of
    /// this method skips the call.
    /// </summary>
    [DelegateRequestAttribute(1, 628, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTableJournalDualModifierOption(TdTableJournalDualModifierOption node, TContext ctx)
    {
      this.EnterNodeTableJournalModifierOption(node, ctx);
    }

    [DelegateRequestAttribute(1, 628, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTableJournalDualModifierOption(TdTableJournalDualModifierOption node, TContext ctx)
    {
      this.ExitNodeTableJournalModifierOption(node, ctx);
    }

    /// <summary>
    /// Local-or-not-local modifiers reach the same journal modifier handlers as dual modifiers.
    /// Overriding a journal modifier handler once therefore changes both node types together; to
    /// split them, override the specific handler here.
    /// </summary>
    [DelegateRequestAttribute(1, 629, VisitorRequest.Visit)]
    protected virtual void VisitTableJournalLocalOrNotLocalModifierOption(TdTableJournalLocalOrNotLocalModifierOption node, TContext ctx)
    {
      this.VisitTableJournalModifierOption(node, ctx);
    }

    [DelegateRequestAttribute(1, 629, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTableJournalLocalOrNotLocalModifierOption(TdTableJournalLocalOrNotLocalModifierOption node, TContext ctx)
    {
      this.BeforeChildrenTableJournalModifierOption(node, ctx);
    }

    [DelegateRequestAttribute(1, 629, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTableJournalLocalOrNotLocalModifierOption(TdTableJournalLocalOrNotLocalModifierOption node, TContext ctx)
    {
      this.AfterChildrenTableJournalModifierOption(node, ctx);
    }

    [DelegateRequestAttribute(1, 629, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTableJournalLocalOrNotLocalModifierOption(TdTableJournalLocalOrNotLocalModifierOption node, TContext ctx)
    {
      this.EnterNodeTableJournalModifierOption(node, ctx);
    }

    [DelegateRequestAttribute(1, 629, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTableJournalLocalOrNotLocalModifierOption(TdTableJournalLocalOrNotLocalModifierOption node, TContext ctx)
    {
      this.ExitNodeTableJournalModifierOption(node, ctx);
    }

    /// <summary>
    /// The journal option goes straight to the table option handlers, with no journal-specific
    /// layer in between. The journal table, log and queue options below use the same target, so a
    /// change to VisitTableOption affects all four.
    /// </summary>
    [DelegateRequestAttribute(1, 630, VisitorRequest.Visit)]
    protected virtual void VisitTableJournalOption(TdTableJournalOption node, TContext ctx)
    {
      this.VisitTableOption(node, ctx);
    }

    [DelegateRequestAttribute(1, 630, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTableJournalOption(TdTableJournalOption node, TContext ctx)
    {
      this.BeforeChildrenTableOption(node, ctx);
    }

    [DelegateRequestAttribute(1, 630, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTableJournalOption(TdTableJournalOption node, TContext ctx)
    {
      this.AfterChildrenTableOption(node, ctx);
    }

    [DelegateRequestAttribute(1, 630, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTableJournalOption(TdTableJournalOption node, TContext ctx)
    {
      this.EnterNodeTableOption(node, ctx);
    }

    [DelegateRequestAttribute(1, 630, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTableJournalOption(TdTableJournalOption node, TContext ctx)
    {
      this.ExitNodeTableOption(node, ctx);
    }

    /// <summary>
    /// The journal table option forwards to the table option handler of the same request kind. It
    /// has its own handlers, separate from the journal option, so a derived class can tell the two
    /// apart by overriding one of them.
    /// </summary>
    [DelegateRequestAttribute(1, 631, VisitorRequest.Visit)]
    protected virtual void VisitTableJournalTableOption(TdTableJournalTableOption node, TContext ctx)
    {
      this.VisitTableOption(node, ctx);
    }

    [DelegateRequestAttribute(1, 631, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTableJournalTableOption(TdTableJournalTableOption node, TContext ctx)
    {
      this.BeforeChildrenTableOption(node, ctx);
    }

    [DelegateRequestAttribute(1, 631, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTableJournalTableOption(TdTableJournalTableOption node, TContext ctx)
    {
      this.AfterChildrenTableOption(node, ctx);
    }

    [DelegateRequestAttribute(1, 631, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTableJournalTableOption(TdTableJournalTableOption node, TContext ctx)
    {
      this.EnterNodeTableOption(node, ctx);
    }

    [DelegateRequestAttribute(1, 631, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTableJournalTableOption(TdTableJournalTableOption node, TContext ctx)
    {
      this.ExitNodeTableOption(node, ctx);
    }

    /// <summary>
    /// Log options are treated as plain table options, with no intermediate handler between them
    /// and the table option callbacks.
    /// </summary>
    [DelegateRequestAttribute(1, 632, VisitorRequest.Visit)]
    protected virtual void VisitTableLogOption(TdTableLogOption node, TContext ctx)
    {
      this.VisitTableOption(node, ctx);
    }

    [DelegateRequestAttribute(1, 632, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTableLogOption(TdTableLogOption node, TContext ctx)
    {
      this.BeforeChildrenTableOption(node, ctx);
    }

    [DelegateRequestAttribute(1, 632, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTableLogOption(TdTableLogOption node, TContext ctx)
    {
      this.AfterChildrenTableOption(node, ctx);
    }

    [DelegateRequestAttribute(1, 632, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTableLogOption(TdTableLogOption node, TContext ctx)
    {
      this.EnterNodeTableOption(node, ctx);
    }

    [DelegateRequestAttribute(1, 632, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTableLogOption(TdTableLogOption node, TContext ctx)
    {
      this.ExitNodeTableOption(node, ctx);
    }

    /// <summary>
    /// Merge-block-ratio options go to the base merge-block-ratio handlers rather than straight to
    /// the table option handlers. Behaviour shared by ratio options therefore belongs in the
    /// TableBaseMergeBlockRatioOption methods.
    /// </summary>
    [DelegateRequestAttribute(1, 633, VisitorRequest.Visit)]
    protected virtual void VisitTableMergeBlockRatioOption(TdTableMergeBlockRatioOption node, TContext ctx)
    {
      this.VisitTableBaseMergeBlockRatioOption(node, ctx);
    }

    [DelegateRequestAttribute(1, 633, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTableMergeBlockRatioOption(TdTableMergeBlockRatioOption node, TContext ctx)
    {
      this.BeforeChildrenTableBaseMergeBlockRatioOption(node, ctx);
    }

    [DelegateRequestAttribute(1, 633, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTableMergeBlockRatioOption(TdTableMergeBlockRatioOption node, TContext ctx)
    {
      this.AfterChildrenTableBaseMergeBlockRatioOption(node, ctx);
    }

    [DelegateRequestAttribute(1, 633, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTableMergeBlockRatioOption(TdTableMergeBlockRatioOption node, TContext ctx)
    {
      this.EnterNodeTableBaseMergeBlockRatioOption(node, ctx);
    }

    [DelegateRequestAttribute(1, 633, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTableMergeBlockRatioOption(TdTableMergeBlockRatioOption node, TContext ctx)
    {
      this.ExitNodeTableBaseMergeBlockRatioOption(node, ctx);
    }

    /// <summary>
    /// The no-modifier form here and the default-modifier form below both land on the
    /// merge-block-ratio modifier handlers. For example, visiting either node type with the same
    /// context leads to one call of VisitTableOptionMergeBlockRatioModifier with that node and
    /// context.
    /// </summary>
    [DelegateRequestAttribute(1, 634, VisitorRequest.Visit)]
    protected virtual void VisitTableOptionNoModifier(TdTableOptionNoModifier node, TContext ctx)
    {
      this.VisitTableOptionMergeBlockRatioModifier(node, ctx);
    }

    [DelegateRequestAttribute(1, 634, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTableOptionNoModifier(TdTableOptionNoModifier node, TContext ctx)
    {
      this.BeforeChildrenTableOptionMergeBlockRatioModifier(node, ctx);
    }

    [DelegateRequestAttribute(1, 634, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTableOptionNoModifier(TdTableOptionNoModifier node, TContext ctx)
    {
      this.AfterChildrenTableOptionMergeBlockRatioModifier(node, ctx);
    }

    [DelegateRequestAttribute(1, 634, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTableOptionNoModifier(TdTableOptionNoModifier node, TContext ctx)
    {
      this.EnterNodeTableOptionMergeBlockRatioModifier(node, ctx);
    }

    [DelegateRequestAttribute(1, 634, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTableOptionNoModifier(TdTableOptionNoModifier node, TContext ctx)
    {
      this.ExitNodeTableOptionMergeBlockRatioModifier(node, ctx);
    }

    /// <summary>
    /// Overriding this handler without calling the base method stops default-modifier nodes from
    /// reaching the shared modifier handler. No-modifier nodes keep reaching it through their own
    /// forwarding.
    /// </summary>
    [DelegateRequestAttribute(1, 635, VisitorRequest.Visit)]
    protected virtual void VisitTableOptionDefaultModifier(TdTableOptionDefaultModifier node, TContext ctx)
    {
      this.VisitTableOptionMergeBlockRatioModifier(node, ctx);
    }

    [DelegateRequestAttribute(1, 635, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTableOptionDefaultModifier(TdTableOptionDefaultModifier node, TContext ctx)
    {
      this.BeforeChildrenTableOptionMergeBlockRatioModifier(node, ctx);
    }

    [DelegateRequestAttribute(1, 635, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTableOptionDefaultModifier(TdTableOptionDefaultModifier node, TContext ctx)
    {
      this.AfterChildrenTableOptionMergeBlockRatioModifier(node, ctx);
    }

    [DelegateRequestAttribute(1, 635, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTableOptionDefaultModifier(TdTableOptionDefaultModifier node, TContext ctx)
    {
      this.EnterNodeTableOptionMergeBlockRatioModifier(node, ctx);
    }

    [DelegateRequestAttribute(1, 635, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTableOptionDefaultModifier(TdTableOptionDefaultModifier node, TContext ctx)
    {
      this.ExitNodeTableOptionMergeBlockRatioModifier(node, ctx);
    }

    /// <summary>
    /// Queue options follow the table option path, like the journal and log options. Each of the
    /// five request kinds maps to the table option method of the same kind.
    /// </summary>
    [DelegateRequestAttribute(1, 636, VisitorRequest.Visit)]
    protected virtual void VisitTableQueueOption(TdTableQueueOption node, TContext ctx)
    {
      this.VisitTableOption(node, ctx);
    }

    [DelegateRequestAttribute(1, 636, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTableQueueOption(TdTableQueueOption node, TContext ctx)
    {
      this.BeforeChildrenTableOption(node, ctx);
    }

    [DelegateRequestAttribute(1, 636, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTableQueueOption(TdTableQueueOption node, TContext ctx)
    {
      this.AfterChildrenTableOption(node, ctx);
    }

    [DelegateRequestAttribute(1, 636, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTableQueueOption(TdTableQueueOption node, TContext ctx)
    {
      this.EnterNodeTableOption(node, ctx);
    }

    [DelegateRequestAttribute(1, 636, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTableQueueOption(TdTableQueueOption node, TContext ctx)
    {
      this.ExitNodeTableOption(node, ctx);
    }

    /// <summary>
    /// Order column names are handled as generic compound nodes. Nothing here inspects the column,
    /// so any column-specific logic has to be added in an override.
    /// </summary>
    [DelegateRequestAttribute(1, 637, VisitorRequest.Visit)]
    protected virtual void VisitOrderColumnName(TdOrderColumnName node, TContext ctx)
    {
      this.VisitCompound(node, ctx);
    }

    [DelegateRequestAttribute(1, 637, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenOrderColumnName(TdOrderColumnName node, TContext ctx)
    {
      this.BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequestAttribute(1, 637, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenOrderColumnName(TdOrderColumnName node, TContext ctx)
    {
      this.AfterChildrenCompound(node, ctx);
    }

    [DelegateRequestAttribute(1, 637, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeOrderColumnName(TdOrderColumnName node, TContext ctx)
    {
      this.EnterNodeCompound(node, ctx);
    }

    [DelegateRequestAttribute(1, 637, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeOrderColumnName(TdOrderColumnName node, TContext ctx)
    {
      this.ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Orderings forward to the compound handlers, as do order column names, format-as-name
    /// parameters and parenthesized literals. These four node types therefore share one behaviour
    /// by default.
    /// </summary>
    [DelegateRequestAttribute(1, 638, VisitorRequest.Visit)]
    protected virtual void VisitOrdering(TdOrdering node, TContext ctx)
    {
      this.VisitCompound(node, ctx);
    }

    [DelegateRequestAttribute(1, 638, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenOrdering(TdOrdering node, TContext ctx)
    {
      this.BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequestAttribute(1, 638, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenOrdering(TdOrdering node, TContext ctx)
    {
      this.AfterChildrenCompound(node, ctx);
    }

    [DelegateRequestAttribute(1, 638, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeOrdering(TdOrdering node, TContext ctx)
    {
      this.EnterNodeCompound(node, ctx);
    }

    [DelegateRequestAttribute(1, 638, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeOrdering(TdOrdering node, TContext ctx)
    {
      this.ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Or-unknown and comma-unknown nodes share the combined OrUnknownCommaUnknown handlers. The
    /// node keeps its own static type in this method, so an override here can still tell which of
    /// the two it received.
    /// </summary>
    [DelegateRequestAttribute(1, 639, VisitorRequest.Visit)]
    protected virtual void VisitOrUnknown(TdOrUnknown node, TContext ctx)
    {
      this.VisitOrUnknownCommaUnknown(node, ctx);
    }

    [DelegateRequestAttribute(1, 639, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenOrUnknown(TdOrUnknown node, TContext ctx)
    {
      this.BeforeChildrenOrUnknownCommaUnknown(node, ctx);
    }

    [DelegateRequestAttribute(1, 639, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenOrUnknown(TdOrUnknown node, TContext ctx)
    {
      this.AfterChildrenOrUnknownCommaUnknown(node, ctx);
    }

    [DelegateRequestAttribute(1, 639, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeOrUnknown(TdOrUnknown node, TContext ctx)
    {
      this.EnterNodeOrUnknownCommaUnknown(node, ctx);
    }

    [DelegateRequestAttribute(1, 639, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeOrUnknown(TdOrUnknown node, TContext ctx)
    {
      this.ExitNodeOrUnknownCommaUnknown(node, ctx);
    }

    /// <summary>
    /// The comma form mirrors the or form above. Both pass the context through unchanged, so any
    /// state the combined handler collects in ctx accumulates across both node kinds.
    /// </summary>
    [DelegateRequestAttribute(1, 640, VisitorRequest.Visit)]
    protected virtual void VisitCommaUnknown(TdCommaUnknown node, TContext ctx)
    {
      this.VisitOrUnknownCommaUnknown(node, ctx);
    }

    [DelegateRequestAttribute(1, 640, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCommaUnknown(TdCommaUnknown node, TContext ctx)
    {
      this.BeforeChildrenOrUnknownCommaUnknown(node, ctx);
    }

    [DelegateRequestAttribute(1, 640, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCommaUnknown(TdCommaUnknown node, TContext ctx)
    {
      this.AfterChildrenOrUnknownCommaUnknown(node, ctx);
    }

    [DelegateRequestAttribute(1, 640, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCommaUnknown(TdCommaUnknown node, TContext ctx)
    {
      this.EnterNodeOrUnknownCommaUnknown(node, ctx);
    }

    [DelegateRequestAttribute(1, 640, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCommaUnknown(TdCommaUnknown node, TContext ctx)
    {
      this.ExitNodeOrUnknownCommaUnknown(node, ctx);
    }

    /// <summary>
    /// Unlike the other handlers, parameter declarations are forwarded through an explicit cast to
    /// SqlParameterDeclarationValue. The cast fixes the argument type for overload resolution, so
    /// the handler taking that type is the one chosen.
    /// </summary>
    [DelegateRequestAttribute(1, 641, VisitorRequest.Visit)]
    protected virtual void VisitParameterDeclaration(TdParameterDeclaration node, TContext ctx)
    {
      this.VisitParameterDeclarationValue((SqlParameterDeclarationValue)node, ctx);
    }

    [DelegateRequestAttribute(1, 641, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenParameterDeclaration(TdParameterDeclaration node, TContext ctx)
    {
      // The same cast appears in all five parameter declaration handlers, so every request kind
      // reaches the SqlParameterDeclarationValue handlers in the same way.
      this.BeforeChildrenParameterDeclarationValue((SqlParameterDeclarationValue)node, ctx);
    }

    [DelegateRequestAttribute(1, 641, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenParameterDeclaration(TdParameterDeclaration node, TContext ctx)
    {
      this.AfterChildrenParameterDeclarationValue((SqlParameterDeclarationValue)node, ctx);
    }

    [DelegateRequestAttribute(1, 641, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeParameterDeclaration(TdParameterDeclaration node, TContext ctx)
    {
      this.EnterNodeParameterDeclarationValue((SqlParameterDeclarationValue)node, ctx);
    }

    [DelegateRequestAttribute(1, 641, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeParameterDeclaration(TdParameterDeclaration node, TContext ctx)
    {
      this.ExitNodeParameterDeclarationValue((SqlParameterDeclarationValue)node, ctx);
    }

    /// <summary>
    /// Format-as-name parameter nodes take the compound path, like orderings and order column
    /// names, and get no handling of their own.
    /// </summary>
    [DelegateRequestAttribute(1, 642, VisitorRequest.Visit)]
    protected virtual void VisitParamFormatAsName(TdParamFormatAsName node, TContext ctx)
    {
      this.VisitCompound(node, ctx);
    }

    [DelegateRequestAttribute(1, 642, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenParamFormatAsName(TdParamFormatAsName node, TContext ctx)
    {
      this.BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequestAttribute(1, 642, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenParamFormatAsName(TdParamFormatAsName node, TContext ctx)
    {
      this.AfterChildrenCompound(node, ctx);
    }

    [DelegateRequestAttribute(1, 642, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeParamFormatAsName(TdParamFormatAsName node, TContext ctx)
    {
      this.EnterNodeCompound(node, ctx);
    }

    [DelegateRequestAttribute(1, 642, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeParamFormatAsName(TdParamFormatAsName node, TContext ctx)
    {
      this.ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Parenthesized literals also forward to the compound handlers. A derived class that wants to
    /// treat them specially must override these methods, not the compound ones, because every
    /// compound-forwarding node here shares those.
    /// </summary>
    [DelegateRequestAttribute(1, 643, VisitorRequest.Visit)]
    protected virtual void VisitParenthesizedLiteral(TdParenthesizedLiteral node, TContext ctx)
    {
      this.VisitCompound(node, ctx);
    }

    [DelegateRequestAttribute(1, 643, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenParenthesizedLiteral(TdParenthesizedLiteral node, TContext ctx)
    {
      this.BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequestAttribute(1, 643, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenParenthesizedLiteral(TdParenthesizedLiteral node, TContext ctx)
    {
      this.AfterChildrenCompound(node, ctx);
    }

    [DelegateRequestAttribute(1, 643, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeParenthesizedLiteral(TdParenthesizedLiteral node, TContext ctx)
    {
      this.EnterNodeCompound(node, ctx);
    }

    [DelegateRequestAttribute(1, 643, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeParenthesizedLiteral(TdParenthesizedLiteral node, TContext ctx)
    {
      this.ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// The partition-by clause forwards to the combined IndexDefinitionOrPartition handlers, so by
    /// default it behaves like any other node routed to that target.
    /// </summary>
    [DelegateRequestAttribute(1, 644, VisitorRequest.Visit)]
    protected virtual void VisitPartitionBy(TdPartitionBy node, TContext ctx)
    {
      this.VisitIndexDefinitionOrPartition(node, ctx);
    }

    [DelegateRequestAttribute(1, 644, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPartitionBy(TdPartitionBy node, TContext ctx)
    {
      this.BeforeChildrenIndexDefinitionOrPartition(node, ctx);
    }

    [DelegateRequestAttribute(1, 644, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPartitionBy(TdPartitionBy node, TContext ctx)
    {
      this.AfterChildrenIndexDefinitionOrPartition(node, ctx);
    }

    [DelegateRequestAttribute(1, 644, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePartitionBy(TdPartitionBy node, TContext ctx)
    {
      this.EnterNodeIndexDefinitionOrPartition(node, ctx);
    }

    [DelegateRequestAttribute(1, 644, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePartitionBy(TdPartitionBy node, TContext ctx)
    {
      this.ExitNodeIndexDefinitionOrPartition(node, ctx);
    }

    /// <summary>
    /// Partition-by column expressions forward to the partitioning-level handlers, not to the
    /// IndexDefinitionOrPartition handlers used by the partition-by clause. The clause and its
    /// column expressions can therefore take different paths without any override.
    /// </summary>
    [DelegateRequestAttribute(1, 645, VisitorRequest.Visit)]
    protected virtual void VisitPartitionByColumnExpr(TdPartitionByColumnExpr node, TContext ctx)
    {
      this.VisitPartitioningLevel(node, ctx);
    }

    [DelegateRequestAttribute(1, 645, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPartitionByColumnExpr(TdPartitionByColumnExpr node, TContext ctx)
    {
      this.BeforeChildrenPartitioningLevel(node, ctx);
    }

    [DelegateRequestAttribute(1, 645, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPartitionByColumnExpr(TdPartitionByColumnExpr node, TContext ctx)
    {
      this.AfterChildrenPartitioningLevel(node, ctx);
    }
  }
}
