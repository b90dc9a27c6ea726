/*
 * Supplies default visitor callbacks for a run of AST node types, one method per node type and per
 * VisitorRequest kind, each tagged with a DelegateRequest number that is shared by every callback
 * of the same node type. None of these methods does work of its own: each passes the node and the
 * context unchanged to the matching callback of a broader category, such as the expression,
 * compound, statement, help-table or base help-index handlers. A derived provider can override one
 * narrow callback to special-case a single node type, or override the broad handler to change
 * every node type routed to it at once. The TContext value is only carried through here, so any
 * state the callbacks share lives in the context object the caller supplies.
 */
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Visitor;

namespace Miberia.T12Data.Sql.Ast;

public abstract partial class TdDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
        /// <summary>
        /// Number 495 binds these callbacks to TdNameAsterisk. They route to the ExprOrNameAsterisk
        /// handlers rather than the plain expression handlers, so an override written for that
        /// shared category also takes effect for this node type.
        /// </summary>
        [DelegateRequest(495, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNameAsterisk(TdNameAsterisk node, TContext ctx)
        {
            // The node is passed without a cast, which relies on TdNameAsterisk converting
            // implicitly to the parameter type of EnterNodeExprOrNameAsterisk. If the node's base
            // type changes, this call stops compiling rather than misrouting at run time.
            EnterNodeExprOrNameAsterisk(node, ctx);
        }

        /// <summary>
        /// This is the exit-side twin of the callback above. It must stay routed to the same
        /// category so that any state the ExprOrNameAsterisk handlers set up on entry can be closed
        /// out on exit.
        /// </summary>
        [DelegateRequest(495, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNameAsterisk(TdNameAsterisk node, TContext ctx)
        {
            ExitNodeExprOrNameAsterisk(node, ctx);
        }

        /// <summary>
        /// Number 496 covers TdExprWithNullTreatment, and all five request kinds for it fall
        /// through to the generic expression handlers. Overriding only one of these five changes
        /// that phase for this node type while the other phases keep the generic expression
        /// behaviour.
        /// </summary>
        [DelegateRequest(496, VisitorRequest.Visit)]
        protected virtual void VisitExprWithNullTreatment(TdExprWithNullTreatment node, TContext ctx)
        {
            VisitExpr(node, ctx);
        }

        /// <summary>
        /// This forwards to BeforeChildrenExpr, so whatever the expression category does before a
        /// node's children also happens here unless this method is overridden.
        /// </summary>
        [DelegateRequest(496, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExprWithNullTreatment(TdExprWithNullTreatment node, TContext ctx)
        {
            BeforeChildrenExpr(node, ctx);
        }
        /// <summary>
        /// This is the counterpart of the BeforeChildren callback above, routed to the same
        /// expression category so that the before and after phases stay paired.
        /// </summary>
        [DelegateRequest(496, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExprWithNullTreatment(TdExprWithNullTreatment node, TContext ctx)
        {
            AfterChildrenExpr(node, ctx);
        }

        /// <summary>
        /// This forwards to EnterNodeExpr with the same node and context.
        /// </summary>
        [DelegateRequest(496, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExprWithNullTreatment(TdExprWithNullTreatment node, TContext ctx)
        {
            EnterNodeExpr(node, ctx);
        }

        /// <summary>
        /// The exit phase goes to ExitNodeExpr, which matches the entry routing above.
        /// </summary>
        [DelegateRequest(496, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExprWithNullTreatment(TdExprWithNullTreatment node, TContext ctx)
        {
            ExitNodeExpr(node, ctx);
        }

        /// <summary>
        /// Number 497 covers TdForCurrent, which is grouped with the compound nodes. All five
        /// phases go to the Compound handlers, so overriding those handlers also changes how this
        /// node type is handled.
        /// </summary>
        [DelegateRequest(497, VisitorRequest.Visit)]
        protected virtual void VisitForCurrent(TdForCurrent node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(497, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenForCurrent(TdForCurrent node, TContext ctx)
        {
            // Overriding this single method lets a subclass act before the children of a
            // TdForCurrent node only, without touching other compound nodes.
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(497, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenForCurrent(TdForCurrent node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(497, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeForCurrent(TdForCurrent node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(497, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeForCurrent(TdForCurrent node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Number 498 covers TdForeignTable, which uses the same compound routing as the groups
        /// around it. A change made to the Compound handlers therefore reaches this node type and
        /// its neighbours 497, 499 and 500 together.
        /// </summary>
        [DelegateRequest(498, VisitorRequest.Visit)]
        protected virtual void VisitForeignTable(TdForeignTable node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(498, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenForeignTable(TdForeignTable node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(498, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenForeignTable(TdForeignTable node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(498, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeForeignTable(TdForeignTable node, TContext ctx)
        {
            // This forwards to EnterNodeCompound with the same node and context.
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(498, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeForeignTable(TdForeignTable node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Number 499 covers TdForeignTableSubquery, which is also routed to the Compound handlers
        /// in every phase.
        /// </summary>
        [DelegateRequest(499, VisitorRequest.Visit)]
        protected virtual void VisitForeignTableSubquery(TdForeignTableSubquery node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(499, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenForeignTableSubquery(TdForeignTableSubquery node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(499, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenForeignTableSubquery(TdForeignTableSubquery node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(499, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeForeignTableSubquery(TdForeignTableSubquery node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(499, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeForeignTableSubquery(TdForeignTableSubquery node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Number 500 covers TdForeignTableSubqueryOrName. These callbacks do not inspect which
        /// form the node holds; both forms reach the same Compound handlers, and any distinction
        /// between them has to be made in an override.
        /// </summary>
        [DelegateRequest(500, VisitorRequest.Visit)]
        protected virtual void VisitForeignTableSubqueryOrName(TdForeignTableSubqueryOrName node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(500, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenForeignTableSubqueryOrName(TdForeignTableSubqueryOrName node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(500, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenForeignTableSubqueryOrName(TdForeignTableSubqueryOrName node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(500, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeForeignTableSubqueryOrName(TdForeignTableSubqueryOrName node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(500, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeForeignTableSubqueryOrName(TdForeignTableSubqueryOrName node, TContext ctx)
        {
            // This closes out the compound routing for number 500, matching the entry-side call
            // above.
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Number 501 covers TdFromHelpTableName, and 502 covers TdFromHelpErrorTable. Both route
        /// to the FromHelpTable handlers, so one override there affects both node types, while
        /// overriding a method here narrows the change to one of them.
        /// </summary>
        [DelegateRequest(501, VisitorRequest.Visit)]
        protected virtual void VisitFromHelpTableName(TdFromHelpTableName node, TContext ctx)
        {
            VisitFromHelpTable(node, ctx);
        }

        [DelegateRequest(501, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFromHelpTableName(TdFromHelpTableName node, TContext ctx)
        {
            BeforeChildrenFromHelpTable(node, ctx);
        }

        [DelegateRequest(501, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFromHelpTableName(TdFromHelpTableName node, TContext ctx)
        {
            AfterChildrenFromHelpTable(node, ctx);
        }

        [DelegateRequest(501, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFromHelpTableName(TdFromHelpTableName node, TContext ctx)
        {
            // This forwards to EnterNodeFromHelpTable with the same node and context.
            EnterNodeFromHelpTable(node, ctx);
        }

        [DelegateRequest(501, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFromHelpTableName(TdFromHelpTableName node, TContext ctx)
        {
            ExitNodeFromHelpTable(node, ctx);
        }

        /// <summary>
        /// Number 502 follows the same FromHelpTable routing as 501, so both node types share one
        /// set of default handlers.
        /// </summary>
        [DelegateRequest(502, VisitorRequest.Visit)]
        protected virtual void VisitFromHelpErrorTable(TdFromHelpErrorTable node, TContext ctx)
        {
            VisitFromHelpTable(node, ctx);
        }

        [DelegateRequest(502, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFromHelpErrorTable(TdFromHelpErrorTable node, TContext ctx)
        {
            BeforeChildrenFromHelpTable(node, ctx);
        }

        [DelegateRequest(502, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFromHelpErrorTable(TdFromHelpErrorTable node, TContext ctx)
        {
            AfterChildrenFromHelpTable(node, ctx);
        }

        [DelegateRequest(502, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFromHelpErrorTable(TdFromHelpErrorTable node, TContext ctx)
        {
            EnterNodeFromHelpTable(node, ctx);
        }

        [DelegateRequest(502, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFromHelpErrorTable(TdFromHelpErrorTable node, TContext ctx)
        {
            ExitNodeFromHelpTable(node, ctx);
        }

        /// <summary>
        /// Number 503 covers TdHelpColumn, which is treated as a whole statement, so all its phases
        /// go to the Stat handlers.
        /// </summary>
        [DelegateRequest(503, VisitorRequest.Visit)]
        protected virtual void VisitHelpColumn(TdHelpColumn node, TContext ctx)
        {            
            VisitStat(node, ctx);
        }

        [DelegateRequest(503, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenHelpColumn(TdHelpColumn node, TContext ctx)
        {
            BeforeChildrenStat(node, ctx);
        }

        [DelegateRequest(503, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenHelpColumn(TdHelpColumn node, TContext ctx)
        {
            AfterChildrenStat(node, ctx);
        }

        [DelegateRequest(503, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeHelpColumn(TdHelpColumn node, TContext ctx)
        {
            EnterNodeStat(node, ctx);
        }

        [DelegateRequest(503, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeHelpColumn(TdHelpColumn node, TContext ctx)
        {
            // The exit phase goes to ExitNodeStat, which pairs with the entry routing above.
            ExitNodeStat(node, ctx);
        }

        /// <summary>
        /// Number 504 covers TdHelpConstraint, which is routed to the Stat handlers in the same way
        /// as TdHelpColumn.
        /// </summary>
        [DelegateRequest(504, VisitorRequest.Visit)]
        protected virtual void VisitHelpConstraint(TdHelpConstraint node, TContext ctx)
        {            
            VisitStat(node, ctx);
        }

        [DelegateRequest(504, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenHelpConstraint(TdHelpConstraint node, TContext ctx)
        {
            BeforeChildrenStat(node, ctx);
        }

        [DelegateRequest(504, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenHelpConstraint(TdHelpConstraint node, TContext ctx)
        {
            AfterChildrenStat(node, ctx);
        }

        [DelegateRequest(504, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeHelpConstraint(TdHelpConstraint node, TContext ctx)
        {
            EnterNodeStat(node, ctx);
        }

        [DelegateRequest(504, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeHelpConstraint(TdHelpConstraint node, TContext ctx)
        {
            ExitNodeStat(node, ctx);
        }

        /// <summary>
        /// Number 505 covers TdHelpErrorTable, a statement node. It is distinct from
        /// TdFromHelpErrorTable under 502, which goes to the FromHelpTable handlers instead.
        /// </summary>
        [DelegateRequest(505, VisitorRequest.Visit)]
        protected virtual void VisitHelpErrorTable(TdHelpErrorTable node, TContext ctx)
        {            
            VisitStat(node, ctx);
        }

        [DelegateRequest(505, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenHelpErrorTable(TdHelpErrorTable node, TContext ctx)
        {
            BeforeChildrenStat(node, ctx);
        }

        [DelegateRequest(505, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenHelpErrorTable(TdHelpErrorTable node, TContext ctx)
        {
            AfterChildrenStat(node, ctx);
        }

        [DelegateRequest(505, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeHelpErrorTable(TdHelpErrorTable node, TContext ctx)
        {
            EnterNodeStat(node, ctx);
        }

        [DelegateRequest(505, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeHelpErrorTable(TdHelpErrorTable node, TContext ctx)
        {
            ExitNodeStat(node, ctx);
        }

        /// <summary>
        /// Number 506 covers TdHelpHashIndex, which goes to the BaseHelpIndex handlers rather than
        /// directly to Stat. An override of those handlers covers this node type and
        /// TdHelpJoinIndex under 508.
        /// </summary>
        [DelegateRequest(506, VisitorRequest.Visit)]
        protected virtual void VisitHelpHashIndex(TdHelpHashIndex node, TContext ctx)
        {
            VisitBaseHelpIndex(node, ctx);
        }

        [DelegateRequest(506, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenHelpHashIndex(TdHelpHashIndex node, TContext ctx)
        {
            BeforeChildrenBaseHelpIndex(node, ctx);
        }

        [DelegateRequest(506, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenHelpHashIndex(TdHelpHashIndex node, TContext ctx)
        {
            AfterChildrenBaseHelpIndex(node, ctx);
        }

        [DelegateRequest(506, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeHelpHashIndex(TdHelpHashIndex node, TContext ctx)
        {
            EnterNodeBaseHelpIndex(node, ctx);
        }

        [DelegateRequest(506, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeHelpHashIndex(TdHelpHashIndex node, TContext ctx)
        {
            ExitNodeBaseHelpIndex(node, ctx);
        }

        /// <summary>
        /// Number 507 covers TdHelpIndex. Unlike the hash and join variants, it forwards straight
        /// to the Stat handlers, so overrides of the BaseHelpIndex handlers do not reach it through
        /// these methods.
        /// </summary>
        [DelegateRequest(507, VisitorRequest.Visit)]
        protected virtual void VisitHelpIndex(TdHelpIndex node, TContext ctx)
        {            
            VisitStat(node, ctx);
        }

        [DelegateRequest(507, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenHelpIndex(TdHelpIndex node, TContext ctx)
        {
            BeforeChildrenStat(node, ctx);
        }

        [DelegateRequest(507, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenHelpIndex(TdHelpIndex node, TContext ctx)
        {
            AfterChildrenStat(node, ctx);
        }

        [DelegateRequest(507, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeHelpIndex(TdHelpIndex node, TContext ctx)
        {
            EnterNodeStat(node, ctx);
        }

        [DelegateRequest(507, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeHelpIndex(TdHelpIndex node, TContext ctx)
        {
            ExitNodeStat(node, ctx);
        }

        /// <summary>
        /// Number 508 covers TdHelpJoinIndex, which shares the BaseHelpIndex routing with
        /// TdHelpHashIndex under 506.
        /// </summary>
        [DelegateRequest(508, VisitorRequest.Visit)]
        protected virtual void VisitHelpJoinIndex(TdHelpJoinIndex node, TContext ctx)
        {
            VisitBaseHelpIndex(node, ctx);
        }

        [DelegateRequest(508, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenHelpJoinIndex(TdHelpJoinIndex node, TContext ctx)
        {
            BeforeChildrenBaseHelpIndex(node, ctx);
        }

        [DelegateRequest(508, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenHelpJoinIndex(TdHelpJoinIndex node, TContext ctx)
        {
            AfterChildrenBaseHelpIndex(node, ctx);
        }

        [DelegateRequest(508, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeHelpJoinIndex(TdHelpJoinIndex node, TContext ctx)
        {
            EnterNodeBaseHelpIndex(node, ctx);
        }

        [DelegateRequest(508, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeHelpJoinIndex(TdHelpJoinIndex node, TContext ctx)
        {
            // This exits through the base help-index category, the same one used on entry.
            ExitNodeBaseHelpIndex(node, ctx);
        }

        /// <summary>
        /// Number 509 covers TdHelpMacro, which is routed to the Stat handlers.
        /// </summary>
        [DelegateRequest(509, VisitorRequest.Visit)]
        protected virtual void VisitHelpMacro(TdHelpMacro node, TContext ctx)
        {            
            VisitStat(node, ctx);
        }

        [DelegateRequest(509, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenHelpMacro(TdHelpMacro node, TContext ctx)
        {
            BeforeChildrenStat(node, ctx);
        }

        [DelegateRequest(509, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenHelpMacro(TdHelpMacro node, TContext ctx)
        {
            AfterChildrenStat(node, ctx);
        }

        [DelegateRequest(509, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeHelpMacro(TdHelpMacro node, TContext ctx)
        {
            EnterNodeStat(node, ctx);
        }

        [DelegateRequest(509, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeHelpMacro(TdHelpMacro node, TContext ctx)
        {
            ExitNodeStat(node, ctx);
        }

        /// <summary>
        /// Number 510 covers TdHelpSession, which uses the same Stat routing as the other help
        /// statements.
        /// </summary>
        [DelegateRequest(510, VisitorRequest.Visit)]
        protected virtual void VisitHelpSession(TdHelpSession node, TContext ctx)
        {            
            VisitStat(node, ctx);
        }

        [DelegateRequest(510, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenHelpSession(TdHelpSession node, TContext ctx)
        {
            BeforeChildrenStat(node, ctx);
        }

        [DelegateRequest(510, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenHelpSession(TdHelpSession node, TContext ctx)
        {
            AfterChildrenStat(node, ctx);
        }

        [DelegateRequest(510, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeHelpSession(TdHelpSession node, TContext ctx)
        {
            EnterNodeStat(node, ctx);
        }

        [DelegateRequest(510, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeHelpSession(TdHelpSession node, TContext ctx)
        {
            ExitNodeStat(node, ctx);
        }

        /// <summary>
        /// Number 511 covers TdHelpTable, a statement node routed to the Stat handlers. It is
        /// separate from the FromHelpTable category used by 501 and 502.
        /// </summary>
        [DelegateRequest(511, VisitorRequest.Visit)]
        protected virtual void VisitHelpTable(TdHelpTable node, TContext ctx)
        {            
            VisitStat(node, ctx);
        }

        /// <summary>
        /// This forwards the before-children phase of TdHelpTable to BeforeChildrenStat, so the
        /// node runs the shared statement behaviour unless this method is overridden.
        /// </summary>
        [DelegateRequest(511, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenHelpTable(TdHelpTable node, TContext ctx)
        {
            BeforeChildrenStat(node, ctx);
        }
}
