/*
 * Routes visitor callbacks for sixteen Snowflake-specific syntax tree node types to the handlers
 * of the broader node kinds they belong to, as one part of the partial SfDelegateProvider class.
 * Each node type gets a handler for each of the five requests Visit, BeforeChildren,
 * AfterChildren, EnterNode and ExitNode, except the last type, which gets only Visit. Each handler
 * is tagged with a DelegateRequest attribute and only passes the node and context, unchanged, to
 * the same-named handler of the more general kind. Because every handler is protected virtual, a
 * subclass can override one node's handler to change just that node type. It can also override a
 * general handler to change every node type forwarded to it.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;

namespace Miberia.SnowFlake.Sql.Ast;

public abstract partial class SfDelegateProvider<TContext> : Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
{
    /// <summary>
    /// SfAtBeforeTimeTravel falls back to the generic compound handlers for all five requests. The
    /// attribute's first two arguments (1, 154) are the same on all five handlers of this node
    /// type, and only the VisitorRequest value tells them apart.
    /// </summary>
    [DelegateRequest(1, 154, VisitorRequest.Visit)]
    protected virtual void VisitAtBeforeTimeTravel(SfAtBeforeTimeTravel node, TContext ctx)
    { VisitCompound(node, ctx); }

    /// <summary>
    /// Forwarding to BeforeChildrenCompound, rather than leaving the body empty, means an override
    /// of the compound handler also reaches this node. Overriding this method instead affects only
    /// SfAtBeforeTimeTravel nodes, unless the override calls base to keep the compound behaviour.
    /// </summary>
    [DelegateRequest(1, 154, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAtBeforeTimeTravel(SfAtBeforeTimeTravel node, TContext ctx)
    { BeforeChildrenCompound(node, ctx); }

    /// <summary>
    /// Each request maps to the general handler of the same request name, so AfterChildren here
    /// goes to AfterChildrenCompound and never to another request's handler.
    /// </summary>
    [DelegateRequest(1, 154, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAtBeforeTimeTravel(SfAtBeforeTimeTravel node, TContext ctx)
    { AfterChildrenCompound(node, ctx); }

    [DelegateRequest(1, 154, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAtBeforeTimeTravel(SfAtBeforeTimeTravel node, TContext ctx)
    { EnterNodeCompound(node, ctx); }

    /// <summary>
    /// ExitNode closes the set of five handlers for this node type; like the others, it adds no
    /// work of its own before or after the forwarded call.
    /// </summary>
    [DelegateRequest(1, 154, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAtBeforeTimeTravel(SfAtBeforeTimeTravel node, TContext ctx)
    { ExitNodeCompound(node, ctx); }

    /// <summary>
    /// SfAutoincrementColumnOption is also treated as a plain compound node, and its five handlers
    /// share the attribute arguments (1, 155).
    /// </summary>
    [DelegateRequest(1, 155, VisitorRequest.Visit)]
    protected virtual void VisitAutoincrementColumnOption(SfAutoincrementColumnOption node, TContext ctx)
    { VisitCompound(node, ctx); }

    [DelegateRequest(1, 155, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAutoincrementColumnOption(SfAutoincrementColumnOption node, TContext ctx)
    { BeforeChildrenCompound(node, ctx); }

    [DelegateRequest(1, 155, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAutoincrementColumnOption(SfAutoincrementColumnOption node, TContext ctx)
    { AfterChildrenCompound(node, ctx); }

    [DelegateRequest(1, 155, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAutoincrementColumnOption(SfAutoincrementColumnOption node, TContext ctx)
    { EnterNodeCompound(node, ctx); }

    [DelegateRequest(1, 155, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAutoincrementColumnOption(SfAutoincrementColumnOption node, TContext ctx)
    { ExitNodeCompound(node, ctx); }

    /// <summary>
    /// SfCloneTableSource goes to the TableContentsSource handlers rather than the compound ones,
    /// so any behaviour given to table contents sources applies to it as well.
    /// </summary>
    [DelegateRequest(1, 156, VisitorRequest.Visit)]
    protected virtual void VisitCloneTableSource(SfCloneTableSource node, TContext ctx)
    { VisitTableContentsSource(node, ctx); }

    [DelegateRequest(1, 156, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCloneTableSource(SfCloneTableSource node, TContext ctx)
    { BeforeChildrenTableContentsSource(node, ctx); }

    [DelegateRequest(1, 156, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCloneTableSource(SfCloneTableSource node, TContext ctx)
    { AfterChildrenTableContentsSource(node, ctx); }

    [DelegateRequest(1, 156, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCloneTableSource(SfCloneTableSource node, TContext ctx)
    { EnterNodeTableContentsSource(node, ctx); }

    [DelegateRequest(1, 156, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCloneTableSource(SfCloneTableSource node, TContext ctx)
    { ExitNodeTableContentsSource(node, ctx); }

    /// <summary>
    /// SfCollateClause has no more specific general kind here, so all five of its requests end in
    /// the compound handlers under (1, 157).
    /// </summary>
    [DelegateRequest(1, 157, VisitorRequest.Visit)]
    protected virtual void VisitCollateClause(SfCollateClause node, TContext ctx)
    { VisitCompound(node, ctx); }

    [DelegateRequest(1, 157, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCollateClause(SfCollateClause node, TContext ctx)
    { BeforeChildrenCompound(node, ctx); }

    [DelegateRequest(1, 157, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCollateClause(SfCollateClause node, TContext ctx)
    { AfterChildrenCompound(node, ctx); }

    [DelegateRequest(1, 157, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCollateClause(SfCollateClause node, TContext ctx)
    { EnterNodeCompound(node, ctx); }

    [DelegateRequest(1, 157, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCollateClause(SfCollateClause node, TContext ctx)
    { ExitNodeCompound(node, ctx); }

    /// <summary>
    /// SfColumnDefinitionAsValue forwards to the TableElement handlers, so code that overrides
    /// table-element handling sees these nodes too.
    /// </summary>
    [DelegateRequest(1, 158, VisitorRequest.Visit)]
    protected virtual void VisitColumnDefinitionAsValue(SfColumnDefinitionAsValue node, TContext ctx)
    { VisitTableElement(node, ctx); }

    [DelegateRequest(1, 158, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenColumnDefinitionAsValue(SfColumnDefinitionAsValue node, TContext ctx)
    { BeforeChildrenTableElement(node, ctx); }

    [DelegateRequest(1, 158, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenColumnDefinitionAsValue(SfColumnDefinitionAsValue node, TContext ctx)
    { AfterChildrenTableElement(node, ctx); }

    [DelegateRequest(1, 158, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeColumnDefinitionAsValue(SfColumnDefinitionAsValue node, TContext ctx)
    { EnterNodeTableElement(node, ctx); }

    [DelegateRequest(1, 158, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeColumnDefinitionAsValue(SfColumnDefinitionAsValue node, TContext ctx)
    { ExitNodeTableElement(node, ctx); }

    /// <summary>
    /// SfCreateTableLikeClause shares the TableContentsSource handlers with SfCloneTableSource. For
    /// example, an override of VisitTableContentsSource changes the Visit behaviour of both node
    /// types at once, unless either one's own handler is overridden.
    /// </summary>
    [DelegateRequest(1, 159, VisitorRequest.Visit)]
    protected virtual void VisitCreateTableLikeClause(SfCreateTableLikeClause node, TContext ctx)
    { VisitTableContentsSource(node, ctx); }

    [DelegateRequest(1, 159, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCreateTableLikeClause(SfCreateTableLikeClause node, TContext ctx)
    { BeforeChildrenTableContentsSource(node, ctx); }

    [DelegateRequest(1, 159, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCreateTableLikeClause(SfCreateTableLikeClause node, TContext ctx)
    { AfterChildrenTableContentsSource(node, ctx); }

    [DelegateRequest(1, 159, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCreateTableLikeClause(SfCreateTableLikeClause node, TContext ctx)
    { EnterNodeTableContentsSource(node, ctx); }

    [DelegateRequest(1, 159, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCreateTableLikeClause(SfCreateTableLikeClause node, TContext ctx)
    { ExitNodeTableContentsSource(node, ctx); }

    /// <summary>
    /// SfDescribeTable is routed to the DataDefinitionLanguage handlers, the only node type in this
    /// group that uses them.
    /// </summary>
    [DelegateRequest(1, 160, VisitorRequest.Visit)]
    protected virtual void VisitDescribeTable(SfDescribeTable node, TContext ctx)
    { VisitDataDefinitionLanguage(node, ctx); }

    [DelegateRequest(1, 160, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDescribeTable(SfDescribeTable node, TContext ctx)
    { BeforeChildrenDataDefinitionLanguage(node, ctx); }

    [DelegateRequest(1, 160, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDescribeTable(SfDescribeTable node, TContext ctx)
    { AfterChildrenDataDefinitionLanguage(node, ctx); }

    [DelegateRequest(1, 160, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDescribeTable(SfDescribeTable node, TContext ctx)
    { EnterNodeDataDefinitionLanguage(node, ctx); }

    [DelegateRequest(1, 160, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDescribeTable(SfDescribeTable node, TContext ctx)
    { ExitNodeDataDefinitionLanguage(node, ctx); }

    /// <summary>
    /// SfEnableDisableConstraintOption falls back to the compound handlers for every request, under
    /// (1, 161).
    /// </summary>
    [DelegateRequest(1, 161, VisitorRequest.Visit)]
    protected virtual void VisitEnableDisableConstraintOption(SfEnableDisableConstraintOption node, TContext ctx)
    { VisitCompound(node, ctx); }

    [DelegateRequest(1, 161, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenEnableDisableConstraintOption(SfEnableDisableConstraintOption node, TContext ctx)
    { BeforeChildrenCompound(node, ctx); }

    [DelegateRequest(1, 161, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenEnableDisableConstraintOption(SfEnableDisableConstraintOption node, TContext ctx)
    { AfterChildrenCompound(node, ctx); }

    [DelegateRequest(1, 161, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeEnableDisableConstraintOption(SfEnableDisableConstraintOption node, TContext ctx)
    { EnterNodeCompound(node, ctx); }

    [DelegateRequest(1, 161, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeEnableDisableConstraintOption(SfEnableDisableConstraintOption node, TContext ctx)
    { ExitNodeCompound(node, ctx); }

    /// <summary>
    /// SfHybridTableType forwards to the TableScope handlers, the same target used by
    /// SfReadOnlyTableType and SfTransientTableScope further down.
    /// </summary>
    [DelegateRequest(1, 162, VisitorRequest.Visit)]
    protected virtual void VisitHybridTableType(SfHybridTableType node, TContext ctx)
    { VisitTableScope(node, ctx); }

    [DelegateRequest(1, 162, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenHybridTableType(SfHybridTableType node, TContext ctx)
    { BeforeChildrenTableScope(node, ctx); }

    [DelegateRequest(1, 162, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenHybridTableType(SfHybridTableType node, TContext ctx)
    { AfterChildrenTableScope(node, ctx); }

    [DelegateRequest(1, 162, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeHybridTableType(SfHybridTableType node, TContext ctx)
    { EnterNodeTableScope(node, ctx); }

    [DelegateRequest(1, 162, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeHybridTableType(SfHybridTableType node, TContext ctx)
    { ExitNodeTableScope(node, ctx); }

    /// <summary>
    /// The cast changes the argument's static type to SqlIdentityColumnOption, so this method,
    /// which takes SfIdentityColumnOption, no longer applies, and the call binds to the overload
    /// for that type. Without the cast, C# overload resolution would pick this same method again,
    /// and the call would recurse until the stack overflows.
    /// </summary>
    [DelegateRequest(1, 163, VisitorRequest.Visit)]
    protected virtual void VisitIdentityColumnOption(SfIdentityColumnOption node, TContext ctx)
    { VisitIdentityColumnOption((Miberia.AnsiSql.AST.SqlIdentityColumnOption)node, ctx); }

    /// <summary>
    /// The same cast is needed in each of the remaining identity handlers, for the same reason: it
    /// stops the same-named call from binding back to itself.
    /// </summary>
    [DelegateRequest(1, 163, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenIdentityColumnOption(SfIdentityColumnOption node, TContext ctx)
    { BeforeChildrenIdentityColumnOption((Miberia.AnsiSql.AST.SqlIdentityColumnOption)node, ctx); }

    /// <summary>
    /// Unlike most node types here, the identity option forwards to a handler of the same name
    /// instead of a differently named general kind, which is why only this group needs the cast.
    /// </summary>
    [DelegateRequest(1, 163, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenIdentityColumnOption(SfIdentityColumnOption node, TContext ctx)
    { AfterChildrenIdentityColumnOption((Miberia.AnsiSql.AST.SqlIdentityColumnOption)node, ctx); }

    [DelegateRequest(1, 163, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeIdentityColumnOption(SfIdentityColumnOption node, TContext ctx)
    { EnterNodeIdentityColumnOption((Miberia.AnsiSql.AST.SqlIdentityColumnOption)node, ctx); }

    [DelegateRequest(1, 163, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeIdentityColumnOption(SfIdentityColumnOption node, TContext ctx)
    { ExitNodeIdentityColumnOption((Miberia.AnsiSql.AST.SqlIdentityColumnOption)node, ctx); }

    /// <summary>
    /// SfReadOnlyTableType forwards to the TableScope handlers, so it behaves like the hybrid table
    /// type unless its own handlers are overridden.
    /// </summary>
    [DelegateRequest(1, 164, VisitorRequest.Visit)]
    protected virtual void VisitReadOnlyTableType(SfReadOnlyTableType node, TContext ctx)
    { VisitTableScope(node, ctx); }

    [DelegateRequest(1, 164, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenReadOnlyTableType(SfReadOnlyTableType node, TContext ctx)
    { BeforeChildrenTableScope(node, ctx); }

    [DelegateRequest(1, 164, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenReadOnlyTableType(SfReadOnlyTableType node, TContext ctx)
    { AfterChildrenTableScope(node, ctx); }

    [DelegateRequest(1, 164, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeReadOnlyTableType(SfReadOnlyTableType node, TContext ctx)
    { EnterNodeTableScope(node, ctx); }

    [DelegateRequest(1, 164, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeReadOnlyTableType(SfReadOnlyTableType node, TContext ctx)
    { ExitNodeTableScope(node, ctx); }

    /// <summary>
    /// SfSearchOptimizationClause is treated as a plain compound node for all five requests, under
    /// (1, 165).
    /// </summary>
    [DelegateRequest(1, 165, VisitorRequest.Visit)]
    protected virtual void VisitSearchOptimizationClause(SfSearchOptimizationClause node, TContext ctx)
    { VisitCompound(node, ctx); }

    [DelegateRequest(1, 165, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSearchOptimizationClause(SfSearchOptimizationClause node, TContext ctx)
    { BeforeChildrenCompound(node, ctx); }

    [DelegateRequest(1, 165, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSearchOptimizationClause(SfSearchOptimizationClause node, TContext ctx)
    { AfterChildrenCompound(node, ctx); }

    [DelegateRequest(1, 165, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSearchOptimizationClause(SfSearchOptimizationClause node, TContext ctx)
    { EnterNodeCompound(node, ctx); }

    [DelegateRequest(1, 165, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSearchOptimizationClause(SfSearchOptimizationClause node, TContext ctx)
    { ExitNodeCompound(node, ctx); }

    /// <summary>
    /// SfSetMaskingPolicy forwards to the AlterColumnAction handlers, so overrides aimed at column
    /// alteration actions also cover it.
    /// </summary>
    [DelegateRequest(1, 166, VisitorRequest.Visit)]
    protected virtual void VisitSetMaskingPolicy(SfSetMaskingPolicy node, TContext ctx)
    { VisitAlterColumnAction(node, ctx); }

    [DelegateRequest(1, 166, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSetMaskingPolicy(SfSetMaskingPolicy node, TContext ctx)
    { BeforeChildrenAlterColumnAction(node, ctx); }

    [DelegateRequest(1, 166, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSetMaskingPolicy(SfSetMaskingPolicy node, TContext ctx)
    { AfterChildrenAlterColumnAction(node, ctx); }

    [DelegateRequest(1, 166, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSetMaskingPolicy(SfSetMaskingPolicy node, TContext ctx)
    { EnterNodeAlterColumnAction(node, ctx); }

    [DelegateRequest(1, 166, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSetMaskingPolicy(SfSetMaskingPolicy node, TContext ctx)
    { ExitNodeAlterColumnAction(node, ctx); }

    /// <summary>
    /// SfTableContentsSourceOption goes to the compound handlers, not to the TableContentsSource
    /// handlers that SfCloneTableSource and SfCreateTableLikeClause use.
    /// </summary>
    [DelegateRequest(1, 167, VisitorRequest.Visit)]
    protected virtual void VisitTableContentsSourceOption(SfTableContentsSourceOption node, TContext ctx)
    { VisitCompound(node, ctx); }

    [DelegateRequest(1, 167, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTableContentsSourceOption(SfTableContentsSourceOption node, TContext ctx)
    { BeforeChildrenCompound(node, ctx); }

    [DelegateRequest(1, 167, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTableContentsSourceOption(SfTableContentsSourceOption node, TContext ctx)
    { AfterChildrenCompound(node, ctx); }

    [DelegateRequest(1, 167, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTableContentsSourceOption(SfTableContentsSourceOption node, TContext ctx)
    { EnterNodeCompound(node, ctx); }

    [DelegateRequest(1, 167, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTableContentsSourceOption(SfTableContentsSourceOption node, TContext ctx)
    { ExitNodeCompound(node, ctx); }

    /// <summary>
    /// SfTimeTravelOption is routed to the compound handlers for every request, under (1, 168),
    /// just as SfAtBeforeTimeTravel is.
    /// </summary>
    [DelegateRequest(1, 168, VisitorRequest.Visit)]
    protected virtual void VisitTimeTravelOption(SfTimeTravelOption node, TContext ctx)
    { VisitCompound(node, ctx); }

    [DelegateRequest(1, 168, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTimeTravelOption(SfTimeTravelOption node, TContext ctx)
    { BeforeChildrenCompound(node, ctx); }

    [DelegateRequest(1, 168, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTimeTravelOption(SfTimeTravelOption node, TContext ctx)
    { AfterChildrenCompound(node, ctx); }

    [DelegateRequest(1, 168, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTimeTravelOption(SfTimeTravelOption node, TContext ctx)
    { EnterNodeCompound(node, ctx); }

    [DelegateRequest(1, 168, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTimeTravelOption(SfTimeTravelOption node, TContext ctx)
    { ExitNodeCompound(node, ctx); }

    /// <summary>
    /// SfTransientTableScope has only the Visit request declared here, under (1, 169), and forwards
    /// it to VisitTableScope like the other table scope types.
    /// </summary>
    [DelegateRequest(1, 169, VisitorRequest.Visit)]
    protected virtual void VisitTransientTableScope(SfTransientTableScope node, TContext ctx)
    { VisitTableScope(node, ctx); }
}
