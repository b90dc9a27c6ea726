/*
 * Forwards tree-walk callbacks for a group of T-SQL syntax node types to hook methods on the
 * enclosing provider. These are mostly index, login, partition, procedure and column-option nodes.
 * Each nested delegate is bound to one node type and stores a reference to its provider. Each
 * callback it overrides becomes one call to the provider method whose name is the callback name
 * followed by the node name. The node and the context object pass through unchanged, so the
 * delegates keep no walk state of their own; whatever a walk builds up lives in the context or in
 * the provider. When the base class fires each callback, and in what order, is decided by
 * AstDelegate and not here.
 */
namespace Miberia.Transact.Sql.Ast
{
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateProviderRootAttribute(1, 609)]
    public abstract partial class TSqlDelegateProvider<TContext> : Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
    {
        private partial class IncludeColumnsDelegate : Zenletia.Common.Tools.AstDelegate<TSqlIncludeColumns, TContext>
        {
            /// <summary>
            /// Code that must run when the walk leaves an include-columns node belongs in the
            /// provider's ExitNodeIncludeColumns. This override only passes the node and context
            /// on, adding nothing before or after the call.
            /// </summary>
            protected override void ExitNode(TSqlIncludeColumns node, TContext ctx)
            {
                // The call goes through the provider reference held by this delegate, so the
                // provider's implementation alone decides what leaving the node does.
                owner.ExitNodeIncludeColumns(node, ctx);
                return;
            }
        }
        /// <summary>
        /// Binds TSqlIndexUsingClause nodes to the provider. Each of its five overrides calls the
        /// provider method named after that callback plus IndexUsingClause. Because the class is
        /// private and nested, only the provider can create it.
        /// </summary>
        private class IndexUsingClauseDelegate : Zenletia.Common.Tools.AstDelegate<TSqlIndexUsingClause, TContext>
        {
            /// <summary>
            /// The provider that receives every forwarded call. Being readonly, it cannot change
            /// after the constructor has run, so all callbacks of one delegate reach the same
            /// provider.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;
            /// <summary>
            /// Hands the visitor request to the base delegate, then stores the provider. The owner
            /// argument is kept as given with no null check, so a null provider would only show up
            /// as a NullReferenceException on the first forwarded callback.
            /// </summary>
            public IndexUsingClauseDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
                return;
            }
            /// <summary>
            /// Example: when the walk reports Visit for a USING clause node, the call becomes
            /// owner.VisitIndexUsingClause(node, ctx). Any result is whatever that provider method
            /// leaves in ctx or in the provider.
            /// </summary>
            protected override void Visit(TSqlIndexUsingClause node, TContext ctx)
            {
                owner.VisitIndexUsingClause(node, ctx);
                return;
            }
            /// <summary>
            /// Forwarded one to one. Neither node nor ctx is checked here, so a null value reaches
            /// BeforeChildrenIndexUsingClause unchanged.
            /// </summary>
            protected override void BeforeChildren(TSqlIndexUsingClause node, TContext ctx)
            {
                owner.BeforeChildrenIndexUsingClause(node, ctx);
                return;
            }
            protected override void AfterChildren(TSqlIndexUsingClause node, TContext ctx)
            {
                owner.AfterChildrenIndexUsingClause(node, ctx);
                return;
            }
            protected override void EnterNode(TSqlIndexUsingClause node, TContext ctx)
            {
                owner.EnterNodeIndexUsingClause(node, ctx);
                return;
            }
            /// <summary>
            /// Exit is the last of the five hooks this class forwards. It mirrors EnterNode, so a
            /// provider that pushes state in EnterNodeIndexUsingClause can pop it in
            /// ExitNodeIndexUsingClause.
            /// </summary>
            protected override void ExitNode(TSqlIndexUsingClause node, TContext ctx)
            {
                owner.ExitNodeIndexUsingClause(node, ctx);
                return;
            }
        }
        /// <summary>
        /// Delegate for TSqlCreateLoginStatement nodes. It follows the same pattern: every
        /// overridden callback becomes a call to the provider method ending in
        /// CreateLoginStatement, with the same arguments.
        /// </summary>
        private class CreateLoginStatementDelegate : Zenletia.Common.Tools.AstDelegate<TSqlCreateLoginStatement, TContext>
        {
            /// <summary>
            /// Fixed provider reference used by all five callbacks of this delegate.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;
            /// <summary>
            /// The request goes to the AstDelegate base constructor, which runs before the body
            /// that assigns owner.
            /// </summary>
            public CreateLoginStatementDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
                return;
            }
            /// <summary>
            /// Example: Visit on a CREATE LOGIN node is forwarded as
            /// owner.VisitCreateLoginStatement(node, ctx). The delegate itself neither inspects nor
            /// alters the statement.
            /// </summary>
            protected override void Visit(TSqlCreateLoginStatement node, TContext ctx)
            {
                owner.VisitCreateLoginStatement(node, ctx);
                return;
            }
            protected override void BeforeChildren(TSqlCreateLoginStatement node, TContext ctx)
            {
                owner.BeforeChildrenCreateLoginStatement(node, ctx);
                return;
            }
            /// <summary>
            /// Runs whatever the provider does after the statement's children, and only that.
            /// </summary>
            protected override void AfterChildren(TSqlCreateLoginStatement node, TContext ctx)
            {
                owner.AfterChildrenCreateLoginStatement(node, ctx);
                return;
            }
            protected override void EnterNode(TSqlCreateLoginStatement node, TContext ctx)
            {
                owner.EnterNodeCreateLoginStatement(node, ctx);
                return;
            }
            protected override void ExitNode(TSqlCreateLoginStatement node, TContext ctx)
            {
                owner.ExitNodeCreateLoginStatement(node, ctx);
                return;
            }
        }
        /// <summary>
        /// Delegate for TSqlCreatePartitionFunction nodes. It translates each walk callback into
        /// the provider method whose name ends in CreatePartitionFunction.
        /// </summary>
        private class CreatePartitionFunctionDelegate : Zenletia.Common.Tools.AstDelegate<TSqlCreatePartitionFunction, TContext>
        {
            /// <summary>
            /// Provider that handles every callback for partition-function nodes.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores the provider after the base delegate has taken the visitor request. No other
            /// setup is done, so the delegate is usable as soon as construction ends.
            /// </summary>
            public CreatePartitionFunctionDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
                return;
            }
            protected override void Visit(TSqlCreatePartitionFunction node, TContext ctx)
            {
                owner.VisitCreatePartitionFunction(node, ctx);
                return;
            }
            /// <summary>
            /// BeforeChildren and AfterChildren bracket the child nodes in name. This class only
            /// relays them, so any pairing of work between the two lives in the provider.
            /// </summary>
            protected override void BeforeChildren(TSqlCreatePartitionFunction node, TContext ctx)
            {
                owner.BeforeChildrenCreatePartitionFunction(node, ctx);
                return;
            }
            protected override void AfterChildren(TSqlCreatePartitionFunction node, TContext ctx)
            {
                owner.AfterChildrenCreatePartitionFunction(node, ctx);
                return;
            }
            protected override void EnterNode(TSqlCreatePartitionFunction node, TContext ctx)
            {
                owner.EnterNodeCreatePartitionFunction(node, ctx);
                return;
            }
            protected override void ExitNode(TSqlCreatePartitionFunction node, TContext ctx)
            {
                owner.ExitNodeCreatePartitionFunction(node, ctx);
                return;
            }
        }
        /// <summary>
        /// Delegate for TSqlCreatePartitionScheme nodes. Its five overrides each relay to the
        /// provider method named after the callback plus CreatePartitionScheme.
        /// </summary>
        private class CreatePartitionSchemeDelegate : Zenletia.Common.Tools.AstDelegate<TSqlCreatePartitionScheme, TContext>
        {
            /// <summary>
            /// Target of all forwarded partition-scheme callbacks. It is set once in the
            /// constructor.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;
            public CreatePartitionSchemeDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
                return;
            }
            /// <summary>
            /// Example: when the walk visits a partition-scheme node,
            /// owner.VisitCreatePartitionScheme runs with that node and the unchanged context.
            /// </summary>
            protected override void Visit(TSqlCreatePartitionScheme node, TContext ctx)
            {
                owner.VisitCreatePartitionScheme(node, ctx);
                return;
            }
            protected override void BeforeChildren(TSqlCreatePartitionScheme node, TContext ctx)
            {
                owner.BeforeChildrenCreatePartitionScheme(node, ctx);
                return;
            }
            protected override void AfterChildren(TSqlCreatePartitionScheme node, TContext ctx)
            {
                owner.AfterChildrenCreatePartitionScheme(node, ctx);
                return;
            }
            protected override void EnterNode(TSqlCreatePartitionScheme node, TContext ctx)
            {
                owner.EnterNodeCreatePartitionScheme(node, ctx);
                return;
            }
            /// <summary>
            /// Leaving the node is forwarded the same way, with no extra bookkeeping in the
            /// delegate.
            /// </summary>
            protected override void ExitNode(TSqlCreatePartitionScheme node, TContext ctx)
            {
                owner.ExitNodeCreatePartitionScheme(node, ctx);
                return;
            }
        }
        /// <summary>
        /// Delegate for TSqlCreateProcedureStart nodes. Every callback is passed to the provider
        /// method that ends in CreateProcedureStart.
        /// </summary>
        private class CreateProcedureStartDelegate : Zenletia.Common.Tools.AstDelegate<TSqlCreateProcedureStart, TContext>
        {
            /// <summary>
            /// Provider that receives callbacks for procedure-start nodes.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;
            /// <summary>
            /// Keeps the provider so the overrides below can reach its CreateProcedureStart hooks.
            /// </summary>
            public CreateProcedureStartDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
                return;
            }
            /// <summary>
            /// Example: Visit on a procedure-start node becomes
            /// owner.VisitCreateProcedureStart(node, ctx). Nothing is returned, so results travel
            /// only through ctx or provider state.
            /// </summary>
            protected override void Visit(TSqlCreateProcedureStart node, TContext ctx)
            {
                owner.VisitCreateProcedureStart(node, ctx);
                return;
            }
            protected override void BeforeChildren(TSqlCreateProcedureStart node, TContext ctx)
            {
                owner.BeforeChildrenCreateProcedureStart(node, ctx);
                return;
            }
            protected override void AfterChildren(TSqlCreateProcedureStart node, TContext ctx)
            {
                owner.AfterChildrenCreateProcedureStart(node, ctx);
                return;
            }
            protected override void EnterNode(TSqlCreateProcedureStart node, TContext ctx)
            {
                owner.EnterNodeCreateProcedureStart(node, ctx);
                return;
            }
            protected override void ExitNode(TSqlCreateProcedureStart node, TContext ctx)
            {
                owner.ExitNodeCreateProcedureStart(node, ctx);
                return;
            }
        }
        /// <summary>
        /// Delegate for TSqlEncryptionOption nodes. It maps each walk callback to the provider
        /// method ending in EncryptionOption.
        /// </summary>
        private class EncryptionOptionDelegate : Zenletia.Common.Tools.AstDelegate<TSqlEncryptionOption, TContext>
        {
            /// <summary>
            /// Provider reference used by every encryption-option callback.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;
            public EncryptionOptionDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
                return;
            }
            /// <summary>
            /// Forwards Visit unchanged. A provider that does not customise VisitEncryptionOption
            /// gets whatever behaviour that method has in the provider.
            /// </summary>
            protected override void Visit(TSqlEncryptionOption node, TContext ctx)
            {
                owner.VisitEncryptionOption(node, ctx);
                return;
            }
            protected override void BeforeChildren(TSqlEncryptionOption node, TContext ctx)
            {
                owner.BeforeChildrenEncryptionOption(node, ctx);
                return;
            }
            protected override void AfterChildren(TSqlEncryptionOption node, TContext ctx)
            {
                owner.AfterChildrenEncryptionOption(node, ctx);
                return;
            }
            /// <summary>
            /// EnterNode is forwarded before any provider logic can see the node's children only if
            /// the base calls it at that point; this class does not enforce any order.
            /// </summary>
            protected override void EnterNode(TSqlEncryptionOption node, TContext ctx)
            {
                owner.EnterNodeEncryptionOption(node, ctx);
                return;
            }
            protected override void ExitNode(TSqlEncryptionOption node, TContext ctx)
            {
                owner.ExitNodeEncryptionOption(node, ctx);
                return;
            }
        }
        /// <summary>
        /// Delegate for TSqlExecuteOption nodes. The pattern is the same, with every callback
        /// routed to the provider method ending in ExecuteOption.
        /// </summary>
        private class ExecuteOptionDelegate : Zenletia.Common.Tools.AstDelegate<TSqlExecuteOption, TContext>
        {
            /// <summary>
            /// Provider that handles execute-option callbacks; it is readonly after construction.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;
            public ExecuteOptionDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
                return;
            }
            /// <summary>
            /// Example: an execute-option node reached by Visit is handed to
            /// owner.VisitExecuteOption together with the context it arrived with.
            /// </summary>
            protected override void Visit(TSqlExecuteOption node, TContext ctx)
            {
                owner.VisitExecuteOption(node, ctx);
                return;
            }
            protected override void BeforeChildren(TSqlExecuteOption node, TContext ctx)
            {
                owner.BeforeChildrenExecuteOption(node, ctx);
                return;
            }
            protected override void AfterChildren(TSqlExecuteOption node, TContext ctx)
            {
                owner.AfterChildrenExecuteOption(node, ctx);
                return;
            }
            protected override void EnterNode(TSqlExecuteOption node, TContext ctx)
            {
                owner.EnterNodeExecuteOption(node, ctx);
                return;
            }
            protected override void ExitNode(TSqlExecuteOption node, TContext ctx)
            {
                owner.ExitNodeExecuteOption(node, ctx);
                return;
            }
        }
        /// <summary>
        /// Delegate for TSqlExternalNameOption nodes. Each of its five overrides relays to the
        /// provider's ExternalNameOption hooks.
        /// </summary>
        private class ExternalNameOptionDelegate : Zenletia.Common.Tools.AstDelegate<TSqlExternalNameOption, TContext>
        {
            /// <summary>
            /// Provider reference for external-name option callbacks.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;
            public ExternalNameOptionDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
                return;
            }
            /// <summary>
            /// Forwards Visit without reading the node, so any inspection of the external name
            /// happens in the provider.
            /// </summary>
            protected override void Visit(TSqlExternalNameOption node, TContext ctx)
            {
                owner.VisitExternalNameOption(node, ctx);
                return;
            }
            protected override void BeforeChildren(TSqlExternalNameOption node, TContext ctx)
            {
                owner.BeforeChildrenExternalNameOption(node, ctx);
                return;
            }
            protected override void AfterChildren(TSqlExternalNameOption node, TContext ctx)
            {
                owner.AfterChildrenExternalNameOption(node, ctx);
                return;
            }
            protected override void EnterNode(TSqlExternalNameOption node, TContext ctx)
            {
                owner.EnterNodeExternalNameOption(node, ctx);
                return;
            }
            protected override void ExitNode(TSqlExternalNameOption node, TContext ctx)
            {
                owner.ExitNodeExternalNameOption(node, ctx);
                return;
            }
        }
        /// <summary>
        /// Delegate for TSqlForReplicationClause nodes. Each callback is routed to the matching
        /// provider method ending in ForReplicationClause.
        /// </summary>
        private class ForReplicationClauseDelegate : Zenletia.Common.Tools.AstDelegate<TSqlForReplicationClause, TContext>
        {
            /// <summary>
            /// Provider that receives the replication-clause callbacks.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;
            public ForReplicationClauseDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
                return;
            }
            /// <summary>
            /// Example: Visit on a replication clause calls owner.VisitForReplicationClause(node,
            /// ctx) and then returns.
            /// </summary>
            protected override void Visit(TSqlForReplicationClause node, TContext ctx)
            {
                owner.VisitForReplicationClause(node, ctx);
                return;
            }
            protected override void BeforeChildren(TSqlForReplicationClause node, TContext ctx)
            {
                owner.BeforeChildrenForReplicationClause(node, ctx);
                return;
            }
            protected override void AfterChildren(TSqlForReplicationClause node, TContext ctx)
            {
                owner.AfterChildrenForReplicationClause(node, ctx);
                return;
            }
            protected override void EnterNode(TSqlForReplicationClause node, TContext ctx)
            {
                owner.EnterNodeForReplicationClause(node, ctx);
                return;
            }
            protected override void ExitNode(TSqlForReplicationClause node, TContext ctx)
            {
                owner.ExitNodeForReplicationClause(node, ctx);
                return;
            }
        }
        /// <summary>
        /// Delegate for TSqlNativeCompilationOption nodes. Its overrides relay each callback to the
        /// provider method ending in NativeCompilationOption.
        /// </summary>
        private class NativeCompilationOptionDelegate : Zenletia.Common.Tools.AstDelegate<TSqlNativeCompilationOption, TContext>
        {
            /// <summary>
            /// Provider reference for native-compilation option callbacks.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;
            public NativeCompilationOptionDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
                return;
            }
            /// <summary>
            /// Passes the node straight on. This delegate holds no flag recording that the option
            /// was seen, so any such tracking belongs in ctx or in the provider.
            /// </summary>
            protected override void Visit(TSqlNativeCompilationOption node, TContext ctx)
            {
                owner.VisitNativeCompilationOption(node, ctx);
                return;
            }
            protected override void BeforeChildren(TSqlNativeCompilationOption node, TContext ctx)
            {
                owner.BeforeChildrenNativeCompilationOption(node, ctx);
                return;
            }
            protected override void AfterChildren(TSqlNativeCompilationOption node, TContext ctx)
            {
                owner.AfterChildrenNativeCompilationOption(node, ctx);
                return;
            }
            protected override void EnterNode(TSqlNativeCompilationOption node, TContext ctx)
            {
                owner.EnterNodeNativeCompilationOption(node, ctx);
                return;
            }
            protected override void ExitNode(TSqlNativeCompilationOption node, TContext ctx)
            {
                owner.ExitNodeNativeCompilationOption(node, ctx);
                return;
            }
        }
        /// <summary>
        /// Delegate for TSqlProcedureParameter nodes. Every overridden callback becomes a call to
        /// the provider method ending in ProcedureParameter.
        /// </summary>
        private class ProcedureParameterDelegate : Zenletia.Common.Tools.AstDelegate<TSqlProcedureParameter, TContext>
        {
            /// <summary>
            /// Provider that handles every callback for a procedure parameter.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;
            public ProcedureParameterDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
                return;
            }
            /// <summary>
            /// Example: for each parameter node the walk visits, owner.VisitProcedureParameter runs
            /// once for that Visit call, receiving the same ctx instance each time. That makes ctx
            /// the place to collect parameters across calls.
            /// </summary>
            protected override void Visit(TSqlProcedureParameter node, TContext ctx)
            {
                owner.VisitProcedureParameter(node, ctx);
                return;
            }
            protected override void BeforeChildren(TSqlProcedureParameter node, TContext ctx)
            {
                owner.BeforeChildrenProcedureParameter(node, ctx);
                return;
            }
            protected override void AfterChildren(TSqlProcedureParameter node, TContext ctx)
            {
                owner.AfterChildrenProcedureParameter(node, ctx);
                return;
            }
            protected override void EnterNode(TSqlProcedureParameter node, TContext ctx)
            {
                owner.EnterNodeProcedureParameter(node, ctx);
                return;
            }
            protected override void ExitNode(TSqlProcedureParameter node, TContext ctx)
            {
                owner.ExitNodeProcedureParameter(node, ctx);
                return;
            }
        }
        /// <summary>
        /// Delegate for TSqlRecompileOption nodes. It routes each callback to the provider method
        /// ending in RecompileOption.
        /// </summary>
        private class RecompileOptionDelegate : Zenletia.Common.Tools.AstDelegate<TSqlRecompileOption, TContext>
        {
            /// <summary>
            /// Provider reference for recompile-option callbacks.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;
            public RecompileOptionDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
                return;
            }
            /// <summary>
            /// Forwards Visit as is, with the same node and context objects.
            /// </summary>
            protected override void Visit(TSqlRecompileOption node, TContext ctx)
            {
                owner.VisitRecompileOption(node, ctx);
                return;
            }
            protected override void BeforeChildren(TSqlRecompileOption node, TContext ctx)
            {
                owner.BeforeChildrenRecompileOption(node, ctx);
                return;
            }
            protected override void AfterChildren(TSqlRecompileOption node, TContext ctx)
            {
                owner.AfterChildrenRecompileOption(node, ctx);
                return;
            }
            protected override void EnterNode(TSqlRecompileOption node, TContext ctx)
            {
                owner.EnterNodeRecompileOption(node, ctx);
                return;
            }
            protected override void ExitNode(TSqlRecompileOption node, TContext ctx)
            {
                owner.ExitNodeRecompileOption(node, ctx);
                return;
            }
        }
        /// <summary>
        /// Delegate for TSqlSchemaBindingOption nodes. Each of the five callbacks goes to the
        /// provider method whose name ends in SchemaBindingOption.
        /// </summary>
        private class SchemaBindingOptionDelegate : Zenletia.Common.Tools.AstDelegate<TSqlSchemaBindingOption, TContext>
        {
            /// <summary>
            /// Provider that receives schema-binding option callbacks.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;
            public SchemaBindingOptionDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
                return;
            }
            /// <summary>
            /// Example: Visit on a schema-binding option node lands in
            /// owner.VisitSchemaBindingOption(node, ctx).
            /// </summary>
            protected override void Visit(TSqlSchemaBindingOption node, TContext ctx)
            {
                owner.VisitSchemaBindingOption(node, ctx);
                return;
            }
            protected override void BeforeChildren(TSqlSchemaBindingOption node, TContext ctx)
            {
                owner.BeforeChildrenSchemaBindingOption(node, ctx);
                return;
            }
            protected override void AfterChildren(TSqlSchemaBindingOption node, TContext ctx)
            {
                owner.AfterChildrenSchemaBindingOption(node, ctx);
                return;
            }
            protected override void EnterNode(TSqlSchemaBindingOption node, TContext ctx)
            {
                owner.EnterNodeSchemaBindingOption(node, ctx);
                return;
            }
            protected override void ExitNode(TSqlSchemaBindingOption node, TContext ctx)
            {
                owner.ExitNodeSchemaBindingOption(node, ctx);
                return;
            }
        }
        /// <summary>
        /// Delegate for TSqlWithProcedureOption nodes. Every callback is relayed to the provider
        /// method ending in WithProcedureOption.
        /// </summary>
        private class WithProcedureOptionDelegate : Zenletia.Common.Tools.AstDelegate<TSqlWithProcedureOption, TContext>
        {
            /// <summary>
            /// Provider reference for the WITH procedure option callbacks.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;
            public WithProcedureOptionDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
                return;
            }
            /// <summary>
            /// Forwards Visit. Callbacks for child option nodes are handled by their own delegates,
            /// so each provider hook sees only its own node type.
            /// </summary>
            protected override void Visit(TSqlWithProcedureOption node, TContext ctx)
            {
                owner.VisitWithProcedureOption(node, ctx);
                return;
            }
            protected override void BeforeChildren(TSqlWithProcedureOption node, TContext ctx)
            {
                owner.BeforeChildrenWithProcedureOption(node, ctx);
                return;
            }
            protected override void AfterChildren(TSqlWithProcedureOption node, TContext ctx)
            {
                owner.AfterChildrenWithProcedureOption(node, ctx);
                return;
            }
            protected override void EnterNode(TSqlWithProcedureOption node, TContext ctx)
            {
                owner.EnterNodeWithProcedureOption(node, ctx);
                return;
            }
            protected override void ExitNode(TSqlWithProcedureOption node, TContext ctx)
            {
                owner.ExitNodeWithProcedureOption(node, ctx);
                return;
            }
        }
        /// <summary>
        /// Delegate for TSqlAsExpressionColumnOption nodes. Its overrides relay each callback to
        /// the provider method ending in AsExpressionColumnOption.
        /// </summary>
        private class AsExpressionColumnOptionDelegate : Zenletia.Common.Tools.AstDelegate<TSqlAsExpressionColumnOption, TContext>
        {
            /// <summary>
            /// Provider that handles callbacks for the AS-expression column option.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;
            public AsExpressionColumnOptionDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
                return;
            }
            /// <summary>
            /// Example: Visit on this node calls owner.VisitAsExpressionColumnOption(node, ctx) and
            /// does no other work.
            /// </summary>
            protected override void Visit(TSqlAsExpressionColumnOption node, TContext ctx)
            {
                owner.VisitAsExpressionColumnOption(node, ctx);
                return;
            }
            protected override void BeforeChildren(TSqlAsExpressionColumnOption node, TContext ctx)
            {
                owner.BeforeChildrenAsExpressionColumnOption(node, ctx);
                return;
            }
            protected override void AfterChildren(TSqlAsExpressionColumnOption node, TContext ctx)
            {
                owner.AfterChildrenAsExpressionColumnOption(node, ctx);
                return;
            }
            protected override void EnterNode(TSqlAsExpressionColumnOption node, TContext ctx)
            {
                owner.EnterNodeAsExpressionColumnOption(node, ctx);
                return;
            }
            protected override void ExitNode(TSqlAsExpressionColumnOption node, TContext ctx)
            {
                owner.ExitNodeAsExpressionColumnOption(node, ctx);
                return;
            }
        }
        /// <summary>
        /// Delegate for TSqlCheckColumnConstraint nodes. Unlike most delegates here, each callback
        /// first casts the node to Miberia.AnsiSql.AST.SqlCheckColumnConstraint, so the call binds
        /// to the provider hook whose parameter is that ANSI SQL node type.
        /// </summary>
        private class CheckColumnConstraintDelegate : Zenletia.Common.Tools.AstDelegate<TSqlCheckColumnConstraint, TContext>
        {
            /// <summary>
            /// Provider that receives the check-constraint callbacks.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;
            public CheckColumnConstraintDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
                return;
            }
            protected override void Visit(TSqlCheckColumnConstraint node, TContext ctx)
            {
                // Example: a T-SQL check constraint reaching Visit is passed as an
                // SqlCheckColumnConstraint to owner.VisitCheckColumnConstraint. Code in that hook
                // sees the node only through the ANSI SQL type.
                owner.VisitCheckColumnConstraint((Miberia.AnsiSql.AST.SqlCheckColumnConstraint)node, ctx);
                return;
            }
            protected override void BeforeChildren(TSqlCheckColumnConstraint node, TContext ctx)
            {
                // The same cast is applied on every callback, so all five hooks for this node
                // share the ANSI SQL parameter type.
                owner.BeforeChildrenCheckColumnConstraint((Miberia.AnsiSql.AST.SqlCheckColumnConstraint)node, ctx);
                return;
            }
            protected override void AfterChildren(TSqlCheckColumnConstraint node, TContext ctx)
            {
                owner.AfterChildrenCheckColumnConstraint((Miberia.AnsiSql.AST.SqlCheckColumnConstraint)node, ctx);
                return;
            }
            protected override void EnterNode(TSqlCheckColumnConstraint node, TContext ctx)
            {
                owner.EnterNodeCheckColumnConstraint((Miberia.AnsiSql.AST.SqlCheckColumnConstraint)node, ctx);
                return;
            }
            protected override void ExitNode(TSqlCheckColumnConstraint node, TContext ctx)
            {
                // Exit also forwards the cast node, keeping the typed view the same from entry to
                // exit.
                owner.ExitNodeCheckColumnConstraint((Miberia.AnsiSql.AST.SqlCheckColumnConstraint)node, ctx);
                return;
            }
        }
        /// <summary>
        /// Delegate for TSqlColumnEncryptedOption nodes. Each callback is relayed to the provider
        /// method ending in ColumnEncryptedOption.
        /// </summary>
        private class ColumnEncryptedOptionDelegate : Zenletia.Common.Tools.AstDelegate<TSqlColumnEncryptedOption, TContext>
        {
            /// <summary>
            /// Provider reference for the column-encryption option callbacks.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;
            public ColumnEncryptedOptionDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
                return;
            }
            /// <summary>
            /// Forwards Visit uncast, so the provider hook receives the T-SQL node type itself.
            /// </summary>
            protected override void Visit(TSqlColumnEncryptedOption node, TContext ctx)
            {
                owner.VisitColumnEncryptedOption(node, ctx);
                return;
            }
            protected override void BeforeChildren(TSqlColumnEncryptedOption node, TContext ctx)
            {
                owner.BeforeChildrenColumnEncryptedOption(node, ctx);
                return;
            }
            protected override void AfterChildren(TSqlColumnEncryptedOption node, TContext ctx)
            {
                owner.AfterChildrenColumnEncryptedOption(node, ctx);
                return;
            }
            protected override void EnterNode(TSqlColumnEncryptedOption node, TContext ctx)
            {
                owner.EnterNodeColumnEncryptedOption(node, ctx);
                return;
            }
            protected override void ExitNode(TSqlColumnEncryptedOption node, TContext ctx)
            {
                owner.ExitNodeColumnEncryptedOption(node, ctx);
                return;
            }
        }
        /// <summary>
        /// Delegate for TSqlColumnIndex nodes. Its five overrides map each callback to the provider
        /// method ending in ColumnIndex.
        /// </summary>
        private class ColumnIndexDelegate : Zenletia.Common.Tools.AstDelegate<TSqlColumnIndex, TContext>
        {
            /// <summary>
            /// Provider that receives the column-index callbacks.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;
            public ColumnIndexDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
                return;
            }
            /// <summary>
            /// Example: visiting an inline column index calls owner.VisitColumnIndex(node, ctx).
            /// </summary>
            protected override void Visit(TSqlColumnIndex node, TContext ctx)
            {
                owner.VisitColumnIndex(node, ctx);
                return;
            }
            protected override void BeforeChildren(TSqlColumnIndex node, TContext ctx)
            {
                owner.BeforeChildrenColumnIndex(node, ctx);
                return;
            }
            protected override void AfterChildren(TSqlColumnIndex node, TContext ctx)
            {
                owner.AfterChildrenColumnIndex(node, ctx);
                return;
            }
            protected override void EnterNode(TSqlColumnIndex node, TContext ctx)
            {
                owner.EnterNodeColumnIndex(node, ctx);
                return;
            }
            protected override void ExitNode(TSqlColumnIndex node, TContext ctx)
            {
                owner.ExitNodeColumnIndex(node, ctx);
                return;
            }
        }
        /// <summary>
        /// Delegate for TSqlColumnMaskedOption nodes. It routes every callback to the provider
        /// method ending in ColumnMaskedOption.
        /// </summary>
        private class ColumnMaskedOptionDelegate : Zenletia.Common.Tools.AstDelegate<TSqlColumnMaskedOption, TContext>
        {
            /// <summary>
            /// Provider reference for masked-column option callbacks.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;
            public ColumnMaskedOptionDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
                return;
            }
            /// <summary>
            /// Forwards Visit with no inspection of the masking details carried by the node.
            /// </summary>
            protected override void Visit(TSqlColumnMaskedOption node, TContext ctx)
            {
                owner.VisitColumnMaskedOption(node, ctx);
                return;
            }
            protected override void BeforeChildren(TSqlColumnMaskedOption node, TContext ctx)
            {
                owner.BeforeChildrenColumnMaskedOption(node, ctx);
                return;
            }
            protected override void AfterChildren(TSqlColumnMaskedOption node, TContext ctx)
            {
                owner.AfterChildrenColumnMaskedOption(node, ctx);
                return;
            }
            protected override void EnterNode(TSqlColumnMaskedOption node, TContext ctx)
            {
                owner.EnterNodeColumnMaskedOption(node, ctx);
                return;
            }
            protected override void ExitNode(TSqlColumnMaskedOption node, TContext ctx)
            {
                owner.ExitNodeColumnMaskedOption(node, ctx);
                return;
            }
        }
        /// <summary>
        /// Delegate for TSqlColumnOptionKeyword nodes. Each callback is passed to the provider
        /// method ending in ColumnOptionKeyword.
        /// </summary>
        private class ColumnOptionKeywordDelegate : Zenletia.Common.Tools.AstDelegate<TSqlColumnOptionKeyword, TContext>
        {
            /// <summary>
            /// Provider that handles keyword column-option callbacks.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;
            public ColumnOptionKeywordDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
                return;
            }
            /// <summary>
            /// Example: Visit on a keyword option becomes owner.VisitColumnOptionKeyword(node,
            /// ctx).
            /// </summary>
            protected override void Visit(TSqlColumnOptionKeyword node, TContext ctx)
            {
                owner.VisitColumnOptionKeyword(node, ctx);
                return;
            }
            protected override void BeforeChildren(TSqlColumnOptionKeyword node, TContext ctx)
            {
                owner.BeforeChildrenColumnOptionKeyword(node, ctx);
                return;
            }
            protected override void AfterChildren(TSqlColumnOptionKeyword node, TContext ctx)
            {
                owner.AfterChildrenColumnOptionKeyword(node, ctx);
                return;
            }
            protected override void EnterNode(TSqlColumnOptionKeyword node, TContext ctx)
            {
                owner.EnterNodeColumnOptionKeyword(node, ctx);
                return;
            }
            protected override void ExitNode(TSqlColumnOptionKeyword node, TContext ctx)
            {
                owner.ExitNodeColumnOptionKeyword(node, ctx);
                return;
            }
        }
        /// <summary>
        /// Delegate for TSqlDataCompression nodes. Every overridden callback relays to the provider
        /// method ending in DataCompression.
        /// </summary>
        private class DataCompressionDelegate : Zenletia.Common.Tools.AstDelegate<TSqlDataCompression, TContext>
        {
            /// <summary>
            /// Provider reference for data-compression callbacks.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;
            public DataCompressionDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
                return;
            }
            /// <summary>
            /// Forwards Visit. Any check on the compression setting the node carries is left to the
            /// provider.
            /// </summary>
            protected override void Visit(TSqlDataCompression node, TContext ctx)
            {
                owner.VisitDataCompression(node, ctx);
                return;
            }
            protected override void BeforeChildren(TSqlDataCompression node, TContext ctx)
            {
                owner.BeforeChildrenDataCompression(node, ctx);
                return;
            }
            protected override void AfterChildren(TSqlDataCompression node, TContext ctx)
            {
                owner.AfterChildrenDataCompression(node, ctx);
                return;
            }
            protected override void EnterNode(TSqlDataCompression node, TContext ctx)
            {
                owner.EnterNodeDataCompression(node, ctx);
                return;
            }
            protected override void ExitNode(TSqlDataCompression node, TContext ctx)
            {
                owner.ExitNodeDataCompression(node, ctx);
                return;
            }
        }
        /// <summary>
        /// Delegate for TSqlEncryptionTypeEquals nodes. Its overrides relay each callback to the
        /// provider method ending in EncryptionTypeEquals.
        /// </summary>
        private class EncryptionTypeEqualsDelegate : Zenletia.Common.Tools.AstDelegate<TSqlEncryptionTypeEquals, TContext>
        {
            /// <summary>
            /// Provider that receives the encryption-type callbacks.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;
            public EncryptionTypeEqualsDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
                return;
            }
            /// <summary>
            /// Example: Visit on this node calls owner.VisitEncryptionTypeEquals with the node and
            /// context unchanged.
            /// </summary>
            protected override void Visit(TSqlEncryptionTypeEquals node, TContext ctx)
            {
                owner.VisitEncryptionTypeEquals(node, ctx);
                return;
            }
            protected override void BeforeChildren(TSqlEncryptionTypeEquals node, TContext ctx)
            {
                owner.BeforeChildrenEncryptionTypeEquals(node, ctx);
                return;
            }
            protected override void AfterChildren(TSqlEncryptionTypeEquals node, TContext ctx)
            {
                owner.AfterChildrenEncryptionTypeEquals(node, ctx);
                return;
            }
            protected override void EnterNode(TSqlEncryptionTypeEquals node, TContext ctx)
            {
                owner.EnterNodeEncryptionTypeEquals(node, ctx);
                return;
            }
            protected override void ExitNode(TSqlEncryptionTypeEquals node, TContext ctx)
            {
                owner.ExitNodeEncryptionTypeEquals(node, ctx);
                return;
            }
        }
        /// <summary>
        /// Delegate for TSqlFileStreamOn nodes. Each of its five callbacks goes to the provider
        /// method ending in FileStreamOn.
        /// </summary>
        private class FileStreamOnDelegate : Zenletia.Common.Tools.AstDelegate<TSqlFileStreamOn, TContext>
        {
            /// <summary>
            /// Provider reference for FILESTREAM_ON callbacks.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;
            public FileStreamOnDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
                return;
            }
            /// <summary>
            /// Forwards Visit and returns, leaving all handling to the provider.
            /// </summary>
            protected override void Visit(TSqlFileStreamOn node, TContext ctx)
            {
                owner.VisitFileStreamOn(node, ctx);
                return;
            }
            protected override void BeforeChildren(TSqlFileStreamOn node, TContext ctx)
            {
                owner.BeforeChildrenFileStreamOn(node, ctx);
                return;
            }
            protected override void AfterChildren(TSqlFileStreamOn node, TContext ctx)
            {
                owner.AfterChildrenFileStreamOn(node, ctx);
                return;
            }
            protected override void EnterNode(TSqlFileStreamOn node, TContext ctx)
            {
                owner.EnterNodeFileStreamOn(node, ctx);
                return;
            }
            protected override void ExitNode(TSqlFileStreamOn node, TContext ctx)
            {
                owner.ExitNodeFileStreamOn(node, ctx);
                return;
            }
        }
        /// <summary>
        /// Delegate for TSqlFillFactor nodes. Every callback is relayed to the provider method
        /// ending in FillFactor.
        /// </summary>
        private class FillFactorDelegate : Zenletia.Common.Tools.AstDelegate<TSqlFillFactor, TContext>
        {
            /// <summary>
            /// Provider that receives fill-factor callbacks.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;
            public FillFactorDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
                return;
            }
            /// <summary>
            /// Example: when the base calls Visit on a fill-factor node, the call lands in
            /// owner.VisitFillFactor(node, ctx). The delegate does not read or range-check the
            /// value, so any such check must happen in the provider.
            /// </summary>
            protected override void Visit(TSqlFillFactor node, TContext ctx)
            {
                owner.VisitFillFactor(node, ctx);
                return;
            }
            protected override void BeforeChildren(TSqlFillFactor node, TContext ctx)
            {
                owner.BeforeChildrenFillFactor(node, ctx);
                return;
            }
            protected override void AfterChildren(TSqlFillFactor node, TContext ctx)
            {
                owner.AfterChildrenFillFactor(node, ctx);
                return;
            }
            protected override void EnterNode(TSqlFillFactor node, TContext ctx)
            {
                owner.EnterNodeFillFactor(node, ctx);
                return;
            }
            protected override void ExitNode(TSqlFillFactor node, TContext ctx)
            {
                owner.ExitNodeFillFactor(node, ctx);
                return;
            }
        }
        /// <summary>
        /// Delegate for TSqlGeneratedAsRow nodes. Like the check-constraint delegate, it casts each
        /// node to Miberia.AnsiSql.AST.SqlGeneratedAsRow before forwarding, so the provider hooks
        /// taking that ANSI SQL type are the ones called.
        /// </summary>
        private class GeneratedAsRowDelegate : Zenletia.Common.Tools.AstDelegate<TSqlGeneratedAsRow, TContext>
        {
            /// <summary>
            /// Provider that receives the generated-as-row callbacks.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;
            public GeneratedAsRowDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
                return;
            }
            protected override void Visit(TSqlGeneratedAsRow node, TContext ctx)
            {
                // Example: a T-SQL GENERATED ALWAYS AS ROW node reaches owner.VisitGeneratedAsRow
                // typed as SqlGeneratedAsRow. A hook written against the ANSI type therefore also
                // runs for this T-SQL node.
                owner.VisitGeneratedAsRow((Miberia.AnsiSql.AST.SqlGeneratedAsRow)node, ctx);
                return;
            }
            protected override void BeforeChildren(TSqlGeneratedAsRow node, TContext ctx)
            {
                owner.BeforeChildrenGeneratedAsRow((Miberia.AnsiSql.AST.SqlGeneratedAsRow)node, ctx);
                return;
            }
            protected override void AfterChildren(TSqlGeneratedAsRow node, TContext ctx)
            {
                owner.AfterChildrenGeneratedAsRow((Miberia.AnsiSql.AST.SqlGeneratedAsRow)node, ctx);
                return;
            }
            protected override void EnterNode(TSqlGeneratedAsRow node, TContext ctx)
            {
                owner.EnterNodeGeneratedAsRow((Miberia.AnsiSql.AST.SqlGeneratedAsRow)node, ctx);
                return;
            }
            protected override void ExitNode(TSqlGeneratedAsRow node, TContext ctx)
            {
                // Exit forwards the same cast node as the other four callbacks.
                owner.ExitNodeGeneratedAsRow((Miberia.AnsiSql.AST.SqlGeneratedAsRow)node, ctx);
                return;
            }
        }
        private partial class IndexOptionCompressionDelayDelegate : Zenletia.Common.Tools.AstDelegate<TSqlIndexOptionCompressionDelay, TContext>
        {
            /// <summary>
            /// Provider reference for the compression-delay index option; it is set once by the
            /// constructor below.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;
            /// <summary>
            /// Stores the provider after the base delegate takes the visitor request, matching the
            /// other delegates.
            /// </summary>
            public IndexOptionCompressionDelayDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
                return;
            }
            /// <summary>
            /// Visit is the only callback this class overrides. Visiting a compression-delay option
            /// calls owner.VisitIndexOptionCompressionDelay(node, ctx).
            /// </summary>
            protected override void Visit(TSqlIndexOptionCompressionDelay node, TContext ctx)
            {
                owner.VisitIndexOptionCompressionDelay(node, ctx);
                return;
            }
        }
    }
}
