/*
 * Routes visitor callbacks for a set of Oracle ALTER TABLE syntax node types to the handlers of
 * the broader node kinds they belong to. Each dispatcher is a protected virtual method tagged with
 * DelegateRequest, which names one request phase: Visit, BeforeChildren, AfterChildren, EnterNode
 * or ExitNode. A dispatcher adds no behaviour of its own. It passes the same node and context to
 * the broader handler for the same phase. Code written once for AlterTableProperties, Compound,
 * ColumnClauses, ConstraintClauses or ModifyLOBParameterItem therefore reaches every node type
 * routed to it. ExcludeFromCodeCoverage keeps the class out of coverage measurement.
 */
#pragma warning disable ZenletiaIR0001
using System.Diagnostics.CodeAnalysis;

using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast;

[ExcludeFromCodeCoverage]
[DelegateProviderRoot(1, 1328)]
public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
  #region OraDropClustering
  /// <summary>OraDelegateProvider.Visit(OraDropClustering) dispatcher</summary>
  [DelegateRequest(1, 17, VisitorRequest.Visit)]
  protected virtual void VisitDropClustering(OraDropClustering node, TContext ctx)
  {
    // OraDropClustering is handled as an alter-table-properties node, so an override of
    // VisitAlterTableProperties also changes what happens here, and likewise for
    // OraModifyClustering and OraMoveTableClause.
    VisitAlterTableProperties(node, ctx);
  }

  /// <summary>OraDelegateProvider.BeforeChildren(OraDropClustering) dispatcher</summary>
  [DelegateRequest(1, 17, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenDropClustering(OraDropClustering node, TContext ctx)
  {
    // The phase is kept when forwarding: BeforeChildren always maps to
    // BeforeChildrenAlterTableProperties, so the broader handler sees the node at the same point
    // in the walk.
    BeforeChildrenAlterTableProperties(node, ctx);
  }

  /// <summary>OraDelegateProvider.AfterChildren(OraDropClustering) dispatcher</summary>
  [DelegateRequest(1, 17, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenDropClustering(OraDropClustering node, TContext ctx)
  {
    // An override of this method that does not call base skips AfterChildrenAlterTableProperties
    // for OraDropClustering nodes only; the other types routed there are unaffected.
    AfterChildrenAlterTableProperties(node, ctx);
  }

  /// <summary>OraDelegateProvider.EnterNode(OraDropClustering) dispatcher</summary>
  [DelegateRequest(1, 17, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeDropClustering(OraDropClustering node, TContext ctx)
  {
    // The node instance is passed unchanged and only its static type widens, so the broader
    // handler can still test the concrete type if it needs to.
    EnterNodeAlterTableProperties(node, ctx);
  }

  /// <summary>OraDelegateProvider.ExitNode(OraDropClustering) dispatcher</summary>
  [DelegateRequest(1, 17, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeDropClustering(OraDropClustering node, TContext ctx)
  {
    // ctx is forwarded without being read here, so any state a subclass keeps in TContext between
    // phases reaches the broader handler intact.
    ExitNodeAlterTableProperties(node, ctx);
  }

  #endregion OraDropClustering

  #region OraDropConstraintClause
  /// <summary>OraDelegateProvider.Visit(OraDropConstraintClause) dispatcher</summary>
  [DelegateRequest(1, 18, VisitorRequest.Visit)]
  protected virtual void VisitDropConstraintClause(OraDropConstraintClause node, TContext ctx)
  {
    // Dropped and modified constraint clauses share the ConstraintClauses handlers, so behaviour
    // common to both belongs there rather than in either dispatcher.
    VisitConstraintClauses(node, ctx);
  }

  /// <summary>OraDelegateProvider.BeforeChildren(OraDropConstraintClause) dispatcher</summary>
  [DelegateRequest(1, 18, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenDropConstraintClause(OraDropConstraintClause node, TContext ctx)
  {
    // No exception is caught here, so anything thrown by BeforeChildrenConstraintClauses
    // propagates to whoever invoked this dispatcher.
    BeforeChildrenConstraintClauses(node, ctx);
  }

  /// <summary>OraDelegateProvider.AfterChildren(OraDropConstraintClause) dispatcher</summary>
  [DelegateRequest(1, 18, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenDropConstraintClause(OraDropConstraintClause node, TContext ctx)
  {
    // To react only to dropped constraints during AfterChildren, override this method instead of
    // AfterChildrenConstraintClauses, which OraModifyConstraintClause also reaches.
    AfterChildrenConstraintClauses(node, ctx);
  }

  /// <summary>OraDelegateProvider.EnterNode(OraDropConstraintClause) dispatcher</summary>
  [DelegateRequest(1, 18, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeDropConstraintClause(OraDropConstraintClause node, TContext ctx)
  {
    // An override that calls base keeps the shared EnterNodeConstraintClauses work, and putting
    // extra code before or after that call decides which runs first.
    EnterNodeConstraintClauses(node, ctx);
  }

  /// <summary>OraDelegateProvider.ExitNode(OraDropConstraintClause) dispatcher</summary>
  [DelegateRequest(1, 18, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeDropConstraintClause(OraDropConstraintClause node, TContext ctx)
  {
    // The ExitNode phase of OraDropConstraintClause goes to ExitNodeConstraintClauses with the
    // same node and context.
    ExitNodeConstraintClauses(node, ctx);
  }

  #endregion OraDropConstraintClause

  #region OraDropPeriodClause
  /// <summary>OraDelegateProvider.Visit(OraDropPeriodClause) dispatcher</summary>
  [DelegateRequest(1, 19, VisitorRequest.Visit)]
  protected virtual void VisitDropPeriodClause(OraDropPeriodClause node, TContext ctx)
  {
    // OraDropPeriodClause is the only node type in this file routed to the
    // ColumnClausesActionSequenceItem handlers, so changes to those handlers touch no other type
    // here.
    VisitColumnClausesActionSequenceItem(node, ctx);
  }

  /// <summary>OraDelegateProvider.BeforeChildren(OraDropPeriodClause) dispatcher</summary>
  [DelegateRequest(1, 19, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenDropPeriodClause(OraDropPeriodClause node, TContext ctx)
  {
    // Same node, same context, same phase: BeforeChildren of the period clause becomes
    // BeforeChildren of the column-clause action item.
    BeforeChildrenColumnClausesActionSequenceItem(node, ctx);
  }

  /// <summary>OraDelegateProvider.AfterChildren(OraDropPeriodClause) dispatcher</summary>
  [DelegateRequest(1, 19, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenDropPeriodClause(OraDropPeriodClause node, TContext ctx)
  {
    // The callee is virtual, so a subclass override of
    // AfterChildrenColumnClausesActionSequenceItem runs here even when this dispatcher is left
    // alone.
    AfterChildrenColumnClausesActionSequenceItem(node, ctx);
  }

  /// <summary>OraDelegateProvider.EnterNode(OraDropPeriodClause) dispatcher</summary>
  [DelegateRequest(1, 19, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeDropPeriodClause(OraDropPeriodClause node, TContext ctx)
  {
    // The EnterNode phase of OraDropPeriodClause is forwarded to
    // EnterNodeColumnClausesActionSequenceItem.
    EnterNodeColumnClausesActionSequenceItem(node, ctx);
  }

  /// <summary>OraDelegateProvider.ExitNode(OraDropPeriodClause) dispatcher</summary>
  [DelegateRequest(1, 19, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeDropPeriodClause(OraDropPeriodClause node, TContext ctx)
  {
    // The ExitNode phase of OraDropPeriodClause is forwarded to
    // ExitNodeColumnClausesActionSequenceItem.
    ExitNodeColumnClausesActionSequenceItem(node, ctx);
  }

  #endregion OraDropPeriodClause

  #region OraKeepDropIndex
  /// <summary>OraDelegateProvider.Visit(OraKeepDropIndex) dispatcher</summary>
  [DelegateRequest(1, 20, VisitorRequest.Visit)]
  protected virtual void VisitKeepDropIndex(OraKeepDropIndex node, TContext ctx)
  {
    // OraKeepDropIndex falls through to the Compound handlers. Compound is the most shared target
    // in this file, reached also by OraModifyColVisibility, OraModifyLOBParameters,
    // OraNestedTableOrLobStorageOrVarrayColProp and OraOutofLineConstraintSequence.
    VisitCompound(node, ctx);
  }

  /// <summary>OraDelegateProvider.BeforeChildren(OraKeepDropIndex) dispatcher</summary>
  [DelegateRequest(1, 20, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenKeepDropIndex(OraKeepDropIndex node, TContext ctx)
  {
    // Because five node types here land in BeforeChildrenCompound, code added there runs for all
    // of them, not just for index keep/drop nodes.
    BeforeChildrenCompound(node, ctx);
  }

  /// <summary>OraDelegateProvider.AfterChildren(OraKeepDropIndex) dispatcher</summary>
  [DelegateRequest(1, 20, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenKeepDropIndex(OraKeepDropIndex node, TContext ctx)
  {
    // To give OraKeepDropIndex its own AfterChildren handling, override this method; calling base
    // afterwards keeps the Compound behaviour.
    AfterChildrenCompound(node, ctx);
  }

  /// <summary>OraDelegateProvider.EnterNode(OraKeepDropIndex) dispatcher</summary>
  [DelegateRequest(1, 20, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeKeepDropIndex(OraKeepDropIndex node, TContext ctx)
  {
    // The EnterNode phase of OraKeepDropIndex is forwarded to EnterNodeCompound.
    EnterNodeCompound(node, ctx);
  }

  /// <summary>OraDelegateProvider.ExitNode(OraKeepDropIndex) dispatcher</summary>
  [DelegateRequest(1, 20, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeKeepDropIndex(OraKeepDropIndex node, TContext ctx)
  {
    // The ExitNode phase of OraKeepDropIndex is forwarded to ExitNodeCompound.
    ExitNodeCompound(node, ctx);
  }

  #endregion OraKeepDropIndex

  #region OraLOBParametersItemStorageClause
  /// <summary>OraDelegateProvider.Visit(OraLOBParametersItemStorageClause) dispatcher</summary>
  [DelegateRequest(1, 21, VisitorRequest.Visit)]
  protected virtual void VisitLOBParametersItemStorageClause(OraLOBParametersItemStorageClause node, TContext ctx)
  {
    // OraLOBParametersItemStorageClause is treated as a LOB parameter item. The shared handler
    // name is spelled ModifyLOBParameterItem, which differs from the OraModifyLobParametersItem
    // node type, so search by the callee name.
    VisitModifyLOBParameterItem(node, ctx);
  }

  /// <summary>OraDelegateProvider.BeforeChildren(OraLOBParametersItemStorageClause) dispatcher</summary>
  [DelegateRequest(1, 21, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenLOBParametersItemStorageClause(OraLOBParametersItemStorageClause node, TContext ctx)
  {
    // OraModifyLobParametersItem and OraModifyStorageClauseItem also reach
    // BeforeChildrenModifyLOBParameterItem, so code there runs for all three item kinds.
    BeforeChildrenModifyLOBParameterItem(node, ctx);
  }

  /// <summary>OraDelegateProvider.AfterChildren(OraLOBParametersItemStorageClause) dispatcher</summary>
  [DelegateRequest(1, 21, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenLOBParametersItemStorageClause(OraLOBParametersItemStorageClause node, TContext ctx)
  {
    // The AfterChildren phase of OraLOBParametersItemStorageClause is forwarded unchanged to
    // AfterChildrenModifyLOBParameterItem.
    AfterChildrenModifyLOBParameterItem(node, ctx);
  }

  /// <summary>OraDelegateProvider.EnterNode(OraLOBParametersItemStorageClause) dispatcher</summary>
  [DelegateRequest(1, 21, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeLOBParametersItemStorageClause(OraLOBParametersItemStorageClause node, TContext ctx)
  {
    // Overriding this method without calling base cuts this item kind off from
    // EnterNodeModifyLOBParameterItem, while the other two item kinds keep it.
    EnterNodeModifyLOBParameterItem(node, ctx);
  }

  /// <summary>OraDelegateProvider.ExitNode(OraLOBParametersItemStorageClause) dispatcher</summary>
  [DelegateRequest(1, 21, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeLOBParametersItemStorageClause(OraLOBParametersItemStorageClause node, TContext ctx)
  {
    // The ExitNode phase of OraLOBParametersItemStorageClause is forwarded to
    // ExitNodeModifyLOBParameterItem.
    ExitNodeModifyLOBParameterItem(node, ctx);
  }

  #endregion OraLOBParametersItemStorageClause

  #region OraModifyClustering
  /// <summary>OraDelegateProvider.Visit(OraModifyClustering) dispatcher</summary>
  [DelegateRequest(1, 22, VisitorRequest.Visit)]
  protected virtual void VisitModifyClustering(OraModifyClustering node, TContext ctx)
  {
    // OraModifyClustering goes to the same AlterTableProperties handlers as OraDropClustering, so
    // code there cannot tell them apart unless it checks the node type.
    VisitAlterTableProperties(node, ctx);
  }

  /// <summary>OraDelegateProvider.BeforeChildren(OraModifyClustering) dispatcher</summary>
  [DelegateRequest(1, 22, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenModifyClustering(OraModifyClustering node, TContext ctx)
  {
    // The BeforeChildren phase of OraModifyClustering is forwarded to
    // BeforeChildrenAlterTableProperties.
    BeforeChildrenAlterTableProperties(node, ctx);
  }

  /// <summary>OraDelegateProvider.AfterChildren(OraModifyClustering) dispatcher</summary>
  [DelegateRequest(1, 22, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenModifyClustering(OraModifyClustering node, TContext ctx)
  {
    // The AfterChildren phase of OraModifyClustering is forwarded to
    // AfterChildrenAlterTableProperties.
    AfterChildrenAlterTableProperties(node, ctx);
  }

  /// <summary>OraDelegateProvider.EnterNode(OraModifyClustering) dispatcher</summary>
  [DelegateRequest(1, 22, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeModifyClustering(OraModifyClustering node, TContext ctx)
  {
    // The EnterNode phase of OraModifyClustering is forwarded to EnterNodeAlterTableProperties
    // with the same context.
    EnterNodeAlterTableProperties(node, ctx);
  }

  /// <summary>OraDelegateProvider.ExitNode(OraModifyClustering) dispatcher</summary>
  [DelegateRequest(1, 22, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeModifyClustering(OraModifyClustering node, TContext ctx)
  {
    // The ExitNode phase of OraModifyClustering is forwarded to ExitNodeAlterTableProperties.
    ExitNodeAlterTableProperties(node, ctx);
  }

  #endregion OraModifyClustering

  #region OraModifyCollectionRetrieval
  /// <summary>OraDelegateProvider.Visit(OraModifyCollectionRetrieval) dispatcher</summary>
  [DelegateRequest(1, 23, VisitorRequest.Visit)]
  protected virtual void VisitModifyCollectionRetrieval(OraModifyCollectionRetrieval node, TContext ctx)
  {
    // OraModifyCollectionRetrieval uses the ColumnClauses handlers, shared in this file only with
    // OraModifyLOBStorageClause.
    VisitColumnClauses(node, ctx);
  }

  /// <summary>OraDelegateProvider.BeforeChildren(OraModifyCollectionRetrieval) dispatcher</summary>
  [DelegateRequest(1, 23, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenModifyCollectionRetrieval(OraModifyCollectionRetrieval node, TContext ctx)
  {
    // The BeforeChildren phase of OraModifyCollectionRetrieval is forwarded to
    // BeforeChildrenColumnClauses.
    BeforeChildrenColumnClauses(node, ctx);
  }

  /// <summary>OraDelegateProvider.AfterChildren(OraModifyCollectionRetrieval) dispatcher</summary>
  [DelegateRequest(1, 23, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenModifyCollectionRetrieval(OraModifyCollectionRetrieval node, TContext ctx)
  {
    // The AfterChildren phase of OraModifyCollectionRetrieval is forwarded to
    // AfterChildrenColumnClauses.
    AfterChildrenColumnClauses(node, ctx);
  }

  /// <summary>OraDelegateProvider.EnterNode(OraModifyCollectionRetrieval) dispatcher</summary>
  [DelegateRequest(1, 23, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeModifyCollectionRetrieval(OraModifyCollectionRetrieval node, TContext ctx)
  {
    // The EnterNode phase of OraModifyCollectionRetrieval is forwarded to EnterNodeColumnClauses.
    EnterNodeColumnClauses(node, ctx);
  }

  /// <summary>OraDelegateProvider.ExitNode(OraModifyCollectionRetrieval) dispatcher</summary>
  [DelegateRequest(1, 23, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeModifyCollectionRetrieval(OraModifyCollectionRetrieval node, TContext ctx)
  {
    // The ExitNode phase of OraModifyCollectionRetrieval is forwarded to ExitNodeColumnClauses.
    ExitNodeColumnClauses(node, ctx);
  }

  #endregion OraModifyCollectionRetrieval

  #region OraModifyColSubstituable
  /// <summary>OraDelegateProvider.Visit(OraModifyColSubstituable) dispatcher</summary>
  [DelegateRequest(1, 24, VisitorRequest.Visit)]
  protected virtual void VisitModifyColSubstituable(OraModifyColSubstituable node, TContext ctx)
  {
    // OraModifyColSubstituable is the only type here routed to ModifyColumnClauses, a different
    // handler set from ColumnClauses despite the similar name.
    VisitModifyColumnClauses(node, ctx);
  }

  /// <summary>OraDelegateProvider.BeforeChildren(OraModifyColSubstituable) dispatcher</summary>
  [DelegateRequest(1, 24, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenModifyColSubstituable(OraModifyColSubstituable node, TContext ctx)
  {
    // The BeforeChildren phase of OraModifyColSubstituable is forwarded to
    // BeforeChildrenModifyColumnClauses.
    BeforeChildrenModifyColumnClauses(node, ctx);
  }

  /// <summary>OraDelegateProvider.AfterChildren(OraModifyColSubstituable) dispatcher</summary>
  [DelegateRequest(1, 24, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenModifyColSubstituable(OraModifyColSubstituable node, TContext ctx)
  {
    // The AfterChildren phase of OraModifyColSubstituable is forwarded to
    // AfterChildrenModifyColumnClauses.
    AfterChildrenModifyColumnClauses(node, ctx);
  }

  /// <summary>OraDelegateProvider.EnterNode(OraModifyColSubstituable) dispatcher</summary>
  [DelegateRequest(1, 24, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeModifyColSubstituable(OraModifyColSubstituable node, TContext ctx)
  {
    // The EnterNode phase of OraModifyColSubstituable is forwarded to
    // EnterNodeModifyColumnClauses.
    EnterNodeModifyColumnClauses(node, ctx);
  }

  /// <summary>OraDelegateProvider.ExitNode(OraModifyColSubstituable) dispatcher</summary>
  [DelegateRequest(1, 24, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeModifyColSubstituable(OraModifyColSubstituable node, TContext ctx)
  {
    // The ExitNode phase of OraModifyColSubstituable is forwarded to ExitNodeModifyColumnClauses.
    ExitNodeModifyColumnClauses(node, ctx);
  }

  #endregion OraModifyColSubstituable

  #region OraModifyColVisibility
  /// <summary>OraDelegateProvider.Visit(OraModifyColVisibility) dispatcher</summary>
  [DelegateRequest(1, 25, VisitorRequest.Visit)]
  protected virtual void VisitModifyColVisibility(OraModifyColVisibility node, TContext ctx)
  {
    // OraModifyColVisibility gets only the generic Compound handling, so any visibility-specific
    // logic has to be added by overriding these dispatchers.
    VisitCompound(node, ctx);
  }

  /// <summary>OraDelegateProvider.BeforeChildren(OraModifyColVisibility) dispatcher</summary>
  [DelegateRequest(1, 25, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenModifyColVisibility(OraModifyColVisibility node, TContext ctx)
  {
    // The BeforeChildren phase of OraModifyColVisibility is forwarded to BeforeChildrenCompound.
    BeforeChildrenCompound(node, ctx);
  }

  /// <summary>OraDelegateProvider.AfterChildren(OraModifyColVisibility) dispatcher</summary>
  [DelegateRequest(1, 25, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenModifyColVisibility(OraModifyColVisibility node, TContext ctx)
  {
    // The AfterChildren phase of OraModifyColVisibility is forwarded to AfterChildrenCompound.
    AfterChildrenCompound(node, ctx);
  }

  /// <summary>OraDelegateProvider.EnterNode(OraModifyColVisibility) dispatcher</summary>
  [DelegateRequest(1, 25, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeModifyColVisibility(OraModifyColVisibility node, TContext ctx)
  {
    // The EnterNode phase of OraModifyColVisibility is forwarded to EnterNodeCompound.
    EnterNodeCompound(node, ctx);
  }

  /// <summary>OraDelegateProvider.ExitNode(OraModifyColVisibility) dispatcher</summary>
  [DelegateRequest(1, 25, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeModifyColVisibility(OraModifyColVisibility node, TContext ctx)
  {
    // The ExitNode phase of OraModifyColVisibility is forwarded to ExitNodeCompound.
    ExitNodeCompound(node, ctx);
  }

  #endregion OraModifyColVisibility

  #region OraModifyConstraintClause
  /// <summary>OraDelegateProvider.Visit(OraModifyConstraintClause) dispatcher</summary>
  [DelegateRequest(1, 26, VisitorRequest.Visit)]
  protected virtual void VisitModifyConstraintClause(OraModifyConstraintClause node, TContext ctx)
  {
    // OraModifyConstraintClause shares VisitConstraintClauses with OraDropConstraintClause, so a
    // Visit override there affects both.
    VisitConstraintClauses(node, ctx);
  }

  /// <summary>OraDelegateProvider.BeforeChildren(OraModifyConstraintClause) dispatcher</summary>
  [DelegateRequest(1, 26, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenModifyConstraintClause(OraModifyConstraintClause node, TContext ctx)
  {
    // The BeforeChildren phase of OraModifyConstraintClause is forwarded to
    // BeforeChildrenConstraintClauses.
    BeforeChildrenConstraintClauses(node, ctx);
  }

  /// <summary>OraDelegateProvider.AfterChildren(OraModifyConstraintClause) dispatcher</summary>
  [DelegateRequest(1, 26, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenModifyConstraintClause(OraModifyConstraintClause node, TContext ctx)
  {
    // The AfterChildren phase of OraModifyConstraintClause is forwarded to
    // AfterChildrenConstraintClauses.
    AfterChildrenConstraintClauses(node, ctx);
  }

  /// <summary>OraDelegateProvider.EnterNode(OraModifyConstraintClause) dispatcher</summary>
  [DelegateRequest(1, 26, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeModifyConstraintClause(OraModifyConstraintClause node, TContext ctx)
  {
    // The EnterNode phase of OraModifyConstraintClause is forwarded to EnterNodeConstraintClauses.
    EnterNodeConstraintClauses(node, ctx);
  }

  /// <summary>OraDelegateProvider.ExitNode(OraModifyConstraintClause) dispatcher</summary>
  [DelegateRequest(1, 26, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeModifyConstraintClause(OraModifyConstraintClause node, TContext ctx)
  {
    // The ExitNode phase of OraModifyConstraintClause is forwarded to ExitNodeConstraintClauses.
    ExitNodeConstraintClauses(node, ctx);
  }

  #endregion OraModifyConstraintClause

  #region OraModifyLOBParameters
  /// <summary>OraDelegateProvider.Visit(OraModifyLOBParameters) dispatcher</summary>
  [DelegateRequest(1, 27, VisitorRequest.Visit)]
  protected virtual void VisitModifyLOBParameters(OraModifyLOBParameters node, TContext ctx)
  {
    // The OraModifyLOBParameters container goes to Compound, while its item types go to
    // ModifyLOBParameterItem, so container and items are handled by separate handler sets.
    VisitCompound(node, ctx);
  }

  /// <summary>OraDelegateProvider.BeforeChildren(OraModifyLOBParameters) dispatcher</summary>
  [DelegateRequest(1, 27, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenModifyLOBParameters(OraModifyLOBParameters node, TContext ctx)
  {
    // The BeforeChildren phase of OraModifyLOBParameters is forwarded to BeforeChildrenCompound.
    BeforeChildrenCompound(node, ctx);
  }

  /// <summary>OraDelegateProvider.AfterChildren(OraModifyLOBParameters) dispatcher</summary>
  [DelegateRequest(1, 27, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenModifyLOBParameters(OraModifyLOBParameters node, TContext ctx)
  {
    // The AfterChildren phase of OraModifyLOBParameters is forwarded to AfterChildrenCompound.
    AfterChildrenCompound(node, ctx);
  }

  /// <summary>OraDelegateProvider.EnterNode(OraModifyLOBParameters) dispatcher</summary>
  [DelegateRequest(1, 27, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeModifyLOBParameters(OraModifyLOBParameters node, TContext ctx)
  {
    // The EnterNode phase of OraModifyLOBParameters is forwarded to EnterNodeCompound.
    EnterNodeCompound(node, ctx);
  }

  /// <summary>OraDelegateProvider.ExitNode(OraModifyLOBParameters) dispatcher</summary>
  [DelegateRequest(1, 27, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeModifyLOBParameters(OraModifyLOBParameters node, TContext ctx)
  {
    // The ExitNode phase of OraModifyLOBParameters is forwarded to ExitNodeCompound.
    ExitNodeCompound(node, ctx);
  }

  #endregion OraModifyLOBParameters

  #region OraModifyLobParametersItem
  /// <summary>OraDelegateProvider.Visit(OraModifyLobParametersItem) dispatcher</summary>
  [DelegateRequest(1, 28, VisitorRequest.Visit)]
  protected virtual void VisitModifyLobParametersItem(OraModifyLobParametersItem node, TContext ctx)
  {
    // OraModifyLobParametersItem is one of the three item types sharing the ModifyLOBParameterItem
    // handlers with OraLOBParametersItemStorageClause and OraModifyStorageClauseItem.
    VisitModifyLOBParameterItem(node, ctx);
  }

  /// <summary>OraDelegateProvider.BeforeChildren(OraModifyLobParametersItem) dispatcher</summary>
  [DelegateRequest(1, 28, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenModifyLobParametersItem(OraModifyLobParametersItem node, TContext ctx)
  {
    // The BeforeChildren phase of OraModifyLobParametersItem is forwarded to
    // BeforeChildrenModifyLOBParameterItem.
    BeforeChildrenModifyLOBParameterItem(node, ctx);
  }

  /// <summary>OraDelegateProvider.AfterChildren(OraModifyLobParametersItem) dispatcher</summary>
  [DelegateRequest(1, 28, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenModifyLobParametersItem(OraModifyLobParametersItem node, TContext ctx)
  {
    // The AfterChildren phase of OraModifyLobParametersItem is forwarded to
    // AfterChildrenModifyLOBParameterItem.
    AfterChildrenModifyLOBParameterItem(node, ctx);
  }

  /// <summary>OraDelegateProvider.EnterNode(OraModifyLobParametersItem) dispatcher</summary>
  [DelegateRequest(1, 28, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeModifyLobParametersItem(OraModifyLobParametersItem node, TContext ctx)
  {
    // The EnterNode phase of OraModifyLobParametersItem is forwarded to
    // EnterNodeModifyLOBParameterItem.
    EnterNodeModifyLOBParameterItem(node, ctx);
  }

  /// <summary>OraDelegateProvider.ExitNode(OraModifyLobParametersItem) dispatcher</summary>
  [DelegateRequest(1, 28, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeModifyLobParametersItem(OraModifyLobParametersItem node, TContext ctx)
  {
    // The ExitNode phase of OraModifyLobParametersItem is forwarded to
    // ExitNodeModifyLOBParameterItem.
    ExitNodeModifyLOBParameterItem(node, ctx);
  }

  #endregion OraModifyLobParametersItem

  #region OraModifyLOBStorageClause
  /// <summary>OraDelegateProvider.Visit(OraModifyLOBStorageClause) dispatcher</summary>
  [DelegateRequest(1, 29, VisitorRequest.Visit)]
  protected virtual void VisitModifyLOBStorageClause(OraModifyLOBStorageClause node, TContext ctx)
  {
    // OraModifyLOBStorageClause uses the ColumnClauses handlers rather than the LOB item handlers,
    // so it joins OraModifyCollectionRetrieval, not the LOB parameter items.
    VisitColumnClauses(node, ctx);
  }

  /// <summary>OraDelegateProvider.BeforeChildren(OraModifyLOBStorageClause) dispatcher</summary>
  [DelegateRequest(1, 29, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenModifyLOBStorageClause(OraModifyLOBStorageClause node, TContext ctx)
  {
    // The BeforeChildren phase of OraModifyLOBStorageClause is forwarded to
    // BeforeChildrenColumnClauses.
    BeforeChildrenColumnClauses(node, ctx);
  }

  /// <summary>OraDelegateProvider.AfterChildren(OraModifyLOBStorageClause) dispatcher</summary>
  [DelegateRequest(1, 29, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenModifyLOBStorageClause(OraModifyLOBStorageClause node, TContext ctx)
  {
    // The AfterChildren phase of OraModifyLOBStorageClause is forwarded to
    // AfterChildrenColumnClauses.
    AfterChildrenColumnClauses(node, ctx);
  }

  /// <summary>OraDelegateProvider.EnterNode(OraModifyLOBStorageClause) dispatcher</summary>
  [DelegateRequest(1, 29, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeModifyLOBStorageClause(OraModifyLOBStorageClause node, TContext ctx)
  {
    // The EnterNode phase of OraModifyLOBStorageClause is forwarded to EnterNodeColumnClauses.
    EnterNodeColumnClauses(node, ctx);
  }

  /// <summary>OraDelegateProvider.ExitNode(OraModifyLOBStorageClause) dispatcher</summary>
  [DelegateRequest(1, 29, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeModifyLOBStorageClause(OraModifyLOBStorageClause node, TContext ctx)
  {
    // The ExitNode phase of OraModifyLOBStorageClause is forwarded to ExitNodeColumnClauses.
    ExitNodeColumnClauses(node, ctx);
  }

  #endregion OraModifyLOBStorageClause

  #region OraModifyStorageClauseItem
  /// <summary>OraDelegateProvider.Visit(OraModifyStorageClauseItem) dispatcher</summary>
  [DelegateRequest(1, 30, VisitorRequest.Visit)]
  protected virtual void VisitModifyStorageClauseItem(OraModifyStorageClauseItem node, TContext ctx)
  {
    // OraModifyStorageClauseItem is handled as a LOB parameter item, the same as the other two
    // item types routed to ModifyLOBParameterItem.
    VisitModifyLOBParameterItem(node, ctx);
  }

  /// <summary>OraDelegateProvider.BeforeChildren(OraModifyStorageClauseItem) dispatcher</summary>
  [DelegateRequest(1, 30, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenModifyStorageClauseItem(OraModifyStorageClauseItem node, TContext ctx)
  {
    // The BeforeChildren phase of OraModifyStorageClauseItem is forwarded to
    // BeforeChildrenModifyLOBParameterItem.
    BeforeChildrenModifyLOBParameterItem(node, ctx);
  }

  /// <summary>OraDelegateProvider.AfterChildren(OraModifyStorageClauseItem) dispatcher</summary>
  [DelegateRequest(1, 30, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenModifyStorageClauseItem(OraModifyStorageClauseItem node, TContext ctx)
  {
    // The AfterChildren phase of OraModifyStorageClauseItem is forwarded to
    // AfterChildrenModifyLOBParameterItem.
    AfterChildrenModifyLOBParameterItem(node, ctx);
  }

  /// <summary>OraDelegateProvider.EnterNode(OraModifyStorageClauseItem) dispatcher</summary>
  [DelegateRequest(1, 30, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeModifyStorageClauseItem(OraModifyStorageClauseItem node, TContext ctx)
  {
    // The EnterNode phase of OraModifyStorageClauseItem is forwarded to
    // EnterNodeModifyLOBParameterItem.
    EnterNodeModifyLOBParameterItem(node, ctx);
  }

  /// <summary>OraDelegateProvider.ExitNode(OraModifyStorageClauseItem) dispatcher</summary>
  [DelegateRequest(1, 30, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeModifyStorageClauseItem(OraModifyStorageClauseItem node, TContext ctx)
  {
    // The ExitNode phase of OraModifyStorageClauseItem is forwarded to
    // ExitNodeModifyLOBParameterItem.
    ExitNodeModifyLOBParameterItem(node, ctx);
  }

  #endregion OraModifyStorageClauseItem

  #region OraMoveTableClause
  /// <summary>OraDelegateProvider.Visit(OraMoveTableClause) dispatcher</summary>
  [DelegateRequest(1, 31, VisitorRequest.Visit)]
  protected virtual void VisitMoveTableClause(OraMoveTableClause node, TContext ctx)
  {
    // OraMoveTableClause is treated as an alter-table-properties node, unlike
    // OraMoveTablePartitionClause below, which goes to the AlterTableAction handlers.
    VisitAlterTableProperties(node, ctx);
  }

  /// <summary>OraDelegateProvider.BeforeChildren(OraMoveTableClause) dispatcher</summary>
  [DelegateRequest(1, 31, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenMoveTableClause(OraMoveTableClause node, TContext ctx)
  {
    // The BeforeChildren phase of OraMoveTableClause is forwarded to
    // BeforeChildrenAlterTableProperties.
    BeforeChildrenAlterTableProperties(node, ctx);
  }

  /// <summary>OraDelegateProvider.AfterChildren(OraMoveTableClause) dispatcher</summary>
  [DelegateRequest(1, 31, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenMoveTableClause(OraMoveTableClause node, TContext ctx)
  {
    // The AfterChildren phase of OraMoveTableClause is forwarded to
    // AfterChildrenAlterTableProperties.
    AfterChildrenAlterTableProperties(node, ctx);
  }

  /// <summary>OraDelegateProvider.EnterNode(OraMoveTableClause) dispatcher</summary>
  [DelegateRequest(1, 31, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeMoveTableClause(OraMoveTableClause node, TContext ctx)
  {
    // The EnterNode phase of OraMoveTableClause is forwarded to EnterNodeAlterTableProperties.
    EnterNodeAlterTableProperties(node, ctx);
  }

  /// <summary>OraDelegateProvider.ExitNode(OraMoveTableClause) dispatcher</summary>
  [DelegateRequest(1, 31, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeMoveTableClause(OraMoveTableClause node, TContext ctx)
  {
    // The ExitNode phase of OraMoveTableClause is forwarded to ExitNodeAlterTableProperties.
    ExitNodeAlterTableProperties(node, ctx);
  }

  #endregion OraMoveTableClause

  #region OraMoveTablePartitionClause
  /// <summary>OraDelegateProvider.Visit(OraMoveTablePartitionClause) dispatcher</summary>
  [DelegateRequest(1, 32, VisitorRequest.Visit)]
  protected virtual void VisitMoveTablePartitionClause(OraMoveTablePartitionClause node, TContext ctx)
  {
    // The explicit cast to SqlAlterTableAction binds this call at compile time to the overload
    // taking that type, whatever other VisitAlterTableAction overloads exist. Removing it could
    // let overload resolution pick a different one.
    VisitAlterTableAction((SqlAlterTableAction)node, ctx);
  }

  /// <summary>OraDelegateProvider.BeforeChildren(OraMoveTablePartitionClause) dispatcher</summary>
  [DelegateRequest(1, 32, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenMoveTablePartitionClause(OraMoveTablePartitionClause node, TContext ctx)
  {
    // The same cast is kept for the BeforeChildren phase, so all phases of
    // OraMoveTablePartitionClause reach the SqlAlterTableAction overloads consistently.
    BeforeChildrenAlterTableAction((SqlAlterTableAction)node, ctx);
  }

  /// <summary>OraDelegateProvider.AfterChildren(OraMoveTablePartitionClause) dispatcher</summary>
  [DelegateRequest(1, 32, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenMoveTablePartitionClause(OraMoveTablePartitionClause node, TContext ctx)
  {
    // The cast changes only the static type; the handler receives the same
    // OraMoveTablePartitionClause instance.
    AfterChildrenAlterTableAction((SqlAlterTableAction)node, ctx);
  }

  /// <summary>OraDelegateProvider.EnterNode(OraMoveTablePartitionClause) dispatcher</summary>
  [DelegateRequest(1, 32, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeMoveTablePartitionClause(OraMoveTablePartitionClause node, TContext ctx)
  {
    // The EnterNode phase is forwarded through the SqlAlterTableAction overload of
    // EnterNodeAlterTableAction.
    EnterNodeAlterTableAction((SqlAlterTableAction)node, ctx);
  }

  /// <summary>OraDelegateProvider.ExitNode(OraMoveTablePartitionClause) dispatcher</summary>
  [DelegateRequest(1, 32, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeMoveTablePartitionClause(OraMoveTablePartitionClause node, TContext ctx)
  {
    // The ExitNode phase is forwarded through the SqlAlterTableAction overload of
    // ExitNodeAlterTableAction.
    ExitNodeAlterTableAction((SqlAlterTableAction)node, ctx);
  }

  #endregion OraMoveTablePartitionClause

  #region OraNestedTableOrLobStorageOrVarrayColProp
  /// <summary>OraDelegateProvider.Visit(OraNestedTableOrLobStorageOrVarrayColProp) dispatcher</summary>
  [DelegateRequest(1, 33, VisitorRequest.Visit)]
  protected virtual void VisitNestedTableOrLobStorageOrVarrayColProp(OraNestedTableOrLobStorageOrVarrayColProp node, TContext ctx)
  {
    // OraNestedTableOrLobStorageOrVarrayColProp covers several column property forms but gets one
    // generic Compound route, so telling them apart needs an override.
    VisitCompound(node, ctx);
  }

  /// <summary>OraDelegateProvider.BeforeChildren(OraNestedTableOrLobStorageOrVarrayColProp) dispatcher</summary>
  [DelegateRequest(1, 33, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenNestedTableOrLobStorageOrVarrayColProp(OraNestedTableOrLobStorageOrVarrayColProp node, TContext ctx)
  {
    // The BeforeChildren phase of OraNestedTableOrLobStorageOrVarrayColProp is forwarded to
    // BeforeChildrenCompound.
    BeforeChildrenCompound(node, ctx);
  }

  /// <summary>OraDelegateProvider.AfterChildren(OraNestedTableOrLobStorageOrVarrayColProp) dispatcher</summary>
  [DelegateRequest(1, 33, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenNestedTableOrLobStorageOrVarrayColProp(OraNestedTableOrLobStorageOrVarrayColProp node, TContext ctx)
  {
    // The AfterChildren phase of OraNestedTableOrLobStorageOrVarrayColProp is forwarded to
    // AfterChildrenCompound.
    AfterChildrenCompound(node, ctx);
  }

  /// <summary>OraDelegateProvider.EnterNode(OraNestedTableOrLobStorageOrVarrayColProp) dispatcher</summary>
  [DelegateRequest(1, 33, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeNestedTableOrLobStorageOrVarrayColProp(OraNestedTableOrLobStorageOrVarrayColProp node, TContext ctx)
  {
    // The EnterNode phase of OraNestedTableOrLobStorageOrVarrayColProp is forwarded to
    // EnterNodeCompound.
    EnterNodeCompound(node, ctx);
  }

  /// <summary>OraDelegateProvider.ExitNode(OraNestedTableOrLobStorageOrVarrayColProp) dispatcher</summary>
  [DelegateRequest(1, 33, VisitorRequest.ExitNode)]
  protected virtual void ExitNodeNestedTableOrLobStorageOrVarrayColProp(OraNestedTableOrLobStorageOrVarrayColProp node, TContext ctx)
  {
    // The ExitNode phase of OraNestedTableOrLobStorageOrVarrayColProp is forwarded to
    // ExitNodeCompound.
    ExitNodeCompound(node, ctx);
  }

  #endregion OraNestedTableOrLobStorageOrVarrayColProp

  #region OraOutofLineConstraintSequence
  /// <summary>OraDelegateProvider.Visit(OraOutofLineConstraintSequence) dispatcher</summary>
  [DelegateRequest(1, 34, VisitorRequest.Visit)]
  protected virtual void VisitOutofLineConstraintSequence(OraOutofLineConstraintSequence node, TContext ctx)
  {
    // OraOutofLineConstraintSequence is visited as a generic Compound node, not through the
    // ConstraintClauses handlers used by the drop and modify constraint clauses.
    VisitCompound(node, ctx);
  }

  /// <summary>OraDelegateProvider.BeforeChildren(OraOutofLineConstraintSequence) dispatcher</summary>
  [DelegateRequest(1, 34, VisitorRequest.BeforeChildren)]
  protected virtual void BeforeChildrenOutofLineConstraintSequence(OraOutofLineConstraintSequence node, TContext ctx)
  {
    // The BeforeChildren phase of OraOutofLineConstraintSequence is forwarded to
    // BeforeChildrenCompound.
    BeforeChildrenCompound(node, ctx);
  }

  /// <summary>OraDelegateProvider.AfterChildren(OraOutofLineConstraintSequence) dispatcher</summary>
  [DelegateRequest(1, 34, VisitorRequest.AfterChildren)]
  protected virtual void AfterChildrenOutofLineConstraintSequence(OraOutofLineConstraintSequence node, TContext ctx)
  {
    // The AfterChildren phase of OraOutofLineConstraintSequence is forwarded to
    // AfterChildrenCompound.
    AfterChildrenCompound(node, ctx);
  }

  /// <summary>OraDelegateProvider.EnterNode(OraOutofLineConstraintSequence) dispatcher</summary>
  [DelegateRequest(1, 34, VisitorRequest.EnterNode)]
  protected virtual void EnterNodeOutofLineConstraintSequence(OraOutofLineConstraintSequence node, TContext ctx)
  {
    // The EnterNode phase of OraOutofLineConstraintSequence is forwarded to EnterNodeCompound with
    // the same context.
    EnterNodeCompound(node, ctx);
  }

  #endregion OraOutofLineConstraintSequence
}
