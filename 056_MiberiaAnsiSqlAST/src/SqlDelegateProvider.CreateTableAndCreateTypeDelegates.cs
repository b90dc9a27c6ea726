/*
 * Connects the create-table and create-type node kinds of the SQL syntax tree to per-kind hook
 * methods on the provider. Each nested class derives from AstDelegate for one node type and keeps
 * the SqlDelegateProvider it was built with. Its overridden hooks turn into calls of the matching
 * owner method, and the node and the shared TContext are passed on unchanged. Control runs from
 * whatever calls a delegate's hook, through a one-line override, into the provider, where the real
 * work and any state carried in ctx live. Apart from that owner reference the delegates hold no
 * state, so the outcome of one call never depends on which node came before.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.AnsiSql.AST
{
#pragma warning disable
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateProviderRootAttribute(0, 992)]
    public abstract partial class SqlDelegateProvider<TContext>: Zenletia.Common.Tools.DelegateProviderBase<TContext>
    {
        private partial class UniqueColumnConstraintDelegate : Zenletia.Common.Tools.AstDelegate<SqlUniqueColumnConstraint, TContext>
        {
            /// <summary>
            /// Only the exit hook is overridden in this declaration, handing the unique column
            /// constraint node and its context to the provider unchanged.
            /// </summary>
            protected override void ExitNode(SqlUniqueColumnConstraint node, TContext ctx)
            {
                // Returns nothing, so whatever the exit step produces has to be kept by the
                // provider or written into ctx.
                owner.ExitNodeUniqueColumnConstraint(node, ctx);
            }
        }
        /// <summary>
        /// Routes SqlAsSubqueryClause nodes to the provider. Each of the five hooks maps one-to-one
        /// onto an owner method named after the hook followed by AsSubqueryClause.
        /// </summary>
        private class AsSubqueryClauseDelegate : Zenletia.Common.Tools.AstDelegate<SqlAsSubqueryClause, TContext>
        {
            /// <summary>
            /// Assigned once in the constructor and read-only afterwards, so the delegate stays
            /// tied to the provider that created it for its whole lifetime.
            /// </summary>
            private readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Passes the visitor request to the AstDelegate base constructor as it is. The owner
            /// is stored without a null check, so a null provider is not rejected at this point.
            /// </summary>
            public AsSubqueryClauseDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Adds no logic of its own, so any change to how an AS subquery clause is visited
            /// belongs in VisitAsSubqueryClause on the provider, not here.
            /// </summary>
            protected override void Visit(SqlAsSubqueryClause node, TContext ctx)
            {
                owner.VisitAsSubqueryClause(node, ctx);
            }

            /// <summary>
            /// The before-children and after-children hooks are separate overrides, so the provider
            /// gets two distinct calls, both carrying the same node and ctx.
            /// </summary>
            protected override void BeforeChildren(SqlAsSubqueryClause node, TContext ctx)
            {
                owner.BeforeChildrenAsSubqueryClause(node, ctx);
            }

            protected override void AfterChildren(SqlAsSubqueryClause node, TContext ctx)
            {
                owner.AfterChildrenAsSubqueryClause(node, ctx);
            }

            /// <summary>
            /// Exceptions thrown by EnterNodeAsSubqueryClause are not caught and pass straight back
            /// to the caller of this hook.
            /// </summary>
            protected override void EnterNode(SqlAsSubqueryClause node, TContext ctx)
            {
                owner.EnterNodeAsSubqueryClause(node, ctx);
            }

            protected override void ExitNode(SqlAsSubqueryClause node, TContext ctx)
            {
                owner.ExitNodeAsSubqueryClause(node, ctx);
            }
        }
        /// <summary>
        /// Applies the same forwarding pattern to SqlCluster nodes. VisitCluster,
        /// BeforeChildrenCluster, AfterChildrenCluster, EnterNodeCluster and ExitNodeCluster each
        /// receive the node exactly as it was handed to the delegate.
        /// </summary>
        private class ClusterDelegate : Zenletia.Common.Tools.AstDelegate<SqlCluster, TContext>
        {
            /// <summary>
            /// The base type is generic over the same TContext as the provider, so the context
            /// reaches the owner's methods with no conversion or cast.
            /// </summary>
            private readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the provider and hands the request to the base class. Nothing else is set up,
            /// so the delegate is ready for use once construction returns.
            /// </summary>
            public ClusterDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards the visit of a cluster node and returns nothing, so any result is recorded
            /// through the owner or ctx.
            /// </summary>
            protected override void Visit(SqlCluster node, TContext ctx)
            {
                owner.VisitCluster(node, ctx);
            }

            protected override void BeforeChildren(SqlCluster node, TContext ctx)
            {
                owner.BeforeChildrenCluster(node, ctx);
            }

            protected override void AfterChildren(SqlCluster node, TContext ctx)
            {
                owner.AfterChildrenCluster(node, ctx);
            }

            protected override void EnterNode(SqlCluster node, TContext ctx)
            {
                owner.EnterNodeCluster(node, ctx);
            }

            protected override void ExitNode(SqlCluster node, TContext ctx)
            {
                owner.ExitNodeCluster(node, ctx);
            }
        }
        /// <summary>
        /// Handles SqlClusterBy, which is kept separate from ClusterDelegate. The two node types
        /// call different owner methods, so handling for a cluster-by clause cannot be added by
        /// changing only the Cluster hooks.
        /// </summary>
        private class ClusterByDelegate : Zenletia.Common.Tools.AstDelegate<SqlClusterBy, TContext>
        {
            /// <summary>
            /// The provider whose ClusterBy methods this delegate calls. No other object is ever
            /// called from these hooks.
            /// </summary>
            private readonly SqlDelegateProvider<TContext> owner;

            public ClusterByDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlClusterBy node, TContext ctx)
            {
                // The generic base types the node as SqlClusterBy, so VisitClusterBy receives the
                // specific node type without a cast.
                owner.VisitClusterBy(node, ctx);
            }

            protected override void BeforeChildren(SqlClusterBy node, TContext ctx)
            {
                owner.BeforeChildrenClusterBy(node, ctx);
            }

            protected override void AfterChildren(SqlClusterBy node, TContext ctx)
            {
                owner.AfterChildrenClusterBy(node, ctx);
            }

            protected override void EnterNode(SqlClusterBy node, TContext ctx)
            {
                owner.EnterNodeClusterBy(node, ctx);
            }

            protected override void ExitNode(SqlClusterBy node, TContext ctx)
            {
                owner.ExitNodeClusterBy(node, ctx);
            }
        }
        /// <summary>
        /// Connects SqlColumnDefinition nodes to the provider's ColumnDefinition hooks. There is no
        /// filtering or condition here, so every column definition given to a hook reaches the
        /// owner.
        /// </summary>
        private class ColumnDefinitionDelegate : Zenletia.Common.Tools.AstDelegate<SqlColumnDefinition, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Both arguments are used: the request configures the base class, and the owner is
            /// kept for every forwarding call below.
            /// </summary>
            public ColumnDefinitionDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlColumnDefinition node, TContext ctx)
            {
                owner.VisitColumnDefinition(node, ctx);
            }

            protected override void BeforeChildren(SqlColumnDefinition node, TContext ctx)
            {
                owner.BeforeChildrenColumnDefinition(node, ctx);
            }

            protected override void AfterChildren(SqlColumnDefinition node, TContext ctx)
            {
                owner.AfterChildrenColumnDefinition(node, ctx);
            }

            protected override void EnterNode(SqlColumnDefinition node, TContext ctx)
            {
                // Entry and exit of a column definition arrive at the provider as separate calls.
                // Matching them up, where needed, is left to the provider and to state it keeps in
                // ctx.
                owner.EnterNodeColumnDefinition(node, ctx);
            }

            protected override void ExitNode(SqlColumnDefinition node, TContext ctx)
            {
                owner.ExitNodeColumnDefinition(node, ctx);
            }
        }
        /// <summary>
        /// Forwards the five hooks of SqlCreateExternalTable nodes. This delegate calls only the
        /// CreateExternalTable owner methods and never the CreateTable ones, so the two statement
        /// kinds are handled independently.
        /// </summary>
        private class CreateExternalTableDelegate : Zenletia.Common.Tools.AstDelegate<SqlCreateExternalTable, TContext>
        {
            /// <summary>
            /// The provider that receives every external-table hook. Being readonly, it cannot be
            /// swapped after construction.
            /// </summary>
            private readonly SqlDelegateProvider<TContext> owner;

            public CreateExternalTableDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlCreateExternalTable node, TContext ctx)
            {
                // The node is passed by reference unchanged, so any changes the provider makes to
                // it are the only changes the node sees through this call.
                owner.VisitCreateExternalTable(node, ctx);
            }

            protected override void BeforeChildren(SqlCreateExternalTable node, TContext ctx)
            {
                owner.BeforeChildrenCreateExternalTable(node, ctx);
            }

            protected override void AfterChildren(SqlCreateExternalTable node, TContext ctx)
            {
                owner.AfterChildrenCreateExternalTable(node, ctx);
            }

            protected override void EnterNode(SqlCreateExternalTable node, TContext ctx)
            {
                owner.EnterNodeCreateExternalTable(node, ctx);
            }

            protected override void ExitNode(SqlCreateExternalTable node, TContext ctx)
            {
                owner.ExitNodeCreateExternalTable(node, ctx);
            }
        }
        /// <summary>
        /// Delegate for SqlCreateExternalTableStart nodes. Their hooks go to the
        /// CreateExternalTableStart owner methods, which are separate from those of the enclosing
        /// external-table statement node.
        /// </summary>
        private class CreateExternalTableStartDelegate : Zenletia.Common.Tools.AstDelegate<SqlCreateExternalTableStart, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Same two-step set-up as the other delegates: the base gets the request, and this
            /// class keeps the owner.
            /// </summary>
            public CreateExternalTableStartDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlCreateExternalTableStart node, TContext ctx)
            {
                owner.VisitCreateExternalTableStart(node, ctx);
            }

            protected override void BeforeChildren(SqlCreateExternalTableStart node, TContext ctx)
            {
                owner.BeforeChildrenCreateExternalTableStart(node, ctx);
            }

            protected override void AfterChildren(SqlCreateExternalTableStart node, TContext ctx)
            {
                // Forwards after-children for the start node. Ordering relative to the other hooks
                // comes from the caller of these overrides, not from this class.
                owner.AfterChildrenCreateExternalTableStart(node, ctx);
            }

            protected override void EnterNode(SqlCreateExternalTableStart node, TContext ctx)
            {
                owner.EnterNodeCreateExternalTableStart(node, ctx);
            }

            protected override void ExitNode(SqlCreateExternalTableStart node, TContext ctx)
            {
                owner.ExitNodeCreateExternalTableStart(node, ctx);
            }
        }
        /// <summary>
        /// Forwards the hooks of SqlCreateTable nodes to the provider's CreateTable methods, one
        /// owner call per hook and nothing else in between.
        /// </summary>
        private class CreateTableDelegate : Zenletia.Common.Tools.AstDelegate<SqlCreateTable, TContext>
        {
            /// <summary>
            /// The only field. The delegate holds no per-node data, so it carries nothing from one
            /// create-table node to the next.
            /// </summary>
            private readonly SqlDelegateProvider<TContext> owner;

            public CreateTableDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit is a direct pass-through; node and ctx reach VisitCreateTable exactly as
            /// received.
            /// </summary>
            protected override void Visit(SqlCreateTable node, TContext ctx)
            {
                owner.VisitCreateTable(node, ctx);
            }

            protected override void BeforeChildren(SqlCreateTable node, TContext ctx)
            {
                owner.BeforeChildrenCreateTable(node, ctx);
            }

            protected override void AfterChildren(SqlCreateTable node, TContext ctx)
            {
                owner.AfterChildrenCreateTable(node, ctx);
            }

            protected override void EnterNode(SqlCreateTable node, TContext ctx)
            {
                // Entry is forwarded on its own. A matching exit call, if it comes, arrives at
                // ExitNodeCreateTable through the override below.
                owner.EnterNodeCreateTable(node, ctx);
            }

            protected override void ExitNode(SqlCreateTable node, TContext ctx)
            {
                owner.ExitNodeCreateTable(node, ctx);
            }
        }
        /// <summary>
        /// Handles SqlCreateTableOnCommit nodes, forwarding each of the five hooks to the
        /// CreateTableOnCommit owner methods with the node and context as received.
        /// </summary>
        private class CreateTableOnCommitDelegate : Zenletia.Common.Tools.AstDelegate<SqlCreateTableOnCommit, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Keeps the owner for later calls and leaves all request handling to the AstDelegate
            /// base.
            /// </summary>
            public CreateTableOnCommitDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlCreateTableOnCommit node, TContext ctx)
            {
                owner.VisitCreateTableOnCommit(node, ctx);
            }

            protected override void BeforeChildren(SqlCreateTableOnCommit node, TContext ctx)
            {
                owner.BeforeChildrenCreateTableOnCommit(node, ctx);
            }

            protected override void AfterChildren(SqlCreateTableOnCommit node, TContext ctx)
            {
                owner.AfterChildrenCreateTableOnCommit(node, ctx);
            }

            protected override void EnterNode(SqlCreateTableOnCommit node, TContext ctx)
            {
                owner.EnterNodeCreateTableOnCommit(node, ctx);
            }

            protected override void ExitNode(SqlCreateTableOnCommit node, TContext ctx)
            {
                // An exception from ExitNodeCreateTableOnCommit propagates out of this override
                // unchanged, because there is no handling here.
                owner.ExitNodeCreateTableOnCommit(node, ctx);
            }
        }
        /// <summary>
        /// Delegate for SqlCreateTableStart nodes. It is kept apart from CreateTableDelegate, so
        /// the start node and the full statement reach different provider methods.
        /// </summary>
        private class CreateTableStartDelegate : Zenletia.Common.Tools.AstDelegate<SqlCreateTableStart, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Binds the delegate to one provider. The hooks below always call that same instance.
            /// </summary>
            public CreateTableStartDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlCreateTableStart node, TContext ctx)
            {
                owner.VisitCreateTableStart(node, ctx);
            }

            protected override void BeforeChildren(SqlCreateTableStart node, TContext ctx)
            {
                owner.BeforeChildrenCreateTableStart(node, ctx);
            }

            protected override void AfterChildren(SqlCreateTableStart node, TContext ctx)
            {
                owner.AfterChildrenCreateTableStart(node, ctx);
            }

            protected override void EnterNode(SqlCreateTableStart node, TContext ctx)
            {
                // The node argument is already SqlCreateTableStart, so EnterNodeCreateTableStart
                // needs no type test before using it.
                owner.EnterNodeCreateTableStart(node, ctx);
            }

            protected override void ExitNode(SqlCreateTableStart node, TContext ctx)
            {
                owner.ExitNodeCreateTableStart(node, ctx);
            }
        }
        /// <summary>
        /// Forwards the hooks of SqlCreateType nodes to the CreateType owner methods. This is the
        /// outermost of the create-type delegates, by name; the body, definition, element and
        /// option nodes each have their own delegate below.
        /// </summary>
        private class CreateTypeDelegate : Zenletia.Common.Tools.AstDelegate<SqlCreateType, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the owner with no extra checks; construction cannot fail here apart from
            /// whatever the base constructor does with the request.
            /// </summary>
            public CreateTypeDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlCreateType node, TContext ctx)
            {
                owner.VisitCreateType(node, ctx);
            }

            protected override void BeforeChildren(SqlCreateType node, TContext ctx)
            {
                // Calls BeforeChildrenCreateType with the same node and ctx as the other
                // CreateType hooks, so the provider can share state across them through ctx.
                owner.BeforeChildrenCreateType(node, ctx);
            }

            protected override void AfterChildren(SqlCreateType node, TContext ctx)
            {
                owner.AfterChildrenCreateType(node, ctx);
            }

            protected override void EnterNode(SqlCreateType node, TContext ctx)
            {
                owner.EnterNodeCreateType(node, ctx);
            }

            protected override void ExitNode(SqlCreateType node, TContext ctx)
            {
                owner.ExitNodeCreateType(node, ctx);
            }
        }
        /// <summary>
        /// Handles SqlCreateTypeBody nodes, so the provider's CreateTypeBody methods see the body
        /// separately from the enclosing SqlCreateType node.
        /// </summary>
        private class CreateTypeBodyDelegate : Zenletia.Common.Tools.AstDelegate<SqlCreateTypeBody, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;

            public CreateTypeBodyDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlCreateTypeBody node, TContext ctx)
            {
                // Direct forward of the visit; the body node is not inspected or changed here.
                owner.VisitCreateTypeBody(node, ctx);
            }

            protected override void BeforeChildren(SqlCreateTypeBody node, TContext ctx)
            {
                owner.BeforeChildrenCreateTypeBody(node, ctx);
            }

            protected override void AfterChildren(SqlCreateTypeBody node, TContext ctx)
            {
                owner.AfterChildrenCreateTypeBody(node, ctx);
            }

            protected override void EnterNode(SqlCreateTypeBody node, TContext ctx)
            {
                owner.EnterNodeCreateTypeBody(node, ctx);
            }

            protected override void ExitNode(SqlCreateTypeBody node, TContext ctx)
            {
                owner.ExitNodeCreateTypeBody(node, ctx);
            }
        }
        /// <summary>
        /// Delegate for SqlCreateTypeDefinition, forwarding all five hooks to the provider's
        /// CreateTypeDefinition methods.
        /// </summary>
        private class CreateTypeDefinitionDelegate : Zenletia.Common.Tools.AstDelegate<SqlCreateTypeDefinition, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The request is handled only by the base constructor; this class never reads it.
            /// </summary>
            public CreateTypeDefinitionDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlCreateTypeDefinition node, TContext ctx)
            {
                owner.VisitCreateTypeDefinition(node, ctx);
            }

            protected override void BeforeChildren(SqlCreateTypeDefinition node, TContext ctx)
            {
                owner.BeforeChildrenCreateTypeDefinition(node, ctx);
            }

            protected override void AfterChildren(SqlCreateTypeDefinition node, TContext ctx)
            {
                // After-children for a type definition is a plain forward; the provider decides
                // what, if anything, happens at that point.
                owner.AfterChildrenCreateTypeDefinition(node, ctx);
            }

            protected override void EnterNode(SqlCreateTypeDefinition node, TContext ctx)
            {
                owner.EnterNodeCreateTypeDefinition(node, ctx);
            }

            protected override void ExitNode(SqlCreateTypeDefinition node, TContext ctx)
            {
                owner.ExitNodeCreateTypeDefinition(node, ctx);
            }
        }
        /// <summary>
        /// Forwards hooks for a single SqlCreateTypeElement. The list that contains elements has
        /// its own delegate, so per-element and per-list handling stay in separate owner methods.
        /// </summary>
        private class CreateTypeElementDelegate : Zenletia.Common.Tools.AstDelegate<SqlCreateTypeElement, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;

            public CreateTypeElementDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlCreateTypeElement node, TContext ctx)
            {
                // Each element node produces its own VisitCreateTypeElement call; the delegate
                // adds no counting or grouping.
                owner.VisitCreateTypeElement(node, ctx);
            }

            protected override void BeforeChildren(SqlCreateTypeElement node, TContext ctx)
            {
                owner.BeforeChildrenCreateTypeElement(node, ctx);
            }

            protected override void AfterChildren(SqlCreateTypeElement node, TContext ctx)
            {
                owner.AfterChildrenCreateTypeElement(node, ctx);
            }

            protected override void EnterNode(SqlCreateTypeElement node, TContext ctx)
            {
                owner.EnterNodeCreateTypeElement(node, ctx);
            }

            protected override void ExitNode(SqlCreateTypeElement node, TContext ctx)
            {
                owner.ExitNodeCreateTypeElement(node, ctx);
            }
        }
        /// <summary>
        /// Delegate for SqlCreateTypeElementList nodes. Its five hooks call the
        /// CreateTypeElementList owner methods, separate from the per-element ones above.
        /// </summary>
        private class CreateTypeElementListDelegate : Zenletia.Common.Tools.AstDelegate<SqlCreateTypeElementList, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;

            public CreateTypeElementListDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlCreateTypeElementList node, TContext ctx)
            {
                owner.VisitCreateTypeElementList(node, ctx);
            }

            protected override void BeforeChildren(SqlCreateTypeElementList node, TContext ctx)
            {
                // Before-children of the list is forwarded with the list node itself, not with any
                // of its elements.
                owner.BeforeChildrenCreateTypeElementList(node, ctx);
            }

            protected override void AfterChildren(SqlCreateTypeElementList node, TContext ctx)
            {
                owner.AfterChildrenCreateTypeElementList(node, ctx);
            }

            protected override void EnterNode(SqlCreateTypeElementList node, TContext ctx)
            {
                owner.EnterNodeCreateTypeElementList(node, ctx);
            }

            protected override void ExitNode(SqlCreateTypeElementList node, TContext ctx)
            {
                owner.ExitNodeCreateTypeElementList(node, ctx);
            }
        }
        /// <summary>
        /// Handles SqlCreateTypeOption nodes, calling the CreateTypeOption owner methods for each
        /// hook.
        /// </summary>
        private class CreateTypeOptionDelegate : Zenletia.Common.Tools.AstDelegate<SqlCreateTypeOption, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Same construction as every delegate here: the request goes to the base, the provider
            /// is kept in owner.
            /// </summary>
            public CreateTypeOptionDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlCreateTypeOption node, TContext ctx)
            {
                owner.VisitCreateTypeOption(node, ctx);
            }

            protected override void BeforeChildren(SqlCreateTypeOption node, TContext ctx)
            {
                owner.BeforeChildrenCreateTypeOption(node, ctx);
            }

            protected override void AfterChildren(SqlCreateTypeOption node, TContext ctx)
            {
                owner.AfterChildrenCreateTypeOption(node, ctx);
            }

            protected override void EnterNode(SqlCreateTypeOption node, TContext ctx)
            {
                owner.EnterNodeCreateTypeOption(node, ctx);
            }

            protected override void ExitNode(SqlCreateTypeOption node, TContext ctx)
            {
                // Exit of a type option goes straight to ExitNodeCreateTypeOption; nothing runs
                // after it in this override.
                owner.ExitNodeCreateTypeOption(node, ctx);
            }
        }
        private partial class CreateTypeOptionListDelegate : Zenletia.Common.Tools.AstDelegate<SqlCreateTypeOptionList, TContext>
        {
            /// <summary>
            /// Provider reference for the option-list delegate, set once in the constructor below.
            /// </summary>
            private readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Hands the request to the AstDelegate base and records the owner; no other
            /// initialisation takes place.
            /// </summary>
            public CreateTypeOptionListDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Only the plain visit hook is overridden in this declaration, so
            /// VisitCreateTypeOptionList is the only owner method this code calls for an option
            /// list.
            /// </summary>
            protected override void Visit(SqlCreateTypeOptionList node, TContext ctx)
            {
                owner.VisitCreateTypeOptionList(node, ctx);
            }
        }
        /// <summary>
        /// Delegate for SqlDeclareTableStart nodes, forwarding all five hooks to the
        /// DeclareTableStart owner methods. This is separate from the create-table start node.
        /// </summary>
        private class DeclareTableStartDelegate : Zenletia.Common.Tools.AstDelegate<SqlDeclareTableStart, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;

            public DeclareTableStartDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlDeclareTableStart node, TContext ctx)
            {
                // Node and ctx pass through unchanged; any result of the visit must be kept by the
                // provider or in ctx, since the method returns nothing.
                owner.VisitDeclareTableStart(node, ctx);
            }

            protected override void BeforeChildren(SqlDeclareTableStart node, TContext ctx)
            {
                owner.BeforeChildrenDeclareTableStart(node, ctx);
            }

            protected override void AfterChildren(SqlDeclareTableStart node, TContext ctx)
            {
                owner.AfterChildrenDeclareTableStart(node, ctx);
            }

            protected override void EnterNode(SqlDeclareTableStart node, TContext ctx)
            {
                owner.EnterNodeDeclareTableStart(node, ctx);
            }

            protected override void ExitNode(SqlDeclareTableStart node, TContext ctx)
            {
                owner.ExitNodeDeclareTableStart(node, ctx);
            }
        }
        /// <summary>
        /// Forwards hooks of SqlIncludeColumns nodes to the provider's IncludeColumns methods, one
        /// call per hook.
        /// </summary>
        private class IncludeColumnsDelegate : Zenletia.Common.Tools.AstDelegate<SqlIncludeColumns, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Ties this delegate to the provider. Because the field is readonly, a new delegate is
            /// needed to target a different provider.
            /// </summary>
            public IncludeColumnsDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlIncludeColumns node, TContext ctx)
            {
                owner.VisitIncludeColumns(node, ctx);
            }

            protected override void BeforeChildren(SqlIncludeColumns node, TContext ctx)
            {
                owner.BeforeChildrenIncludeColumns(node, ctx);
            }

            protected override void AfterChildren(SqlIncludeColumns node, TContext ctx)
            {
                owner.AfterChildrenIncludeColumns(node, ctx);
            }

            protected override void EnterNode(SqlIncludeColumns node, TContext ctx)
            {
                // Entry for an include-columns node is forwarded without looking at the node's
                // contents.
                owner.EnterNodeIncludeColumns(node, ctx);
            }

            protected override void ExitNode(SqlIncludeColumns node, TContext ctx)
            {
                owner.ExitNodeIncludeColumns(node, ctx);
            }
        }
        /// <summary>
        /// Handles SqlLikeClauseColumnDefaultOption nodes. Each hook calls the matching
        /// LikeClauseColumnDefaultOption owner method.
        /// </summary>
        private class LikeClauseColumnDefaultOptionDelegate : Zenletia.Common.Tools.AstDelegate<SqlLikeClauseColumnDefaultOption, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;

            public LikeClauseColumnDefaultOptionDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlLikeClauseColumnDefaultOption node, TContext ctx)
            {
                // A straight forward, with no condition on the option the node holds.
                owner.VisitLikeClauseColumnDefaultOption(node, ctx);
            }

            protected override void BeforeChildren(SqlLikeClauseColumnDefaultOption node, TContext ctx)
            {
                owner.BeforeChildrenLikeClauseColumnDefaultOption(node, ctx);
            }

            protected override void AfterChildren(SqlLikeClauseColumnDefaultOption node, TContext ctx)
            {
                owner.AfterChildrenLikeClauseColumnDefaultOption(node, ctx);
            }

            protected override void EnterNode(SqlLikeClauseColumnDefaultOption node, TContext ctx)
            {
                owner.EnterNodeLikeClauseColumnDefaultOption(node, ctx);
            }

            protected override void ExitNode(SqlLikeClauseColumnDefaultOption node, TContext ctx)
            {
                owner.ExitNodeLikeClauseColumnDefaultOption(node, ctx);
            }
        }
        /// <summary>
        /// Delegate for SqlLikeClauseGenerationOption nodes. It is kept separate from the default
        /// and identity option delegates, so each kind of LIKE clause option reaches its own owner
        /// methods.
        /// </summary>
        private class LikeClauseGenerationOptionDelegate : Zenletia.Common.Tools.AstDelegate<SqlLikeClauseGenerationOption, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;

            public LikeClauseGenerationOptionDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlLikeClauseGenerationOption node, TContext ctx)
            {
                owner.VisitLikeClauseGenerationOption(node, ctx);
            }

            protected override void BeforeChildren(SqlLikeClauseGenerationOption node, TContext ctx)
            {
                owner.BeforeChildrenLikeClauseGenerationOption(node, ctx);
            }

            protected override void AfterChildren(SqlLikeClauseGenerationOption node, TContext ctx)
            {
                // After-children is forwarded as received, with the same node instance as the
                // other generation-option hooks.
                owner.AfterChildrenLikeClauseGenerationOption(node, ctx);
            }

            protected override void EnterNode(SqlLikeClauseGenerationOption node, TContext ctx)
            {
                owner.EnterNodeLikeClauseGenerationOption(node, ctx);
            }

            protected override void ExitNode(SqlLikeClauseGenerationOption node, TContext ctx)
            {
                owner.ExitNodeLikeClauseGenerationOption(node, ctx);
            }
        }
        /// <summary>
        /// Forwards the five hooks of SqlLikeClauseIdentityOption nodes to the provider's
        /// LikeClauseIdentityOption methods.
        /// </summary>
        private class LikeClauseIdentityOptionDelegate : Zenletia.Common.Tools.AstDelegate<SqlLikeClauseIdentityOption, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;

            public LikeClauseIdentityOptionDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlLikeClauseIdentityOption node, TContext ctx)
            {
                // Visit is a pure forward; the identity option node is neither checked nor changed
                // here.
                owner.VisitLikeClauseIdentityOption(node, ctx);
            }

            protected override void BeforeChildren(SqlLikeClauseIdentityOption node, TContext ctx)
            {
                owner.BeforeChildrenLikeClauseIdentityOption(node, ctx);
            }

            protected override void AfterChildren(SqlLikeClauseIdentityOption node, TContext ctx)
            {
                owner.AfterChildrenLikeClauseIdentityOption(node, ctx);
            }

            protected override void EnterNode(SqlLikeClauseIdentityOption node, TContext ctx)
            {
                owner.EnterNodeLikeClauseIdentityOption(node, ctx);
            }

            protected override void ExitNode(SqlLikeClauseIdentityOption node, TContext ctx)
            {
                owner.ExitNodeLikeClauseIdentityOption(node, ctx);
            }
        }
        /// <summary>
        /// Handles SqlPartitionBy nodes by forwarding each hook to the provider's PartitionBy
        /// methods.
        /// </summary>
        private class PartitionByDelegate : Zenletia.Common.Tools.AstDelegate<SqlPartitionBy, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Takes the request for the base class and keeps the provider; no other state is
            /// created.
            /// </summary>
            public PartitionByDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlPartitionBy node, TContext ctx)
            {
                owner.VisitPartitionBy(node, ctx);
            }

            protected override void BeforeChildren(SqlPartitionBy node, TContext ctx)
            {
                owner.BeforeChildrenPartitionBy(node, ctx);
            }

            protected override void AfterChildren(SqlPartitionBy node, TContext ctx)
            {
                owner.AfterChildrenPartitionBy(node, ctx);
            }

            protected override void EnterNode(SqlPartitionBy node, TContext ctx)
            {
                owner.EnterNodePartitionBy(node, ctx);
            }

            protected override void ExitNode(SqlPartitionBy node, TContext ctx)
            {
                // Exceptions from ExitNodePartitionBy are not caught, so they reach the caller of
                // this hook.
                owner.ExitNodePartitionBy(node, ctx);
            }
        }
        /// <summary>
        /// Delegate for SqlSecondaryIndex nodes, calling the SecondaryIndex owner methods for all
        /// five hooks.
        /// </summary>
        private class SecondaryIndexDelegate : Zenletia.Common.Tools.AstDelegate<SqlSecondaryIndex, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;

            public SecondaryIndexDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlSecondaryIndex node, TContext ctx)
            {
                // The node type is fixed by the generic base, so VisitSecondaryIndex never
                // receives a node of another kind through this delegate.
                owner.VisitSecondaryIndex(node, ctx);
            }

            protected override void BeforeChildren(SqlSecondaryIndex node, TContext ctx)
            {
                owner.BeforeChildrenSecondaryIndex(node, ctx);
            }

            protected override void AfterChildren(SqlSecondaryIndex node, TContext ctx)
            {
                owner.AfterChildrenSecondaryIndex(node, ctx);
            }

            protected override void EnterNode(SqlSecondaryIndex node, TContext ctx)
            {
                owner.EnterNodeSecondaryIndex(node, ctx);
            }

            protected override void ExitNode(SqlSecondaryIndex node, TContext ctx)
            {
                owner.ExitNodeSecondaryIndex(node, ctx);
            }
        }
        /// <summary>
        /// Forwards hooks of SqlTableElementList nodes. The list node itself reaches the
        /// TableElementList owner methods; its contained elements go through the delegates for
        /// their own types.
        /// </summary>
        private class TableElementListDelegate : Zenletia.Common.Tools.AstDelegate<SqlTableElementList, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;

            public TableElementListDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlTableElementList node, TContext ctx)
            {
                owner.VisitTableElementList(node, ctx);
            }

            protected override void BeforeChildren(SqlTableElementList node, TContext ctx)
            {
                // Called with the list node before its children, as
                // BeforeChildrenTableElementList. The delegate adds no work either side of the
                // call.
                owner.BeforeChildrenTableElementList(node, ctx);
            }

            protected override void AfterChildren(SqlTableElementList node, TContext ctx)
            {
                owner.AfterChildrenTableElementList(node, ctx);
            }

            protected override void EnterNode(SqlTableElementList node, TContext ctx)
            {
                owner.EnterNodeTableElementList(node, ctx);
            }

            protected override void ExitNode(SqlTableElementList node, TContext ctx)
            {
                owner.ExitNodeTableElementList(node, ctx);
            }
        }
        /// <summary>
        /// Delegate for SqlTableLikeClause nodes. The clause node goes to the TableLikeClause owner
        /// methods, while its option nodes are forwarded by the LikeClause option delegates above.
        /// </summary>
        private class TableLikeClauseDelegate : Zenletia.Common.Tools.AstDelegate<SqlTableLikeClause, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;

            public TableLikeClauseDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlTableLikeClause node, TContext ctx)
            {
                owner.VisitTableLikeClause(node, ctx);
            }

            protected override void BeforeChildren(SqlTableLikeClause node, TContext ctx)
            {
                owner.BeforeChildrenTableLikeClause(node, ctx);
            }

            protected override void AfterChildren(SqlTableLikeClause node, TContext ctx)
            {
                owner.AfterChildrenTableLikeClause(node, ctx);
            }

            protected override void EnterNode(SqlTableLikeClause node, TContext ctx)
            {
                // Entry of a LIKE clause is forwarded on its own; tracking which options follow it
                // is left to the provider and ctx.
                owner.EnterNodeTableLikeClause(node, ctx);
            }

            protected override void ExitNode(SqlTableLikeClause node, TContext ctx)
            {
                owner.ExitNodeTableLikeClause(node, ctx);
            }
        }
        /// <summary>
        /// Handles SqlTablePeriodDefinition nodes, forwarding each hook to the provider's
        /// TablePeriodDefinition methods unchanged.
        /// </summary>
        private class TablePeriodDefinitionDelegate : Zenletia.Common.Tools.AstDelegate<SqlTablePeriodDefinition, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;

            public TablePeriodDefinitionDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlTablePeriodDefinition node, TContext ctx)
            {
                owner.VisitTablePeriodDefinition(node, ctx);
            }

            protected override void BeforeChildren(SqlTablePeriodDefinition node, TContext ctx)
            {
                owner.BeforeChildrenTablePeriodDefinition(node, ctx);
            }

            protected override void AfterChildren(SqlTablePeriodDefinition node, TContext ctx)
            {
                // After-children of a period definition is a plain forward with the same node and
                // ctx.
                owner.AfterChildrenTablePeriodDefinition(node, ctx);
            }

            protected override void EnterNode(SqlTablePeriodDefinition node, TContext ctx)
            {
                owner.EnterNodeTablePeriodDefinition(node, ctx);
            }

            protected override void ExitNode(SqlTablePeriodDefinition node, TContext ctx)
            {
                owner.ExitNodeTablePeriodDefinition(node, ctx);
            }
        }
        /// <summary>
        /// Delegate for SqlTemporaryScope nodes, calling the TemporaryScope owner methods for each
        /// of the five hooks.
        /// </summary>
        private class TemporaryScopeDelegate : Zenletia.Common.Tools.AstDelegate<SqlTemporaryScope, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;

            public TemporaryScopeDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlTemporaryScope node, TContext ctx)
            {
                // Visit goes straight to VisitTemporaryScope; the scope value held by the node is
                // not read here.
                owner.VisitTemporaryScope(node, ctx);
            }

            protected override void BeforeChildren(SqlTemporaryScope node, TContext ctx)
            {
                owner.BeforeChildrenTemporaryScope(node, ctx);
            }

            protected override void AfterChildren(SqlTemporaryScope node, TContext ctx)
            {
                owner.AfterChildrenTemporaryScope(node, ctx);
            }

            protected override void EnterNode(SqlTemporaryScope node, TContext ctx)
            {
                owner.EnterNodeTemporaryScope(node, ctx);
            }

            protected override void ExitNode(SqlTemporaryScope node, TContext ctx)
            {
                owner.ExitNodeTemporaryScope(node, ctx);
            }
        }
        /// <summary>
        /// Forwards the hooks of SqlWithSystemVersioning nodes to the provider's
        /// WithSystemVersioning methods, in the same one-call-per-hook form as every delegate
        /// above.
        /// </summary>
        private class WithSystemVersioningDelegate : Zenletia.Common.Tools.AstDelegate<SqlWithSystemVersioning, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the provider and leaves the request to the base. After construction, only the
            /// owner field remains in use.
            /// </summary>
            public WithSystemVersioningDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request): base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlWithSystemVersioning node, TContext ctx)
            {
                owner.VisitWithSystemVersioning(node, ctx);
            }

            protected override void BeforeChildren(SqlWithSystemVersioning node, TContext ctx)
            {
                owner.BeforeChildrenWithSystemVersioning(node, ctx);
            }

            protected override void AfterChildren(SqlWithSystemVersioning node, TContext ctx)
            {
                owner.AfterChildrenWithSystemVersioning(node, ctx);
            }

            protected override void EnterNode(SqlWithSystemVersioning node, TContext ctx)
            {
                owner.EnterNodeWithSystemVersioning(node, ctx);
            }

            protected override void ExitNode(SqlWithSystemVersioning node, TContext ctx)
            {
                // The last hook of this delegate hands the node to ExitNodeWithSystemVersioning
                // and returns nothing, so any result must be recorded by the provider or in ctx.
                owner.ExitNodeWithSystemVersioning(node, ctx);
            }
        }
    }
}
