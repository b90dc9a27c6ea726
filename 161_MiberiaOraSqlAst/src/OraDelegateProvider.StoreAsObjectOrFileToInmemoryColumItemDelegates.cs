/*
 * Connects a set of Oracle SQL syntax-tree node types to hook methods on the enclosing
 * OraDelegateProvider, using one small private delegate class per node type. Each class derives
 * from AstDelegate with its node type as the first generic argument, so its overrides accept only
 * that type. The overrides hold no logic of their own. Each one passes the node and the caller's
 * context, unchanged, to a hook on the provider instance the delegate was built with, so all
 * behaviour and all state live in the provider or in the context. The AstDelegate base decides
 * when each hook fires, not these classes.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        private partial class StoreAsObjectOrFileDelegate : AstDelegate<OraStoreAsObjectOrFile, TContext>
        {
            /// <summary>
            /// In this declaration, only entry to and exit from an OraStoreAsObjectOrFile node are
            /// forwarded, and the node and context reach the provider untouched.
            /// </summary>
            protected override void EnterNode(OraStoreAsObjectOrFile node, TContext ctx)
            {
                owner.EnterNodeStoreAsObjectOrFile(node, ctx);
            }
            /// <summary>
            /// Exit mirrors entry and uses the same node and context, so the provider's exit hook
            /// for this node always sees the same arguments its enter hook saw for that node.
            /// </summary>
            protected override void ExitNode(OraStoreAsObjectOrFile node, TContext ctx)
            {
                owner.ExitNodeStoreAsObjectOrFile(node, ctx);
            }
        }

        /// <summary>
        /// Routes OraSubstitutableColumnClause nodes to the provider. The generic argument fixes
        /// the node type, so each override below must take that exact type to count as an override
        /// at all.
        /// </summary>
        private class SubstitutableColumnClauseDelegate :
            AstDelegate<OraSubstitutableColumnClause, TContext>
        {
            /// <summary>
            /// This is the provider that receives every forwarded call. It is readonly, so it is
            /// fixed for the delegate's lifetime and one delegate never forwards to two providers.
            /// Inside a nested class of a generic type, OraDelegateProvider&lt;TContext&gt; names
            /// the same constructed outer type, so the context type always matches the provider's.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;
            /// <summary>
            /// The request goes straight to the AstDelegate base and is not kept here. Nothing
            /// checks owner for null: a null owner is stored without complaint and fails with a
            /// NullReferenceException only when the first hook is forwarded.
            /// </summary>
            public SubstitutableColumnClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Each override maps one traversal hook to the provider method named after that hook
            /// plus the node name without its Ora prefix. For example, Visit on an
            /// OraSubstitutableColumnClause becomes VisitSubstitutableColumnClause. Renaming a
            /// provider hook means editing the matching line here.
            /// </summary>
            protected override void Visit(OraSubstitutableColumnClause node, TContext ctx)
            {
                owner.VisitSubstitutableColumnClause(node, ctx);
            }
            /// <summary>
            /// No try/catch wraps the call, so an exception thrown by the provider's hook escapes
            /// through this override to whatever invoked it.
            /// </summary>
            protected override void BeforeChildren(OraSubstitutableColumnClause node, TContext ctx)
            {
                owner.BeforeChildrenSubstitutableColumnClause(node, ctx);
            }
            /// <summary>
            /// The hooks return void, so any result the provider produces must be recorded in the
            /// context, on the node or in the provider's own state.
            /// </summary>
            protected override void AfterChildren(OraSubstitutableColumnClause node, TContext ctx)
            {
                owner.AfterChildrenSubstitutableColumnClause(node, ctx);
            }
            /// <summary>
            /// A private nested class may call members of its enclosing type even when they are not
            /// public. This is how these delegates reach the provider's hooks.
            /// </summary>
            protected override void EnterNode(OraSubstitutableColumnClause node, TContext ctx)
            {
                owner.EnterNodeSubstitutableColumnClause(node, ctx);
            }
            protected override void ExitNode(OraSubstitutableColumnClause node, TContext ctx)
            {
                owner.ExitNodeSubstitutableColumnClause(node, ctx);
            }
        }

        /// <summary>
        /// Routes OraSupplementalIdKeyClause nodes to the provider's SupplementalIdKeyClause hooks,
        /// one override per hook, following the same pattern as the class above.
        /// </summary>
        private class SupplementalIdKeyClauseDelegate : AstDelegate<OraSupplementalIdKeyClause, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            /// <summary>
            /// The only state this delegate keeps is owner, so one instance can serve any number of
            /// OraSupplementalIdKeyClause nodes without carrying anything from one node to the
            /// next.
            /// </summary>
            public SupplementalIdKeyClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit on this node type calls VisitSupplementalIdKeyClause, and the other four
            /// overrides follow the same hook-plus-node naming.
            /// </summary>
            protected override void Visit(OraSupplementalIdKeyClause node, TContext ctx)
            {
                owner.VisitSupplementalIdKeyClause(node, ctx);
            }
            protected override void BeforeChildren(OraSupplementalIdKeyClause node, TContext ctx)
            {
                owner.BeforeChildrenSupplementalIdKeyClause(node, ctx);
            }
            protected override void AfterChildren(OraSupplementalIdKeyClause node, TContext ctx)
            {
                owner.AfterChildrenSupplementalIdKeyClause(node, ctx);
            }
            protected override void EnterNode(OraSupplementalIdKeyClause node, TContext ctx)
            {
                owner.EnterNodeSupplementalIdKeyClause(node, ctx);
            }
            protected override void ExitNode(OraSupplementalIdKeyClause node, TContext ctx)
            {
                owner.ExitNodeSupplementalIdKeyClause(node, ctx);
            }
        }

        /// <summary>
        /// Routes OraSupplementalLoggingProps nodes. Because its generic argument differs from that
        /// of the SupplementalIdKeyClause and SupplementalLogGrpClause delegates, each of those
        /// node types reaches its own set of provider hooks.
        /// </summary>
        private class SupplementalLoggingPropsDelegate : AstDelegate<OraSupplementalLoggingProps, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            /// <summary>
            /// This constructor repeats the pattern exactly: the request goes to the base and the
            /// provider is kept for forwarding.
            /// </summary>
            public SupplementalLoggingPropsDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraSupplementalLoggingProps node, TContext ctx)
            {
                owner.VisitSupplementalLoggingProps(node, ctx);
            }
            /// <summary>
            /// BeforeChildren and AfterChildren go to separate provider hooks, so the provider can
            /// tell which of the two the base invoked for this node.
            /// </summary>
            protected override void BeforeChildren(OraSupplementalLoggingProps node, TContext ctx)
            {
                owner.BeforeChildrenSupplementalLoggingProps(node, ctx);
            }
            protected override void AfterChildren(OraSupplementalLoggingProps node, TContext ctx)
            {
                owner.AfterChildrenSupplementalLoggingProps(node, ctx);
            }
            protected override void EnterNode(OraSupplementalLoggingProps node, TContext ctx)
            {
                owner.EnterNodeSupplementalLoggingProps(node, ctx);
            }
            protected override void ExitNode(OraSupplementalLoggingProps node, TContext ctx)
            {
                owner.ExitNodeSupplementalLoggingProps(node, ctx);
            }
        }

        /// <summary>
        /// Routes OraSupplementalLogGrpClause nodes. The hook names on the provider use the same
        /// abbreviated LogGrp spelling as the node type, so both must change together if either is
        /// renamed.
        /// </summary>
        private class SupplementalLogGrpClauseDelegate : AstDelegate<OraSupplementalLogGrpClause, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            /// <summary>
            /// The owner passed here decides which provider's SupplementalLogGrpClause hooks run.
            /// Two providers can each build their own delegate without interfering, because nothing
            /// here is static.
            /// </summary>
            public SupplementalLogGrpClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraSupplementalLogGrpClause node, TContext ctx)
            {
                owner.VisitSupplementalLogGrpClause(node, ctx);
            }
            protected override void BeforeChildren(OraSupplementalLogGrpClause node, TContext ctx)
            {
                owner.BeforeChildrenSupplementalLogGrpClause(node, ctx);
            }
            protected override void AfterChildren(OraSupplementalLogGrpClause node, TContext ctx)
            {
                owner.AfterChildrenSupplementalLogGrpClause(node, ctx);
            }
            /// <summary>
            /// Entry passes along the node as given, with no copy or check, so changes the provider
            /// makes to the node are visible to later hooks for the same node.
            /// </summary>
            protected override void EnterNode(OraSupplementalLogGrpClause node, TContext ctx)
            {
                owner.EnterNodeSupplementalLogGrpClause(node, ctx);
            }
            protected override void ExitNode(OraSupplementalLogGrpClause node, TContext ctx)
            {
                owner.ExitNodeSupplementalLogGrpClause(node, ctx);
            }
        }

        /// <summary>
        /// Routes OraTableCompression nodes. Exactly one delegate class exists per node type, so
        /// adding a new node type means adding a new class in this same shape along with its five
        /// provider hooks.
        /// </summary>
        private class TableCompressionDelegate : AstDelegate<OraTableCompression, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            /// <summary>
            /// The pairing of owner and request is fixed at construction time. The delegate has no
            /// way to swap either afterwards.
            /// </summary>
            public TableCompressionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit on an OraTableCompression node calls VisitTableCompression, and only that
            /// method.
            /// </summary>
            protected override void Visit(OraTableCompression node, TContext ctx)
            {
                owner.VisitTableCompression(node, ctx);
            }
            protected override void BeforeChildren(OraTableCompression node, TContext ctx)
            {
                owner.BeforeChildrenTableCompression(node, ctx);
            }
            protected override void AfterChildren(OraTableCompression node, TContext ctx)
            {
                owner.AfterChildrenTableCompression(node, ctx);
            }
            protected override void EnterNode(OraTableCompression node, TContext ctx)
            {
                owner.EnterNodeTableCompression(node, ctx);
            }
            protected override void ExitNode(OraTableCompression node, TContext ctx)
            {
                owner.ExitNodeTableCompression(node, ctx);
            }
        }

        /// <summary>
        /// Routes OraTableCompressionBasicAdvanced nodes to their own hooks, which are distinct
        /// from the TableCompression hooks above. A provider that wants common handling for both
        /// node types must arrange it inside its own hook methods.
        /// </summary>
        private class TableCompressionBasicAdvancedDelegate : AstDelegate<OraTableCompressionBasicAdvanced, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            /// <summary>
            /// As in every delegate here, owner is the concrete provider that inherits the abstract
            /// OraDelegateProvider, since an abstract class cannot be instantiated directly.
            /// </summary>
            public TableCompressionBasicAdvancedDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraTableCompressionBasicAdvanced node, TContext ctx)
            {
                owner.VisitTableCompressionBasicAdvanced(node, ctx);
            }
            protected override void BeforeChildren(OraTableCompressionBasicAdvanced node, TContext ctx)
            {
                owner.BeforeChildrenTableCompressionBasicAdvanced(node, ctx);
            }
            protected override void AfterChildren(OraTableCompressionBasicAdvanced node, TContext ctx)
            {
                owner.AfterChildrenTableCompressionBasicAdvanced(node, ctx);
            }
            /// <summary>
            /// Entry and exit for this node go to the TableCompressionBasicAdvanced hooks and never
            /// to the TableCompression ones, even though the names share a prefix.
            /// </summary>
            protected override void EnterNode(OraTableCompressionBasicAdvanced node, TContext ctx)
            {
                owner.EnterNodeTableCompressionBasicAdvanced(node, ctx);
            }
            protected override void ExitNode(OraTableCompressionBasicAdvanced node, TContext ctx)
            {
                owner.ExitNodeTableCompressionBasicAdvanced(node, ctx);
            }
        }

        /// <summary>
        /// Routes OraTableMemoptimize nodes. The five overrides map one-to-one onto
        /// VisitTableMemoptimize, BeforeChildrenTableMemoptimize, AfterChildrenTableMemoptimize,
        /// EnterNodeTableMemoptimize and ExitNodeTableMemoptimize.
        /// </summary>
        private class TableMemoptimizeDelegate : AstDelegate<OraTableMemoptimize, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            /// <summary>
            /// The request argument is not inspected here, so whatever filtering or configuration
            /// it carries takes effect only in the AstDelegate base.
            /// </summary>
            public TableMemoptimizeDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraTableMemoptimize node, TContext ctx)
            {
                owner.VisitTableMemoptimize(node, ctx);
            }
            protected override void BeforeChildren(OraTableMemoptimize node, TContext ctx)
            {
                owner.BeforeChildrenTableMemoptimize(node, ctx);
            }
            protected override void AfterChildren(OraTableMemoptimize node, TContext ctx)
            {
                owner.AfterChildrenTableMemoptimize(node, ctx);
            }
            protected override void EnterNode(OraTableMemoptimize node, TContext ctx)
            {
                owner.EnterNodeTableMemoptimize(node, ctx);
            }
            protected override void ExitNode(OraTableMemoptimize node, TContext ctx)
            {
                owner.ExitNodeTableMemoptimize(node, ctx);
            }
        }
        /// <summary>
        /// Routes OraTableOnCommitDefinition nodes. Its sibling below handles OraTableOnCommitRows,
        /// and each type keeps its own hook set.
        /// </summary>
        private class TableOnCommitDefinitionDelegate : AstDelegate<OraTableOnCommitDefinition, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            /// <summary>
            /// The owner reference is held for as long as the delegate exists, so the provider
            /// stays reachable through any delegate that is still referenced.
            /// </summary>
            public TableOnCommitDefinitionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraTableOnCommitDefinition node, TContext ctx)
            {
                owner.VisitTableOnCommitDefinition(node, ctx);
            }
            protected override void BeforeChildren(OraTableOnCommitDefinition node, TContext ctx)
            {
                owner.BeforeChildrenTableOnCommitDefinition(node, ctx);
            }
            /// <summary>
            /// ctx is the same TContext value the caller supplied. If TContext is a value type, the
            /// hook receives a copy, and changes to that copy do not flow back through this call.
            /// </summary>
            protected override void AfterChildren(OraTableOnCommitDefinition node, TContext ctx)
            {
                owner.AfterChildrenTableOnCommitDefinition(node, ctx);
            }
            protected override void EnterNode(OraTableOnCommitDefinition node, TContext ctx)
            {
                owner.EnterNodeTableOnCommitDefinition(node, ctx);
            }
            protected override void ExitNode(OraTableOnCommitDefinition node, TContext ctx)
            {
                owner.ExitNodeTableOnCommitDefinition(node, ctx);
            }
        }
        /// <summary>
        /// Routes OraTableOnCommitRows nodes to the provider's TableOnCommitRows hooks, following
        /// the same forwarding pattern.
        /// </summary>
        private class TableOnCommitRowsDelegate : AstDelegate<OraTableOnCommitRows, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            /// <summary>
            /// This constructor does nothing beyond storing owner. Any setup specific to this node
            /// type has to happen in the provider's hooks.
            /// </summary>
            public TableOnCommitRowsDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraTableOnCommitRows node, TContext ctx)
            {
                owner.VisitTableOnCommitRows(node, ctx);
            }
            protected override void BeforeChildren(OraTableOnCommitRows node, TContext ctx)
            {
                owner.BeforeChildrenTableOnCommitRows(node, ctx);
            }
            protected override void AfterChildren(OraTableOnCommitRows node, TContext ctx)
            {
                owner.AfterChildrenTableOnCommitRows(node, ctx);
            }
            protected override void EnterNode(OraTableOnCommitRows node, TContext ctx)
            {
                owner.EnterNodeTableOnCommitRows(node, ctx);
            }
            /// <summary>
            /// Exit for this node calls ExitNodeTableOnCommitRows. The call is made after nothing
            /// else in this override, so the provider's hook is the last thing that happens in it.
            /// </summary>
            protected override void ExitNode(OraTableOnCommitRows node, TContext ctx)
            {
                owner.ExitNodeTableOnCommitRows(node, ctx);
            }
        }
        /// <summary>
        /// Routes OraTableParent nodes. The delegate keeps no link between a parent node and its
        /// children; any such tracking belongs in the context or the provider.
        /// </summary>
        private class TableParentDelegate : AstDelegate<OraTableParent, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            /// <summary>
            /// Only owner is kept here, so one instance can be reused across many OraTableParent
            /// nodes.
            /// </summary>
            public TableParentDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraTableParent node, TContext ctx)
            {
                owner.VisitTableParent(node, ctx);
            }
            /// <summary>
            /// Whatever the provider does before the children is done in BeforeChildrenTableParent,
            /// and this override adds nothing around the call.
            /// </summary>
            protected override void BeforeChildren(OraTableParent node, TContext ctx)
            {
                owner.BeforeChildrenTableParent(node, ctx);
            }
            protected override void AfterChildren(OraTableParent node, TContext ctx)
            {
                owner.AfterChildrenTableParent(node, ctx);
            }
            protected override void EnterNode(OraTableParent node, TContext ctx)
            {
                owner.EnterNodeTableParent(node, ctx);
            }
            protected override void ExitNode(OraTableParent node, TContext ctx)
            {
                owner.ExitNodeTableParent(node, ctx);
            }
        }
        /// <summary>
        /// Routes OraTableScope nodes. For example, an OraTableScope node reaching Visit ends up in
        /// VisitTableScope on the stored provider.
        /// </summary>
        private class TableScopeDelegate : AstDelegate<OraTableScope, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            /// <summary>
            /// The request goes to the base constructor before owner is assigned. Field
            /// initialisation order makes no difference here, because no hook can run until
            /// construction has finished.
            /// </summary>
            public TableScopeDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraTableScope node, TContext ctx)
            {
                owner.VisitTableScope(node, ctx);
            }
            protected override void BeforeChildren(OraTableScope node, TContext ctx)
            {
                owner.BeforeChildrenTableScope(node, ctx);
            }
            protected override void AfterChildren(OraTableScope node, TContext ctx)
            {
                owner.AfterChildrenTableScope(node, ctx);
            }
            protected override void EnterNode(OraTableScope node, TContext ctx)
            {
                owner.EnterNodeTableScope(node, ctx);
            }
            protected override void ExitNode(OraTableScope node, TContext ctx)
            {
                owner.ExitNodeTableScope(node, ctx);
            }
        }
        /// <summary>
        /// Routes OraTableSharing nodes to the TableSharing hooks on the provider, using the same
        /// one-call-per-override forwarding.
        /// </summary>
        private class TableSharingDelegate : AstDelegate<OraTableSharing, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            /// <summary>
            /// As with the other delegates, passing a different provider here is the only way to
            /// change where this node type's hooks go.
            /// </summary>
            public TableSharingDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraTableSharing node, TContext ctx)
            {
                owner.VisitTableSharing(node, ctx);
            }
            protected override void BeforeChildren(OraTableSharing node, TContext ctx)
            {
                owner.BeforeChildrenTableSharing(node, ctx);
            }
            /// <summary>
            /// AfterChildrenTableSharing receives the same node instance that
            /// BeforeChildrenTableSharing received for it, because the override forwards the node
            /// as given.
            /// </summary>
            protected override void AfterChildren(OraTableSharing node, TContext ctx)
            {
                owner.AfterChildrenTableSharing(node, ctx);
            }
            protected override void EnterNode(OraTableSharing node, TContext ctx)
            {
                owner.EnterNodeTableSharing(node, ctx);
            }
            protected override void ExitNode(OraTableSharing node, TContext ctx)
            {
                owner.ExitNodeTableSharing(node, ctx);
            }
        }
        /// <summary>
        /// Routes OraUniqueIndex nodes. This class enforces nothing about the node; checks of any
        /// kind belong in the UniqueIndex hooks.
        /// </summary>
        private class UniqueIndexDelegate : AstDelegate<OraUniqueIndex, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            /// <summary>
            /// The owner is stored once and never reassigned, which readonly guarantees.
            /// </summary>
            public UniqueIndexDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraUniqueIndex node, TContext ctx)
            {
                owner.VisitUniqueIndex(node, ctx);
            }
            protected override void BeforeChildren(OraUniqueIndex node, TContext ctx)
            {
                owner.BeforeChildrenUniqueIndex(node, ctx);
            }
            protected override void AfterChildren(OraUniqueIndex node, TContext ctx)
            {
                owner.AfterChildrenUniqueIndex(node, ctx);
            }
            /// <summary>
            /// Entry for an OraUniqueIndex node goes only to EnterNodeUniqueIndex, with the context
            /// passed through untouched.
            /// </summary>
            protected override void EnterNode(OraUniqueIndex node, TContext ctx)
            {
                owner.EnterNodeUniqueIndex(node, ctx);
            }
            protected override void ExitNode(OraUniqueIndex node, TContext ctx)
            {
                owner.ExitNodeUniqueIndex(node, ctx);
            }
        }
        /// <summary>
        /// Routes OraUsingClob nodes to the provider's UsingClob hooks, using the same five-hook
        /// forwarding shape.
        /// </summary>
        private class UsingClobDelegate : AstDelegate<OraUsingClob, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            /// <summary>
            /// The constructor takes owner first and request second, the same order every delegate
            /// class here uses.
            /// </summary>
            public UsingClobDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraUsingClob node, TContext ctx)
            {
                owner.VisitUsingClob(node, ctx);
            }
            protected override void BeforeChildren(OraUsingClob node, TContext ctx)
            {
                owner.BeforeChildrenUsingClob(node, ctx);
            }
            protected override void AfterChildren(OraUsingClob node, TContext ctx)
            {
                owner.AfterChildrenUsingClob(node, ctx);
            }
            /// <summary>
            /// Each hook is forwarded separately, so the provider can leave any of its UsingClob
            /// hooks empty without affecting the others.
            /// </summary>
            protected override void EnterNode(OraUsingClob node, TContext ctx)
            {
                owner.EnterNodeUsingClob(node, ctx);
            }
            protected override void ExitNode(OraUsingClob node, TContext ctx)
            {
                owner.ExitNodeUsingClob(node, ctx);
            }
        }
        /// <summary>
        /// Routes OraVariableFixed nodes to the VariableFixed hooks. The class itself holds no node
        /// data.
        /// </summary>
        private class VariableFixedDelegate : AstDelegate<OraVariableFixed, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            /// <summary>
            /// The request is handed to the base without being copied or inspected here.
            /// </summary>
            public VariableFixedDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit calls VisitVariableFixed with the node and context exactly as received.
            /// </summary>
            protected override void Visit(OraVariableFixed node, TContext ctx)
            {
                owner.VisitVariableFixed(node, ctx);
            }
            protected override void BeforeChildren(OraVariableFixed node, TContext ctx)
            {
                owner.BeforeChildrenVariableFixed(node, ctx);
            }
            protected override void AfterChildren(OraVariableFixed node, TContext ctx)
            {
                owner.AfterChildrenVariableFixed(node, ctx);
            }
            protected override void EnterNode(OraVariableFixed node, TContext ctx)
            {
                owner.EnterNodeVariableFixed(node, ctx);
            }
            protected override void ExitNode(OraVariableFixed node, TContext ctx)
            {
                owner.ExitNodeVariableFixed(node, ctx);
            }
        }
        /// <summary>
        /// Routes OraVirtualColumnOption nodes. Its hook names differ from those of the
        /// XMLTypeVirtualColumns delegate below, so each of the two node types gets separate
        /// provider hooks.
        /// </summary>
        private class VirtualColumnOptionDelegate : AstDelegate<OraVirtualColumnOption, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            /// <summary>
            /// The owner passed in determines which VirtualColumnOption hooks run.
            /// </summary>
            public VirtualColumnOptionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraVirtualColumnOption node, TContext ctx)
            {
                owner.VisitVirtualColumnOption(node, ctx);
            }
            /// <summary>
            /// This override adds no work before or after the provider call, so a maintainer can
            /// reason about BeforeChildren by reading BeforeChildrenVirtualColumnOption alone.
            /// </summary>
            protected override void BeforeChildren(OraVirtualColumnOption node, TContext ctx)
            {
                owner.BeforeChildrenVirtualColumnOption(node, ctx);
            }
            protected override void AfterChildren(OraVirtualColumnOption node, TContext ctx)
            {
                owner.AfterChildrenVirtualColumnOption(node, ctx);
            }
            protected override void EnterNode(OraVirtualColumnOption node, TContext ctx)
            {
                owner.EnterNodeVirtualColumnOption(node, ctx);
            }
            protected override void ExitNode(OraVirtualColumnOption node, TContext ctx)
            {
                owner.ExitNodeVirtualColumnOption(node, ctx);
            }
        }
        /// <summary>
        /// Routes OraVisibleOrInvisibleColumnOption nodes. The delegate does not branch on the
        /// node's content; any distinction within the node is left to the provider hooks.
        /// </summary>
        private class VisibleOrInvisibleColumnOptionDelegate : AstDelegate<OraVisibleOrInvisibleColumnOption, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            /// <summary>
            /// The only field is owner, so this delegate carries no state from one node to the
            /// next.
            /// </summary>
            public VisibleOrInvisibleColumnOptionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraVisibleOrInvisibleColumnOption node, TContext ctx)
            {
                owner.VisitVisibleOrInvisibleColumnOption(node, ctx);
            }
            protected override void BeforeChildren(OraVisibleOrInvisibleColumnOption node, TContext ctx)
            {
                owner.BeforeChildrenVisibleOrInvisibleColumnOption(node, ctx);
            }
            protected override void AfterChildren(OraVisibleOrInvisibleColumnOption node, TContext ctx)
            {
                owner.AfterChildrenVisibleOrInvisibleColumnOption(node, ctx);
            }
            /// <summary>
            /// Entry goes to EnterNodeVisibleOrInvisibleColumnOption. The hook name spells out the
            /// full node name after the Ora prefix.
            /// </summary>
            protected override void EnterNode(OraVisibleOrInvisibleColumnOption node, TContext ctx)
            {
                owner.EnterNodeVisibleOrInvisibleColumnOption(node, ctx);
            }
            protected override void ExitNode(OraVisibleOrInvisibleColumnOption node, TContext ctx)
            {
                owner.ExitNodeVisibleOrInvisibleColumnOption(node, ctx);
            }
        }
        /// <summary>
        /// Routes OraXMLTypeVirtualColumns nodes. The XML capitalisation in the node type carries
        /// over unchanged into every provider hook name, such as VisitXMLTypeVirtualColumns.
        /// </summary>
        private class XMLTypeVirtualColumnsDelegate : AstDelegate<OraXMLTypeVirtualColumns, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            /// <summary>
            /// The constructor follows the same owner-then-request pattern as the rest of the file.
            /// </summary>
            public XMLTypeVirtualColumnsDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraXMLTypeVirtualColumns node, TContext ctx)
            {
                owner.VisitXMLTypeVirtualColumns(node, ctx);
            }
            protected override void BeforeChildren(OraXMLTypeVirtualColumns node, TContext ctx)
            {
                owner.BeforeChildrenXMLTypeVirtualColumns(node, ctx);
            }
            protected override void AfterChildren(OraXMLTypeVirtualColumns node, TContext ctx)
            {
                owner.AfterChildrenXMLTypeVirtualColumns(node, ctx);
            }
            protected override void EnterNode(OraXMLTypeVirtualColumns node, TContext ctx)
            {
                owner.EnterNodeXMLTypeVirtualColumns(node, ctx);
            }
            /// <summary>
            /// Exit calls ExitNodeXMLTypeVirtualColumns and returns nothing, so any result must be
            /// recorded in the context or the provider.
            /// </summary>
            protected override void ExitNode(OraXMLTypeVirtualColumns node, TContext ctx)
            {
                owner.ExitNodeXMLTypeVirtualColumns(node, ctx);
            }
        }
        /// <summary>
        /// Routes OraDeferredSegmentPhysicalPropertyStart nodes. Every hook name keeps the full
        /// node name, including its PhysicalPropertyStart suffix.
        /// </summary>
        private class DeferredSegmentPhysicalPropertyStartDelegate : AstDelegate<OraDeferredSegmentPhysicalPropertyStart, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            /// <summary>
            /// The owner must be set here, because this class has no other way to find the provider
            /// it forwards to.
            /// </summary>
            public DeferredSegmentPhysicalPropertyStartDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit calls VisitDeferredSegmentPhysicalPropertyStart and adds no logic of its own.
            /// </summary>
            protected override void Visit(OraDeferredSegmentPhysicalPropertyStart node, TContext ctx)
            {
                owner.VisitDeferredSegmentPhysicalPropertyStart(node, ctx);
            }
            protected override void BeforeChildren(OraDeferredSegmentPhysicalPropertyStart node, TContext ctx)
            {
                owner.BeforeChildrenDeferredSegmentPhysicalPropertyStart(node, ctx);
            }
            protected override void AfterChildren(OraDeferredSegmentPhysicalPropertyStart node, TContext ctx)
            {
                owner.AfterChildrenDeferredSegmentPhysicalPropertyStart(node, ctx);
            }
            protected override void EnterNode(OraDeferredSegmentPhysicalPropertyStart node, TContext ctx)
            {
                owner.EnterNodeDeferredSegmentPhysicalPropertyStart(node, ctx);
            }
            protected override void ExitNode(OraDeferredSegmentPhysicalPropertyStart node, TContext ctx)
            {
                owner.ExitNodeDeferredSegmentPhysicalPropertyStart(node, ctx);
            }
        }
        /// <summary>
        /// Routes OraExternalPartitionAttributesPhysicalPropertyStart nodes. This delegate and the
        /// one above are separate classes, so each PhysicalPropertyStart node type reaches its own
        /// hook set.
        /// </summary>
        private class ExternalPartitionAttributesPhysicalPropertyStartDelegate : AstDelegate<OraExternalPartitionAttributesPhysicalPropertyStart, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            /// <summary>
            /// As with the other delegates, the provider's hooks for this node type cannot be
            /// reached without a non-null owner.
            /// </summary>
            public ExternalPartitionAttributesPhysicalPropertyStartDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraExternalPartitionAttributesPhysicalPropertyStart node, TContext ctx)
            {
                owner.VisitExternalPartitionAttributesPhysicalPropertyStart(node, ctx);
            }
            protected override void BeforeChildren(OraExternalPartitionAttributesPhysicalPropertyStart node, TContext ctx)
            {
                owner.BeforeChildrenExternalPartitionAttributesPhysicalPropertyStart(node, ctx);
            }
            /// <summary>
            /// AfterChildren goes to AfterChildrenExternalPartitionAttributesPhysicalPropertyStart
            /// with no wrapping, so an exception from that hook escapes from here.
            /// </summary>
            protected override void AfterChildren(OraExternalPartitionAttributesPhysicalPropertyStart node, TContext ctx)
            {
                owner.AfterChildrenExternalPartitionAttributesPhysicalPropertyStart(node, ctx);
            }
            protected override void EnterNode(OraExternalPartitionAttributesPhysicalPropertyStart node, TContext ctx)
            {
                owner.EnterNodeExternalPartitionAttributesPhysicalPropertyStart(node, ctx);
            }
            protected override void ExitNode(OraExternalPartitionAttributesPhysicalPropertyStart node, TContext ctx)
            {
                owner.ExitNodeExternalPartitionAttributesPhysicalPropertyStart(node, ctx);
            }
        }
        /// <summary>
        /// Routes OraHeapOrgTableClause nodes to the HeapOrgTableClause hooks. These are distinct
        /// from the IndexOrgTableClause hooks further down.
        /// </summary>
        private class HeapOrgTableClauseDelegate : AstDelegate<OraHeapOrgTableClause, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            /// <summary>
            /// This constructor stores the provider and passes the request to the base, the same as
            /// its siblings.
            /// </summary>
            public HeapOrgTableClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraHeapOrgTableClause node, TContext ctx)
            {
                owner.VisitHeapOrgTableClause(node, ctx);
            }
            protected override void BeforeChildren(OraHeapOrgTableClause node, TContext ctx)
            {
                owner.BeforeChildrenHeapOrgTableClause(node, ctx);
            }
            protected override void AfterChildren(OraHeapOrgTableClause node, TContext ctx)
            {
                owner.AfterChildrenHeapOrgTableClause(node, ctx);
            }
            /// <summary>
            /// Entry calls EnterNodeHeapOrgTableClause with the node and context passed through as
            /// given.
            /// </summary>
            protected override void EnterNode(OraHeapOrgTableClause node, TContext ctx)
            {
                owner.EnterNodeHeapOrgTableClause(node, ctx);
            }
            protected override void ExitNode(OraHeapOrgTableClause node, TContext ctx)
            {
                owner.ExitNodeHeapOrgTableClause(node, ctx);
            }
        }
        /// <summary>
        /// Routes OraIndexOrgOverflowClause nodes. It has its own delegate, separate from
        /// OraIndexOrgTableClause, so each node type is forwarded to its own hooks.
        /// </summary>
        private class IndexOrgOverflowClauseDelegate : AstDelegate<OraIndexOrgOverflowClause, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            /// <summary>
            /// Only owner is kept, so instances can be reused across nodes of this type.
            /// </summary>
            public IndexOrgOverflowClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraIndexOrgOverflowClause node, TContext ctx)
            {
                owner.VisitIndexOrgOverflowClause(node, ctx);
            }
            /// <summary>
            /// BeforeChildren goes to BeforeChildrenIndexOrgOverflowClause, and nothing else runs
            /// in this override.
            /// </summary>
            protected override void BeforeChildren(OraIndexOrgOverflowClause node, TContext ctx)
            {
                owner.BeforeChildrenIndexOrgOverflowClause(node, ctx);
            }
            protected override void AfterChildren(OraIndexOrgOverflowClause node, TContext ctx)
            {
                owner.AfterChildrenIndexOrgOverflowClause(node, ctx);
            }
            protected override void EnterNode(OraIndexOrgOverflowClause node, TContext ctx)
            {
                owner.EnterNodeIndexOrgOverflowClause(node, ctx);
            }
            protected override void ExitNode(OraIndexOrgOverflowClause node, TContext ctx)
            {
                owner.ExitNodeIndexOrgOverflowClause(node, ctx);
            }
        }
        /// <summary>
        /// Routes OraIndexOrgTableClause nodes to the IndexOrgTableClause hooks, following the same
        /// pattern.
        /// </summary>
        private class IndexOrgTableClauseDelegate : AstDelegate<OraIndexOrgTableClause, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            /// <summary>
            /// The constructor matches its siblings, and the request is passed to the base
            /// unchanged.
            /// </summary>
            public IndexOrgTableClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraIndexOrgTableClause node, TContext ctx)
            {
                owner.VisitIndexOrgTableClause(node, ctx);
            }
            protected override void BeforeChildren(OraIndexOrgTableClause node, TContext ctx)
            {
                owner.BeforeChildrenIndexOrgTableClause(node, ctx);
            }
            protected override void AfterChildren(OraIndexOrgTableClause node, TContext ctx)
            {
                owner.AfterChildrenIndexOrgTableClause(node, ctx);
            }
            protected override void EnterNode(OraIndexOrgTableClause node, TContext ctx)
            {
                owner.EnterNodeIndexOrgTableClause(node, ctx);
            }
            /// <summary>
            /// Exit calls ExitNodeIndexOrgTableClause, which completes the five forwarded hooks for
            /// this node type.
            /// </summary>
            protected override void ExitNode(OraIndexOrgTableClause node, TContext ctx)
            {
                owner.ExitNodeIndexOrgTableClause(node, ctx);
            }
        }
        /// <summary>
        /// Routes OraInmemoryAttributes nodes. OraInmemoryAttributesOptions and
        /// OraInmemoryColumItem have their own delegates below, so each of the three node types has
        /// separate hooks.
        /// </summary>
        private class InmemoryAttributesDelegate : AstDelegate<OraInmemoryAttributes, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            /// <summary>
            /// The owner passed here receives all five InmemoryAttributes hooks.
            /// </summary>
            public InmemoryAttributesDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraInmemoryAttributes node, TContext ctx)
            {
                owner.VisitInmemoryAttributes(node, ctx);
            }
            protected override void BeforeChildren(OraInmemoryAttributes node, TContext ctx)
            {
                owner.BeforeChildrenInmemoryAttributes(node, ctx);
            }
            protected override void AfterChildren(OraInmemoryAttributes node, TContext ctx)
            {
                owner.AfterChildrenInmemoryAttributes(node, ctx);
            }
            protected override void EnterNode(OraInmemoryAttributes node, TContext ctx)
            {
                owner.EnterNodeInmemoryAttributes(node, ctx);
            }
            protected override void ExitNode(OraInmemoryAttributes node, TContext ctx)
            {
                owner.ExitNodeInmemoryAttributes(node, ctx);
            }
        }
        /// <summary>
        /// Routes OraInmemoryAttributesOptions nodes to the InmemoryAttributesOptions hooks on the
        /// provider, separate from the InmemoryAttributes hooks.
        /// </summary>
        private class InmemoryAttributesOptionsDelegate : AstDelegate<OraInmemoryAttributesOptions, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;
            /// <summary>
            /// This delegate stores only the provider. The request goes to the base.
            /// </summary>
            public InmemoryAttributesOptionsDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraInmemoryAttributesOptions node, TContext ctx)
            {
                owner.VisitInmemoryAttributesOptions(node, ctx);
            }
            /// <summary>
            /// BeforeChildren calls BeforeChildrenInmemoryAttributesOptions with no extra work
            /// around the call.
            /// </summary>
            protected override void BeforeChildren(OraInmemoryAttributesOptions node, TContext ctx)
            {
                owner.BeforeChildrenInmemoryAttributesOptions(node, ctx);
            }
            protected override void AfterChildren(OraInmemoryAttributesOptions node, TContext ctx)
            {
                owner.AfterChildrenInmemoryAttributesOptions(node, ctx);
            }
            protected override void EnterNode(OraInmemoryAttributesOptions node, TContext ctx)
            {
                owner.EnterNodeInmemoryAttributesOptions(node, ctx);
            }
            protected override void ExitNode(OraInmemoryAttributesOptions node, TContext ctx)
            {
                owner.ExitNodeInmemoryAttributesOptions(node, ctx);
            }
        }
        private partial class InmemoryColumItemDelegate : AstDelegate<OraInmemoryColumItem, TContext>
        {
            /// <summary>
            /// This is the provider for OraInmemoryColumItem hooks. The ColumItem spelling must
            /// match the provider's method names exactly.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;
            /// <summary>
            /// The request goes to the base and owner is stored, the same as in every other
            /// delegate here.
            /// </summary>
            public InmemoryColumItemDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// In this declaration, Visit and BeforeChildren are the hooks forwarded for
            /// OraInmemoryColumItem nodes, going to VisitInmemoryColumItem and
            /// BeforeChildrenInmemoryColumItem.
            /// </summary>
            protected override void Visit(OraInmemoryColumItem node, TContext ctx)
            {
                owner.VisitInmemoryColumItem(node, ctx);
            }
            /// <summary>
            /// BeforeChildren forwards the node and context unchanged, and any exception from the
            /// provider's hook escapes from here.
            /// </summary>
            protected override void BeforeChildren(OraInmemoryColumItem node, TContext ctx)
            {
                owner.BeforeChildrenInmemoryColumItem(node, ctx);
            }
        }
    }
}
