/*
 * Routes visitor callbacks for a set of SQL syntax node types to the callbacks of broader node
 * kinds, so that one override of a general handler can cover a whole family of nodes. Every method
 * here takes a node and a context and carries a DelegateRequest attribute with a number and a
 * VisitorRequest kind. Each passes both arguments unchanged to the handler of the same kind for a
 * more general node: FetchOrientation, FetchTarget, Stat, FetchStatementAction, Keyword,
 * ForKeywordTime, SelectBodyClause, TableFactor, JoinElement or Compound. Handlers for one node
 * type share one attribute number. No method here reads or writes a field; ctx is the only value
 * carried from call to call.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition.Hosting;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
    public abstract partial class SqlDelegateProvider<TContext> : DelegateProviderBase<TContext> {

        /// <summary>
        /// SqlCursorFetchOrientation goes straight to the Compound handlers with no narrower kind
        /// in between. An override of BeforeChildrenCompound therefore also runs for this node,
        /// unless a subclass overrides this method without calling base.
        /// </summary>
        [DelegateRequest(0, 273, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCursorFetchOrientation(Miberia.AnsiSql.AST.SqlCursorFetchOrientation node, TContext ctx) {
			BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// This mirrors the BeforeChildren handler above and shares its number 273. If only one of
        /// the pair were sent to a different base kind, a base pair that expects both calls for one
        /// node would receive only half of them.
        /// </summary>
        [DelegateRequest(0, 273, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCursorFetchOrientation(Miberia.AnsiSql.AST.SqlCursorFetchOrientation node, TContext ctx) {
			AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// EnterNode and ExitNode form a second pair under 273 and follow the same rule as the
        /// children pair: both reach Compound, so enter and exit stay balanced in the base
        /// handlers.
        /// </summary>
        [DelegateRequest(0, 273, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCursorFetchOrientation(Miberia.AnsiSql.AST.SqlCursorFetchOrientation node, TContext ctx) {
			EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// Keep this target in step with EnterNodeCursorFetchOrientation above; the two are meant
        /// to bracket the same node in the same base handler family.
        /// </summary>
        [DelegateRequest(0, 273, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCursorFetchOrientation(Miberia.AnsiSql.AST.SqlCursorFetchOrientation node, TContext ctx) {
			ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// The fetch node types use numbers 274 to 280, with FetchName at 277 between them. All of
        /// them except FetchName forward to the FetchOrientation handlers, so overriding
        /// VisitFetchOrientation changes the behaviour for All, First, Last, Next, Prior and
        /// Reference at once.
        /// </summary>
        [DelegateRequest(0, 274, VisitorRequest.Visit)]
        protected virtual void VisitFetchAll(Miberia.AnsiSql.AST.SqlFetchAll node, TContext ctx) {
			VisitFetchOrientation(node, ctx);
        }

        /// <summary>
        /// Because FetchAll has its own number, a subclass can override just this method to treat
        /// it apart from the other orientations; calling base from that override keeps the shared
        /// FetchOrientation behaviour as well.
        /// </summary>
        [DelegateRequest(0, 274, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFetchAll(Miberia.AnsiSql.AST.SqlFetchAll node, TContext ctx) {
			BeforeChildrenFetchOrientation(node, ctx);
        }

        /// <summary>
        /// Same forwarding as BeforeChildrenFetchAll, so a base handler sees both the before and
        /// after calls for a SqlFetchAll node.
        /// </summary>
        [DelegateRequest(0, 274, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFetchAll(Miberia.AnsiSql.AST.SqlFetchAll node, TContext ctx) {
			AfterChildrenFetchOrientation(node, ctx);
        }

        /// <summary>
        /// Passes the node and ctx unchanged to the orientation-level enter handler; nothing about
        /// FetchAll is recorded here.
        /// </summary>
        [DelegateRequest(0, 274, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFetchAll(Miberia.AnsiSql.AST.SqlFetchAll node, TContext ctx) {
			EnterNodeFetchOrientation(node, ctx);
        }

        [DelegateRequest(0, 274, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFetchAll(Miberia.AnsiSql.AST.SqlFetchAll node, TContext ctx) {
			ExitNodeFetchOrientation(node, ctx);
        }

        /// <summary>
        /// FetchFirst, number 275, follows the same pattern as FetchAll: each of its five handlers
        /// forwards to the FetchOrientation handler of the matching kind.
        /// </summary>
        [DelegateRequest(0, 275, VisitorRequest.Visit)]
        protected virtual void VisitFetchFirst(Miberia.AnsiSql.AST.SqlFetchFirst node, TContext ctx) {
			VisitFetchOrientation(node, ctx);
        }

        /// <summary>
        /// Overriding this method alone changes only the before-children step for SqlFetchFirst;
        /// the other four kinds still reach FetchOrientation.
        /// </summary>
        [DelegateRequest(0, 275, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFetchFirst(Miberia.AnsiSql.AST.SqlFetchFirst node, TContext ctx) {
			BeforeChildrenFetchOrientation(node, ctx);
        }

        [DelegateRequest(0, 275, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFetchFirst(Miberia.AnsiSql.AST.SqlFetchFirst node, TContext ctx) {
			AfterChildrenFetchOrientation(node, ctx);
        }

        [DelegateRequest(0, 275, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFetchFirst(Miberia.AnsiSql.AST.SqlFetchFirst node, TContext ctx) {
			EnterNodeFetchOrientation(node, ctx);
        }

        [DelegateRequest(0, 275, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFetchFirst(Miberia.AnsiSql.AST.SqlFetchFirst node, TContext ctx) {
			ExitNodeFetchOrientation(node, ctx);
        }

        /// <summary>
        /// FetchLast, number 276, is routed like the other orientations. Example: a call to
        /// VisitFetchLast with a node and ctx calls VisitFetchOrientation with those same two
        /// arguments and returns nothing further.
        /// </summary>
        [DelegateRequest(0, 276, VisitorRequest.Visit)]
        protected virtual void VisitFetchLast(Miberia.AnsiSql.AST.SqlFetchLast node, TContext ctx) {
			VisitFetchOrientation(node, ctx);
        }

        [DelegateRequest(0, 276, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFetchLast(Miberia.AnsiSql.AST.SqlFetchLast node, TContext ctx) {
			BeforeChildrenFetchOrientation(node, ctx);
        }

        [DelegateRequest(0, 276, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFetchLast(Miberia.AnsiSql.AST.SqlFetchLast node, TContext ctx) {
			AfterChildrenFetchOrientation(node, ctx);
        }

        /// <summary>
        /// Enter and exit for SqlFetchLast reach the FetchOrientation enter and exit handlers,
        /// matching the children pair above.
        /// </summary>
        [DelegateRequest(0, 276, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFetchLast(Miberia.AnsiSql.AST.SqlFetchLast node, TContext ctx) {
			EnterNodeFetchOrientation(node, ctx);
        }

        [DelegateRequest(0, 276, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFetchLast(Miberia.AnsiSql.AST.SqlFetchLast node, TContext ctx) {
			ExitNodeFetchOrientation(node, ctx);
        }

        /// <summary>
        /// Unlike its neighbours, SqlFetchName is routed to the FetchTarget handlers, not to
        /// FetchOrientation. Overrides of the orientation handlers do not see this node, so logic
        /// that must run for every fetch node needs overrides in both families.
        /// </summary>
        [DelegateRequest(0, 277, VisitorRequest.Visit)]
        protected virtual void VisitFetchName(Miberia.AnsiSql.AST.SqlFetchName node, TContext ctx) {
			VisitFetchTarget(node, ctx);
        }

        /// <summary>
        /// Keeps the FetchTarget routing for the before-children step too; switching only one of
        /// the five handlers to FetchOrientation would split this node's calls across two unrelated
        /// base families.
        /// </summary>
        [DelegateRequest(0, 277, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFetchName(Miberia.AnsiSql.AST.SqlFetchName node, TContext ctx) {
			BeforeChildrenFetchTarget(node, ctx);
        }

        [DelegateRequest(0, 277, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFetchName(Miberia.AnsiSql.AST.SqlFetchName node, TContext ctx) {
			AfterChildrenFetchTarget(node, ctx);
        }

        [DelegateRequest(0, 277, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFetchName(Miberia.AnsiSql.AST.SqlFetchName node, TContext ctx) {
			EnterNodeFetchTarget(node, ctx);
        }

        /// <summary>
        /// The exit step also goes to FetchTarget, so enter and exit for SqlFetchName land in the
        /// same family.
        /// </summary>
        [DelegateRequest(0, 277, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFetchName(Miberia.AnsiSql.AST.SqlFetchName node, TContext ctx) {
			ExitNodeFetchTarget(node, ctx);
        }

        /// <summary>
        /// FetchNext, number 278, resumes the FetchOrientation routing after the FetchName
        /// exception at 277.
        /// </summary>
        [DelegateRequest(0, 278, VisitorRequest.Visit)]
        protected virtual void VisitFetchNext(Miberia.AnsiSql.AST.SqlFetchNext node, TContext ctx) {
			VisitFetchOrientation(node, ctx);
        }

        [DelegateRequest(0, 278, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFetchNext(Miberia.AnsiSql.AST.SqlFetchNext node, TContext ctx) {
			BeforeChildrenFetchOrientation(node, ctx);
        }

        [DelegateRequest(0, 278, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFetchNext(Miberia.AnsiSql.AST.SqlFetchNext node, TContext ctx) {
			AfterChildrenFetchOrientation(node, ctx);
        }

        [DelegateRequest(0, 278, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFetchNext(Miberia.AnsiSql.AST.SqlFetchNext node, TContext ctx) {
			EnterNodeFetchOrientation(node, ctx);
        }

        [DelegateRequest(0, 278, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFetchNext(Miberia.AnsiSql.AST.SqlFetchNext node, TContext ctx) {
			ExitNodeFetchOrientation(node, ctx);
        }

        /// <summary>
        /// FetchPrior, number 279, forwards to FetchOrientation. If a subclass overrides
        /// VisitFetchPrior without calling base, VisitFetchOrientation is not reached for
        /// SqlFetchPrior nodes, while the other orientations are unaffected.
        /// </summary>
        [DelegateRequest(0, 279, VisitorRequest.Visit)]
        protected virtual void VisitFetchPrior(Miberia.AnsiSql.AST.SqlFetchPrior node, TContext ctx) {
			VisitFetchOrientation(node, ctx);
        }

        [DelegateRequest(0, 279, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFetchPrior(Miberia.AnsiSql.AST.SqlFetchPrior node, TContext ctx) {
			BeforeChildrenFetchOrientation(node, ctx);
        }

        [DelegateRequest(0, 279, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFetchPrior(Miberia.AnsiSql.AST.SqlFetchPrior node, TContext ctx) {
			AfterChildrenFetchOrientation(node, ctx);
        }

        [DelegateRequest(0, 279, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFetchPrior(Miberia.AnsiSql.AST.SqlFetchPrior node, TContext ctx) {
			EnterNodeFetchOrientation(node, ctx);
        }

        [DelegateRequest(0, 279, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFetchPrior(Miberia.AnsiSql.AST.SqlFetchPrior node, TContext ctx) {
			ExitNodeFetchOrientation(node, ctx);
        }

        /// <summary>
        /// FetchReference, number 280, is the last of the orientation group and is routed the same
        /// way as First, Last, Next and Prior.
        /// </summary>
        [DelegateRequest(0, 280, VisitorRequest.Visit)]
        protected virtual void VisitFetchReference(Miberia.AnsiSql.AST.SqlFetchReference node, TContext ctx) {
			VisitFetchOrientation(node, ctx);
        }

        [DelegateRequest(0, 280, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFetchReference(Miberia.AnsiSql.AST.SqlFetchReference node, TContext ctx) {
			BeforeChildrenFetchOrientation(node, ctx);
        }

        [DelegateRequest(0, 280, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFetchReference(Miberia.AnsiSql.AST.SqlFetchReference node, TContext ctx) {
			AfterChildrenFetchOrientation(node, ctx);
        }

        [DelegateRequest(0, 280, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFetchReference(Miberia.AnsiSql.AST.SqlFetchReference node, TContext ctx) {
			EnterNodeFetchOrientation(node, ctx);
        }

        [DelegateRequest(0, 280, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFetchReference(Miberia.AnsiSql.AST.SqlFetchReference node, TContext ctx) {
			ExitNodeFetchOrientation(node, ctx);
        }

        /// <summary>
        /// The fetch statement as a whole is routed to the Stat handlers, so it is handled like any
        /// other statement node. This method passes only the statement node; it calls none of the
        /// orientation or target handlers itself.
        /// </summary>
        [DelegateRequest(0, 281, VisitorRequest.Visit)]
        protected virtual void VisitFetchStatement(Miberia.AnsiSql.AST.SqlFetchStatement node, TContext ctx) {
			VisitStat(node, ctx);
        }

        /// <summary>
        /// Before-children for the statement reaches BeforeChildrenStat; an override there runs for
        /// this node and every other node routed to Stat.
        /// </summary>
        [DelegateRequest(0, 281, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFetchStatement(Miberia.AnsiSql.AST.SqlFetchStatement node, TContext ctx) {
			BeforeChildrenStat(node, ctx);
        }

        [DelegateRequest(0, 281, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFetchStatement(Miberia.AnsiSql.AST.SqlFetchStatement node, TContext ctx) {
			AfterChildrenStat(node, ctx);
        }

        [DelegateRequest(0, 281, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFetchStatement(Miberia.AnsiSql.AST.SqlFetchStatement node, TContext ctx) {
			EnterNodeStat(node, ctx);
        }

        [DelegateRequest(0, 281, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFetchStatement(Miberia.AnsiSql.AST.SqlFetchStatement node, TContext ctx) {
			ExitNodeStat(node, ctx);
        }

        /// <summary>
        /// SqlFetchStatementInto is routed to the FetchStatementAction handlers, one level more
        /// specific than Stat, so handling shared by fetch actions can sit in those handlers
        /// without touching statement-level code.
        /// </summary>
        [DelegateRequest(0, 282, VisitorRequest.Visit)]
        protected virtual void VisitFetchStatementInto(Miberia.AnsiSql.AST.SqlFetchStatementInto node, TContext ctx) {
			VisitFetchStatementAction(node, ctx);
        }

        /// <summary>
        /// Matches the Visit routing above: all five SqlFetchStatementInto handlers go to the
        /// FetchStatementAction family.
        /// </summary>
        [DelegateRequest(0, 282, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFetchStatementInto(Miberia.AnsiSql.AST.SqlFetchStatementInto node, TContext ctx) {
			BeforeChildrenFetchStatementAction(node, ctx);
        }

        [DelegateRequest(0, 282, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFetchStatementInto(Miberia.AnsiSql.AST.SqlFetchStatementInto node, TContext ctx) {
			AfterChildrenFetchStatementAction(node, ctx);
        }

        [DelegateRequest(0, 282, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFetchStatementInto(Miberia.AnsiSql.AST.SqlFetchStatementInto node, TContext ctx) {
			EnterNodeFetchStatementAction(node, ctx);
        }

        [DelegateRequest(0, 282, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFetchStatementInto(Miberia.AnsiSql.AST.SqlFetchStatementInto node, TContext ctx) {
			ExitNodeFetchStatementAction(node, ctx);
        }

        /// <summary>
        /// The five SqlAsymmetricSymmetricKeyword handlers carry number 964 rather than a number in
        /// the 273 to 290 run used by the other types here. The attribute value groups them, not
        /// their place in the file, and they forward to the Keyword handlers.
        /// </summary>
        [DelegateRequest(0, 964, VisitorRequest.Visit)]
        protected virtual void VisitAsymmetricSymmetricKeyword(Miberia.AnsiSql.AST.SqlAsymmetricSymmetricKeyword node, TContext ctx) {
			VisitKeyword(node, ctx);
        }

        /// <summary>
        /// A keyword node reaches the general Keyword handlers here, so an override of
        /// BeforeChildrenKeyword affects this node too unless this method is overridden without
        /// calling base.
        /// </summary>
        [DelegateRequest(0, 964, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAsymmetricSymmetricKeyword(Miberia.AnsiSql.AST.SqlAsymmetricSymmetricKeyword node, TContext ctx) {
			BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(0, 964, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAsymmetricSymmetricKeyword(Miberia.AnsiSql.AST.SqlAsymmetricSymmetricKeyword node, TContext ctx) {
			AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(0, 964, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAsymmetricSymmetricKeyword(Miberia.AnsiSql.AST.SqlAsymmetricSymmetricKeyword node, TContext ctx) {
			EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(0, 964, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAsymmetricSymmetricKeyword(Miberia.AnsiSql.AST.SqlAsymmetricSymmetricKeyword node, TContext ctx) {
			ExitNodeKeyword(node, ctx);
        }

        /// <summary>
        /// The three period forms As, Between and From, numbers 283 to 285, all forward to the
        /// ForKeywordTime handlers. Overriding VisitForKeywordTime covers all three, while
        /// overriding one of these methods changes just that form.
        /// </summary>
        [DelegateRequest(0, 283, VisitorRequest.Visit)]
        protected virtual void VisitForKeywordPeriodAs(Miberia.AnsiSql.AST.SqlForKeywordPeriodAs node, TContext ctx) {
			VisitForKeywordTime(node, ctx);
        }

        [DelegateRequest(0, 283, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenForKeywordPeriodAs(Miberia.AnsiSql.AST.SqlForKeywordPeriodAs node, TContext ctx) {
			BeforeChildrenForKeywordTime(node, ctx);
        }

        [DelegateRequest(0, 283, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenForKeywordPeriodAs(Miberia.AnsiSql.AST.SqlForKeywordPeriodAs node, TContext ctx) {
			AfterChildrenForKeywordTime(node, ctx);
        }

        [DelegateRequest(0, 283, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeForKeywordPeriodAs(Miberia.AnsiSql.AST.SqlForKeywordPeriodAs node, TContext ctx) {
			EnterNodeForKeywordTime(node, ctx);
        }

        [DelegateRequest(0, 283, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeForKeywordPeriodAs(Miberia.AnsiSql.AST.SqlForKeywordPeriodAs node, TContext ctx) {
			ExitNodeForKeywordTime(node, ctx);
        }

        /// <summary>
        /// Between is routed like As and From, so all three period forms share the same base
        /// behaviour by default.
        /// </summary>
        [DelegateRequest(0, 284, VisitorRequest.Visit)]
        protected virtual void VisitForKeywordPeriodBetween(Miberia.AnsiSql.AST.SqlForKeywordPeriodBetween node, TContext ctx) {
			VisitForKeywordTime(node, ctx);
        }

        [DelegateRequest(0, 284, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenForKeywordPeriodBetween(Miberia.AnsiSql.AST.SqlForKeywordPeriodBetween node, TContext ctx) {
			BeforeChildrenForKeywordTime(node, ctx);
        }

        [DelegateRequest(0, 284, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenForKeywordPeriodBetween(Miberia.AnsiSql.AST.SqlForKeywordPeriodBetween node, TContext ctx) {
			AfterChildrenForKeywordTime(node, ctx);
        }

        [DelegateRequest(0, 284, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeForKeywordPeriodBetween(Miberia.AnsiSql.AST.SqlForKeywordPeriodBetween node, TContext ctx) {
			EnterNodeForKeywordTime(node, ctx);
        }

        [DelegateRequest(0, 284, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeForKeywordPeriodBetween(Miberia.AnsiSql.AST.SqlForKeywordPeriodBetween node, TContext ctx) {
			ExitNodeForKeywordTime(node, ctx);
        }

        /// <summary>
        /// From, number 285, completes the period group with the same ForKeywordTime routing for
        /// every request kind.
        /// </summary>
        [DelegateRequest(0, 285, VisitorRequest.Visit)]
        protected virtual void VisitForKeywordPeriodFrom(Miberia.AnsiSql.AST.SqlForKeywordPeriodFrom node, TContext ctx) {
			VisitForKeywordTime(node, ctx);
        }

        [DelegateRequest(0, 285, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenForKeywordPeriodFrom(Miberia.AnsiSql.AST.SqlForKeywordPeriodFrom node, TContext ctx) {
			BeforeChildrenForKeywordTime(node, ctx);
        }

        [DelegateRequest(0, 285, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenForKeywordPeriodFrom(Miberia.AnsiSql.AST.SqlForKeywordPeriodFrom node, TContext ctx) {
			AfterChildrenForKeywordTime(node, ctx);
        }

        [DelegateRequest(0, 285, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeForKeywordPeriodFrom(Miberia.AnsiSql.AST.SqlForKeywordPeriodFrom node, TContext ctx) {
			EnterNodeForKeywordTime(node, ctx);
        }

        [DelegateRequest(0, 285, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeForKeywordPeriodFrom(Miberia.AnsiSql.AST.SqlForKeywordPeriodFrom node, TContext ctx) {
			ExitNodeForKeywordTime(node, ctx);
        }

        /// <summary>
        /// SqlFromClause is sent to the SelectBodyClause handlers, so the FROM clause shares
        /// whatever those handlers do for the other clauses of a select body.
        /// </summary>
        [DelegateRequest(0, 286, VisitorRequest.Visit)]
        protected virtual void VisitFromClause(Miberia.AnsiSql.AST.SqlFromClause node, TContext ctx) {
			VisitSelectBodyClause(node, ctx);
        }

        /// <summary>
        /// An override here runs only for the FROM clause; calling base keeps the shared
        /// SelectBodyClause step for it.
        /// </summary>
        [DelegateRequest(0, 286, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFromClause(Miberia.AnsiSql.AST.SqlFromClause node, TContext ctx) {
			BeforeChildrenSelectBodyClause(node, ctx);
        }

        [DelegateRequest(0, 286, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFromClause(Miberia.AnsiSql.AST.SqlFromClause node, TContext ctx) {
			AfterChildrenSelectBodyClause(node, ctx);
        }

        [DelegateRequest(0, 286, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFromClause(Miberia.AnsiSql.AST.SqlFromClause node, TContext ctx) {
			EnterNodeSelectBodyClause(node, ctx);
        }

        [DelegateRequest(0, 286, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFromClause(Miberia.AnsiSql.AST.SqlFromClause node, TContext ctx) {
			ExitNodeSelectBodyClause(node, ctx);
        }

        /// <summary>
        /// SqlCollectionDerivedTableFactor forwards to the TableFactor handlers, so it is handled
        /// like any other table factor unless one of these five methods is overridden.
        /// </summary>
        [DelegateRequest(0, 287, VisitorRequest.Visit)]
        protected virtual void VisitCollectionDerivedTableFactor(Miberia.AnsiSql.AST.SqlCollectionDerivedTableFactor node, TContext ctx) {
			VisitTableFactor(node, ctx);
        }

        [DelegateRequest(0, 287, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCollectionDerivedTableFactor(Miberia.AnsiSql.AST.SqlCollectionDerivedTableFactor node, TContext ctx) {
			BeforeChildrenTableFactor(node, ctx);
        }

        [DelegateRequest(0, 287, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCollectionDerivedTableFactor(Miberia.AnsiSql.AST.SqlCollectionDerivedTableFactor node, TContext ctx) {
			AfterChildrenTableFactor(node, ctx);
        }

        [DelegateRequest(0, 287, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCollectionDerivedTableFactor(Miberia.AnsiSql.AST.SqlCollectionDerivedTableFactor node, TContext ctx) {
			EnterNodeTableFactor(node, ctx);
        }

        [DelegateRequest(0, 287, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCollectionDerivedTableFactor(Miberia.AnsiSql.AST.SqlCollectionDerivedTableFactor node, TContext ctx) {
			ExitNodeTableFactor(node, ctx);
        }

        /// <summary>
        /// SqlCrossJoin and SqlCrossOuterApplyClause, numbers 288 and 289, both forward to the
        /// JoinElement handlers. A JoinElement override therefore reaches both, and separate
        /// behaviour needs an override of the specific method.
        /// </summary>
        [DelegateRequest(0, 288, VisitorRequest.Visit)]
        protected virtual void VisitCrossJoin(Miberia.AnsiSql.AST.SqlCrossJoin node, TContext ctx) {
			VisitJoinElement(node, ctx);
        }

        [DelegateRequest(0, 288, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCrossJoin(Miberia.AnsiSql.AST.SqlCrossJoin node, TContext ctx) {
			BeforeChildrenJoinElement(node, ctx);
        }

        [DelegateRequest(0, 288, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCrossJoin(Miberia.AnsiSql.AST.SqlCrossJoin node, TContext ctx) {
			AfterChildrenJoinElement(node, ctx);
        }

        [DelegateRequest(0, 288, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCrossJoin(Miberia.AnsiSql.AST.SqlCrossJoin node, TContext ctx) {
			EnterNodeJoinElement(node, ctx);
        }

        [DelegateRequest(0, 288, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCrossJoin(Miberia.AnsiSql.AST.SqlCrossJoin node, TContext ctx) {
			ExitNodeJoinElement(node, ctx);
        }

        /// <summary>
        /// The apply clause uses the same JoinElement routing as SqlCrossJoin, so by default both
        /// nodes reach identical base handlers.
        /// </summary>
        [DelegateRequest(0, 289, VisitorRequest.Visit)]
        protected virtual void VisitCrossOuterApplyClause(Miberia.AnsiSql.AST.SqlCrossOuterApplyClause node, TContext ctx) {
			VisitJoinElement(node, ctx);
        }

        [DelegateRequest(0, 289, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCrossOuterApplyClause(Miberia.AnsiSql.AST.SqlCrossOuterApplyClause node, TContext ctx) {
			BeforeChildrenJoinElement(node, ctx);
        }

        [DelegateRequest(0, 289, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCrossOuterApplyClause(Miberia.AnsiSql.AST.SqlCrossOuterApplyClause node, TContext ctx) {
			AfterChildrenJoinElement(node, ctx);
        }

        [DelegateRequest(0, 289, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCrossOuterApplyClause(Miberia.AnsiSql.AST.SqlCrossOuterApplyClause node, TContext ctx) {
			EnterNodeJoinElement(node, ctx);
        }

        [DelegateRequest(0, 289, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCrossOuterApplyClause(Miberia.AnsiSql.AST.SqlCrossOuterApplyClause node, TContext ctx) {
			ExitNodeJoinElement(node, ctx);
        }

        /// <summary>
        /// SqlDataChangeDeltaTable, number 290, goes directly to the Compound handlers, like
        /// SqlCursorFetchOrientation at the top of this class.
        /// </summary>
        [DelegateRequest(0, 290, VisitorRequest.Visit)]
        protected virtual void VisitDataChangeDeltaTable(Miberia.AnsiSql.AST.SqlDataChangeDeltaTable node, TContext ctx) {
			VisitCompound(node, ctx);
        }

        /// <summary>
        /// Before-children for this node reaches BeforeChildrenCompound, the same base handler used
        /// for SqlCursorFetchOrientation.
        /// </summary>
        [DelegateRequest(0, 290, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDataChangeDeltaTable(Miberia.AnsiSql.AST.SqlDataChangeDeltaTable node, TContext ctx) {
			BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// After-children mirrors the before-children handler above, so a Compound handler pair
        /// sees both calls for this node.
        /// </summary>
        [DelegateRequest(0, 290, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDataChangeDeltaTable(Miberia.AnsiSql.AST.SqlDataChangeDeltaTable node, TContext ctx) {
			AfterChildrenCompound(node, ctx);
        }
    }
}
