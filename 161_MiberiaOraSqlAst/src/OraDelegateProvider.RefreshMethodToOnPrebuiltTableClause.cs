/*
 * Routes visitor callbacks for materialized-view refresh, build and column nodes to the handlers
 * of the broader node categories they belong to. Each protected virtual method carries a
 * DelegateRequest attribute that gives a request number and the VisitorRequest stage it serves.
 * Its body does nothing but pass the node and context on to the same stage's handler of a more
 * general category: CreateMvRefresh, RefreshElement, StartWithNextElement,
 * MaterializedViewColumnElement, Clause or Compound. The context is handed through unchanged, so
 * any state shared between stages lives in TContext. A subclass can override one method to change
 * how one node type is handled at one stage, while all other stages keep this default forwarding.
 */
using System.Diagnostics.CodeAnalysis;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
   [DelegateProviderRoot(1, 1328)]
   public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
   {
      #region Request 0155 methods
      /// <summary>
      /// Request 155 declares only the EnterNode and ExitNode stages for OraNeverRefresh, and both
      /// forward to the CreateMvRefresh handlers. Entering and leaving this node therefore runs the
      /// same code as that general category unless these methods are overridden.
      /// </summary>
      [DelegateRequest(1, 155, VisitorRequest.EnterNode)]
      protected virtual void EnterNodeNeverRefresh(OraNeverRefresh node, TContext ctx) { EnterNodeCreateMvRefresh(node, ctx); }

      /// <summary>
      /// Pairs with EnterNodeNeverRefresh. If an override changes only one of the two, entry and
      /// exit for this node are handled by different code, so any context state set up on one side
      /// must still match what the other side expects.
      /// </summary>
      [DelegateRequest(1, 155, VisitorRequest.ExitNode)]
      protected virtual void ExitNodeNeverRefresh(OraNeverRefresh node, TContext ctx) { ExitNodeCreateMvRefresh(node, ctx); }
      #endregion

      #region Request 0156 methods
      /// <summary>
      /// All five stages of request 156 send OraRefreshMethod to the RefreshElement handler of the
      /// same stage. Overriding VisitRefreshElement therefore also changes this node, unless
      /// VisitRefreshMethod is itself overridden without calling base.
      /// </summary>
      [DelegateRequest(1, 156, VisitorRequest.Visit)]
      protected virtual void VisitRefreshMethod(OraRefreshMethod node, TContext ctx) { VisitRefreshElement(node, ctx); }

      /// <summary>
      /// Only forwards; the children are not visited or inspected here, so whatever happens before
      /// them is decided entirely by BeforeChildrenRefreshElement or an override.
      /// </summary>
      [DelegateRequest(1, 156, VisitorRequest.BeforeChildren)]
      protected virtual void BeforeChildrenRefreshMethod(OraRefreshMethod node, TContext ctx) { BeforeChildrenRefreshElement(node, ctx); }

      /// <summary>
      /// Mirror of the before-children step; keeping both on the same category keeps work started
      /// before the children and finished after them in one handler family.
      /// </summary>
      [DelegateRequest(1, 156, VisitorRequest.AfterChildren)]
      protected virtual void AfterChildrenRefreshMethod(OraRefreshMethod node, TContext ctx) { AfterChildrenRefreshElement(node, ctx); }

      /// <summary>
      /// Entry for OraRefreshMethod uses the RefreshElement entry handler, matching the exit
      /// handler below.
      /// </summary>
      [DelegateRequest(1, 156, VisitorRequest.EnterNode)]
      protected virtual void EnterNodeRefreshMethod(OraRefreshMethod node, TContext ctx) { EnterNodeRefreshElement(node, ctx); }

      /// <summary>
      /// Exit forwards to ExitNodeRefreshElement; overriding only entry or only exit splits the
      /// pair across different code.
      /// </summary>
      [DelegateRequest(1, 156, VisitorRequest.ExitNode)]
      protected virtual void ExitNodeRefreshMethod(OraRefreshMethod node, TContext ctx) { ExitNodeRefreshElement(node, ctx); }
      #endregion

      #region Request 0157 methods
      /// <summary>
      /// OraRefreshNext is routed to the StartWithNextElement handlers rather than RefreshElement,
      /// and shares them with OraRefreshStartWith in request 159. A change to any
      /// StartWithNextElement handler therefore affects both node types at once.
      /// </summary>
      [DelegateRequest(1, 157, VisitorRequest.Visit)]
      protected virtual void VisitRefreshNext(OraRefreshNext node, TContext ctx) { VisitStartWithNextElement(node, ctx); }

      /// <summary>
      /// Before-children stage for OraRefreshNext, using the same StartWithNextElement category as
      /// its Visit stage.
      /// </summary>
      [DelegateRequest(1, 157, VisitorRequest.BeforeChildren)]
      protected virtual void BeforeChildrenRefreshNext(OraRefreshNext node, TContext ctx) { BeforeChildrenStartWithNextElement(node, ctx); }

      /// <summary>
      /// After-children stage, forwarded to the same category so both sides of the children share
      /// one handler family.
      /// </summary>
      [DelegateRequest(1, 157, VisitorRequest.AfterChildren)]
      protected virtual void AfterChildrenRefreshNext(OraRefreshNext node, TContext ctx) { AfterChildrenStartWithNextElement(node, ctx); }

      /// <summary>
      /// Entry stage for OraRefreshNext, kept on StartWithNextElement like every other stage of
      /// request 157.
      /// </summary>
      [DelegateRequest(1, 157, VisitorRequest.EnterNode)]
      protected virtual void EnterNodeRefreshNext(OraRefreshNext node, TContext ctx) { EnterNodeStartWithNextElement(node, ctx); }

      /// <summary>
      /// Exit stage, paired with the entry stage above; both reach the StartWithNextElement
      /// handlers.
      /// </summary>
      [DelegateRequest(1, 157, VisitorRequest.ExitNode)]
      protected virtual void ExitNodeRefreshNext(OraRefreshNext node, TContext ctx) { ExitNodeStartWithNextElement(node, ctx); }
      #endregion

      #region Request 0158 methods
      /// <summary>
      /// OraRefreshOnOption follows the same RefreshElement routing as OraRefreshMethod, so the two
      /// are indistinguishable to the default handlers unless one of them is overridden here.
      /// </summary>
      [DelegateRequest(1, 158, VisitorRequest.Visit)]
      protected virtual void VisitRefreshOnOption(OraRefreshOnOption node, TContext ctx) { VisitRefreshElement(node, ctx); }

      /// <summary>
      /// Before-children handling for OraRefreshOnOption, forwarded to the RefreshElement category.
      /// </summary>
      [DelegateRequest(1, 158, VisitorRequest.BeforeChildren)]
      protected virtual void BeforeChildrenRefreshOnOption(OraRefreshOnOption node, TContext ctx) { BeforeChildrenRefreshElement(node, ctx); }

      /// <summary>
      /// After-children counterpart, also sent to RefreshElement.
      /// </summary>
      [DelegateRequest(1, 158, VisitorRequest.AfterChildren)]
      protected virtual void AfterChildrenRefreshOnOption(OraRefreshOnOption node, TContext ctx) { AfterChildrenRefreshElement(node, ctx); }

      /// <summary>
      /// Entry stage, forwarded to the same category as the exit stage below.
      /// </summary>
      [DelegateRequest(1, 158, VisitorRequest.EnterNode)]
      protected virtual void EnterNodeRefreshOnOption(OraRefreshOnOption node, TContext ctx) { EnterNodeRefreshElement(node, ctx); }

      /// <summary>
      /// Exit stage for OraRefreshOnOption, completing the RefreshElement routing for request 158.
      /// </summary>
      [DelegateRequest(1, 158, VisitorRequest.ExitNode)]
      protected virtual void ExitNodeRefreshOnOption(OraRefreshOnOption node, TContext ctx) { ExitNodeRefreshElement(node, ctx); }
      #endregion

      #region Request 0159 methods
      /// <summary>
      /// Same target category as request 157, so OraRefreshStartWith and OraRefreshNext both reach
      /// StartWithNextElement. Code that must tell them apart has to override these methods or
      /// check the node's type inside the shared handler.
      /// </summary>
      [DelegateRequest(1, 159, VisitorRequest.Visit)]
      protected virtual void VisitRefreshStartWith(OraRefreshStartWith node, TContext ctx) { VisitStartWithNextElement(node, ctx); }

      /// <summary>
      /// Before-children stage for OraRefreshStartWith, sharing BeforeChildrenStartWithNextElement
      /// with OraRefreshNext.
      /// </summary>
      [DelegateRequest(1, 159, VisitorRequest.BeforeChildren)]
      protected virtual void BeforeChildrenRefreshStartWith(OraRefreshStartWith node, TContext ctx) { BeforeChildrenStartWithNextElement(node, ctx); }

      /// <summary>
      /// After-children stage, shared with OraRefreshNext in the same way.
      /// </summary>
      [DelegateRequest(1, 159, VisitorRequest.AfterChildren)]
      protected virtual void AfterChildrenRefreshStartWith(OraRefreshStartWith node, TContext ctx) { AfterChildrenStartWithNextElement(node, ctx); }

      /// <summary>
      /// Entry stage; any per-node state the shared entry handler records is recorded the same way
      /// for both start-with and next nodes.
      /// </summary>
      [DelegateRequest(1, 159, VisitorRequest.EnterNode)]
      protected virtual void EnterNodeRefreshStartWith(OraRefreshStartWith node, TContext ctx) { EnterNodeStartWithNextElement(node, ctx); }

      /// <summary>
      /// Exit stage matching the entry stage above.
      /// </summary>
      [DelegateRequest(1, 159, VisitorRequest.ExitNode)]
      protected virtual void ExitNodeRefreshStartWith(OraRefreshStartWith node, TContext ctx) { ExitNodeStartWithNextElement(node, ctx); }
      #endregion

      #region Request 0160 methods
      /// <summary>
      /// Although its name covers both start-with and next, OraRefreshStartWithNextClause is routed
      /// to RefreshElement and not to StartWithNextElement. Only requests 157 and 159 use
      /// StartWithNextElement.
      /// </summary>
      [DelegateRequest(1, 160, VisitorRequest.Visit)]
      protected virtual void VisitRefreshStartWithNextClause(OraRefreshStartWithNextClause node, TContext ctx) { VisitRefreshElement(node, ctx); }

      /// <summary>
      /// Before-children stage for the combined clause. It goes to the RefreshElement category, so
      /// the StartWithNextElement handlers run only through the nodes of requests 157 and 159, not
      /// from this forwarding.
      /// </summary>
      [DelegateRequest(1, 160, VisitorRequest.BeforeChildren)]
      protected virtual void BeforeChildrenRefreshStartWithNextClause(OraRefreshStartWithNextClause node, TContext ctx) { BeforeChildrenRefreshElement(node, ctx); }

      /// <summary>
      /// After-children stage for the combined clause, forwarded to RefreshElement.
      /// </summary>
      [DelegateRequest(1, 160, VisitorRequest.AfterChildren)]
      protected virtual void AfterChildrenRefreshStartWithNextClause(OraRefreshStartWithNextClause node, TContext ctx) { AfterChildrenRefreshElement(node, ctx); }

      /// <summary>
      /// Entry stage, kept in the RefreshElement family with the other stages of request 160.
      /// </summary>
      [DelegateRequest(1, 160, VisitorRequest.EnterNode)]
      protected virtual void EnterNodeRefreshStartWithNextClause(OraRefreshStartWithNextClause node, TContext ctx) { EnterNodeRefreshElement(node, ctx); }

      /// <summary>
      /// Exit stage, paired with the entry stage above.
      /// </summary>
      [DelegateRequest(1, 160, VisitorRequest.ExitNode)]
      protected virtual void ExitNodeRefreshStartWithNextClause(OraRefreshStartWithNextClause node, TContext ctx) { ExitNodeRefreshElement(node, ctx); }
      #endregion

      #region Request 0161 methods
      /// <summary>
      /// OraRefreshUsingConstraints is another RefreshElement node; all five stages of request 161
      /// forward to that category.
      /// </summary>
      [DelegateRequest(1, 161, VisitorRequest.Visit)]
      protected virtual void VisitRefreshUsingConstraints(OraRefreshUsingConstraints node, TContext ctx) { VisitRefreshElement(node, ctx); }

      /// <summary>
      /// Before-children stage, forwarded to BeforeChildrenRefreshElement.
      /// </summary>
      [DelegateRequest(1, 161, VisitorRequest.BeforeChildren)]
      protected virtual void BeforeChildrenRefreshUsingConstraints(OraRefreshUsingConstraints node, TContext ctx) { BeforeChildrenRefreshElement(node, ctx); }

      /// <summary>
      /// After-children stage, forwarded to AfterChildrenRefreshElement.
      /// </summary>
      [DelegateRequest(1, 161, VisitorRequest.AfterChildren)]
      protected virtual void AfterChildrenRefreshUsingConstraints(OraRefreshUsingConstraints node, TContext ctx) { AfterChildrenRefreshElement(node, ctx); }

      /// <summary>
      /// Entry stage for OraRefreshUsingConstraints.
      /// </summary>
      [DelegateRequest(1, 161, VisitorRequest.EnterNode)]
      protected virtual void EnterNodeRefreshUsingConstraints(OraRefreshUsingConstraints node, TContext ctx) { EnterNodeRefreshElement(node, ctx); }

      /// <summary>
      /// Exit stage, paired with the entry stage above.
      /// </summary>
      [DelegateRequest(1, 161, VisitorRequest.ExitNode)]
      protected virtual void ExitNodeRefreshUsingConstraints(OraRefreshUsingConstraints node, TContext ctx) { ExitNodeRefreshElement(node, ctx); }
      #endregion

      #region Request 0162 methods
      /// <summary>
      /// OraRefreshUsingRollbackSegments goes to RefreshElement, whereas OraRollbackSegmentItem in
      /// request 164 is handled as a plain Compound. The two related nodes therefore fall back to
      /// different default handlers.
      /// </summary>
      [DelegateRequest(1, 162, VisitorRequest.Visit)]
      protected virtual void VisitRefreshUsingRollbackSegments(OraRefreshUsingRollbackSegments node, TContext ctx) { VisitRefreshElement(node, ctx); }

      /// <summary>
      /// Before-children stage, forwarded to the RefreshElement category.
      /// </summary>
      [DelegateRequest(1, 162, VisitorRequest.BeforeChildren)]
      protected virtual void BeforeChildrenRefreshUsingRollbackSegments(OraRefreshUsingRollbackSegments node, TContext ctx) { BeforeChildrenRefreshElement(node, ctx); }

      /// <summary>
      /// After-children stage, forwarded to the RefreshElement category.
      /// </summary>
      [DelegateRequest(1, 162, VisitorRequest.AfterChildren)]
      protected virtual void AfterChildrenRefreshUsingRollbackSegments(OraRefreshUsingRollbackSegments node, TContext ctx) { AfterChildrenRefreshElement(node, ctx); }

      /// <summary>
      /// Entry stage for OraRefreshUsingRollbackSegments.
      /// </summary>
      [DelegateRequest(1, 162, VisitorRequest.EnterNode)]
      protected virtual void EnterNodeRefreshUsingRollbackSegments(OraRefreshUsingRollbackSegments node, TContext ctx) { EnterNodeRefreshElement(node, ctx); }

      /// <summary>
      /// Exit stage, paired with the entry stage above.
      /// </summary>
      [DelegateRequest(1, 162, VisitorRequest.ExitNode)]
      protected virtual void ExitNodeRefreshUsingRollbackSegments(OraRefreshUsingRollbackSegments node, TContext ctx) { ExitNodeRefreshElement(node, ctx); }
      #endregion

      #region Request 0163 methods
      /// <summary>
      /// OraRefreshWithClause also uses the RefreshElement handlers at every stage of request 163.
      /// </summary>
      [DelegateRequest(1, 163, VisitorRequest.Visit)]
      protected virtual void VisitRefreshWithClause(OraRefreshWithClause node, TContext ctx) { VisitRefreshElement(node, ctx); }

      /// <summary>
      /// Before-children stage, forwarded to BeforeChildrenRefreshElement.
      /// </summary>
      [DelegateRequest(1, 163, VisitorRequest.BeforeChildren)]
      protected virtual void BeforeChildrenRefreshWithClause(OraRefreshWithClause node, TContext ctx) { BeforeChildrenRefreshElement(node, ctx); }

      /// <summary>
      /// After-children stage, forwarded to AfterChildrenRefreshElement.
      /// </summary>
      [DelegateRequest(1, 163, VisitorRequest.AfterChildren)]
      protected virtual void AfterChildrenRefreshWithClause(OraRefreshWithClause node, TContext ctx) { AfterChildrenRefreshElement(node, ctx); }

      /// <summary>
      /// Entry stage for OraRefreshWithClause.
      /// </summary>
      [DelegateRequest(1, 163, VisitorRequest.EnterNode)]
      protected virtual void EnterNodeRefreshWithClause(OraRefreshWithClause node, TContext ctx) { EnterNodeRefreshElement(node, ctx); }

      /// <summary>
      /// Exit stage, paired with the entry stage above.
      /// </summary>
      [DelegateRequest(1, 163, VisitorRequest.ExitNode)]
      protected virtual void ExitNodeRefreshWithClause(OraRefreshWithClause node, TContext ctx) { ExitNodeRefreshElement(node, ctx); }
      #endregion

      #region Request 0164 methods
      /// <summary>
      /// OraRollbackSegmentItem uses the Compound handlers at every stage, so it gets the same
      /// default treatment as the list and clause nodes below that are also routed to Compound.
      /// </summary>
      [DelegateRequest(1, 164, VisitorRequest.Visit)]
      protected virtual void VisitRollbackSegmentItem(OraRollbackSegmentItem node, TContext ctx) { VisitCompound(node, ctx); }

      /// <summary>
      /// Before-children stage, forwarded to BeforeChildrenCompound.
      /// </summary>
      [DelegateRequest(1, 164, VisitorRequest.BeforeChildren)]
      protected virtual void BeforeChildrenRollbackSegmentItem(OraRollbackSegmentItem node, TContext ctx) { BeforeChildrenCompound(node, ctx); }

      /// <summary>
      /// After-children stage, forwarded to AfterChildrenCompound.
      /// </summary>
      [DelegateRequest(1, 164, VisitorRequest.AfterChildren)]
      protected virtual void AfterChildrenRollbackSegmentItem(OraRollbackSegmentItem node, TContext ctx) { AfterChildrenCompound(node, ctx); }

      /// <summary>
      /// Entry stage for OraRollbackSegmentItem.
      /// </summary>
      [DelegateRequest(1, 164, VisitorRequest.EnterNode)]
      protected virtual void EnterNodeRollbackSegmentItem(OraRollbackSegmentItem node, TContext ctx) { EnterNodeCompound(node, ctx); }

      /// <summary>
      /// Exit stage, paired with the entry stage above.
      /// </summary>
      [DelegateRequest(1, 164, VisitorRequest.ExitNode)]
      protected virtual void ExitNodeRollbackSegmentItem(OraRollbackSegmentItem node, TContext ctx) { ExitNodeCompound(node, ctx); }
      #endregion

      #region Request 0165 methods
      /// <summary>
      /// OraBuildClause is the only node in this group routed to the Clause handlers; every other
      /// node here goes to a refresh, column-element or Compound category.
      /// </summary>
      [DelegateRequest(1, 165, VisitorRequest.Visit)]
      protected virtual void VisitBuildClause(OraBuildClause node, TContext ctx) { VisitClause(node, ctx); }

      /// <summary>
      /// Before-children stage, forwarded to BeforeChildrenClause.
      /// </summary>
      [DelegateRequest(1, 165, VisitorRequest.BeforeChildren)]
      protected virtual void BeforeChildrenBuildClause(OraBuildClause node, TContext ctx) { BeforeChildrenClause(node, ctx); }

      /// <summary>
      /// After-children stage, forwarded to AfterChildrenClause.
      /// </summary>
      [DelegateRequest(1, 165, VisitorRequest.AfterChildren)]
      protected virtual void AfterChildrenBuildClause(OraBuildClause node, TContext ctx) { AfterChildrenClause(node, ctx); }

      /// <summary>
      /// Entry stage for OraBuildClause.
      /// </summary>
      [DelegateRequest(1, 165, VisitorRequest.EnterNode)]
      protected virtual void EnterNodeBuildClause(OraBuildClause node, TContext ctx) { EnterNodeClause(node, ctx); }

      /// <summary>
      /// Exit stage, paired with the entry stage above.
      /// </summary>
      [DelegateRequest(1, 165, VisitorRequest.ExitNode)]
      protected virtual void ExitNodeBuildClause(OraBuildClause node, TContext ctx) { ExitNodeClause(node, ctx); }
      #endregion

      #region Request 0166 methods
      /// <summary>
      /// OraMaterializedViewColumnAlias goes to the MaterializedViewColumnElement handlers, which
      /// it shares with OraMaterializedViewScopedTableRefConstraint in request 171.
      /// </summary>
      [DelegateRequest(1, 166, VisitorRequest.Visit)]
      protected virtual void VisitMaterializedViewColumnAlias(OraMaterializedViewColumnAlias node, TContext ctx) { VisitMaterializedViewColumnElement(node, ctx); }

      /// <summary>
      /// Before-children stage, forwarded to the column-element category.
      /// </summary>
      [DelegateRequest(1, 166, VisitorRequest.BeforeChildren)]
      protected virtual void BeforeChildrenMaterializedViewColumnAlias(OraMaterializedViewColumnAlias node, TContext ctx) { BeforeChildrenMaterializedViewColumnElement(node, ctx); }

      /// <summary>
      /// After-children stage, forwarded to the column-element category.
      /// </summary>
      [DelegateRequest(1, 166, VisitorRequest.AfterChildren)]
      protected virtual void AfterChildrenMaterializedViewColumnAlias(OraMaterializedViewColumnAlias node, TContext ctx) { AfterChildrenMaterializedViewColumnElement(node, ctx); }

      /// <summary>
      /// Entry stage for the column alias node.
      /// </summary>
      [DelegateRequest(1, 166, VisitorRequest.EnterNode)]
      protected virtual void EnterNodeMaterializedViewColumnAlias(OraMaterializedViewColumnAlias node, TContext ctx) { EnterNodeMaterializedViewColumnElement(node, ctx); }

      /// <summary>
      /// Exit stage, paired with the entry stage above.
      /// </summary>
      [DelegateRequest(1, 166, VisitorRequest.ExitNode)]
      protected virtual void ExitNodeMaterializedViewColumnAlias(OraMaterializedViewColumnAlias node, TContext ctx) { ExitNodeMaterializedViewColumnElement(node, ctx); }
      #endregion

      #region Request 0167 methods
      /// <summary>
      /// The element list is routed to Compound, not to MaterializedViewColumnElement. The list
      /// node and the element nodes inside it therefore reach different default handlers.
      /// </summary>
      [DelegateRequest(1, 167, VisitorRequest.Visit)]
      protected virtual void VisitMaterializedViewColumnElementList(OraMaterializedViewColumnElementList node, TContext ctx) { VisitCompound(node, ctx); }

      /// <summary>
      /// Before-children stage for the list, forwarded to BeforeChildrenCompound.
      /// </summary>
      [DelegateRequest(1, 167, VisitorRequest.BeforeChildren)]
      protected virtual void BeforeChildrenMaterializedViewColumnElementList(OraMaterializedViewColumnElementList node, TContext ctx) { BeforeChildrenCompound(node, ctx); }

      /// <summary>
      /// After-children stage for the list, forwarded to AfterChildrenCompound.
      /// </summary>
      [DelegateRequest(1, 167, VisitorRequest.AfterChildren)]
      protected virtual void AfterChildrenMaterializedViewColumnElementList(OraMaterializedViewColumnElementList node, TContext ctx) { AfterChildrenCompound(node, ctx); }

      /// <summary>
      /// Entry stage for the list node.
      /// </summary>
      [DelegateRequest(1, 167, VisitorRequest.EnterNode)]
      protected virtual void EnterNodeMaterializedViewColumnElementList(OraMaterializedViewColumnElementList node, TContext ctx) { EnterNodeCompound(node, ctx); }

      /// <summary>
      /// Exit stage, paired with the entry stage above.
      /// </summary>
      [DelegateRequest(1, 167, VisitorRequest.ExitNode)]
      protected virtual void ExitNodeMaterializedViewColumnElementList(OraMaterializedViewColumnElementList node, TContext ctx) { ExitNodeCompound(node, ctx); }
      #endregion

      #region Request 0168 methods
      /// <summary>
      /// OraMaterializedViewEnableDisableClause is handled as a plain Compound at every stage of
      /// request 168.
      /// </summary>
      [DelegateRequest(1, 168, VisitorRequest.Visit)]
      protected virtual void VisitMaterializedViewEnableDisableClause(OraMaterializedViewEnableDisableClause node, TContext ctx) { VisitCompound(node, ctx); }

      /// <summary>
      /// Before-children stage, forwarded to BeforeChildrenCompound.
      /// </summary>
      [DelegateRequest(1, 168, VisitorRequest.BeforeChildren)]
      protected virtual void BeforeChildrenMaterializedViewEnableDisableClause(OraMaterializedViewEnableDisableClause node, TContext ctx) { BeforeChildrenCompound(node, ctx); }

      /// <summary>
      /// After-children stage, forwarded to AfterChildrenCompound.
      /// </summary>
      [DelegateRequest(1, 168, VisitorRequest.AfterChildren)]
      protected virtual void AfterChildrenMaterializedViewEnableDisableClause(OraMaterializedViewEnableDisableClause node, TContext ctx) { AfterChildrenCompound(node, ctx); }

      /// <summary>
      /// Entry stage for the enable/disable clause.
      /// </summary>
      [DelegateRequest(1, 168, VisitorRequest.EnterNode)]
      protected virtual void EnterNodeMaterializedViewEnableDisableClause(OraMaterializedViewEnableDisableClause node, TContext ctx) { EnterNodeCompound(node, ctx); }

      /// <summary>
      /// Exit stage, paired with the entry stage above.
      /// </summary>
      [DelegateRequest(1, 168, VisitorRequest.ExitNode)]
      protected virtual void ExitNodeMaterializedViewEnableDisableClause(OraMaterializedViewEnableDisableClause node, TContext ctx) { ExitNodeCompound(node, ctx); }
      #endregion

      #region Request 0169 methods
      /// <summary>
      /// OraMaterializedViewForUpdateClause is handled as a plain Compound at every stage of
      /// request 169.
      /// </summary>
      [DelegateRequest(1, 169, VisitorRequest.Visit)]
      protected virtual void VisitMaterializedViewForUpdateClause(OraMaterializedViewForUpdateClause node, TContext ctx) { VisitCompound(node, ctx); }

      /// <summary>
      /// Before-children stage, forwarded to BeforeChildrenCompound.
      /// </summary>
      [DelegateRequest(1, 169, VisitorRequest.BeforeChildren)]
      protected virtual void BeforeChildrenMaterializedViewForUpdateClause(OraMaterializedViewForUpdateClause node, TContext ctx) { BeforeChildrenCompound(node, ctx); }

      /// <summary>
      /// After-children stage, forwarded to AfterChildrenCompound.
      /// </summary>
      [DelegateRequest(1, 169, VisitorRequest.AfterChildren)]
      protected virtual void AfterChildrenMaterializedViewForUpdateClause(OraMaterializedViewForUpdateClause node, TContext ctx) { AfterChildrenCompound(node, ctx); }

      /// <summary>
      /// Entry stage for the for-update clause.
      /// </summary>
      [DelegateRequest(1, 169, VisitorRequest.EnterNode)]
      protected virtual void EnterNodeMaterializedViewForUpdateClause(OraMaterializedViewForUpdateClause node, TContext ctx) { EnterNodeCompound(node, ctx); }

      /// <summary>
      /// Exit stage, paired with the entry stage above.
      /// </summary>
      [DelegateRequest(1, 169, VisitorRequest.ExitNode)]
      protected virtual void ExitNodeMaterializedViewForUpdateClause(OraMaterializedViewForUpdateClause node, TContext ctx) { ExitNodeCompound(node, ctx); }
      #endregion

      #region Request 0170 methods
      /// <summary>
      /// OraMaterializedViewIndexClause is handled as a plain Compound at every stage of request
      /// 170.
      /// </summary>
      [DelegateRequest(1, 170, VisitorRequest.Visit)]
      protected virtual void VisitMaterializedViewIndexClause(OraMaterializedViewIndexClause node, TContext ctx) { VisitCompound(node, ctx); }

      /// <summary>
      /// Before-children stage, forwarded to BeforeChildrenCompound.
      /// </summary>
      [DelegateRequest(1, 170, VisitorRequest.BeforeChildren)]
      protected virtual void BeforeChildrenMaterializedViewIndexClause(OraMaterializedViewIndexClause node, TContext ctx) { BeforeChildrenCompound(node, ctx); }

      /// <summary>
      /// After-children stage, forwarded to AfterChildrenCompound.
      /// </summary>
      [DelegateRequest(1, 170, VisitorRequest.AfterChildren)]
      protected virtual void AfterChildrenMaterializedViewIndexClause(OraMaterializedViewIndexClause node, TContext ctx) { AfterChildrenCompound(node, ctx); }

      /// <summary>
      /// Entry stage for the index clause.
      /// </summary>
      [DelegateRequest(1, 170, VisitorRequest.EnterNode)]
      protected virtual void EnterNodeMaterializedViewIndexClause(OraMaterializedViewIndexClause node, TContext ctx) { EnterNodeCompound(node, ctx); }

      /// <summary>
      /// Exit stage, paired with the entry stage above.
      /// </summary>
      [DelegateRequest(1, 170, VisitorRequest.ExitNode)]
      protected virtual void ExitNodeMaterializedViewIndexClause(OraMaterializedViewIndexClause node, TContext ctx) { ExitNodeCompound(node, ctx); }
      #endregion

      #region Request 0171 methods
      /// <summary>
      /// Shares the MaterializedViewColumnElement handlers with the column alias of request 166, so
      /// a change to that category affects both node types.
      /// </summary>
      [DelegateRequest(1, 171, VisitorRequest.Visit)]
      protected virtual void VisitMaterializedViewScopedTableRefConstraint(OraMaterializedViewScopedTableRefConstraint node, TContext ctx) { VisitMaterializedViewColumnElement(node, ctx); }

      /// <summary>
      /// Before-children stage, forwarded to the column-element category.
      /// </summary>
      [DelegateRequest(1, 171, VisitorRequest.BeforeChildren)]
      protected virtual void BeforeChildrenMaterializedViewScopedTableRefConstraint(OraMaterializedViewScopedTableRefConstraint node, TContext ctx) { BeforeChildrenMaterializedViewColumnElement(node, ctx); }

      /// <summary>
      /// After-children stage, forwarded to the column-element category.
      /// </summary>
      [DelegateRequest(1, 171, VisitorRequest.AfterChildren)]
      protected virtual void AfterChildrenMaterializedViewScopedTableRefConstraint(OraMaterializedViewScopedTableRefConstraint node, TContext ctx) { AfterChildrenMaterializedViewColumnElement(node, ctx); }

      /// <summary>
      /// Entry stage for the scoped table-ref constraint.
      /// </summary>
      [DelegateRequest(1, 171, VisitorRequest.EnterNode)]
      protected virtual void EnterNodeMaterializedViewScopedTableRefConstraint(OraMaterializedViewScopedTableRefConstraint node, TContext ctx) { EnterNodeMaterializedViewColumnElement(node, ctx); }

      /// <summary>
      /// Exit stage, paired with the entry stage above.
      /// </summary>
      [DelegateRequest(1, 171, VisitorRequest.ExitNode)]
      protected virtual void ExitNodeMaterializedViewScopedTableRefConstraint(OraMaterializedViewScopedTableRefConstraint node, TContext ctx) { ExitNodeMaterializedViewColumnElement(node, ctx); }
      #endregion

      #region Request 0172 methods
      /// <summary>
      /// OraOfObjectTypeClause is handled as a plain Compound at every stage of request 172.
      /// </summary>
      [DelegateRequest(1, 172, VisitorRequest.Visit)]
      protected virtual void VisitOfObjectTypeClause(OraOfObjectTypeClause node, TContext ctx) { VisitCompound(node, ctx); }

      /// <summary>
      /// Before-children stage, forwarded to BeforeChildrenCompound.
      /// </summary>
      [DelegateRequest(1, 172, VisitorRequest.BeforeChildren)]
      protected virtual void BeforeChildrenOfObjectTypeClause(OraOfObjectTypeClause node, TContext ctx) { BeforeChildrenCompound(node, ctx); }

      /// <summary>
      /// After-children stage, forwarded to AfterChildrenCompound.
      /// </summary>
      [DelegateRequest(1, 172, VisitorRequest.AfterChildren)]
      protected virtual void AfterChildrenOfObjectTypeClause(OraOfObjectTypeClause node, TContext ctx) { AfterChildrenCompound(node, ctx); }

      /// <summary>
      /// Entry stage for the object-type clause.
      /// </summary>
      [DelegateRequest(1, 172, VisitorRequest.EnterNode)]
      protected virtual void EnterNodeOfObjectTypeClause(OraOfObjectTypeClause node, TContext ctx) { EnterNodeCompound(node, ctx); }

      /// <summary>
      /// Exit stage, paired with the entry stage above.
      /// </summary>
      [DelegateRequest(1, 172, VisitorRequest.ExitNode)]
      protected virtual void ExitNodeOfObjectTypeClause(OraOfObjectTypeClause node, TContext ctx) { ExitNodeCompound(node, ctx); }
      #endregion

      #region Request 0173 methods
      /// <summary>
      /// OraOnPrebuiltTableClause gets Compound handling; request 173 declares only the Visit and
      /// BeforeChildren stages, both forwarding to the Compound category.
      /// </summary>
      [DelegateRequest(1, 173, VisitorRequest.Visit)]
      protected virtual void VisitOnPrebuiltTableClause(OraOnPrebuiltTableClause node, TContext ctx) { VisitCompound(node, ctx); }

      /// <summary>
      /// Before-children stage for the prebuilt-table clause, forwarded to BeforeChildrenCompound
      /// like its Visit stage.
      /// </summary>
      [DelegateRequest(1, 173, VisitorRequest.BeforeChildren)]
      protected virtual void BeforeChildrenOnPrebuiltTableClause(OraOnPrebuiltTableClause node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
      #endregion
   }
}
