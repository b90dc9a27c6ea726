/*
 * Supplies default handlers for one slice of the tree node types in the provider hierarchy. Each
 * handler is tagged with a DelegateRequest attribute that pairs a hex id with one visitor request
 * kind (Visit, BeforeChildren, AfterChildren, EnterNode or ExitNode). All the methods with the
 * same id take the same node type. Each handler only passes the node and context on to a more
 * general handler, such as the expression, compound or merge handlers. So a node with no override
 * gets the behaviour of its general category. A derived provider can override one node type and
 * request kind without affecting the others.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
  using static VisitorRequest;

  /// <summary>
  /// Interface provider for ITdTreeVisitor methods
  /// </summary>
  [DelegateProviderRoot(1, 0x367)]
  public abstract partial class TdDelegateProvider<TContext> : SqlDelegateProvider<TContext>
  {
    #region Methods

    /// <summary>
    /// The call is qualified with base, so it binds to the base class implementation at compile
    /// time and is not dispatched virtually. If a subclass overrides EnterNodeExpr, that override
    /// never sees TdMeetsExpression nodes through this path. It only sees them if it overrides this
    /// method as well.
    /// </summary>
    [DelegateRequest(0x230, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeMeetsExpression(TdMeetsExpression node, TContext ctx) =>
        base.EnterNodeExpr(node,ctx);
    [DelegateRequest(0x230, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeMeetsExpression(TdMeetsExpression node, TContext ctx) =>
        base.ExitNodeExpr(node,ctx);
    /// <summary>
    /// Insert branches of a merge are routed to the merge query specification handlers, not to the
    /// generic expression ones. The call is unqualified, so it is dispatched virtually. An override
    /// of VisitMergeQuerySpecification in a derived provider therefore also runs for
    /// TdMergeInsertStatement nodes.
    /// </summary>
    [DelegateRequest(0x231, VisitorRequest.Visit)]
    protected virtual void VisitMergeInsertStatement(TdMergeInsertStatement node, TContext ctx) => VisitMergeQuerySpecification(node,ctx);
    [DelegateRequest(0x231, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenMergeInsertStatement(TdMergeInsertStatement node, TContext ctx) => BeforeChildrenMergeQuerySpecification(node,ctx);
    [DelegateRequest(0x231, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenMergeInsertStatement(TdMergeInsertStatement node, TContext ctx) => AfterChildrenMergeQuerySpecification(node,ctx);
    /// <summary>
    /// The enter and exit hooks follow the same routing as Visit. Keep these five forwards pointing
    /// at one target, or a node would be entered under one category and visited under another.
    /// </summary>
    [DelegateRequest(0x231, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeMergeInsertStatement(TdMergeInsertStatement node, TContext ctx) =>
        EnterNodeMergeQuerySpecification(node,ctx);
    [DelegateRequest(0x231, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeMergeInsertStatement(TdMergeInsertStatement node, TContext ctx) =>
        ExitNodeMergeQuerySpecification(node,ctx);
    /// <summary>
    /// This handler has the same name as the method it forwards to and differs only in its
    /// parameter type. The base qualifier starts member lookup in the base class, which keeps this
    /// overload out of the candidates. Without it, overload resolution would pick this more
    /// specific overload for a TdMergeStatement argument, and the method would call itself until
    /// the stack overflows.
    /// </summary>
    [DelegateRequest(0x232, VisitorRequest.Visit)]
    protected virtual void VisitMergeStatement(TdMergeStatement node, TContext ctx) => base.VisitMergeStatement(node,ctx);
    /// <summary>
    /// The same base qualification guards BeforeChildren, AfterChildren, EnterNode and ExitNode
    /// against self-recursion, because each handler reuses its target's name.
    /// </summary>
    [DelegateRequest(0x232, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenMergeStatement(TdMergeStatement node, TContext ctx) => base.BeforeChildrenMergeStatement(node,ctx);
    [DelegateRequest(0x232, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenMergeStatement(TdMergeStatement node, TContext ctx) => base.AfterChildrenMergeStatement(node,ctx);
    [DelegateRequest(0x232, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeMergeStatement(TdMergeStatement node, TContext ctx) => base.EnterNodeMergeStatement(node,ctx);
    [DelegateRequest(0x232, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeMergeStatement(TdMergeStatement node, TContext ctx) => base.ExitNodeMergeStatement(node,ctx);
    /// <summary>
    /// Update branches share the merge query specification target with insert branches. An override
    /// of that shared handler therefore affects both TdMergeUpdStatement and TdMergeInsertStatement
    /// nodes.
    /// </summary>
    [DelegateRequest(0x233, VisitorRequest.Visit)]
    protected virtual void VisitMergeUpdStatement(TdMergeUpdStatement node, TContext ctx) => VisitMergeQuerySpecification(node,ctx);
    [DelegateRequest(0x233, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenMergeUpdStatement(TdMergeUpdStatement node, TContext ctx) => BeforeChildrenMergeQuerySpecification(node,ctx);
    [DelegateRequest(0x233, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenMergeUpdStatement(TdMergeUpdStatement node, TContext ctx) => AfterChildrenMergeQuerySpecification(node,ctx);
    [DelegateRequest(0x233, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeMergeUpdStatement(TdMergeUpdStatement node, TContext ctx) =>
        EnterNodeMergeQuerySpecification(node,ctx);
    [DelegateRequest(0x233, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeMergeUpdStatement(TdMergeUpdStatement node, TContext ctx) =>
        ExitNodeMergeQuerySpecification(node,ctx);
    /// <summary>
    /// Merge sources written as value lists are handled as a general merge source. The calls are
    /// unqualified, so overrides of the MergeUsing handlers in a derived provider apply here as
    /// well.
    /// </summary>
    [DelegateRequest(0x234, VisitorRequest.Visit)]
    protected virtual void VisitMergeUsingValuesExpression(TdMergeUsingValuesExpression node, TContext ctx) => VisitMergeUsing(node,ctx);
    [DelegateRequest(0x234, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenMergeUsingValuesExpression(TdMergeUsingValuesExpression node, TContext ctx) => BeforeChildrenMergeUsing(node,ctx);
    [DelegateRequest(0x234, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenMergeUsingValuesExpression(TdMergeUsingValuesExpression node, TContext ctx) => AfterChildrenMergeUsing(node,ctx);
    [DelegateRequest(0x234, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeMergeUsingValuesExpression(TdMergeUsingValuesExpression node, TContext ctx) => EnterNodeMergeUsing(node,ctx);
    [DelegateRequest(0x234, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeMergeUsingValuesExpression(TdMergeUsingValuesExpression node, TContext ctx) => ExitNodeMergeUsing(node,ctx);
    /// <summary>
    /// The modulo node is handled as a plain expression through the base class handlers. Because of
    /// the base qualification, an override of VisitExpr further down the hierarchy is not reached
    /// from here.
    /// </summary>
    [DelegateRequest(0x235, VisitorRequest.Visit)]
    protected virtual void VisitMod(TdMod node, TContext ctx) => base.VisitExpr(node,ctx);
    [DelegateRequest(0x235, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenMod(TdMod node, TContext ctx) => base.BeforeChildrenExpr(node,ctx);
    [DelegateRequest(0x235, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenMod(TdMod node, TContext ctx) => base.AfterChildrenExpr(node,ctx);
    [DelegateRequest(0x235, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeMod(TdMod node, TContext ctx) => base.EnterNodeExpr(node,ctx);
    [DelegateRequest(0x235, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeMod(TdMod node, TContext ctx) => base.ExitNodeExpr(node,ctx);
    /// <summary>
    /// Moving functions fall back to the same non-virtual base expression handlers as TdMod.
    /// Override these methods directly to give them their own behaviour.
    /// </summary>
    [DelegateRequest(0x236, VisitorRequest.Visit)]
    protected virtual void VisitMovingFunction(TdMovingFunction node, TContext ctx) => base.VisitExpr(node,ctx);
    [DelegateRequest(0x236, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenMovingFunction(TdMovingFunction node, TContext ctx) => base.BeforeChildrenExpr(node,ctx);
    [DelegateRequest(0x236, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenMovingFunction(TdMovingFunction node, TContext ctx) => base.AfterChildrenExpr(node,ctx);
    [DelegateRequest(0x236, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeMovingFunction(TdMovingFunction node, TContext ctx) => base.EnterNodeExpr(node,ctx);
    [DelegateRequest(0x236, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeMovingFunction(TdMovingFunction node, TContext ctx) => base.ExitNodeExpr(node,ctx);
    /// <summary>
    /// Multiple-column nodes go through the compound handlers by a virtual call. For example, a
    /// derived VisitCompound override runs when a TdMultipleColumns node is visited.
    /// </summary>
    [DelegateRequest(0x237, VisitorRequest.Visit)]
    protected virtual void VisitMultipleColumns(TdMultipleColumns node, TContext ctx) => VisitCompound(node,ctx);
    [DelegateRequest(0x237, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenMultipleColumns(TdMultipleColumns node, TContext ctx) => BeforeChildrenCompound(node,ctx);
    [DelegateRequest(0x237, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenMultipleColumns(TdMultipleColumns node, TContext ctx) => AfterChildrenCompound(node,ctx);
    [DelegateRequest(0x237, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeMultipleColumns(TdMultipleColumns node, TContext ctx) => EnterNodeCompound(node,ctx);
    [DelegateRequest(0x237, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeMultipleColumns(TdMultipleColumns node, TContext ctx) => ExitNodeCompound(node,ctx);
    /// <summary>
    /// Multi-column partitioning clauses reuse the column partitioning handlers, by virtual
    /// dispatch. Any override of those handlers applies to this node type too.
    /// </summary>
    [DelegateRequest(0x238, VisitorRequest.Visit)]
    protected virtual void VisitMultipleColumnsPartitioning(TdMultipleColumnsPartitioning node, TContext ctx) => VisitColumnsPartitioning(node,ctx);
    [DelegateRequest(0x238, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenMultipleColumnsPartitioning(TdMultipleColumnsPartitioning node, TContext ctx) =>
        BeforeChildrenColumnsPartitioning(node,ctx);
    [DelegateRequest(0x238, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenMultipleColumnsPartitioning(TdMultipleColumnsPartitioning node, TContext ctx) =>
        AfterChildrenColumnsPartitioning(node,ctx);
    [DelegateRequest(0x238, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeMultipleColumnsPartitioning(TdMultipleColumnsPartitioning node, TContext ctx) =>
        EnterNodeColumnsPartitioning(node,ctx);
    [DelegateRequest(0x238, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeMultipleColumnsPartitioning(TdMultipleColumnsPartitioning node, TContext ctx) =>
        ExitNodeColumnsPartitioning(node,ctx);
    /// <summary>
    /// Named parameters are treated as ordinary expressions through the non-virtual base calls, in
    /// the same way as TdMod and TdMovingFunction.
    /// </summary>
    [DelegateRequest(0x239, VisitorRequest.Visit)]
    protected virtual void VisitNamedParameter(TdNamedParameter node, TContext ctx) => base.VisitExpr(node,ctx);
    [DelegateRequest(0x239, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenNamedParameter(TdNamedParameter node, TContext ctx) => base.BeforeChildrenExpr(node,ctx);
    [DelegateRequest(0x239, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenNamedParameter(TdNamedParameter node, TContext ctx) => base.AfterChildrenExpr(node,ctx);
    [DelegateRequest(0x239, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeNamedParameter(TdNamedParameter node, TContext ctx) => base.EnterNodeExpr(node,ctx);
    [DelegateRequest(0x239, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeNamedParameter(TdNamedParameter node, TContext ctx) => base.ExitNodeExpr(node,ctx);
    /// <summary>
    /// The XML namespace form and TdNoNamespace both forward to the NamespaceOrNo handlers. Code
    /// that overrides those handlers receives both node types and must check the runtime type to
    /// tell them apart.
    /// </summary>
    [DelegateRequest(0x23a, VisitorRequest.Visit)]
    protected virtual void VisitNamespaceXML(TdNamespaceXML node, TContext ctx) => VisitNamespaceOrNo(node,ctx);
    [DelegateRequest(0x23a, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenNamespaceXML(TdNamespaceXML node, TContext ctx) => BeforeChildrenNamespaceOrNo(node,ctx);
    [DelegateRequest(0x23a, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenNamespaceXML(TdNamespaceXML node, TContext ctx) => AfterChildrenNamespaceOrNo(node,ctx);
    [DelegateRequest(0x23a, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeNamespaceXML(TdNamespaceXML node, TContext ctx) => EnterNodeNamespaceOrNo(node,ctx);
    [DelegateRequest(0x23a, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeNamespaceXML(TdNamespaceXML node, TContext ctx) => ExitNodeNamespaceOrNo(node,ctx);
    /// <summary>
    /// TdNoCase and TdNoCaseUnknown share the compound handlers by virtual dispatch, so by default
    /// the traversal handles them the same way.
    /// </summary>
    [DelegateRequest(0x23b, VisitorRequest.Visit)]
    protected virtual void VisitNoCase(TdNoCase node, TContext ctx) => VisitCompound(node,ctx);
    [DelegateRequest(0x23b, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenNoCase(TdNoCase node, TContext ctx) => BeforeChildrenCompound(node,ctx);
    [DelegateRequest(0x23b, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenNoCase(TdNoCase node, TContext ctx) => AfterChildrenCompound(node,ctx);
    [DelegateRequest(0x23b, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeNoCase(TdNoCase node, TContext ctx) => EnterNodeCompound(node,ctx);
    [DelegateRequest(0x23b, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeNoCase(TdNoCase node, TContext ctx) => ExitNodeCompound(node,ctx);
    /// <summary>
    /// The variant with unknown case behaves exactly like TdNoCase unless one of these five methods
    /// is overridden.
    /// </summary>
    [DelegateRequest(0x23c, VisitorRequest.Visit)]
    protected virtual void VisitNoCaseUnknown(TdNoCaseUnknown node, TContext ctx) => VisitCompound(node,ctx);
    [DelegateRequest(0x23c, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenNoCaseUnknown(TdNoCaseUnknown node, TContext ctx) => BeforeChildrenCompound(node,ctx);
    [DelegateRequest(0x23c, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenNoCaseUnknown(TdNoCaseUnknown node, TContext ctx) => AfterChildrenCompound(node,ctx);
    [DelegateRequest(0x23c, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeNoCaseUnknown(TdNoCaseUnknown node, TContext ctx) => EnterNodeCompound(node,ctx);
    [DelegateRequest(0x23c, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeNoCaseUnknown(TdNoCaseUnknown node, TContext ctx) => ExitNodeCompound(node,ctx);
    /// <summary>
    /// Unlike the neighbouring compound forwards, these calls are qualified with base. For example,
    /// visiting a TdNoNamespace-free TdNoLimit node runs VisitNoLimit and then the base class
    /// VisitCompound, skipping a VisitCompound override in this class or a subclass. A TdNoRange
    /// node, by contrast, reaches that override.
    /// </summary>
    [DelegateRequest(0x23d, VisitorRequest.Visit)]
    protected virtual void VisitNoLimit(TdNoLimit node, TContext ctx) => base.VisitCompound(node,ctx);
    [DelegateRequest(0x23d, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenNoLimit(TdNoLimit node, TContext ctx) => base.BeforeChildrenCompound(node,ctx);
    [DelegateRequest(0x23d, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenNoLimit(TdNoLimit node, TContext ctx) => base.AfterChildrenCompound(node,ctx);
    [DelegateRequest(0x23d, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeNoLimit(TdNoLimit node, TContext ctx) => base.EnterNodeCompound(node,ctx);
    [DelegateRequest(0x23d, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeNoLimit(TdNoLimit node, TContext ctx) => base.ExitNodeCompound(node,ctx);
    /// <summary>
    /// The namespace-absent node shares its target with TdNamespaceXML. Changing the routing here
    /// changes only this node type.
    /// </summary>
    [DelegateRequest(0x23e, VisitorRequest.Visit)]
    protected virtual void VisitNoNamespace(TdNoNamespace node, TContext ctx) => VisitNamespaceOrNo(node,ctx);
    [DelegateRequest(0x23e, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenNoNamespace(TdNoNamespace node, TContext ctx) => BeforeChildrenNamespaceOrNo(node,ctx);
    [DelegateRequest(0x23e, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenNoNamespace(TdNoNamespace node, TContext ctx) => AfterChildrenNamespaceOrNo(node,ctx);
    [DelegateRequest(0x23e, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeNoNamespace(TdNoNamespace node, TContext ctx) => EnterNodeNamespaceOrNo(node,ctx);
    [DelegateRequest(0x23e, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeNoNamespace(TdNoNamespace node, TContext ctx) => ExitNodeNamespaceOrNo(node,ctx);
    /// <summary>
    /// Range-free nodes use the compound handlers with virtual dispatch, like TdNoCase.
    /// </summary>
    [DelegateRequest(0x23f, VisitorRequest.Visit)]
    protected virtual void VisitNoRange(TdNoRange node, TContext ctx) => VisitCompound(node,ctx);
    [DelegateRequest(0x23f, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenNoRange(TdNoRange node, TContext ctx) => BeforeChildrenCompound(node,ctx);
    [DelegateRequest(0x23f, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenNoRange(TdNoRange node, TContext ctx) => AfterChildrenCompound(node,ctx);
    [DelegateRequest(0x23f, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeNoRange(TdNoRange node, TContext ctx) => EnterNodeCompound(node,ctx);
    [DelegateRequest(0x23f, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeNoRange(TdNoRange node, TContext ctx) => ExitNodeCompound(node,ctx);
    /// <summary>
    /// The unknown-range variant forwards to the same compound handlers as TdNoRange through
    /// virtual calls. An override of VisitCompound, BeforeChildrenCompound or AfterChildrenCompound
    /// therefore covers both range node types.
    /// </summary>
    [DelegateRequest(0x240, VisitorRequest.Visit)]
    protected virtual void VisitNoRangeUnknown(TdNoRangeUnknown node, TContext ctx) => VisitCompound(node,ctx);
    [DelegateRequest(0x240, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenNoRangeUnknown(TdNoRangeUnknown node, TContext ctx) => BeforeChildrenCompound(node,ctx);
    [DelegateRequest(0x240, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenNoRangeUnknown(TdNoRangeUnknown node, TContext ctx) => AfterChildrenCompound(node,ctx);
    #endregion
  }
}
