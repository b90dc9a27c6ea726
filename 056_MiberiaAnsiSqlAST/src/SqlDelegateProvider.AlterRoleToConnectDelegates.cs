/*
 * Routes visitor callbacks for individual SQL syntax-tree node types to hook methods on the
 * enclosing SqlDelegateProvider. Each nested delegate derives from AstDelegate for one node type,
 * keeps a reference to the provider that owns it, and hands the VisitorRequest to its base. Most
 * delegates override the five hooks Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode.
 * Each override passes the node and context unchanged to the owner method named by the hook plus
 * the node type without its Sql prefix. The delegates hold no state besides the owner, so any
 * state a traversal builds lives in the provider or in the TContext value. When the hooks fire,
 * and in what order, is decided by the AstDelegate base, not here.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
    public abstract partial class SqlDelegateProvider<TContext> : DelegateProviderBase<TContext>
    {
        #region DelegateClasses
        private partial class AlterRoleDelegate : Zenletia.Common.Tools.AstDelegate<SqlAlterRole, TContext>
        {
            /// <summary>
            /// Forwards only the exit hook for SqlAlterRole nodes, passing the node and context
            /// unchanged to the owner's ExitNodeAlterRole.
            /// </summary>
            protected override void ExitNode(SqlAlterRole node, TContext ctx)
            {
                owner.ExitNodeAlterRole(node, ctx);
            }
        }

        /// <summary>
        /// Binds SqlAlterSequenceGeneratorRestartOption nodes to the provider; the first generic
        /// argument fixes the node type that every override in this class receives, and TContext is
        /// the same context type the provider is built for.
        /// </summary>
        private class AlterSequenceGeneratorRestartOptionDelegate : Zenletia.Common.Tools.AstDelegate<SqlAlterSequenceGeneratorRestartOption, TContext>
        {
            /// <summary>
            /// Provider whose hook methods receive every forwarded call; being readonly it is fixed
            /// for the delegate's lifetime, and several delegates can hold the same provider and so
            /// share whatever state it keeps.
            /// </summary>
            private readonly SqlDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores the owner and passes the request to the AstDelegate base without reading it;
            /// nothing checks for null, so a null owner shows up only as a NullReferenceException
            /// when the first hook runs, not at construction.
            /// </summary>
            public AlterSequenceGeneratorRestartOptionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                        : base(request) { this.owner = owner; }
            /// <summary>
            /// Adds no logic around the call, so whatever VisitAlterSequenceGeneratorRestartOption
            /// does, including any exception it throws, is exactly what the traversal sees for this
            /// node.
            /// </summary>
            protected override void Visit(SqlAlterSequenceGeneratorRestartOption node, TContext ctx)
            {
                owner.VisitAlterSequenceGeneratorRestartOption(node, ctx);
            }

            /// <summary>
            /// ctx is passed by value: when TContext is a struct, changes the owner makes to its
            /// own parameter are not seen by later hooks, so state that must carry from this hook
            /// to AfterChildren needs a reference-type context or fields on the owner.
            /// </summary>
            protected override void BeforeChildren(SqlAlterSequenceGeneratorRestartOption node, TContext ctx)
            {
                owner.BeforeChildrenAlterSequenceGeneratorRestartOption(node, ctx);
            }

            /// <summary>
            /// Separate from BeforeChildren so the owner can pair work on either side of the node's
            /// children through two distinct methods rather than one.
            /// </summary>
            protected override void AfterChildren(SqlAlterSequenceGeneratorRestartOption node, TContext ctx)
            {
                owner.AfterChildrenAlterSequenceGeneratorRestartOption(node, ctx);
            }
            /// <summary>
            /// The EnterNode and ExitNode pair forwards to its own owner methods, distinct from
            /// Visit and the child hooks, so the owner may implement any subset and leave the rest
            /// as the provider defines them.
            /// </summary>
            protected override void EnterNode(SqlAlterSequenceGeneratorRestartOption node, TContext ctx)
            {
                owner.EnterNodeAlterSequenceGeneratorRestartOption(node, ctx);
            }

            protected override void ExitNode(SqlAlterSequenceGeneratorRestartOption node, TContext ctx)
            {
                owner.ExitNodeAlterSequenceGeneratorRestartOption(node, ctx);
            }
        }

        /// <summary>
        /// Routes SqlArgument nodes to the owner's Argument hooks; for example, a Visit call here
        /// becomes owner.VisitArgument with the same node and ctx.
        /// </summary>
        private class ArgumentDelegate : Zenletia.Common.Tools.AstDelegate<SqlArgument, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            /// <summary>
            /// Same wiring as every other delegate: the owner reference is kept for the forwarding
            /// calls and the request goes straight to the AstDelegate base.
            /// </summary>
            public ArgumentDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                        : base(request) { this.owner = owner; }
            /// <summary>
            /// Binding is by direct method call, so renaming VisitArgument on the provider requires
            /// renaming this call site as well.
            /// </summary>
            protected override void Visit(SqlArgument node, TContext ctx)
            {
                owner.VisitArgument(node, ctx);
            }

            protected override void BeforeChildren(SqlArgument node, TContext ctx)
            {
                owner.BeforeChildrenArgument(node, ctx);
            }

            protected override void AfterChildren(SqlArgument node, TContext ctx)
            {
                owner.AfterChildrenArgument(node, ctx);
            }
            protected override void EnterNode(SqlArgument node, TContext ctx)
            {
                owner.EnterNodeArgument(node, ctx);
            }

            protected override void ExitNode(SqlArgument node, TContext ctx)
            {
                owner.ExitNodeArgument(node, ctx);
            }
        }

        /// <summary>
        /// Routes SqlArgumentList nodes, which is a separate node type from SqlArgument, so
        /// list-level and item-level handling reach different owner methods.
        /// </summary>
        private class ArgumentListDelegate : Zenletia.Common.Tools.AstDelegate<SqlArgumentList, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            /// <summary>
            /// Captures the provider once; the delegate never replaces it, so all five hooks below
            /// reach the same owner instance.
            /// </summary>
            public ArgumentListDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                        : base(request) { this.owner = owner; }
            protected override void Visit(SqlArgumentList node, TContext ctx)
            {
                owner.VisitArgumentList(node, ctx);
            }

            protected override void BeforeChildren(SqlArgumentList node, TContext ctx)
            {
                owner.BeforeChildrenArgumentList(node, ctx);
            }

            protected override void AfterChildren(SqlArgumentList node, TContext ctx)
            {
                owner.AfterChildrenArgumentList(node, ctx);
            }
            /// <summary>
            /// Forwards entry for the whole list node; any per-item work belongs in the Argument
            /// hooks reached through ArgumentDelegate.
            /// </summary>
            protected override void EnterNode(SqlArgumentList node, TContext ctx)
            {
                owner.EnterNodeArgumentList(node, ctx);
            }

            protected override void ExitNode(SqlArgumentList node, TContext ctx)
            {
                owner.ExitNodeArgumentList(node, ctx);
            }
        }

        /// <summary>
        /// Routes SqlArrayAccess nodes to the owner's ArrayAccess hooks; changing how these nodes
        /// are handled means changing those owner methods, since this class only forwards.
        /// </summary>
        private class ArrayAccessDelegate : Zenletia.Common.Tools.AstDelegate<SqlArrayAccess, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            /// <summary>
            /// The request is handed to the AstDelegate base unchanged; this class never reads it.
            /// </summary>
            public ArrayAccessDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                        : base(request) { this.owner = owner; }
            protected override void Visit(SqlArrayAccess node, TContext ctx)
            {
                owner.VisitArrayAccess(node, ctx);
            }

            protected override void BeforeChildren(SqlArrayAccess node, TContext ctx)
            {
                owner.BeforeChildrenArrayAccess(node, ctx);
            }

            protected override void AfterChildren(SqlArrayAccess node, TContext ctx)
            {
                owner.AfterChildrenArrayAccess(node, ctx);
            }
            protected override void EnterNode(SqlArrayAccess node, TContext ctx)
            {
                owner.EnterNodeArrayAccess(node, ctx);
            }

            /// <summary>
            /// Returns nothing, so any result of the exit hook must be written into ctx or into the
            /// owner's own fields.
            /// </summary>
            protected override void ExitNode(SqlArrayAccess node, TContext ctx)
            {
                owner.ExitNodeArrayAccess(node, ctx);
            }
        }

        /// <summary>
        /// Routes SqlArrayAgg nodes to the owner's ArrayAgg hooks, with names formed by dropping
        /// the Sql prefix, as in VisitArrayAgg.
        /// </summary>
        private class ArrayAggDelegate : Zenletia.Common.Tools.AstDelegate<SqlArrayAgg, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores the owner for the forwarding calls and passes the request to the base.
            /// </summary>
            public ArrayAggDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                        : base(request) { this.owner = owner; }
            protected override void Visit(SqlArrayAgg node, TContext ctx)
            {
                owner.VisitArrayAgg(node, ctx);
            }

            /// <summary>
            /// No work is done before or after the owner call, so the order of side effects within
            /// this hook is entirely the owner's.
            /// </summary>
            protected override void BeforeChildren(SqlArrayAgg node, TContext ctx)
            {
                owner.BeforeChildrenArrayAgg(node, ctx);
            }

            protected override void AfterChildren(SqlArrayAgg node, TContext ctx)
            {
                owner.AfterChildrenArrayAgg(node, ctx);
            }
            protected override void EnterNode(SqlArrayAgg node, TContext ctx)
            {
                owner.EnterNodeArrayAgg(node, ctx);
            }

            protected override void ExitNode(SqlArrayAgg node, TContext ctx)
            {
                owner.ExitNodeArrayAgg(node, ctx);
            }
        }

        /// <summary>
        /// Routes SqlAsAllFieldColumnNameList nodes to the owner's AsAllFieldColumnNameList hooks.
        /// </summary>
        private class AsAllFieldColumnNameListDelegate : Zenletia.Common.Tools.AstDelegate<SqlAsAllFieldColumnNameList, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            /// <summary>
            /// Keeps the owning provider and forwards the request to the AstDelegate base
            /// unchanged.
            /// </summary>
            public AsAllFieldColumnNameListDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                        : base(request) { this.owner = owner; }
            protected override void Visit(SqlAsAllFieldColumnNameList node, TContext ctx)
            {
                owner.VisitAsAllFieldColumnNameList(node, ctx);
            }

            protected override void BeforeChildren(SqlAsAllFieldColumnNameList node, TContext ctx)
            {
                owner.BeforeChildrenAsAllFieldColumnNameList(node, ctx);
            }

            protected override void AfterChildren(SqlAsAllFieldColumnNameList node, TContext ctx)
            {
                owner.AfterChildrenAsAllFieldColumnNameList(node, ctx);
            }
            /// <summary>
            /// An exception thrown by EnterNodeAsAllFieldColumnNameList is not caught here and
            /// propagates into whatever drives the traversal.
            /// </summary>
            protected override void EnterNode(SqlAsAllFieldColumnNameList node, TContext ctx)
            {
                owner.EnterNodeAsAllFieldColumnNameList(node, ctx);
            }

            protected override void ExitNode(SqlAsAllFieldColumnNameList node, TContext ctx)
            {
                owner.ExitNodeAsAllFieldColumnNameList(node, ctx);
            }
        }

        /// <summary>
        /// Routes SqlAscDescDirection nodes to the owner's AscDescDirection hooks.
        /// </summary>
        private class AscDescDirectionDelegate : Zenletia.Common.Tools.AstDelegate<SqlAscDescDirection, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            /// <summary>
            /// Captures the provider and passes the request to the base; no other setup is
            /// performed.
            /// </summary>
            public AscDescDirectionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                        : base(request) { this.owner = owner; }
            /// <summary>
            /// The override keeps the protected access of the AstDelegate member, so the provider
            /// reaches this node's handling only through its own VisitAscDescDirection, not by
            /// calling the delegate.
            /// </summary>
            protected override void Visit(SqlAscDescDirection node, TContext ctx)
            {
                owner.VisitAscDescDirection(node, ctx);
            }

            protected override void BeforeChildren(SqlAscDescDirection node, TContext ctx)
            {
                owner.BeforeChildrenAscDescDirection(node, ctx);
            }

            protected override void AfterChildren(SqlAscDescDirection node, TContext ctx)
            {
                owner.AfterChildrenAscDescDirection(node, ctx);
            }
            protected override void EnterNode(SqlAscDescDirection node, TContext ctx)
            {
                owner.EnterNodeAscDescDirection(node, ctx);
            }

            protected override void ExitNode(SqlAscDescDirection node, TContext ctx)
            {
                owner.ExitNodeAscDescDirection(node, ctx);
            }
        }

        /// <summary>
        /// Routes SqlAsClause nodes to the owner's AsClause hooks.
        /// </summary>
        private class AsClauseDelegate : Zenletia.Common.Tools.AstDelegate<SqlAsClause, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores the owner once; since the field is readonly it cannot be swapped to another
            /// provider after construction.
            /// </summary>
            public AsClauseDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                        : base(request) { this.owner = owner; }
            protected override void Visit(SqlAsClause node, TContext ctx)
            {
                owner.VisitAsClause(node, ctx);
            }

            protected override void BeforeChildren(SqlAsClause node, TContext ctx)
            {
                owner.BeforeChildrenAsClause(node, ctx);
            }

            /// <summary>
            /// Forwards the after-children hook; with a struct TContext, edits the owner makes to
            /// ctx here are lost once the call returns.
            /// </summary>
            protected override void AfterChildren(SqlAsClause node, TContext ctx)
            {
                owner.AfterChildrenAsClause(node, ctx);
            }
            protected override void EnterNode(SqlAsClause node, TContext ctx)
            {
                owner.EnterNodeAsClause(node, ctx);
            }

            protected override void ExitNode(SqlAsClause node, TContext ctx)
            {
                owner.ExitNodeAsClause(node, ctx);
            }
        }

        /// <summary>
        /// Routes SqlAsCorrelationName nodes to the owner's AsCorrelationName hooks.
        /// </summary>
        private class AsCorrelationNameDelegate : Zenletia.Common.Tools.AstDelegate<SqlAsCorrelationName, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            /// <summary>
            /// Owner and request wiring identical to the other delegates: the owner is kept, the
            /// request goes to the base.
            /// </summary>
            public AsCorrelationNameDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                        : base(request) { this.owner = owner; }
            protected override void Visit(SqlAsCorrelationName node, TContext ctx)
            {
                owner.VisitAsCorrelationName(node, ctx);
            }

            protected override void BeforeChildren(SqlAsCorrelationName node, TContext ctx)
            {
                owner.BeforeChildrenAsCorrelationName(node, ctx);
            }

            protected override void AfterChildren(SqlAsCorrelationName node, TContext ctx)
            {
                owner.AfterChildrenAsCorrelationName(node, ctx);
            }
            protected override void EnterNode(SqlAsCorrelationName node, TContext ctx)
            {
                owner.EnterNodeAsCorrelationName(node, ctx);
            }

            /// <summary>
            /// Last of the five forwarding overrides; like the others it has no guard, so it runs
            /// the owner's exit hook for every call the base makes.
            /// </summary>
            protected override void ExitNode(SqlAsCorrelationName node, TContext ctx)
            {
                owner.ExitNodeAsCorrelationName(node, ctx);
            }
        }

        /// <summary>
        /// Routes SqlAsteriskedIdentifier nodes; a single identifier and the chain type below are
        /// separate node types, each with its own delegate and owner hooks.
        /// </summary>
        private class AsteriskedIdentifierDelegate : Zenletia.Common.Tools.AstDelegate<SqlAsteriskedIdentifier, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores the provider and passes the request to the AstDelegate base.
            /// </summary>
            public AsteriskedIdentifierDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                        : base(request) { this.owner = owner; }
            /// <summary>
            /// Forwards to VisitAsteriskedIdentifier with the node as received; nothing here
            /// inspects or replaces the node.
            /// </summary>
            protected override void Visit(SqlAsteriskedIdentifier node, TContext ctx)
            {
                owner.VisitAsteriskedIdentifier(node, ctx);
            }

            protected override void BeforeChildren(SqlAsteriskedIdentifier node, TContext ctx)
            {
                owner.BeforeChildrenAsteriskedIdentifier(node, ctx);
            }

            protected override void AfterChildren(SqlAsteriskedIdentifier node, TContext ctx)
            {
                owner.AfterChildrenAsteriskedIdentifier(node, ctx);
            }
            protected override void EnterNode(SqlAsteriskedIdentifier node, TContext ctx)
            {
                owner.EnterNodeAsteriskedIdentifier(node, ctx);
            }

            protected override void ExitNode(SqlAsteriskedIdentifier node, TContext ctx)
            {
                owner.ExitNodeAsteriskedIdentifier(node, ctx);
            }
        }

        /// <summary>
        /// Routes SqlAsteriskedIdentifierChain nodes to the owner's AsteriskedIdentifierChain
        /// hooks, kept apart from the single-identifier hooks above.
        /// </summary>
        private class AsteriskedIdentifierChainDelegate : Zenletia.Common.Tools.AstDelegate<SqlAsteriskedIdentifierChain, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            /// <summary>
            /// Captures the owner; the request is used only by the base.
            /// </summary>
            public AsteriskedIdentifierChainDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                        : base(request) { this.owner = owner; }
            protected override void Visit(SqlAsteriskedIdentifierChain node, TContext ctx)
            {
                owner.VisitAsteriskedIdentifierChain(node, ctx);
            }

            /// <summary>
            /// Forwards the before-children hook for the chain node; work on individual identifiers
            /// reaches the owner through AsteriskedIdentifierDelegate.
            /// </summary>
            protected override void BeforeChildren(SqlAsteriskedIdentifierChain node, TContext ctx)
            {
                owner.BeforeChildrenAsteriskedIdentifierChain(node, ctx);
            }

            protected override void AfterChildren(SqlAsteriskedIdentifierChain node, TContext ctx)
            {
                owner.AfterChildrenAsteriskedIdentifierChain(node, ctx);
            }
            protected override void EnterNode(SqlAsteriskedIdentifierChain node, TContext ctx)
            {
                owner.EnterNodeAsteriskedIdentifierChain(node, ctx);
            }

            protected override void ExitNode(SqlAsteriskedIdentifierChain node, TContext ctx)
            {
                owner.ExitNodeAsteriskedIdentifierChain(node, ctx);
            }
        }

        /// <summary>
        /// Routes SqlBeginTransaction nodes to the owner's BeginTransaction hooks.
        /// </summary>
        private class BeginTransactionDelegate : Zenletia.Common.Tools.AstDelegate<SqlBeginTransaction, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores the owner and passes the request to the base without inspecting it.
            /// </summary>
            public BeginTransactionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                        : base(request) { this.owner = owner; }
            protected override void Visit(SqlBeginTransaction node, TContext ctx)
            {
                owner.VisitBeginTransaction(node, ctx);
            }

            protected override void BeforeChildren(SqlBeginTransaction node, TContext ctx)
            {
                owner.BeforeChildrenBeginTransaction(node, ctx);
            }

            protected override void AfterChildren(SqlBeginTransaction node, TContext ctx)
            {
                owner.AfterChildrenBeginTransaction(node, ctx);
            }
            /// <summary>
            /// Enter and exit hooks forward to separate owner methods, so work begun in
            /// EnterNodeBeginTransaction can be paired with ExitNodeBeginTransaction through owner
            /// or context state.
            /// </summary>
            protected override void EnterNode(SqlBeginTransaction node, TContext ctx)
            {
                owner.EnterNodeBeginTransaction(node, ctx);
            }

            protected override void ExitNode(SqlBeginTransaction node, TContext ctx)
            {
                owner.ExitNodeBeginTransaction(node, ctx);
            }
        }

        /// <summary>
        /// Routes SqlByDefault nodes to the owner's ByDefault hooks.
        /// </summary>
        private class ByDefaultDelegate : Zenletia.Common.Tools.AstDelegate<SqlByDefault, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            /// <summary>
            /// Same constructor wiring as the other delegates: owner kept, request handed to the
            /// base.
            /// </summary>
            public ByDefaultDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                        : base(request) { this.owner = owner; }
            protected override void Visit(SqlByDefault node, TContext ctx)
            {
                owner.VisitByDefault(node, ctx);
            }

            protected override void BeforeChildren(SqlByDefault node, TContext ctx)
            {
                owner.BeforeChildrenByDefault(node, ctx);
            }

            protected override void AfterChildren(SqlByDefault node, TContext ctx)
            {
                owner.AfterChildrenByDefault(node, ctx);
            }
            protected override void EnterNode(SqlByDefault node, TContext ctx)
            {
                owner.EnterNodeByDefault(node, ctx);
            }

            /// <summary>
            /// Forwards the exit hook unchanged; the delegate keeps no record of whether EnterNode
            /// ran first.
            /// </summary>
            protected override void ExitNode(SqlByDefault node, TContext ctx)
            {
                owner.ExitNodeByDefault(node, ctx);
            }
        }

        /// <summary>
        /// Routes SqlByQueryKeyword nodes to the owner's ByQueryKeyword hooks.
        /// </summary>
        private class ByQueryKeywordDelegate : Zenletia.Common.Tools.AstDelegate<SqlByQueryKeyword, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores the provider that will receive every hook for this node type.
            /// </summary>
            public ByQueryKeywordDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                        : base(request) { this.owner = owner; }
            /// <summary>
            /// Forwards to VisitByQueryKeyword; because nothing is returned, results must travel
            /// through ctx or the owner.
            /// </summary>
            protected override void Visit(SqlByQueryKeyword node, TContext ctx)
            {
                owner.VisitByQueryKeyword(node, ctx);
            }

            protected override void BeforeChildren(SqlByQueryKeyword node, TContext ctx)
            {
                owner.BeforeChildrenByQueryKeyword(node, ctx);
            }

            protected override void AfterChildren(SqlByQueryKeyword node, TContext ctx)
            {
                owner.AfterChildrenByQueryKeyword(node, ctx);
            }
            protected override void EnterNode(SqlByQueryKeyword node, TContext ctx)
            {
                owner.EnterNodeByQueryKeyword(node, ctx);
            }

            protected override void ExitNode(SqlByQueryKeyword node, TContext ctx)
            {
                owner.ExitNodeByQueryKeyword(node, ctx);
            }
        }

        /// <summary>
        /// Routes SqlCastOperand nodes to the owner's CastOperand hooks; the three cast-target node
        /// types that follow each have their own delegate.
        /// </summary>
        private class CastOperandDelegate : Zenletia.Common.Tools.AstDelegate<SqlCastOperand, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            /// <summary>
            /// Captures the owner and passes the request to the base.
            /// </summary>
            public CastOperandDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                        : base(request) { this.owner = owner; }
            protected override void Visit(SqlCastOperand node, TContext ctx)
            {
                owner.VisitCastOperand(node, ctx);
            }

            protected override void BeforeChildren(SqlCastOperand node, TContext ctx)
            {
                owner.BeforeChildrenCastOperand(node, ctx);
            }

            /// <summary>
            /// Forwards the after-children hook for the operand node only; target handling is
            /// reached through the CastTarget delegates.
            /// </summary>
            protected override void AfterChildren(SqlCastOperand node, TContext ctx)
            {
                owner.AfterChildrenCastOperand(node, ctx);
            }
            protected override void EnterNode(SqlCastOperand node, TContext ctx)
            {
                owner.EnterNodeCastOperand(node, ctx);
            }

            protected override void ExitNode(SqlCastOperand node, TContext ctx)
            {
                owner.ExitNodeCastOperand(node, ctx);
            }
        }

        /// <summary>
        /// Routes SqlCastTargetDomainName nodes to the owner's CastTargetDomainName hooks.
        /// </summary>
        private class CastTargetDomainNameDelegate : Zenletia.Common.Tools.AstDelegate<SqlCastTargetDomainName, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores the owner for forwarding and hands the request to the AstDelegate base.
            /// </summary>
            public CastTargetDomainNameDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                        : base(request) { this.owner = owner; }
            protected override void Visit(SqlCastTargetDomainName node, TContext ctx)
            {
                owner.VisitCastTargetDomainName(node, ctx);
            }

            protected override void BeforeChildren(SqlCastTargetDomainName node, TContext ctx)
            {
                owner.BeforeChildrenCastTargetDomainName(node, ctx);
            }

            protected override void AfterChildren(SqlCastTargetDomainName node, TContext ctx)
            {
                owner.AfterChildrenCastTargetDomainName(node, ctx);
            }
            /// <summary>
            /// Adds nothing before or after EnterNodeCastTargetDomainName, so the owner alone
            /// decides what entering this node does.
            /// </summary>
            protected override void EnterNode(SqlCastTargetDomainName node, TContext ctx)
            {
                owner.EnterNodeCastTargetDomainName(node, ctx);
            }

            protected override void ExitNode(SqlCastTargetDomainName node, TContext ctx)
            {
                owner.ExitNodeCastTargetDomainName(node, ctx);
            }
        }

        /// <summary>
        /// Routes SqlCastTargetExpr nodes to the owner's CastTargetExpr hooks.
        /// </summary>
        private class CastTargetExprDelegate : Zenletia.Common.Tools.AstDelegate<SqlCastTargetExpr, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            /// <summary>
            /// Keeps the owning provider; the request is only used by the base.
            /// </summary>
            public CastTargetExprDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                        : base(request) { this.owner = owner; }
            protected override void Visit(SqlCastTargetExpr node, TContext ctx)
            {
                owner.VisitCastTargetExpr(node, ctx);
            }

            /// <summary>
            /// A struct TContext is copied into this call, so only a reference-type context or
            /// owner fields carry changes from here to the later hooks.
            /// </summary>
            protected override void BeforeChildren(SqlCastTargetExpr node, TContext ctx)
            {
                owner.BeforeChildrenCastTargetExpr(node, ctx);
            }

            protected override void AfterChildren(SqlCastTargetExpr node, TContext ctx)
            {
                owner.AfterChildrenCastTargetExpr(node, ctx);
            }
            protected override void EnterNode(SqlCastTargetExpr node, TContext ctx)
            {
                owner.EnterNodeCastTargetExpr(node, ctx);
            }

            protected override void ExitNode(SqlCastTargetExpr node, TContext ctx)
            {
                owner.ExitNodeCastTargetExpr(node, ctx);
            }
        }

        /// <summary>
        /// Routes SqlCastTargetType nodes to the owner's CastTargetType hooks.
        /// </summary>
        private class CastTargetTypeDelegate : Zenletia.Common.Tools.AstDelegate<SqlCastTargetType, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            /// <summary>
            /// Same wiring as the other delegates: owner stored, request passed to the base.
            /// </summary>
            public CastTargetTypeDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                        : base(request) { this.owner = owner; }
            protected override void Visit(SqlCastTargetType node, TContext ctx)
            {
                owner.VisitCastTargetType(node, ctx);
            }

            protected override void BeforeChildren(SqlCastTargetType node, TContext ctx)
            {
                owner.BeforeChildrenCastTargetType(node, ctx);
            }

            protected override void AfterChildren(SqlCastTargetType node, TContext ctx)
            {
                owner.AfterChildrenCastTargetType(node, ctx);
            }
            protected override void EnterNode(SqlCastTargetType node, TContext ctx)
            {
                owner.EnterNodeCastTargetType(node, ctx);
            }

            /// <summary>
            /// Forwards the exit hook with node and ctx as received.
            /// </summary>
            protected override void ExitNode(SqlCastTargetType node, TContext ctx)
            {
                owner.ExitNodeCastTargetType(node, ctx);
            }
        }

        /// <summary>
        /// Routes SqlCharacterSet nodes to the owner's CharacterSet hooks.
        /// </summary>
        private class CharacterSetDelegate : Zenletia.Common.Tools.AstDelegate<SqlCharacterSet, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores the owner reference used by all five overrides below.
            /// </summary>
            public CharacterSetDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                        : base(request) { this.owner = owner; }
            /// <summary>
            /// Forwards to VisitCharacterSet; renaming that provider method requires changing this
            /// call.
            /// </summary>
            protected override void Visit(SqlCharacterSet node, TContext ctx)
            {
                owner.VisitCharacterSet(node, ctx);
            }

            protected override void BeforeChildren(SqlCharacterSet node, TContext ctx)
            {
                owner.BeforeChildrenCharacterSet(node, ctx);
            }

            protected override void AfterChildren(SqlCharacterSet node, TContext ctx)
            {
                owner.AfterChildrenCharacterSet(node, ctx);
            }
            protected override void EnterNode(SqlCharacterSet node, TContext ctx)
            {
                owner.EnterNodeCharacterSet(node, ctx);
            }

            protected override void ExitNode(SqlCharacterSet node, TContext ctx)
            {
                owner.ExitNodeCharacterSet(node, ctx);
            }
        }

        /// <summary>
        /// Routes SqlCheckBody nodes to the owner's CheckBody hooks.
        /// </summary>
        private class CheckBodyDelegate : Zenletia.Common.Tools.AstDelegate<SqlCheckBody, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            /// <summary>
            /// Captures the owner and passes the request to the base unchanged.
            /// </summary>
            public CheckBodyDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                        : base(request) { this.owner = owner; }
            protected override void Visit(SqlCheckBody node, TContext ctx)
            {
                owner.VisitCheckBody(node, ctx);
            }

            /// <summary>
            /// Forwards the before-children hook; the delegate neither skips nor reorders children
            /// itself.
            /// </summary>
            protected override void BeforeChildren(SqlCheckBody node, TContext ctx)
            {
                owner.BeforeChildrenCheckBody(node, ctx);
            }

            protected override void AfterChildren(SqlCheckBody node, TContext ctx)
            {
                owner.AfterChildrenCheckBody(node, ctx);
            }
            protected override void EnterNode(SqlCheckBody node, TContext ctx)
            {
                owner.EnterNodeCheckBody(node, ctx);
            }

            protected override void ExitNode(SqlCheckBody node, TContext ctx)
            {
                owner.ExitNodeCheckBody(node, ctx);
            }
        }

        /// <summary>
        /// Routes SqlCloseStatement nodes to the owner's CloseStatement hooks; the name part of the
        /// statement is a separate node with its own delegate below.
        /// </summary>
        private class CloseStatementDelegate : Zenletia.Common.Tools.AstDelegate<SqlCloseStatement, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores the provider and hands the request to the AstDelegate base.
            /// </summary>
            public CloseStatementDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                        : base(request) { this.owner = owner; }
            protected override void Visit(SqlCloseStatement node, TContext ctx)
            {
                owner.VisitCloseStatement(node, ctx);
            }

            protected override void BeforeChildren(SqlCloseStatement node, TContext ctx)
            {
                owner.BeforeChildrenCloseStatement(node, ctx);
            }

            protected override void AfterChildren(SqlCloseStatement node, TContext ctx)
            {
                owner.AfterChildrenCloseStatement(node, ctx);
            }
            /// <summary>
            /// Forwards entry for the whole statement node before any work on its name node, to the
            /// extent the base visits parents before children.
            /// </summary>
            protected override void EnterNode(SqlCloseStatement node, TContext ctx)
            {
                owner.EnterNodeCloseStatement(node, ctx);
            }

            protected override void ExitNode(SqlCloseStatement node, TContext ctx)
            {
                owner.ExitNodeCloseStatement(node, ctx);
            }
        }
        /// <summary>
        /// Routes SqlCloseStatementName nodes to the owner's CloseStatementName hooks.
        /// </summary>
        private class CloseStatementNameDelegate : Zenletia.Common.Tools.AstDelegate<SqlCloseStatementName, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            /// <summary>
            /// Keeps the owner; the request goes to the base only.
            /// </summary>
            public CloseStatementNameDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                        : base(request) { this.owner = owner; }
            protected override void Visit(SqlCloseStatementName node, TContext ctx)
            {
                owner.VisitCloseStatementName(node, ctx);
            }

            protected override void BeforeChildren(SqlCloseStatementName node, TContext ctx)
            {
                owner.BeforeChildrenCloseStatementName(node, ctx);
            }

            /// <summary>
            /// Forwards the after-children hook unchanged to AfterChildrenCloseStatementName.
            /// </summary>
            protected override void AfterChildren(SqlCloseStatementName node, TContext ctx)
            {
                owner.AfterChildrenCloseStatementName(node, ctx);
            }
            protected override void EnterNode(SqlCloseStatementName node, TContext ctx)
            {
                owner.EnterNodeCloseStatementName(node, ctx);
            }

            protected override void ExitNode(SqlCloseStatementName node, TContext ctx)
            {
                owner.ExitNodeCloseStatementName(node, ctx);
            }
        }
        /// <summary>
        /// Routes SqlCollate nodes to the owner's Collate hooks.
        /// </summary>
        private class CollateDelegate : Zenletia.Common.Tools.AstDelegate<SqlCollate, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            /// <summary>
            /// Owner stored for forwarding, request passed to the base.
            /// </summary>
            public CollateDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                        : base(request) { this.owner = owner; }
            protected override void Visit(SqlCollate node, TContext ctx)
            {
                owner.VisitCollate(node, ctx);
            }

            protected override void BeforeChildren(SqlCollate node, TContext ctx)
            {
                owner.BeforeChildrenCollate(node, ctx);
            }

            protected override void AfterChildren(SqlCollate node, TContext ctx)
            {
                owner.AfterChildrenCollate(node, ctx);
            }
            protected override void EnterNode(SqlCollate node, TContext ctx)
            {
                owner.EnterNodeCollate(node, ctx);
            }

            /// <summary>
            /// Forwards the exit hook; any exception from ExitNodeCollate propagates out of this
            /// delegate.
            /// </summary>
            protected override void ExitNode(SqlCollate node, TContext ctx)
            {
                owner.ExitNodeCollate(node, ctx);
            }
        }

        /// <summary>
        /// Routes SqlColumnNameDataType nodes to the owner's ColumnNameDataType hooks.
        /// </summary>
        private class ColumnNameDataTypeDelegate : Zenletia.Common.Tools.AstDelegate<SqlColumnNameDataType, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            /// <summary>
            /// Captures the provider that receives this node type's hooks.
            /// </summary>
            public ColumnNameDataTypeDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                        : base(request) { this.owner = owner; }
            /// <summary>
            /// Forwards to VisitColumnNameDataType without touching the node.
            /// </summary>
            protected override void Visit(SqlColumnNameDataType node, TContext ctx)
            {
                owner.VisitColumnNameDataType(node, ctx);
            }

            protected override void BeforeChildren(SqlColumnNameDataType node, TContext ctx)
            {
                owner.BeforeChildrenColumnNameDataType(node, ctx);
            }

            protected override void AfterChildren(SqlColumnNameDataType node, TContext ctx)
            {
                owner.AfterChildrenColumnNameDataType(node, ctx);
            }
            protected override void EnterNode(SqlColumnNameDataType node, TContext ctx)
            {
                owner.EnterNodeColumnNameDataType(node, ctx);
            }

            protected override void ExitNode(SqlColumnNameDataType node, TContext ctx)
            {
                owner.ExitNodeColumnNameDataType(node, ctx);
            }
        }

        /// <summary>
        /// Routes SqlColumnNameList nodes to the owner's ColumnNameList hooks.
        /// </summary>
        private class ColumnNameListDelegate : Zenletia.Common.Tools.AstDelegate<SqlColumnNameList, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores the owner and passes the request to the base.
            /// </summary>
            public ColumnNameListDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                        : base(request) { this.owner = owner; }
            protected override void Visit(SqlColumnNameList node, TContext ctx)
            {
                owner.VisitColumnNameList(node, ctx);
            }

            /// <summary>
            /// Forwards the before-children hook for the list node as a whole.
            /// </summary>
            protected override void BeforeChildren(SqlColumnNameList node, TContext ctx)
            {
                owner.BeforeChildrenColumnNameList(node, ctx);
            }

            protected override void AfterChildren(SqlColumnNameList node, TContext ctx)
            {
                owner.AfterChildrenColumnNameList(node, ctx);
            }
            protected override void EnterNode(SqlColumnNameList node, TContext ctx)
            {
                owner.EnterNodeColumnNameList(node, ctx);
            }

            protected override void ExitNode(SqlColumnNameList node, TContext ctx)
            {
                owner.ExitNodeColumnNameList(node, ctx);
            }
        }

        /// <summary>
        /// Routes SqlComma nodes to the owner's Comma hooks, so separators get the same five hooks
        /// as every other fully wired node type.
        /// </summary>
        private class CommaDelegate : Zenletia.Common.Tools.AstDelegate<SqlComma, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            /// <summary>
            /// Same wiring as elsewhere: owner kept, request given to the base.
            /// </summary>
            public CommaDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                        : base(request) { this.owner = owner; }
            protected override void Visit(SqlComma node, TContext ctx)
            {
                owner.VisitComma(node, ctx);
            }

            protected override void BeforeChildren(SqlComma node, TContext ctx)
            {
                owner.BeforeChildrenComma(node, ctx);
            }

            protected override void AfterChildren(SqlComma node, TContext ctx)
            {
                owner.AfterChildrenComma(node, ctx);
            }
            /// <summary>
            /// Forwards entry into a comma node; the owner can use this to track separators through
            /// ctx.
            /// </summary>
            protected override void EnterNode(SqlComma node, TContext ctx)
            {
                owner.EnterNodeComma(node, ctx);
            }

            protected override void ExitNode(SqlComma node, TContext ctx)
            {
                owner.ExitNodeComma(node, ctx);
            }
        }

        /// <summary>
        /// Routes SqlCommonTableExpression nodes to the owner's CommonTableExpression hooks.
        /// </summary>
        private class CommonTableExpressionDelegate : Zenletia.Common.Tools.AstDelegate<SqlCommonTableExpression, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            /// <summary>
            /// Keeps the owning provider for the forwarding calls.
            /// </summary>
            public CommonTableExpressionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                        : base(request) { this.owner = owner; }
            protected override void Visit(SqlCommonTableExpression node, TContext ctx)
            {
                owner.VisitCommonTableExpression(node, ctx);
            }

            protected override void BeforeChildren(SqlCommonTableExpression node, TContext ctx)
            {
                owner.BeforeChildrenCommonTableExpression(node, ctx);
            }

            /// <summary>
            /// Forwards the after-children hook; with a struct TContext, changes the owner makes to
            /// ctx stay local to this call.
            /// </summary>
            protected override void AfterChildren(SqlCommonTableExpression node, TContext ctx)
            {
                owner.AfterChildrenCommonTableExpression(node, ctx);
            }
            protected override void EnterNode(SqlCommonTableExpression node, TContext ctx)
            {
                owner.EnterNodeCommonTableExpression(node, ctx);
            }

            protected override void ExitNode(SqlCommonTableExpression node, TContext ctx)
            {
                owner.ExitNodeCommonTableExpression(node, ctx);
            }
        }

        /// <summary>
        /// Routes SqlCompilationUnit nodes to the owner's CompilationUnit hooks.
        /// </summary>
        private class CompilationUnitDelegate : Zenletia.Common.Tools.AstDelegate<SqlCompilationUnit, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores the owner and passes the request to the base without reading it.
            /// </summary>
            public CompilationUnitDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                        : base(request) { this.owner = owner; }
            protected override void Visit(SqlCompilationUnit node, TContext ctx)
            {
                owner.VisitCompilationUnit(node, ctx);
            }

            protected override void BeforeChildren(SqlCompilationUnit node, TContext ctx)
            {
                owner.BeforeChildrenCompilationUnit(node, ctx);
            }

            protected override void AfterChildren(SqlCompilationUnit node, TContext ctx)
            {
                owner.AfterChildrenCompilationUnit(node, ctx);
            }
            /// <summary>
            /// Forwards entry into the compilation unit; state the owner sets up here is visible to
            /// later hooks only through owner fields or a reference-type ctx.
            /// </summary>
            protected override void EnterNode(SqlCompilationUnit node, TContext ctx)
            {
                owner.EnterNodeCompilationUnit(node, ctx);
            }

            protected override void ExitNode(SqlCompilationUnit node, TContext ctx)
            {
                owner.ExitNodeCompilationUnit(node, ctx);
            }
        }

        private partial class ConnectDelegate : Zenletia.Common.Tools.AstDelegate<SqlConnect, TContext>
        {
            /// <summary>
            /// Provider reference for SqlConnect handling; readonly, so it is fixed once the
            /// constructor runs.
            /// </summary>
            private readonly SqlDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores the owner and passes the request to the AstDelegate base; no hook overrides
            /// for SqlConnect are declared alongside this constructor.
            /// </summary>
            public ConnectDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
                        : base(request) { this.owner = owner; }
        }
        #endregion
    }
}
