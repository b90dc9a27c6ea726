/*
 * Routes DB2 ALTER TABLE drop clauses, ALTER TABLE option clauses, an attach option and several
 * ALTER NICKNAME clauses to shared category handlers, with one forwarding method per node type and
 * visitor request. Each method is a one-line virtual hook. It passes the node and ctx unchanged to
 * the handler of the same request kind for its category: DropTableElement, AlterTableAction,
 * Compound, AlterNicknameColumnActions or AlterNicknameRequiredStatements. A DelegateRequest
 * attribute on each method pairs it with a VisitorRequest value and with a number shared by every
 * hook of the same node type. Because each forward is itself a virtual call, a subclass can change
 * a whole category by overriding the category handler, or a single node type by overriding the
 * specific hook.
 */
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using static Zenletia.Common.Tools.DelegateProviderBase;

namespace Miberia.DB2.Sql.Ast
{
    [DelegateProviderRootAttribute(1, 515)]
    public abstract partial class Db2DelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        /// <summary>
        /// BeforeChildren hook for Db2AlterTableDropForeignKey. The node must convert implicitly to
        /// the parameter type of BeforeChildrenDropTableElement for this call to compile, so the
        /// overload is chosen at compile time while the virtual call still reaches any subclass
        /// override of the category handler.
        /// </summary>
        [DelegateRequest(1, 29, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterTableDropForeignKey(
            Db2AlterTableDropForeignKey node, TContext ctx
        ) => BeforeChildrenDropTableElement(node, ctx);
        /// <summary>
        /// AfterChildren hook for the same node type; all foreign-key hooks carry the pair (1, 29),
        /// and the first number matches the first argument of DelegateProviderRootAttribute on the
        /// class.
        /// </summary>
        [DelegateRequest(1, 29, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterTableDropForeignKey(
            Db2AlterTableDropForeignKey node, TContext ctx
        ) => AfterChildrenDropTableElement(node, ctx);
        /// <summary>
        /// A subclass override of this hook that does not call base skips EnterNodeDropTableElement
        /// for foreign-key nodes only; every other drop clause in this file still reaches that
        /// handler through its own hook.
        /// </summary>
        [DelegateRequest(1, 29, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterTableDropForeignKey(
            Db2AlterTableDropForeignKey node, TContext ctx
        ) => EnterNodeDropTableElement(node, ctx);
        /// <summary>
        /// ExitNode hook; like the others it returns void and does nothing but forward, so any
        /// effect of leaving a foreign-key node comes from ExitNodeDropTableElement or an override.
        /// </summary>
        [DelegateRequest(1, 29, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterTableDropForeignKey(
            Db2AlterTableDropForeignKey node, TContext ctx
        ) => ExitNodeDropTableElement(node, ctx);
        /// <summary>
        /// Hooks numbered 30 handle Db2AlterTableDropPeriod. Example: with a subclass that
        /// overrides only VisitDropTableElement, visiting a period node runs this method, which
        /// calls that override with the same node and ctx.
        /// </summary>
        [DelegateRequest(1, 30, VisitorRequest.Visit)]
        protected virtual void VisitAlterTableDropPeriod(
            Db2AlterTableDropPeriod node, TContext ctx
        ) => VisitDropTableElement(node, ctx);
        /// <summary>
        /// Same target as the foreign-key BeforeChildren hook, so both node types run identical
        /// code unless one of the two specific methods is overridden.
        /// </summary>
        [DelegateRequest(1, 30, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterTableDropPeriod(
            Db2AlterTableDropPeriod node, TContext ctx
        ) => BeforeChildrenDropTableElement(node, ctx);
        /// <summary>
        /// Request kinds are never crossed: AfterChildren forwards to
        /// AfterChildrenDropTableElement, not to any other request's handler; keeping that pairing
        /// lets a category override see every request of its kind.
        /// </summary>
        [DelegateRequest(1, 30, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterTableDropPeriod(
            Db2AlterTableDropPeriod node, TContext ctx
        ) => AfterChildrenDropTableElement(node, ctx);
        [DelegateRequest(1, 30, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterTableDropPeriod(
            Db2AlterTableDropPeriod node, TContext ctx
        ) => EnterNodeDropTableElement(node, ctx);
        /// <summary>
        /// ExitNode for drop-period nodes, the last of the five hooks that share number 30.
        /// </summary>
        [DelegateRequest(1, 30, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterTableDropPeriod(
            Db2AlterTableDropPeriod node, TContext ctx
        ) => ExitNodeDropTableElement(node, ctx);
        /// <summary>
        /// Hooks numbered 31 handle Db2AlterTableDropPrimaryKey and forward to the DropTableElement
        /// handlers exactly like the foreign-key and period hooks above.
        /// </summary>
        [DelegateRequest(1, 31, VisitorRequest.Visit)]
        protected virtual void VisitAlterTableDropPrimaryKey(
            Db2AlterTableDropPrimaryKey node, TContext ctx
        ) => VisitDropTableElement(node, ctx);
        [DelegateRequest(1, 31, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterTableDropPrimaryKey(
            Db2AlterTableDropPrimaryKey node, TContext ctx
        ) => BeforeChildrenDropTableElement(node, ctx);
        [DelegateRequest(1, 31, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterTableDropPrimaryKey(
            Db2AlterTableDropPrimaryKey node, TContext ctx
        ) => AfterChildrenDropTableElement(node, ctx);
        /// <summary>
        /// EnterNode hook for primary-key drops; the node passes through by reference and ctx is
        /// not wrapped or replaced, so the category handler sees the same context object the caller
        /// supplied.
        /// </summary>
        [DelegateRequest(1, 31, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterTableDropPrimaryKey(
            Db2AlterTableDropPrimaryKey node, TContext ctx
        ) => EnterNodeDropTableElement(node, ctx);
        [DelegateRequest(1, 31, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterTableDropPrimaryKey(
            Db2AlterTableDropPrimaryKey node, TContext ctx
        ) => ExitNodeDropTableElement(node, ctx);
        /// <summary>
        /// Hooks numbered 32 handle Db2AlterTableDropQuery; the Visit request maps to
        /// VisitDropTableElement.
        /// </summary>
        [DelegateRequest(1, 32, VisitorRequest.Visit)]
        protected virtual void VisitAlterTableDropQuery(
            Db2AlterTableDropQuery node, TContext ctx
        ) => VisitDropTableElement(node, ctx);
        [DelegateRequest(1, 32, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterTableDropQuery(
            Db2AlterTableDropQuery node, TContext ctx
        ) => BeforeChildrenDropTableElement(node, ctx);
        [DelegateRequest(1, 32, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterTableDropQuery(
            Db2AlterTableDropQuery node, TContext ctx
        ) => AfterChildrenDropTableElement(node, ctx);
        [DelegateRequest(1, 32, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterTableDropQuery(
            Db2AlterTableDropQuery node, TContext ctx
        ) => EnterNodeDropTableElement(node, ctx);
        /// <summary>
        /// ExitNode for drop-query nodes; overriding this alone changes only that request for that
        /// node type.
        /// </summary>
        [DelegateRequest(1, 32, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterTableDropQuery(
            Db2AlterTableDropQuery node, TContext ctx
        ) => ExitNodeDropTableElement(node, ctx);
        /// <summary>
        /// Hooks numbered 33 handle Db2AlterTableDropRestrict, again routed to the DropTableElement
        /// category.
        /// </summary>
        [DelegateRequest(1, 33, VisitorRequest.Visit)]
        protected virtual void VisitAlterTableDropRestrict(
            Db2AlterTableDropRestrict node, TContext ctx
        ) => VisitDropTableElement(node, ctx);
        [DelegateRequest(1, 33, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterTableDropRestrict(
            Db2AlterTableDropRestrict node, TContext ctx
        ) => BeforeChildrenDropTableElement(node, ctx);
        [DelegateRequest(1, 33, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterTableDropRestrict(
            Db2AlterTableDropRestrict node, TContext ctx
        ) => AfterChildrenDropTableElement(node, ctx);
        [DelegateRequest(1, 33, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterTableDropRestrict(
            Db2AlterTableDropRestrict node, TContext ctx
        ) => EnterNodeDropTableElement(node, ctx);
        [DelegateRequest(1, 33, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterTableDropRestrict(
            Db2AlterTableDropRestrict node, TContext ctx
        ) => ExitNodeDropTableElement(node, ctx);
        /// <summary>
        /// Hooks numbered 34 handle Db2AlterTableDropSecurityPolicy; the Visit hook forwards to
        /// VisitDropTableElement like the other drop clauses.
        /// </summary>
        [DelegateRequest(1, 34, VisitorRequest.Visit)]
        protected virtual void VisitAlterTableDropSecurityPolicy(
            Db2AlterTableDropSecurityPolicy node, TContext ctx
        ) => VisitDropTableElement(node, ctx);
        [DelegateRequest(1, 34, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterTableDropSecurityPolicy(
            Db2AlterTableDropSecurityPolicy node, TContext ctx
        ) => BeforeChildrenDropTableElement(node, ctx);
        [DelegateRequest(1, 34, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterTableDropSecurityPolicy(
            Db2AlterTableDropSecurityPolicy node, TContext ctx
        ) => AfterChildrenDropTableElement(node, ctx);
        [DelegateRequest(1, 34, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterTableDropSecurityPolicy(
            Db2AlterTableDropSecurityPolicy node, TContext ctx
        ) => EnterNodeDropTableElement(node, ctx);
        [DelegateRequest(1, 34, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterTableDropSecurityPolicy(
            Db2AlterTableDropSecurityPolicy node, TContext ctx
        ) => ExitNodeDropTableElement(node, ctx);
        /// <summary>
        /// Hooks numbered 35 handle Db2AlterTableDropVersioning, the last of seven node types,
        /// numbered 29 to 35, that forward to DropTableElement handlers.
        /// </summary>
        [DelegateRequest(1, 35, VisitorRequest.Visit)]
        protected virtual void VisitAlterTableDropVersioning(
            Db2AlterTableDropVersioning node, TContext ctx
        ) => VisitDropTableElement(node, ctx);
        [DelegateRequest(1, 35, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterTableDropVersioning(
            Db2AlterTableDropVersioning node, TContext ctx
        ) => BeforeChildrenDropTableElement(node, ctx);
        [DelegateRequest(1, 35, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterTableDropVersioning(
            Db2AlterTableDropVersioning node, TContext ctx
        ) => AfterChildrenDropTableElement(node, ctx);
        [DelegateRequest(1, 35, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterTableDropVersioning(
            Db2AlterTableDropVersioning node, TContext ctx
        ) => EnterNodeDropTableElement(node, ctx);
        /// <summary>
        /// ExitNode for drop-versioning nodes; a subclass overriding ExitNodeDropTableElement
        /// affects this node type and the six other drop clauses above at once.
        /// </summary>
        [DelegateRequest(1, 35, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterTableDropVersioning(
            Db2AlterTableDropVersioning node, TContext ctx
        ) => ExitNodeDropTableElement(node, ctx);
        /// <summary>
        /// From number 36 the target category changes: Db2AlterTableLocksize hooks forward to the
        /// AlterTableAction handlers, so an override of a DropTableElement handler does not reach
        /// these nodes.
        /// </summary>
        [DelegateRequest(1, 36, VisitorRequest.Visit)]
        protected virtual void VisitAlterTableLocksize(
            Db2AlterTableLocksize node, TContext ctx
        ) => VisitAlterTableAction(node, ctx);
        [DelegateRequest(1, 36, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterTableLocksize(
            Db2AlterTableLocksize node, TContext ctx
        ) => BeforeChildrenAlterTableAction(node, ctx);
        [DelegateRequest(1, 36, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterTableLocksize(
            Db2AlterTableLocksize node, TContext ctx
        ) => AfterChildrenAlterTableAction(node, ctx);
        /// <summary>
        /// EnterNode for Db2AlterTableLocksize; the node is passed to EnterNodeAlterTableAction, so
        /// it must convert to that handler's parameter type.
        /// </summary>
        [DelegateRequest(1, 36, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterTableLocksize(
            Db2AlterTableLocksize node, TContext ctx
        ) => EnterNodeAlterTableAction(node, ctx);
        [DelegateRequest(1, 36, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterTableLocksize(
            Db2AlterTableLocksize node, TContext ctx
        ) => ExitNodeAlterTableAction(node, ctx);
        /// <summary>
        /// Hooks numbered 37 handle Db2AlterTableLogIndex, in the same AlterTableAction group as
        /// number 36.
        /// </summary>
        [DelegateRequest(1, 37, VisitorRequest.Visit)]
        protected virtual void VisitAlterTableLogIndex(
            Db2AlterTableLogIndex node, TContext ctx
        ) => VisitAlterTableAction(node, ctx);
        [DelegateRequest(1, 37, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterTableLogIndex(
            Db2AlterTableLogIndex node, TContext ctx
        ) => BeforeChildrenAlterTableAction(node, ctx);
        [DelegateRequest(1, 37, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterTableLogIndex(
            Db2AlterTableLogIndex node, TContext ctx
        ) => AfterChildrenAlterTableAction(node, ctx);
        [DelegateRequest(1, 37, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterTableLogIndex(
            Db2AlterTableLogIndex node, TContext ctx
        ) => EnterNodeAlterTableAction(node, ctx);
        [DelegateRequest(1, 37, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterTableLogIndex(
            Db2AlterTableLogIndex node, TContext ctx
        ) => ExitNodeAlterTableAction(node, ctx);
        /// <summary>
        /// Hooks numbered 38 handle Db2AlterTablePctfree; Visit maps to VisitAlterTableAction.
        /// </summary>
        [DelegateRequest(1, 38, VisitorRequest.Visit)]
        protected virtual void VisitAlterTablePctfree(
            Db2AlterTablePctfree node, TContext ctx
        ) => VisitAlterTableAction(node, ctx);
        [DelegateRequest(1, 38, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterTablePctfree(
            Db2AlterTablePctfree node, TContext ctx
        ) => BeforeChildrenAlterTableAction(node, ctx);
        [DelegateRequest(1, 38, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterTablePctfree(
            Db2AlterTablePctfree node, TContext ctx
        ) => AfterChildrenAlterTableAction(node, ctx);
        [DelegateRequest(1, 38, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterTablePctfree(
            Db2AlterTablePctfree node, TContext ctx
        ) => EnterNodeAlterTableAction(node, ctx);
        [DelegateRequest(1, 38, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterTablePctfree(
            Db2AlterTablePctfree node, TContext ctx
        ) => ExitNodeAlterTableAction(node, ctx);
        /// <summary>
        /// Hooks numbered 39 handle Db2AlterTableValueCompression, again routed to AlterTableAction
        /// handlers.
        /// </summary>
        [DelegateRequest(1, 39, VisitorRequest.Visit)]
        protected virtual void VisitAlterTableValueCompression(
            Db2AlterTableValueCompression node, TContext ctx
        ) => VisitAlterTableAction(node, ctx);
        [DelegateRequest(1, 39, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterTableValueCompression(
            Db2AlterTableValueCompression node, TContext ctx
        ) => BeforeChildrenAlterTableAction(node, ctx);
        [DelegateRequest(1, 39, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterTableValueCompression(
            Db2AlterTableValueCompression node, TContext ctx
        ) => AfterChildrenAlterTableAction(node, ctx);
        [DelegateRequest(1, 39, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterTableValueCompression(
            Db2AlterTableValueCompression node, TContext ctx
        ) => EnterNodeAlterTableAction(node, ctx);
        [DelegateRequest(1, 39, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterTableValueCompression(
            Db2AlterTableValueCompression node, TContext ctx
        ) => ExitNodeAlterTableAction(node, ctx);
        /// <summary>
        /// Hooks numbered 40 handle Db2AlterTableVolatile. Numbers 36 to 40 form the
        /// AlterTableAction group: five node types share one set of category handlers.
        /// </summary>
        [DelegateRequest(1, 40, VisitorRequest.Visit)]
        protected virtual void VisitAlterTableVolatile(
            Db2AlterTableVolatile node, TContext ctx
        ) => VisitAlterTableAction(node, ctx);
        [DelegateRequest(1, 40, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterTableVolatile(
            Db2AlterTableVolatile node, TContext ctx
        ) => BeforeChildrenAlterTableAction(node, ctx);
        [DelegateRequest(1, 40, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterTableVolatile(
            Db2AlterTableVolatile node, TContext ctx
        ) => AfterChildrenAlterTableAction(node, ctx);
        [DelegateRequest(1, 40, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterTableVolatile(
            Db2AlterTableVolatile node, TContext ctx
        ) => EnterNodeAlterTableAction(node, ctx);
        /// <summary>
        /// ExitNode for Db2AlterTableVolatile; overriding ExitNodeAlterTableAction changes the exit
        /// behavior of all five nodes in this group together.
        /// </summary>
        [DelegateRequest(1, 40, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterTableVolatile(
            Db2AlterTableVolatile node, TContext ctx
        ) => ExitNodeAlterTableAction(node, ctx);
        /// <summary>
        /// Hooks numbered 41 handle Db2AttachOption, the only node type here that forwards to the
        /// Compound handlers.
        /// </summary>
        [DelegateRequest(1, 41, VisitorRequest.Visit)]
        protected virtual void VisitAttachOption(
            Db2AttachOption node, TContext ctx
        ) => VisitCompound(node, ctx);
        [DelegateRequest(1, 41, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAttachOption(
            Db2AttachOption node, TContext ctx
        ) => BeforeChildrenCompound(node, ctx);
        [DelegateRequest(1, 41, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAttachOption(
            Db2AttachOption node, TContext ctx
        ) => AfterChildrenCompound(node, ctx);
        /// <summary>
        /// EnterNode for attach options goes to EnterNodeCompound; overriding that Compound handler
        /// affects this node type as well as any other node type that forwards there.
        /// </summary>
        [DelegateRequest(1, 41, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAttachOption(
            Db2AttachOption node, TContext ctx
        ) => EnterNodeCompound(node, ctx);
        [DelegateRequest(1, 41, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAttachOption(
            Db2AttachOption node, TContext ctx
        ) => ExitNodeCompound(node, ctx);
        /// <summary>
        /// Hooks numbered 42 handle Db2AlterNicknameLocalNameClause and forward to the
        /// AlterNicknameColumnActions handlers, a category separate from the table-level ones
        /// above.
        /// </summary>
        [DelegateRequest(1, 42, VisitorRequest.Visit)]
        protected virtual void VisitAlterNicknameLocalNameClause(
            Db2AlterNicknameLocalNameClause node, TContext ctx
        ) => VisitAlterNicknameColumnActions(node, ctx);
        [DelegateRequest(1, 42, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterNicknameLocalNameClause(
            Db2AlterNicknameLocalNameClause node, TContext ctx
        ) => BeforeChildrenAlterNicknameColumnActions(node, ctx);
        [DelegateRequest(1, 42, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterNicknameLocalNameClause(
            Db2AlterNicknameLocalNameClause node, TContext ctx
        ) => AfterChildrenAlterNicknameColumnActions(node, ctx);
        [DelegateRequest(1, 42, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterNicknameLocalNameClause(
            Db2AlterNicknameLocalNameClause node, TContext ctx
        ) => EnterNodeAlterNicknameColumnActions(node, ctx);
        [DelegateRequest(1, 42, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterNicknameLocalNameClause(
            Db2AlterNicknameLocalNameClause node, TContext ctx
        ) => ExitNodeAlterNicknameColumnActions(node, ctx);
        /// <summary>
        /// Hooks numbered 43 handle Db2AlterNicknameLocalTypeClause; this node type and the one
        /// numbered 42 are the two here that share the AlterNicknameColumnActions category.
        /// </summary>
        [DelegateRequest(1, 43, VisitorRequest.Visit)]
        protected virtual void VisitAlterNicknameLocalTypeClause(
            Db2AlterNicknameLocalTypeClause node, TContext ctx
        ) => VisitAlterNicknameColumnActions(node, ctx);
        [DelegateRequest(1, 43, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterNicknameLocalTypeClause(
            Db2AlterNicknameLocalTypeClause node, TContext ctx
        ) => BeforeChildrenAlterNicknameColumnActions(node, ctx);
        [DelegateRequest(1, 43, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterNicknameLocalTypeClause(
            Db2AlterNicknameLocalTypeClause node, TContext ctx
        ) => AfterChildrenAlterNicknameColumnActions(node, ctx);
        [DelegateRequest(1, 43, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterNicknameLocalTypeClause(
            Db2AlterNicknameLocalTypeClause node, TContext ctx
        ) => EnterNodeAlterNicknameColumnActions(node, ctx);
        /// <summary>
        /// ExitNode for local-type clauses; overriding ExitNodeAlterNicknameColumnActions changes
        /// this node type and the one numbered 42 together.
        /// </summary>
        [DelegateRequest(1, 43, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterNicknameLocalTypeClause(
            Db2AlterNicknameLocalTypeClause node, TContext ctx
        ) => ExitNodeAlterNicknameColumnActions(node, ctx);
        /// <summary>
        /// Hooks numbered 44 handle Db2AlterNicknameAddConstraint, routed to the
        /// AlterNicknameRequiredStatements handlers; it is the only node type in this file in that
        /// category.
        /// </summary>
        [DelegateRequest(1, 44, VisitorRequest.Visit)]
        protected virtual void VisitAlterNicknameAddConstraint(
            Db2AlterNicknameAddConstraint node, TContext ctx
        ) => VisitAlterNicknameRequiredStatements(node, ctx);
        /// <summary>
        /// BeforeChildren for add-constraint nodes forwards to
        /// BeforeChildrenAlterNicknameRequiredStatements with the node and ctx unchanged.
        /// </summary>
        [DelegateRequest(1, 44, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterNicknameAddConstraint(
            Db2AlterNicknameAddConstraint node, TContext ctx
        ) => BeforeChildrenAlterNicknameRequiredStatements(node, ctx);
        /// <summary>
        /// AfterChildren for add-constraint nodes; as with every hook here, the request kind in the
        /// attribute matches the handler called, here AfterChildren to AfterChildren.
        /// </summary>
        [DelegateRequest(1, 44, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterNicknameAddConstraint(
            Db2AlterNicknameAddConstraint node, TContext ctx
        ) => AfterChildrenAlterNicknameRequiredStatements(node, ctx);
    }
}
