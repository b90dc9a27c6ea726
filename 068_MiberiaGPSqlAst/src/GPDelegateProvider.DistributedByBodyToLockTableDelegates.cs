/*
 * Forwards tree-walk callbacks for nine GP-prefixed syntax node types back into the enclosing
 * GPDelegateProvider. Each nested delegate is built from the provider that owns it and a
 * VisitorRequest, which goes to the AstDelegate base. Each of its five hook overrides (Visit,
 * BeforeChildren, AfterChildren, EnterNode, ExitNode) makes exactly one call: to the owner method
 * named after that hook and the node type, passing the node and context through unchanged. The
 * delegates hold no state except the owner reference, so anything shared between hooks must live
 * in the context object or in the provider. When each hook fires, and in what order, is decided by
 * the AstDelegate base, not here.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.Pg.Sql.Ast;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.GP.Sql.Ast
{
    public abstract partial class GPDelegateProvider<TContext> : PgDelegateProvider<TContext>
    {
        private partial class DistributedByBodyDelegate : AstDelegate<GPDistributedByBody, TContext>
        {
            /// <summary>
            /// Set once in the constructor and read-only afterwards, so this delegate stays bound
            /// to a single provider and every hook reaches that same instance.
            /// </summary>
            private readonly GPDelegateProvider<TContext> owner;

            /// <summary>
            /// The request is only handed to the base constructor and is never read in this class;
            /// the owner is assigned after base(request) has run.
            /// </summary>
            public DistributedByBodyDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// No work happens before or after the call, so what a visit of a GPDistributedByBody
            /// node does is decided entirely by the provider's VisitDistributedByBody.
            /// </summary>
            protected override void Visit(GPDistributedByBody node, TContext ctx)
            {
                this.owner.VisitDistributedByBody(node, ctx);
            }

            /// <summary>
            /// BeforeChildren and AfterChildren forward to two separate provider methods, so the
            /// provider can tell the two calls apart even though the delegate does nothing else.
            /// </summary>
            protected override void BeforeChildren(GPDistributedByBody node, TContext ctx)
            {
                this.owner.BeforeChildrenDistributedByBody(node, ctx);
            }

            protected override void AfterChildren(GPDistributedByBody node, TContext ctx)
            {
                this.owner.AfterChildrenDistributedByBody(node, ctx);
            }

            /// <summary>
            /// EnterNode and ExitNode follow the same one-call pattern; the node and context reach
            /// the provider as the base supplied them.
            /// </summary>
            protected override void EnterNode(GPDistributedByBody node, TContext ctx)
            {
                this.owner.EnterNodeDistributedByBody(node, ctx);
            }

            protected override void ExitNode(GPDistributedByBody node, TContext ctx)
            {
                this.owner.ExitNodeDistributedByBody(node, ctx);
            }
        }

        /// <summary>
        /// Same forwarding shape as the GPDistributedByBody delegate, for
        /// GPDistributedRandomlyOrReplicated nodes: every hook calls the provider method whose name
        /// ends in DistributedRandomlyOrReplicated.
        /// </summary>
        private class DistributedRandomlyOrReplicatedDelegate : AstDelegate<GPDistributedRandomlyOrReplicated, TContext>
        {
            /// <summary>
            /// Like every delegate here, it keeps only the provider reference, so it can be reused
            /// across nodes without carrying data from one node to the next.
            /// </summary>
            private readonly GPDelegateProvider<TContext> owner;

            public DistributedRandomlyOrReplicatedDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Renaming a provider method means renaming the matching call here too, since each
            /// hook is wired to its target by name.
            /// </summary>
            protected override void Visit(GPDistributedRandomlyOrReplicated node, TContext ctx)
            {
                this.owner.VisitDistributedRandomlyOrReplicated(node, ctx);
            }

            protected override void BeforeChildren(GPDistributedRandomlyOrReplicated node, TContext ctx)
            {
                this.owner.BeforeChildrenDistributedRandomlyOrReplicated(node, ctx);
            }

            protected override void AfterChildren(GPDistributedRandomlyOrReplicated node, TContext ctx)
            {
                this.owner.AfterChildrenDistributedRandomlyOrReplicated(node, ctx);
            }

            protected override void EnterNode(GPDistributedRandomlyOrReplicated node, TContext ctx)
            {
                this.owner.EnterNodeDistributedRandomlyOrReplicated(node, ctx);
            }

            protected override void ExitNode(GPDistributedRandomlyOrReplicated node, TContext ctx)
            {
                this.owner.ExitNodeDistributedRandomlyOrReplicated(node, ctx);
            }
        }

        /// <summary>
        /// Wires GPDropExternalTableStatement nodes to the provider's five
        /// DropExternalTableStatement methods, one hook to one method.
        /// </summary>
        private class DropExternalTableStatementDelegate : AstDelegate<GPDropExternalTableStatement, TContext>
        {
            private readonly GPDelegateProvider<TContext> owner;

            public DropExternalTableStatementDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The statement node is passed as-is, so the provider method sees the whole statement,
            /// including any children the base walks afterwards.
            /// </summary>
            protected override void Visit(GPDropExternalTableStatement node, TContext ctx)
            {
                this.owner.VisitDropExternalTableStatement(node, ctx);
            }

            protected override void BeforeChildren(GPDropExternalTableStatement node, TContext ctx)
            {
                this.owner.BeforeChildrenDropExternalTableStatement(node, ctx);
            }

            protected override void AfterChildren(GPDropExternalTableStatement node, TContext ctx)
            {
                this.owner.AfterChildrenDropExternalTableStatement(node, ctx);
            }

            protected override void EnterNode(GPDropExternalTableStatement node, TContext ctx)
            {
                this.owner.EnterNodeDropExternalTableStatement(node, ctx);
            }

            protected override void ExitNode(GPDropExternalTableStatement node, TContext ctx)
            {
                this.owner.ExitNodeDropExternalTableStatement(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for GPForExpr nodes; its hooks map one to one onto the provider's ForExpr
        /// methods.
        /// </summary>
        private class ForExprDelegate : AstDelegate<GPForExpr, TContext>
        {
            private readonly GPDelegateProvider<TContext> owner;

            public ForExprDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(GPForExpr node, TContext ctx)
            {
                this.owner.VisitForExpr(node, ctx);
            }

            protected override void BeforeChildren(GPForExpr node, TContext ctx)
            {
                this.owner.BeforeChildrenForExpr(node, ctx);
            }

            /// <summary>
            /// Any result gathered while the children are walked has to be kept in ctx or on the
            /// provider, because this delegate has no field in which to hold it.
            /// </summary>
            protected override void AfterChildren(GPForExpr node, TContext ctx)
            {
                this.owner.AfterChildrenForExpr(node, ctx);
            }

            protected override void EnterNode(GPForExpr node, TContext ctx)
            {
                this.owner.EnterNodeForExpr(node, ctx);
            }

            protected override void ExitNode(GPForExpr node, TContext ctx)
            {
                this.owner.ExitNodeForExpr(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for GPStat nodes, forwarding each hook to the provider method ending in Stat.
        /// </summary>
        private class StatDelegate : AstDelegate<GPStat, TContext>
        {
            private readonly GPDelegateProvider<TContext> owner;

            public StatDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The short suffix Stat is used as it stands in every provider method this class
            /// calls.
            /// </summary>
            protected override void Visit(GPStat node, TContext ctx)
            {
                this.owner.VisitStat(node, ctx);
            }

            protected override void BeforeChildren(GPStat node, TContext ctx)
            {
                this.owner.BeforeChildrenStat(node, ctx);
            }

            protected override void AfterChildren(GPStat node, TContext ctx)
            {
                this.owner.AfterChildrenStat(node, ctx);
            }

            protected override void EnterNode(GPStat node, TContext ctx)
            {
                this.owner.EnterNodeStat(node, ctx);
            }

            protected override void ExitNode(GPStat node, TContext ctx)
            {
                this.owner.ExitNodeStat(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for GPWithWithoutValidation nodes; each of the five hooks forwards to the
        /// matching WithWithoutValidation provider method.
        /// </summary>
        private class WithWithoutValidationDelegate : AstDelegate<GPWithWithoutValidation, TContext>
        {
            private readonly GPDelegateProvider<TContext> owner;

            public WithWithoutValidationDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(GPWithWithoutValidation node, TContext ctx)
            {
                this.owner.VisitWithWithoutValidation(node, ctx);
            }

            protected override void BeforeChildren(GPWithWithoutValidation node, TContext ctx)
            {
                this.owner.BeforeChildrenWithWithoutValidation(node, ctx);
            }

            protected override void AfterChildren(GPWithWithoutValidation node, TContext ctx)
            {
                this.owner.AfterChildrenWithWithoutValidation(node, ctx);
            }

            protected override void EnterNode(GPWithWithoutValidation node, TContext ctx)
            {
                this.owner.EnterNodeWithWithoutValidation(node, ctx);
            }

            protected override void ExitNode(GPWithWithoutValidation node, TContext ctx)
            {
                this.owner.ExitNodeWithWithoutValidation(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for GPProtocolPrivilege nodes; each of the five hooks forwards to the matching
        /// ProtocolPrivilege provider method.
        /// </summary>
        private class ProtocolPrivilegeDelegate : AstDelegate<GPProtocolPrivilege, TContext>
        {
            private readonly GPDelegateProvider<TContext> owner;

            public ProtocolPrivilegeDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(GPProtocolPrivilege node, TContext ctx)
            {
                this.owner.VisitProtocolPrivilege(node, ctx);
            }

            protected override void BeforeChildren(GPProtocolPrivilege node, TContext ctx)
            {
                this.owner.BeforeChildrenProtocolPrivilege(node, ctx);
            }

            protected override void AfterChildren(GPProtocolPrivilege node, TContext ctx)
            {
                this.owner.AfterChildrenProtocolPrivilege(node, ctx);
            }

            protected override void EnterNode(GPProtocolPrivilege node, TContext ctx)
            {
                this.owner.EnterNodeProtocolPrivilege(node, ctx);
            }

            protected override void ExitNode(GPProtocolPrivilege node, TContext ctx)
            {
                this.owner.ExitNodeProtocolPrivilege(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for GPCoordinatorOption nodes; each of the five hooks forwards to the matching
        /// CoordinatorOption provider method.
        /// </summary>
        private class CoordinatorOptionDelegate : AstDelegate<GPCoordinatorOption, TContext>
        {
            private readonly GPDelegateProvider<TContext> owner;

            public CoordinatorOptionDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(GPCoordinatorOption node, TContext ctx)
            {
                this.owner.VisitCoordinatorOption(node, ctx);
            }

            protected override void BeforeChildren(GPCoordinatorOption node, TContext ctx)
            {
                this.owner.BeforeChildrenCoordinatorOption(node, ctx);
            }

            protected override void AfterChildren(GPCoordinatorOption node, TContext ctx)
            {
                this.owner.AfterChildrenCoordinatorOption(node, ctx);
            }

            protected override void EnterNode(GPCoordinatorOption node, TContext ctx)
            {
                this.owner.EnterNodeCoordinatorOption(node, ctx);
            }

            protected override void ExitNode(GPCoordinatorOption node, TContext ctx)
            {
                this.owner.ExitNodeCoordinatorOption(node, ctx);
            }
        }

        /// <summary>
        /// Delegate for GPLockTable nodes, the last of the nine; it forwards each hook to the
        /// provider method ending in LockTable.
        /// </summary>
        private class LockTableDelegate : AstDelegate<GPLockTable, TContext>
        {
            private readonly GPDelegateProvider<TContext> owner;

            public LockTableDelegate(GPDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(GPLockTable node, TContext ctx)
            {
                this.owner.VisitLockTable(node, ctx);
            }

            protected override void BeforeChildren(GPLockTable node, TContext ctx)
            {
                this.owner.BeforeChildrenLockTable(node, ctx);
            }

            protected override void AfterChildren(GPLockTable node, TContext ctx)
            {
                this.owner.AfterChildrenLockTable(node, ctx);
            }

            /// <summary>
            /// Adding a tenth node type means repeating this pattern: a class with an owner field,
            /// a constructor, and five one-line forwards to same-named provider methods.
            /// </summary>
            protected override void EnterNode(GPLockTable node, TContext ctx)
            {
                this.owner.EnterNodeLockTable(node, ctx);
            }

            protected override void ExitNode(GPLockTable node, TContext ctx)
            {
                this.owner.ExitNodeLockTable(node, ctx);
            }
        }
    }
}
