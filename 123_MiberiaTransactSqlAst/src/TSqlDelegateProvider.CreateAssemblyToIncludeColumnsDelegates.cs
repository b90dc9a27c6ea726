/*
 * Routes traversal callbacks for T-SQL syntax tree nodes back to the enclosing provider. The node
 * types covered are assemblies, database file and snapshot clauses, external data sources and file
 * formats, external table options, full-text catalogs, inline options and index creation. Each
 * nested private class specialises AstDelegate for exactly one node type, and every override it
 * declares calls the provider method named after the same hook and node type. The context is
 * always passed through unchanged, and the node is passed as is or, for index creation, cast to
 * SqlCreateIndex first. The delegates hold nothing but the provider reference, so all behaviour
 * and shared state live in the provider's methods and in the TContext value threaded through each
 * call.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// AST Provider class to enable AST traversal
    /// </summary>
    public abstract partial class TSqlDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        private partial class CreateAssemblyDelegate : AstDelegate<TSqlCreateAssembly, TContext>
        {
            /// <summary>
            /// Forwards the enter hook for a TSqlCreateAssembly node to the provider's
            /// EnterNodeCreateAssembly, so a subclass customises assembly handling by overriding
            /// that provider method rather than this delegate.
            /// </summary>
            protected override void EnterNode(TSqlCreateAssembly node, TContext ctx)
                => owner.EnterNodeCreateAssembly(node, ctx);

            /// <summary>
            /// Mirrors the enter hook: the same node and context reach ExitNodeCreateAssembly, so
            /// any state a subclass stored in ctx on entry is available again here.
            /// </summary>
            protected override void ExitNode(TSqlCreateAssembly node, TContext ctx)
                => owner.ExitNodeCreateAssembly(node, ctx);
        }
        /// <summary>
        /// Adapter for TSqlDatabaseFileSpec nodes; it is the pattern the other delegates follow.
        /// The base class decides when each of the five hooks runs, and every hook here is a
        /// one-line call into the provider, so the delegate itself has no logic to keep in sync.
        /// </summary>
        private class DatabaseFileSpecDelegate : AstDelegate<TSqlDatabaseFileSpec, TContext>
        {
            /// <summary>
            /// Provider whose typed hook methods receive every callback; readonly, so a delegate
            /// instance stays bound to the provider it was created for.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the provider and hands the VisitorRequest unchanged to the AstDelegate base;
            /// there is no null check, so a null owner only shows up as a NullReferenceException
            /// when the first hook runs.
            /// </summary>
            public DatabaseFileSpecDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            /// <summary>
            /// When the traversal visits a TSqlDatabaseFileSpec, this becomes
            /// owner.VisitDatabaseFileSpec(node, ctx), with the node and context identical to what
            /// the base supplied.
            /// </summary>
            protected override void Visit(TSqlDatabaseFileSpec node, TContext ctx)
                => owner.VisitDatabaseFileSpec(node, ctx);

            /// <summary>
            /// Gives the provider a hook that is distinct from Visit and EnterNode and is tied to
            /// the node's children, through BeforeChildrenDatabaseFileSpec.
            /// </summary>
            protected override void BeforeChildren(TSqlDatabaseFileSpec node, TContext ctx)
                => owner.BeforeChildrenDatabaseFileSpec(node, ctx);
            /// <summary>
            /// Counterpart of BeforeChildren, forwarded to AfterChildrenDatabaseFileSpec; a
            /// provider that pushes state into ctx before the children can pop it here.
            /// </summary>
            protected override void AfterChildren(TSqlDatabaseFileSpec node, TContext ctx)
                => owner.AfterChildrenDatabaseFileSpec(node, ctx);
            /// <summary>
            /// Forwards the enter hook; because each node type has its own provider method, a
            /// subclass can react to file specs without type-testing a general node.
            /// </summary>
            protected override void EnterNode(TSqlDatabaseFileSpec node, TContext ctx)
                => owner.EnterNodeDatabaseFileSpec(node, ctx);

            /// <summary>
            /// Forwarded to ExitNodeDatabaseFileSpec with the same arguments as the matching enter
            /// call.
            /// </summary>
            protected override void ExitNode(TSqlDatabaseFileSpec node, TContext ctx)
                => owner.ExitNodeDatabaseFileSpec(node, ctx);
        }
        /// <summary>
        /// Adapter for TSqlDatabaseSnapshotClause nodes; each of its hooks resolves to the provider
        /// method whose name ends in DatabaseSnapshotClause.
        /// </summary>
        private class DatabaseSnapshotClauseDelegate : AstDelegate<TSqlDatabaseSnapshotClause, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Same construction rule as the other delegates: the request goes to the base, and the
            /// provider is kept for the forwarding calls.
            /// </summary>
            public DatabaseSnapshotClauseDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            /// <summary>
            /// A visited snapshot clause reaches owner.VisitDatabaseSnapshotClause unchanged.
            /// </summary>
            protected override void Visit(TSqlDatabaseSnapshotClause node, TContext ctx)
                => owner.VisitDatabaseSnapshotClause(node, ctx);

            /// <summary>
            /// The before/after-children pair lets the provider bracket whatever the traversal does
            /// with the clause's child nodes.
            /// </summary>
            protected override void BeforeChildren(TSqlDatabaseSnapshotClause node, TContext ctx)
                => owner.BeforeChildrenDatabaseSnapshotClause(node, ctx);
            protected override void AfterChildren(TSqlDatabaseSnapshotClause node, TContext ctx)
                => owner.AfterChildrenDatabaseSnapshotClause(node, ctx);
            protected override void EnterNode(TSqlDatabaseSnapshotClause node, TContext ctx)
                => owner.EnterNodeDatabaseSnapshotClause(node, ctx);

            protected override void ExitNode(TSqlDatabaseSnapshotClause node, TContext ctx)
                => owner.ExitNodeDatabaseSnapshotClause(node, ctx);
        }
        /// <summary>
        /// Adapter for TSqlCreateExternalDataSource statements; the credential, location, pushdown
        /// and type delegates further down handle the node types whose names match its options.
        /// </summary>
        private class CreateExternalDataSourceDelegate : AstDelegate<TSqlCreateExternalDataSource, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Binds the delegate to its provider and passes the request to the base.
            /// </summary>
            public CreateExternalDataSourceDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            /// <summary>
            /// Forwards the visit of a create-external-data-source statement to
            /// VisitCreateExternalDataSource.
            /// </summary>
            protected override void Visit(TSqlCreateExternalDataSource node, TContext ctx)
                => owner.VisitCreateExternalDataSource(node, ctx);

            protected override void BeforeChildren(TSqlCreateExternalDataSource node, TContext ctx)
                => owner.BeforeChildrenCreateExternalDataSource(node, ctx);
            protected override void AfterChildren(TSqlCreateExternalDataSource node, TContext ctx)
                => owner.AfterChildrenCreateExternalDataSource(node, ctx);
            /// <summary>
            /// Enter and exit are forwarded separately from Visit, so the provider can act at
            /// either boundary of the statement.
            /// </summary>
            protected override void EnterNode(TSqlCreateExternalDataSource node, TContext ctx)
                => owner.EnterNodeCreateExternalDataSource(node, ctx);

            protected override void ExitNode(TSqlCreateExternalDataSource node, TContext ctx)
                => owner.ExitNodeCreateExternalDataSource(node, ctx);
        }
        /// <summary>
        /// Adapter for TSqlCreateExternalFileFormat statements; its option-related node types are
        /// handled by the ExternalFileFormatOptions, ExternalFileFormatType and
        /// FileFormatOptionItem delegates.
        /// </summary>
        private class CreateExternalFileFormatDelegate : AstDelegate<TSqlCreateExternalFileFormat, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public CreateExternalFileFormatDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            /// <summary>
            /// Calls VisitCreateExternalFileFormat with the node and context untouched.
            /// </summary>
            protected override void Visit(TSqlCreateExternalFileFormat node, TContext ctx)
                => owner.VisitCreateExternalFileFormat(node, ctx);

            /// <summary>
            /// Before/after-children calls go to the provider's CreateExternalFileFormat pair,
            /// letting it set up and tear down context around the children.
            /// </summary>
            protected override void BeforeChildren(TSqlCreateExternalFileFormat node, TContext ctx)
                => owner.BeforeChildrenCreateExternalFileFormat(node, ctx);
            protected override void AfterChildren(TSqlCreateExternalFileFormat node, TContext ctx)
                => owner.AfterChildrenCreateExternalFileFormat(node, ctx);
            protected override void EnterNode(TSqlCreateExternalFileFormat node, TContext ctx)
                => owner.EnterNodeCreateExternalFileFormat(node, ctx);

            protected override void ExitNode(TSqlCreateExternalFileFormat node, TContext ctx)
                => owner.ExitNodeCreateExternalFileFormat(node, ctx);
        }
        /// <summary>
        /// Adapter for TSqlExternalDataSourceCredential nodes; no hook adds logic, and all five
        /// resolve to provider methods ending in ExternalDataSourceCredential.
        /// </summary>
        private class ExternalDataSourceCredentialDelegate : AstDelegate<TSqlExternalDataSourceCredential, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public ExternalDataSourceCredentialDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            /// <summary>
            /// A visited credential node becomes owner.VisitExternalDataSourceCredential(node,
            /// ctx).
            /// </summary>
            protected override void Visit(TSqlExternalDataSourceCredential node, TContext ctx)
                => owner.VisitExternalDataSourceCredential(node, ctx);

            protected override void BeforeChildren(TSqlExternalDataSourceCredential node, TContext ctx)
                => owner.BeforeChildrenExternalDataSourceCredential(node, ctx);
            protected override void AfterChildren(TSqlExternalDataSourceCredential node, TContext ctx)
                => owner.AfterChildrenExternalDataSourceCredential(node, ctx);
            protected override void EnterNode(TSqlExternalDataSourceCredential node, TContext ctx)
                => owner.EnterNodeExternalDataSourceCredential(node, ctx);

            protected override void ExitNode(TSqlExternalDataSourceCredential node, TContext ctx)
                => owner.ExitNodeExternalDataSourceCredential(node, ctx);
        }
        /// <summary>
        /// Adapter for TSqlExternalDataSourceLocation nodes, forwarding every hook to the matching
        /// ExternalDataSourceLocation method on the provider.
        /// </summary>
        private class ExternalDataSourceLocationDelegate : AstDelegate<TSqlExternalDataSourceLocation, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public ExternalDataSourceLocationDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            /// <summary>
            /// Passes the location node to VisitExternalDataSourceLocation exactly as received.
            /// </summary>
            protected override void Visit(TSqlExternalDataSourceLocation node, TContext ctx)
                => owner.VisitExternalDataSourceLocation(node, ctx);

            protected override void BeforeChildren(TSqlExternalDataSourceLocation node, TContext ctx)
                => owner.BeforeChildrenExternalDataSourceLocation(node, ctx);
            protected override void AfterChildren(TSqlExternalDataSourceLocation node, TContext ctx)
                => owner.AfterChildrenExternalDataSourceLocation(node, ctx);
            protected override void EnterNode(TSqlExternalDataSourceLocation node, TContext ctx)
                => owner.EnterNodeExternalDataSourceLocation(node, ctx);

            protected override void ExitNode(TSqlExternalDataSourceLocation node, TContext ctx)
                => owner.ExitNodeExternalDataSourceLocation(node, ctx);
        }
        /// <summary>
        /// Adapter for TSqlExternalDataSourcePushdown nodes; like its siblings, it only redirects
        /// hooks to the provider.
        /// </summary>
        private class ExternalDataSourcePushdownDelegate : AstDelegate<TSqlExternalDataSourcePushdown, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public ExternalDataSourcePushdownDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            /// <summary>
            /// Forwards the pushdown node to VisitExternalDataSourcePushdown.
            /// </summary>
            protected override void Visit(TSqlExternalDataSourcePushdown node, TContext ctx)
                => owner.VisitExternalDataSourcePushdown(node, ctx);

            protected override void BeforeChildren(TSqlExternalDataSourcePushdown node, TContext ctx)
                => owner.BeforeChildrenExternalDataSourcePushdown(node, ctx);
            protected override void AfterChildren(TSqlExternalDataSourcePushdown node, TContext ctx)
                => owner.AfterChildrenExternalDataSourcePushdown(node, ctx);
            protected override void EnterNode(TSqlExternalDataSourcePushdown node, TContext ctx)
                => owner.EnterNodeExternalDataSourcePushdown(node, ctx);

            protected override void ExitNode(TSqlExternalDataSourcePushdown node, TContext ctx)
                => owner.ExitNodeExternalDataSourcePushdown(node, ctx);
        }
        /// <summary>
        /// Adapter for TSqlExternalDataSourceType nodes; each hook maps one to one onto a provider
        /// method ending in ExternalDataSourceType.
        /// </summary>
        private class ExternalDataSourceTypeDelegate : AstDelegate<TSqlExternalDataSourceType, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public ExternalDataSourceTypeDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            /// <summary>
            /// The type node and context go unchanged to VisitExternalDataSourceType.
            /// </summary>
            protected override void Visit(TSqlExternalDataSourceType node, TContext ctx)
                => owner.VisitExternalDataSourceType(node, ctx);

            protected override void BeforeChildren(TSqlExternalDataSourceType node, TContext ctx)
                => owner.BeforeChildrenExternalDataSourceType(node, ctx);
            protected override void AfterChildren(TSqlExternalDataSourceType node, TContext ctx)
                => owner.AfterChildrenExternalDataSourceType(node, ctx);
            protected override void EnterNode(TSqlExternalDataSourceType node, TContext ctx)
                => owner.EnterNodeExternalDataSourceType(node, ctx);

            protected override void ExitNode(TSqlExternalDataSourceType node, TContext ctx)
                => owner.ExitNodeExternalDataSourceType(node, ctx);
        }
        /// <summary>
        /// Adapter for TSqlExternalFileFormatOptions nodes; the provider's
        /// ExternalFileFormatOptions methods receive every hook.
        /// </summary>
        private class ExternalFileFormatOptionsDelegate : AstDelegate<TSqlExternalFileFormatOptions, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public ExternalFileFormatOptionsDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            /// <summary>
            /// Forwards the visit to VisitExternalFileFormatOptions.
            /// </summary>
            protected override void Visit(TSqlExternalFileFormatOptions node, TContext ctx)
                => owner.VisitExternalFileFormatOptions(node, ctx);

            /// <summary>
            /// A provider that needs per-option state can prepare it here before the children are
            /// handled and release it in AfterChildren.
            /// </summary>
            protected override void BeforeChildren(TSqlExternalFileFormatOptions node, TContext ctx)
                => owner.BeforeChildrenExternalFileFormatOptions(node, ctx);
            protected override void AfterChildren(TSqlExternalFileFormatOptions node, TContext ctx)
                => owner.AfterChildrenExternalFileFormatOptions(node, ctx);
            protected override void EnterNode(TSqlExternalFileFormatOptions node, TContext ctx)
                => owner.EnterNodeExternalFileFormatOptions(node, ctx);

            protected override void ExitNode(TSqlExternalFileFormatOptions node, TContext ctx)
                => owner.ExitNodeExternalFileFormatOptions(node, ctx);
        }
        /// <summary>
        /// Adapter for TSqlExternalFileFormatType nodes, built and wired the same way as the other
        /// delegates.
        /// </summary>
        private class ExternalFileFormatTypeDelegate : AstDelegate<TSqlExternalFileFormatType, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public ExternalFileFormatTypeDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            /// <summary>
            /// Forwards the visit to VisitExternalFileFormatType.
            /// </summary>
            protected override void Visit(TSqlExternalFileFormatType node, TContext ctx)
                => owner.VisitExternalFileFormatType(node, ctx);

            protected override void BeforeChildren(TSqlExternalFileFormatType node, TContext ctx)
                => owner.BeforeChildrenExternalFileFormatType(node, ctx);
            protected override void AfterChildren(TSqlExternalFileFormatType node, TContext ctx)
                => owner.AfterChildrenExternalFileFormatType(node, ctx);
            protected override void EnterNode(TSqlExternalFileFormatType node, TContext ctx)
                => owner.EnterNodeExternalFileFormatType(node, ctx);

            protected override void ExitNode(TSqlExternalFileFormatType node, TContext ctx)
                => owner.ExitNodeExternalFileFormatType(node, ctx);
        }
        /// <summary>
        /// Adapter for TSqlFileFormatOptionItem nodes; each hook goes to the provider method ending
        /// in FileFormatOptionItem.
        /// </summary>
        private class FileFormatOptionItemDelegate : AstDelegate<TSqlFileFormatOptionItem, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public FileFormatOptionItemDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            /// <summary>
            /// A single option item reaches VisitFileFormatOptionItem unchanged.
            /// </summary>
            protected override void Visit(TSqlFileFormatOptionItem node, TContext ctx)
                => owner.VisitFileFormatOptionItem(node, ctx);

            protected override void BeforeChildren(TSqlFileFormatOptionItem node, TContext ctx)
                => owner.BeforeChildrenFileFormatOptionItem(node, ctx);
            protected override void AfterChildren(TSqlFileFormatOptionItem node, TContext ctx)
                => owner.AfterChildrenFileFormatOptionItem(node, ctx);
            protected override void EnterNode(TSqlFileFormatOptionItem node, TContext ctx)
                => owner.EnterNodeFileFormatOptionItem(node, ctx);

            protected override void ExitNode(TSqlFileFormatOptionItem node, TContext ctx)
                => owner.ExitNodeFileFormatOptionItem(node, ctx);
        }
        /// <summary>
        /// Adapter for TSqlTableOptionDataSource nodes; it is the first of five table-option
        /// delegates that differ only in node type and target method names.
        /// </summary>
        private class TableOptionDataSourceDelegate : AstDelegate<TSqlTableOptionDataSource, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public TableOptionDataSourceDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            /// <summary>
            /// Forwards the visit to VisitTableOptionDataSource.
            /// </summary>
            protected override void Visit(TSqlTableOptionDataSource node, TContext ctx)
                => owner.VisitTableOptionDataSource(node, ctx);

            protected override void BeforeChildren(TSqlTableOptionDataSource node, TContext ctx)
                => owner.BeforeChildrenTableOptionDataSource(node, ctx);
            protected override void AfterChildren(TSqlTableOptionDataSource node, TContext ctx)
                => owner.AfterChildrenTableOptionDataSource(node, ctx);
            protected override void EnterNode(TSqlTableOptionDataSource node, TContext ctx)
                => owner.EnterNodeTableOptionDataSource(node, ctx);

            protected override void ExitNode(TSqlTableOptionDataSource node, TContext ctx)
                => owner.ExitNodeTableOptionDataSource(node, ctx);
        }
        /// <summary>
        /// Adapter for TSqlTableOptionExternalLocation nodes, redirecting each hook to the
        /// provider's TableOptionExternalLocation methods.
        /// </summary>
        private class TableOptionExternalLocationDelegate : AstDelegate<TSqlTableOptionExternalLocation, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public TableOptionExternalLocationDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            /// <summary>
            /// Forwards the visit to VisitTableOptionExternalLocation.
            /// </summary>
            protected override void Visit(TSqlTableOptionExternalLocation node, TContext ctx)
                => owner.VisitTableOptionExternalLocation(node, ctx);

            protected override void BeforeChildren(TSqlTableOptionExternalLocation node, TContext ctx)
                => owner.BeforeChildrenTableOptionExternalLocation(node, ctx);
            protected override void AfterChildren(TSqlTableOptionExternalLocation node, TContext ctx)
                => owner.AfterChildrenTableOptionExternalLocation(node, ctx);
            protected override void EnterNode(TSqlTableOptionExternalLocation node, TContext ctx)
                => owner.EnterNodeTableOptionExternalLocation(node, ctx);

            protected override void ExitNode(TSqlTableOptionExternalLocation node, TContext ctx)
                => owner.ExitNodeTableOptionExternalLocation(node, ctx);
        }
        /// <summary>
        /// Adapter for TSqlTableOptionFileFormat nodes; all five hooks forward to the provider.
        /// </summary>
        private class TableOptionFileFormatDelegate : AstDelegate<TSqlTableOptionFileFormat, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public TableOptionFileFormatDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            /// <summary>
            /// Forwards the visit to VisitTableOptionFileFormat with the original arguments.
            /// </summary>
            protected override void Visit(TSqlTableOptionFileFormat node, TContext ctx)
                => owner.VisitTableOptionFileFormat(node, ctx);

            protected override void BeforeChildren(TSqlTableOptionFileFormat node, TContext ctx)
                => owner.BeforeChildrenTableOptionFileFormat(node, ctx);
            protected override void AfterChildren(TSqlTableOptionFileFormat node, TContext ctx)
                => owner.AfterChildrenTableOptionFileFormat(node, ctx);
            protected override void EnterNode(TSqlTableOptionFileFormat node, TContext ctx)
                => owner.EnterNodeTableOptionFileFormat(node, ctx);

            protected override void ExitNode(TSqlTableOptionFileFormat node, TContext ctx)
                => owner.ExitNodeTableOptionFileFormat(node, ctx);
        }
        /// <summary>
        /// Adapter for TSqlTableOptionRejectType nodes, wired the same way as the other
        /// table-option delegates.
        /// </summary>
        private class TableOptionRejectTypeDelegate : AstDelegate<TSqlTableOptionRejectType, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public TableOptionRejectTypeDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            /// <summary>
            /// Forwards the visit to VisitTableOptionRejectType.
            /// </summary>
            protected override void Visit(TSqlTableOptionRejectType node, TContext ctx)
                => owner.VisitTableOptionRejectType(node, ctx);

            protected override void BeforeChildren(TSqlTableOptionRejectType node, TContext ctx)
                => owner.BeforeChildrenTableOptionRejectType(node, ctx);
            protected override void AfterChildren(TSqlTableOptionRejectType node, TContext ctx)
                => owner.AfterChildrenTableOptionRejectType(node, ctx);
            protected override void EnterNode(TSqlTableOptionRejectType node, TContext ctx)
                => owner.EnterNodeTableOptionRejectType(node, ctx);

            protected override void ExitNode(TSqlTableOptionRejectType node, TContext ctx)
                => owner.ExitNodeTableOptionRejectType(node, ctx);
        }
        /// <summary>
        /// Adapter for TSqlTableOptionRejectValue nodes; each hook resolves to the provider method
        /// ending in TableOptionRejectValue.
        /// </summary>
        private class TableOptionRejectValueDelegate : AstDelegate<TSqlTableOptionRejectValue, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public TableOptionRejectValueDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            /// <summary>
            /// For example, when the base visits a reject-value node n with context c, the only
            /// effect here is owner.VisitTableOptionRejectValue(n, c).
            /// </summary>
            protected override void Visit(TSqlTableOptionRejectValue node, TContext ctx)
                => owner.VisitTableOptionRejectValue(node, ctx);

            protected override void BeforeChildren(TSqlTableOptionRejectValue node, TContext ctx)
                => owner.BeforeChildrenTableOptionRejectValue(node, ctx);
            protected override void AfterChildren(TSqlTableOptionRejectValue node, TContext ctx)
                => owner.AfterChildrenTableOptionRejectValue(node, ctx);
            protected override void EnterNode(TSqlTableOptionRejectValue node, TContext ctx)
                => owner.EnterNodeTableOptionRejectValue(node, ctx);

            protected override void ExitNode(TSqlTableOptionRejectValue node, TContext ctx)
                => owner.ExitNodeTableOptionRejectValue(node, ctx);
        }
        /// <summary>
        /// Adapter for TSqlCreateFulltextCatalog statements; the accent-sensitivity, as-default,
        /// filegroup and path delegates that follow handle the node types named after its parts.
        /// </summary>
        private class CreateFulltextCatalogDelegate : AstDelegate<TSqlCreateFulltextCatalog, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public CreateFulltextCatalogDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            /// <summary>
            /// Forwards the visit to VisitCreateFulltextCatalog.
            /// </summary>
            protected override void Visit(TSqlCreateFulltextCatalog node, TContext ctx)
                => owner.VisitCreateFulltextCatalog(node, ctx);

            protected override void BeforeChildren(TSqlCreateFulltextCatalog node, TContext ctx)
                => owner.BeforeChildrenCreateFulltextCatalog(node, ctx);
            protected override void AfterChildren(TSqlCreateFulltextCatalog node, TContext ctx)
                => owner.AfterChildrenCreateFulltextCatalog(node, ctx);
            /// <summary>
            /// Enter and exit reach the provider separately from Visit, so it can mark the start
            /// and end of the statement in ctx.
            /// </summary>
            protected override void EnterNode(TSqlCreateFulltextCatalog node, TContext ctx)
                => owner.EnterNodeCreateFulltextCatalog(node, ctx);

            protected override void ExitNode(TSqlCreateFulltextCatalog node, TContext ctx)
                => owner.ExitNodeCreateFulltextCatalog(node, ctx);
        }
        /// <summary>
        /// Adapter for TSqlFulltextCatalogAccentSensitivity nodes, forwarding every hook to the
        /// provider.
        /// </summary>
        private class FulltextCatalogAccentSensitivityDelegate : AstDelegate<TSqlFulltextCatalogAccentSensitivity, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public FulltextCatalogAccentSensitivityDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            /// <summary>
            /// Forwards the visit to VisitFulltextCatalogAccentSensitivity.
            /// </summary>
            protected override void Visit(TSqlFulltextCatalogAccentSensitivity node, TContext ctx)
                => owner.VisitFulltextCatalogAccentSensitivity(node, ctx);

            protected override void BeforeChildren(TSqlFulltextCatalogAccentSensitivity node, TContext ctx)
                => owner.BeforeChildrenFulltextCatalogAccentSensitivity(node, ctx);
            protected override void AfterChildren(TSqlFulltextCatalogAccentSensitivity node, TContext ctx)
                => owner.AfterChildrenFulltextCatalogAccentSensitivity(node, ctx);
            protected override void EnterNode(TSqlFulltextCatalogAccentSensitivity node, TContext ctx)
                => owner.EnterNodeFulltextCatalogAccentSensitivity(node, ctx);

            protected override void ExitNode(TSqlFulltextCatalogAccentSensitivity node, TContext ctx)
                => owner.ExitNodeFulltextCatalogAccentSensitivity(node, ctx);
        }
        /// <summary>
        /// Adapter for TSqlFulltextCatalogAsDefault nodes; each hook maps onto the provider method
        /// ending in FulltextCatalogAsDefault.
        /// </summary>
        private class FulltextCatalogAsDefaultDelegate : AstDelegate<TSqlFulltextCatalogAsDefault, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public FulltextCatalogAsDefaultDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            /// <summary>
            /// Forwards the visit to VisitFulltextCatalogAsDefault.
            /// </summary>
            protected override void Visit(TSqlFulltextCatalogAsDefault node, TContext ctx)
                => owner.VisitFulltextCatalogAsDefault(node, ctx);

            protected override void BeforeChildren(TSqlFulltextCatalogAsDefault node, TContext ctx)
                => owner.BeforeChildrenFulltextCatalogAsDefault(node, ctx);
            protected override void AfterChildren(TSqlFulltextCatalogAsDefault node, TContext ctx)
                => owner.AfterChildrenFulltextCatalogAsDefault(node, ctx);
            protected override void EnterNode(TSqlFulltextCatalogAsDefault node, TContext ctx)
                => owner.EnterNodeFulltextCatalogAsDefault(node, ctx);

            protected override void ExitNode(TSqlFulltextCatalogAsDefault node, TContext ctx)
                => owner.ExitNodeFulltextCatalogAsDefault(node, ctx);
        }
        /// <summary>
        /// Adapter for TSqlFulltextCatalogFilegroup nodes, built like the other delegates from a
        /// provider and a request.
        /// </summary>
        private class FulltextCatalogFilegroupDelegate : AstDelegate<TSqlFulltextCatalogFilegroup, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public FulltextCatalogFilegroupDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            /// <summary>
            /// Forwards the visit to VisitFulltextCatalogFilegroup.
            /// </summary>
            protected override void Visit(TSqlFulltextCatalogFilegroup node, TContext ctx)
                => owner.VisitFulltextCatalogFilegroup(node, ctx);

            protected override void BeforeChildren(TSqlFulltextCatalogFilegroup node, TContext ctx)
                => owner.BeforeChildrenFulltextCatalogFilegroup(node, ctx);
            protected override void AfterChildren(TSqlFulltextCatalogFilegroup node, TContext ctx)
                => owner.AfterChildrenFulltextCatalogFilegroup(node, ctx);
            protected override void EnterNode(TSqlFulltextCatalogFilegroup node, TContext ctx)
                => owner.EnterNodeFulltextCatalogFilegroup(node, ctx);

            protected override void ExitNode(TSqlFulltextCatalogFilegroup node, TContext ctx)
                => owner.ExitNodeFulltextCatalogFilegroup(node, ctx);
        }
        /// <summary>
        /// Adapter for TSqlFulltextCatalogPath nodes; each hook forwards to the provider's
        /// FulltextCatalogPath methods.
        /// </summary>
        private class FulltextCatalogPathDelegate : AstDelegate<TSqlFulltextCatalogPath, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public FulltextCatalogPathDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            /// <summary>
            /// Forwards the visit to VisitFulltextCatalogPath.
            /// </summary>
            protected override void Visit(TSqlFulltextCatalogPath node, TContext ctx)
                => owner.VisitFulltextCatalogPath(node, ctx);

            protected override void BeforeChildren(TSqlFulltextCatalogPath node, TContext ctx)
                => owner.BeforeChildrenFulltextCatalogPath(node, ctx);
            protected override void AfterChildren(TSqlFulltextCatalogPath node, TContext ctx)
                => owner.AfterChildrenFulltextCatalogPath(node, ctx);
            protected override void EnterNode(TSqlFulltextCatalogPath node, TContext ctx)
                => owner.EnterNodeFulltextCatalogPath(node, ctx);

            protected override void ExitNode(TSqlFulltextCatalogPath node, TContext ctx)
                => owner.ExitNodeFulltextCatalogPath(node, ctx);
        }
        /// <summary>
        /// Adapter for TSqlInlineOption nodes; all five hooks resolve to provider methods ending in
        /// InlineOption.
        /// </summary>
        private class InlineOptionDelegate : AstDelegate<TSqlInlineOption, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public InlineOptionDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            /// <summary>
            /// Forwards the visit to VisitInlineOption.
            /// </summary>
            protected override void Visit(TSqlInlineOption node, TContext ctx)
                => owner.VisitInlineOption(node, ctx);

            protected override void BeforeChildren(TSqlInlineOption node, TContext ctx)
                => owner.BeforeChildrenInlineOption(node, ctx);
            protected override void AfterChildren(TSqlInlineOption node, TContext ctx)
                => owner.AfterChildrenInlineOption(node, ctx);
            protected override void EnterNode(TSqlInlineOption node, TContext ctx)
                => owner.EnterNodeInlineOption(node, ctx);

            protected override void ExitNode(TSqlInlineOption node, TContext ctx)
                => owner.ExitNodeInlineOption(node, ctx);
        }
        /// <summary>
        /// Adapter for TSqlCreateIndex statements. Unlike its siblings, it converts the node before
        /// forwarding, because the provider's CreateIndex hooks are called with SqlCreateIndex
        /// rather than the T-SQL type.
        /// </summary>
        private class CreateIndexDelegate : AstDelegate<TSqlCreateIndex, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public CreateIndexDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            /// <summary>
            /// The explicit cast to SqlCreateIndex is what makes this call bind to the provider's
            /// CreateIndex visit method. Removing the cast or changing that method's parameter type
            /// changes which overload, if any, this line compiles against.
            /// </summary>
            protected override void Visit(TSqlCreateIndex node, TContext ctx)
                => owner.VisitCreateIndex((SqlCreateIndex)node, ctx);

            /// <summary>
            /// Every hook in this delegate applies the same cast, so the provider sees the node
            /// under one static type throughout the statement.
            /// </summary>
            protected override void BeforeChildren(TSqlCreateIndex node, TContext ctx)
                => owner.BeforeChildrenCreateIndex((SqlCreateIndex)node, ctx);
            protected override void AfterChildren(TSqlCreateIndex node, TContext ctx)
                => owner.AfterChildrenCreateIndex((SqlCreateIndex)node, ctx);
            /// <summary>
            /// The enter and exit hooks also cast, so a provider method shared with non-T-SQL index
            /// nodes receives them in the same form.
            /// </summary>
            protected override void EnterNode(TSqlCreateIndex node, TContext ctx)
                => owner.EnterNodeCreateIndex((SqlCreateIndex)node, ctx);

            protected override void ExitNode(TSqlCreateIndex node, TContext ctx)
                => owner.ExitNodeCreateIndex((SqlCreateIndex)node, ctx);
        }
        /// <summary>
        /// Adapter for TSqlCreateIndexKind nodes. Unlike CreateIndexDelegate, it passes the node
        /// without conversion to provider methods ending in CreateIndexKind.
        /// </summary>
        private class CreateIndexKindDelegate : AstDelegate<TSqlCreateIndexKind, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public CreateIndexKindDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            /// <summary>
            /// Forwards the visit to VisitCreateIndexKind unchanged.
            /// </summary>
            protected override void Visit(TSqlCreateIndexKind node, TContext ctx)
                => owner.VisitCreateIndexKind(node, ctx);

            protected override void BeforeChildren(TSqlCreateIndexKind node, TContext ctx)
                => owner.BeforeChildrenCreateIndexKind(node, ctx);
            protected override void AfterChildren(TSqlCreateIndexKind node, TContext ctx)
                => owner.AfterChildrenCreateIndexKind(node, ctx);
            protected override void EnterNode(TSqlCreateIndexKind node, TContext ctx)
                => owner.EnterNodeCreateIndexKind(node, ctx);

            protected override void ExitNode(TSqlCreateIndexKind node, TContext ctx)
                => owner.ExitNodeCreateIndexKind(node, ctx);
        }
        private partial class IncludeColumnsDelegate : AstDelegate<TSqlIncludeColumns, TContext>
        {
            /// <summary>
            /// Provider that receives the include-columns hooks; assigned once by the constructor
            /// and readonly afterwards.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the provider and passes the request to the AstDelegate base, like the other
            /// delegates.
            /// </summary>
            public IncludeColumnsDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            /// <summary>
            /// A visited include-columns node reaches VisitIncludeColumns with its original node
            /// and context.
            /// </summary>
            protected override void Visit(TSqlIncludeColumns node, TContext ctx)
                => owner.VisitIncludeColumns(node, ctx);

            /// <summary>
            /// Before/after-children calls bracket the node's children through the provider's
            /// IncludeColumns pair.
            /// </summary>
            protected override void BeforeChildren(TSqlIncludeColumns node, TContext ctx)
                => owner.BeforeChildrenIncludeColumns(node, ctx);
            protected override void AfterChildren(TSqlIncludeColumns node, TContext ctx)
                => owner.AfterChildrenIncludeColumns(node, ctx);
            /// <summary>
            /// Forwards the enter hook to EnterNodeIncludeColumns.
            /// </summary>
            protected override void EnterNode(TSqlIncludeColumns node, TContext ctx)
                => owner.EnterNodeIncludeColumns(node, ctx);
        }
    }
}
