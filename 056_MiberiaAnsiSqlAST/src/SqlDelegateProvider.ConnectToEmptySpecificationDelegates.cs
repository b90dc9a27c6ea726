/*
 * Routes traversal callbacks for a run of SQL syntax node types, from SqlConnect to
 * SqlEmptySpecification, into per-node methods on the enclosing SqlDelegateProvider<TContext>.
 * Each nested delegate derives from AstDelegate specialized to one node type. Its hook overrides
 * pass the node and ctx unchanged to the owner method whose name joins the hook name with the node
 * type name minus its Sql prefix. Apart from the owner reference and whatever the base keeps from
 * the VisitorRequest, the delegates declare no state, so any state shared during a walk lives in
 * the provider or in ctx. Nothing here invokes the hooks or fixes their order; that is up to
 * whatever calls the AstDelegate overrides.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Visitor provider class that allows to use delegates to override methods behavior
    /// </summary>
    public abstract partial class SqlDelegateProvider<TContext> : DelegateProviderBase<TContext>
    {
        #region elements
        private partial class ConnectDelegate : AstDelegate<SqlConnect, TContext>
        {
            /// <summary>
            /// A SqlConnect node reaches the provider only through this forward: owner.VisitConnect
            /// receives the very node and ctx passed in, and because the override returns nothing,
            /// any result has to be left in ctx or on the node.
            /// </summary>
            protected override void Visit(SqlConnect node, TContext ctx)
            {
                owner.VisitConnect(node, ctx);
            }
            /// <summary>
            /// Children hooks are routed separately from the EnterNode and ExitNode hooks further
            /// down, so the provider can react around a SqlConnect's children and around the node
            /// itself with different methods; each target keeps the hook name and adds the Connect
            /// suffix.
            /// </summary>
            protected override void BeforeChildren(SqlConnect node, TContext ctx)
            {
                owner.BeforeChildrenConnect(node, ctx);
            }
            /// <summary>
            /// The delegate keeps no copy of ctx between hooks, so AfterChildrenConnect sees
            /// whatever ctx the caller hands to this call, not something remembered from
            /// BeforeChildren.
            /// </summary>
            protected override void AfterChildren(SqlConnect node, TContext ctx)
            {
                owner.AfterChildrenConnect(node, ctx);
            }
            protected override void EnterNode(SqlConnect node, TContext ctx)
            {
                owner.EnterNodeConnect(node, ctx);
            }
            protected override void ExitNode(SqlConnect node, TContext ctx)
            {
                owner.ExitNodeConnect(node, ctx);
            }
        }
        /// <summary>
        /// Maps SqlConnectToAlias to the provider methods VisitConnectToAlias,
        /// BeforeChildrenConnectToAlias, AfterChildrenConnectToAlias, EnterNodeConnectToAlias and
        /// ExitNodeConnectToAlias; the delegate's own name and every target drop the Sql prefix,
        /// which is the pattern to follow when adding a node type.
        /// </summary>
        private class ConnectToAliasDelegate : AstDelegate<SqlConnectToAlias, TContext>
        {
            /// <summary>
            /// Readonly and assigned only in the constructor, so the delegate keeps calling the
            /// same provider for its whole life; being nested inside the provider lets it reach the
            /// provider's members whatever their declared accessibility.
            /// </summary>
            private readonly SqlDelegateProvider<TContext> owner;
            /// <summary>
            /// The request goes straight to the AstDelegate base and owner is stored without a null
            /// check, so a null owner is accepted here and only fails with a NullReferenceException
            /// when the first hook runs.
            /// </summary>
            public ConnectToAliasDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Because the generic argument fixes the node type to SqlConnectToAlias, the override
            /// receives an already typed node and passes it on without any cast or type test.
            /// </summary>
            protected override void Visit(SqlConnectToAlias node, TContext ctx)
            {
                owner.VisitConnectToAlias(node, ctx);
            }
            protected override void BeforeChildren(SqlConnectToAlias node, TContext ctx)
            {
                owner.BeforeChildrenConnectToAlias(node, ctx);
            }
            protected override void AfterChildren(SqlConnectToAlias node, TContext ctx)
            {
                owner.AfterChildrenConnectToAlias(node, ctx);
            }
            protected override void EnterNode(SqlConnectToAlias node, TContext ctx)
            {
                owner.EnterNodeConnectToAlias(node, ctx);
            }
            protected override void ExitNode(SqlConnectToAlias node, TContext ctx)
            {
                owner.ExitNodeConnectToAlias(node, ctx);
            }
        }
        /// <summary>
        /// Worked mapping: the node type SqlConnectToServer gives the delegate name
        /// ConnectToServerDelegate and, for the Visit hook, the target VisitConnectToServer;
        /// renaming either side without the other stops this code compiling instead of silently
        /// dropping the callback.
        /// </summary>
        private class ConnectToServerDelegate : AstDelegate<SqlConnectToServer, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            /// <summary>
            /// The base constructor runs before owner is assigned, so no hook on this delegate may
            /// be invoked while the base is still being built; at that point owner would still be
            /// null.
            /// </summary>
            public ConnectToServerDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// The delegate neither reads nor replaces ctx, so VisitConnectToServer sees the same
            /// argument the caller passed to this hook.
            /// </summary>
            protected override void Visit(SqlConnectToServer node, TContext ctx)
            {
                owner.VisitConnectToServer(node, ctx);
            }
            protected override void BeforeChildren(SqlConnectToServer node, TContext ctx)
            {
                owner.BeforeChildrenConnectToServer(node, ctx);
            }
            protected override void AfterChildren(SqlConnectToServer node, TContext ctx)
            {
                owner.AfterChildrenConnectToServer(node, ctx);
            }
            protected override void EnterNode(SqlConnectToServer node, TContext ctx)
            {
                owner.EnterNodeConnectToServer(node, ctx);
            }
            protected override void ExitNode(SqlConnectToServer node, TContext ctx)
            {
                owner.ExitNodeConnectToServer(node, ctx);
            }
        }
        /// <summary>
        /// Same five-hook routing for SqlConnectToUser; its targets share the ConnectToUser suffix,
        /// so the three ConnectTo delegates stay independent and each node type is handled by its
        /// own provider methods.
        /// </summary>
        private class ConnectToUserDelegate : AstDelegate<SqlConnectToUser, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public ConnectToUserDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// The void return means VisitConnectToUser cannot hand a value back through this
            /// delegate; results of a walk have to accumulate in ctx or in the provider.
            /// </summary>
            protected override void Visit(SqlConnectToUser node, TContext ctx)
            {
                owner.VisitConnectToUser(node, ctx);
            }
            protected override void BeforeChildren(SqlConnectToUser node, TContext ctx)
            {
                owner.BeforeChildrenConnectToUser(node, ctx);
            }
            protected override void AfterChildren(SqlConnectToUser node, TContext ctx)
            {
                owner.AfterChildrenConnectToUser(node, ctx);
            }
            /// <summary>
            /// EnterNode and ExitNode go to EnterNodeConnectToUser and ExitNodeConnectToUser; the
            /// delegate does not track whether an enter was followed by a matching exit.
            /// </summary>
            protected override void EnterNode(SqlConnectToUser node, TContext ctx)
            {
                owner.EnterNodeConnectToUser(node, ctx);
            }
            protected override void ExitNode(SqlConnectToUser node, TContext ctx)
            {
                owner.ExitNodeConnectToUser(node, ctx);
            }
        }
        /// <summary>
        /// ContainsOrNoSQL keeps the casing of SqlContainsOrNoSQL exactly, and every owner method
        /// it calls carries the same suffix, so the provider's method names must match that
        /// spelling character for character to compile.
        /// </summary>
        private class ContainsOrNoSQLDelegate : AstDelegate<SqlContainsOrNoSQL, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public ContainsOrNoSQLDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(SqlContainsOrNoSQL node, TContext ctx)
            {
                owner.VisitContainsOrNoSQL(node, ctx);
            }
            protected override void BeforeChildren(SqlContainsOrNoSQL node, TContext ctx)
            {
                owner.BeforeChildrenContainsOrNoSQL(node, ctx);
            }
            protected override void AfterChildren(SqlContainsOrNoSQL node, TContext ctx)
            {
                owner.AfterChildrenContainsOrNoSQL(node, ctx);
            }
            protected override void EnterNode(SqlContainsOrNoSQL node, TContext ctx)
            {
                owner.EnterNodeContainsOrNoSQL(node, ctx);
            }
            protected override void ExitNode(SqlContainsOrNoSQL node, TContext ctx)
            {
                owner.ExitNodeContainsOrNoSQL(node, ctx);
            }
        }
        /// <summary>
        /// Routes SqlCreateDatabase hooks to the CreateDatabase family of provider methods; no
        /// override filters or conditions its call, so each hook invocation on this delegate
        /// reaches the provider.
        /// </summary>
        private class CreateDatabaseDelegate : AstDelegate<SqlCreateDatabase, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            /// <summary>
            /// Like the other constructors in this group, it does no validation of request;
            /// whatever the base accepts is what the delegate works with.
            /// </summary>
            public CreateDatabaseDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(SqlCreateDatabase node, TContext ctx)
            {
                owner.VisitCreateDatabase(node, ctx);
            }
            protected override void BeforeChildren(SqlCreateDatabase node, TContext ctx)
            {
                owner.BeforeChildrenCreateDatabase(node, ctx);
            }
            protected override void AfterChildren(SqlCreateDatabase node, TContext ctx)
            {
                owner.AfterChildrenCreateDatabase(node, ctx);
            }
            protected override void EnterNode(SqlCreateDatabase node, TContext ctx)
            {
                owner.EnterNodeCreateDatabase(node, ctx);
            }
            protected override void ExitNode(SqlCreateDatabase node, TContext ctx)
            {
                owner.ExitNodeCreateDatabase(node, ctx);
            }
        }
        /// <summary>
        /// Binds SqlCreateRole to the CreateRole provider methods; as a nested type of the generic
        /// provider, it shares the provider's TContext, which is the context type every hook here
        /// receives.
        /// </summary>
        private class CreateRoleDelegate : AstDelegate<SqlCreateRole, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public CreateRoleDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(SqlCreateRole node, TContext ctx)
            {
                owner.VisitCreateRole(node, ctx);
            }
            protected override void BeforeChildren(SqlCreateRole node, TContext ctx)
            {
                owner.BeforeChildrenCreateRole(node, ctx);
            }
            protected override void AfterChildren(SqlCreateRole node, TContext ctx)
            {
                owner.AfterChildrenCreateRole(node, ctx);
            }
            protected override void EnterNode(SqlCreateRole node, TContext ctx)
            {
                owner.EnterNodeCreateRole(node, ctx);
            }
            protected override void ExitNode(SqlCreateRole node, TContext ctx)
            {
                owner.ExitNodeCreateRole(node, ctx);
            }
        }
        /// <summary>
        /// Handles SqlCreateSchema; together with the CreateDatabase and CreateRole delegates, each
        /// of these node types has its own delegate, so changing one routing leaves the others
        /// untouched.
        /// </summary>
        private class CreateSchemaDelegate : AstDelegate<SqlCreateSchema, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public CreateSchemaDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(SqlCreateSchema node, TContext ctx)
            {
                owner.VisitCreateSchema(node, ctx);
            }
            protected override void BeforeChildren(SqlCreateSchema node, TContext ctx)
            {
                owner.BeforeChildrenCreateSchema(node, ctx);
            }
            protected override void AfterChildren(SqlCreateSchema node, TContext ctx)
            {
                owner.AfterChildrenCreateSchema(node, ctx);
            }
            protected override void EnterNode(SqlCreateSchema node, TContext ctx)
            {
                owner.EnterNodeCreateSchema(node, ctx);
            }
            protected override void ExitNode(SqlCreateSchema node, TContext ctx)
            {
                owner.ExitNodeCreateSchema(node, ctx);
            }
        }
        /// <summary>
        /// Routes SqlCurrentOf hooks; the five overrides run no code of their own, so any behaviour
        /// for this node type belongs in the CurrentOf methods of the provider.
        /// </summary>
        private class CurrentOfDelegate : AstDelegate<SqlCurrentOf, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public CurrentOfDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(SqlCurrentOf node, TContext ctx)
            {
                owner.VisitCurrentOf(node, ctx);
            }
            protected override void BeforeChildren(SqlCurrentOf node, TContext ctx)
            {
                owner.BeforeChildrenCurrentOf(node, ctx);
            }
            protected override void AfterChildren(SqlCurrentOf node, TContext ctx)
            {
                owner.AfterChildrenCurrentOf(node, ctx);
            }
            protected override void EnterNode(SqlCurrentOf node, TContext ctx)
            {
                owner.EnterNodeCurrentOf(node, ctx);
            }
            protected override void ExitNode(SqlCurrentOf node, TContext ctx)
            {
                owner.ExitNodeCurrentOf(node, ctx);
            }
        }
        /// <summary>
        /// Worked example of the naming rule: SqlCycleClause minus Sql is CycleClause, giving
        /// VisitCycleClause, BeforeChildrenCycleClause, AfterChildrenCycleClause,
        /// EnterNodeCycleClause and ExitNodeCycleClause as the five targets below.
        /// </summary>
        private class CycleClauseDelegate : AstDelegate<SqlCycleClause, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public CycleClauseDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(SqlCycleClause node, TContext ctx)
            {
                owner.VisitCycleClause(node, ctx);
            }
            protected override void BeforeChildren(SqlCycleClause node, TContext ctx)
            {
                owner.BeforeChildrenCycleClause(node, ctx);
            }
            protected override void AfterChildren(SqlCycleClause node, TContext ctx)
            {
                owner.AfterChildrenCycleClause(node, ctx);
            }
            protected override void EnterNode(SqlCycleClause node, TContext ctx)
            {
                owner.EnterNodeCycleClause(node, ctx);
            }
            protected override void ExitNode(SqlCycleClause node, TContext ctx)
            {
                owner.ExitNodeCycleClause(node, ctx);
            }
        }
        /// <summary>
        /// Binds SqlDataTypeAttribute to its provider methods; the only field declared here is
        /// owner, so each hook works from nothing but the node and ctx it is given.
        /// </summary>
        private class DataTypeAttributeDelegate : AstDelegate<SqlDataTypeAttribute, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public DataTypeAttributeDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(SqlDataTypeAttribute node, TContext ctx)
            {
                owner.VisitDataTypeAttribute(node, ctx);
            }
            protected override void BeforeChildren(SqlDataTypeAttribute node, TContext ctx)
            {
                owner.BeforeChildrenDataTypeAttribute(node, ctx);
            }
            protected override void AfterChildren(SqlDataTypeAttribute node, TContext ctx)
            {
                owner.AfterChildrenDataTypeAttribute(node, ctx);
            }
            protected override void EnterNode(SqlDataTypeAttribute node, TContext ctx)
            {
                owner.EnterNodeDataTypeAttribute(node, ctx);
            }
            protected override void ExitNode(SqlDataTypeAttribute node, TContext ctx)
            {
                owner.ExitNodeDataTypeAttribute(node, ctx);
            }
        }
        /// <summary>
        /// Routes SqlDefaultKeywordExpr; the Expr suffix stays in every target name, so the
        /// provider methods are VisitDefaultKeywordExpr and so on, not VisitDefaultKeyword.
        /// </summary>
        private class DefaultKeywordExprDelegate : AstDelegate<SqlDefaultKeywordExpr, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public DefaultKeywordExprDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(SqlDefaultKeywordExpr node, TContext ctx)
            {
                owner.VisitDefaultKeywordExpr(node, ctx);
            }
            protected override void BeforeChildren(SqlDefaultKeywordExpr node, TContext ctx)
            {
                owner.BeforeChildrenDefaultKeywordExpr(node, ctx);
            }
            protected override void AfterChildren(SqlDefaultKeywordExpr node, TContext ctx)
            {
                owner.AfterChildrenDefaultKeywordExpr(node, ctx);
            }
            protected override void EnterNode(SqlDefaultKeywordExpr node, TContext ctx)
            {
                owner.EnterNodeDefaultKeywordExpr(node, ctx);
            }
            protected override void ExitNode(SqlDefaultKeywordExpr node, TContext ctx)
            {
                owner.ExitNodeDefaultKeywordExpr(node, ctx);
            }
        }
        /// <summary>
        /// Binds SqlDeferrable to the Deferrable provider methods; its constructor takes the same
        /// owner plus VisitorRequest pair as the other non-partial delegates here, so all of them
        /// are built the same way.
        /// </summary>
        private class DeferrableDelegate : AstDelegate<SqlDeferrable, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public DeferrableDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(SqlDeferrable node, TContext ctx)
            {
                owner.VisitDeferrable(node, ctx);
            }
            protected override void BeforeChildren(SqlDeferrable node, TContext ctx)
            {
                owner.BeforeChildrenDeferrable(node, ctx);
            }
            protected override void AfterChildren(SqlDeferrable node, TContext ctx)
            {
                owner.AfterChildrenDeferrable(node, ctx);
            }
            protected override void EnterNode(SqlDeferrable node, TContext ctx)
            {
                owner.EnterNodeDeferrable(node, ctx);
            }
            protected override void ExitNode(SqlDeferrable node, TContext ctx)
            {
                owner.ExitNodeDeferrable(node, ctx);
            }
        }
        /// <summary>
        /// Routes SqlDeleteCommitAction; EnterNode and ExitNode are forwarded apart from
        /// BeforeChildren and AfterChildren, so a provider method for one pair is never called in
        /// place of the other.
        /// </summary>
        private class DeleteCommitActionDelegate : AstDelegate<SqlDeleteCommitAction, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public DeleteCommitActionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(SqlDeleteCommitAction node, TContext ctx)
            {
                owner.VisitDeleteCommitAction(node, ctx);
            }
            protected override void BeforeChildren(SqlDeleteCommitAction node, TContext ctx)
            {
                owner.BeforeChildrenDeleteCommitAction(node, ctx);
            }
            protected override void AfterChildren(SqlDeleteCommitAction node, TContext ctx)
            {
                owner.AfterChildrenDeleteCommitAction(node, ctx);
            }
            protected override void EnterNode(SqlDeleteCommitAction node, TContext ctx)
            {
                owner.EnterNodeDeleteCommitAction(node, ctx);
            }
            protected override void ExitNode(SqlDeleteCommitAction node, TContext ctx)
            {
                owner.ExitNodeDeleteCommitAction(node, ctx);
            }
        }
        /// <summary>
        /// Handles SqlDescribe; the owner call is the whole body of each hook, with no try or
        /// catch, so an exception thrown by a Describe provider method propagates straight to
        /// whoever invoked the hook.
        /// </summary>
        private class DescribeDelegate : AstDelegate<SqlDescribe, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public DescribeDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(SqlDescribe node, TContext ctx)
            {
                owner.VisitDescribe(node, ctx);
            }
            protected override void BeforeChildren(SqlDescribe node, TContext ctx)
            {
                owner.BeforeChildrenDescribe(node, ctx);
            }
            protected override void AfterChildren(SqlDescribe node, TContext ctx)
            {
                owner.AfterChildrenDescribe(node, ctx);
            }
            protected override void EnterNode(SqlDescribe node, TContext ctx)
            {
                owner.EnterNodeDescribe(node, ctx);
            }
            protected override void ExitNode(SqlDescribe node, TContext ctx)
            {
                owner.ExitNodeDescribe(node, ctx);
            }
        }
        /// <summary>
        /// SqlDescriptor and SqlDescriptorKeyword are served by two separate delegates with their
        /// own method families, Descriptor and DescriptorKeyword, so changing one routing does not
        /// affect the other.
        /// </summary>
        private class DescriptorDelegate : AstDelegate<SqlDescriptor, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public DescriptorDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(SqlDescriptor node, TContext ctx)
            {
                owner.VisitDescriptor(node, ctx);
            }
            protected override void BeforeChildren(SqlDescriptor node, TContext ctx)
            {
                owner.BeforeChildrenDescriptor(node, ctx);
            }
            protected override void AfterChildren(SqlDescriptor node, TContext ctx)
            {
                owner.AfterChildrenDescriptor(node, ctx);
            }
            protected override void EnterNode(SqlDescriptor node, TContext ctx)
            {
                owner.EnterNodeDescriptor(node, ctx);
            }
            protected override void ExitNode(SqlDescriptor node, TContext ctx)
            {
                owner.ExitNodeDescriptor(node, ctx);
            }
        }
        /// <summary>
        /// Routes SqlDescriptorKeyword to the DescriptorKeyword methods, with the Keyword suffix
        /// kept in every target name.
        /// </summary>
        private class DescriptorKeywordDelegate : AstDelegate<SqlDescriptorKeyword, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public DescriptorKeywordDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(SqlDescriptorKeyword node, TContext ctx)
            {
                owner.VisitDescriptorKeyword(node, ctx);
            }
            protected override void BeforeChildren(SqlDescriptorKeyword node, TContext ctx)
            {
                owner.BeforeChildrenDescriptorKeyword(node, ctx);
            }
            protected override void AfterChildren(SqlDescriptorKeyword node, TContext ctx)
            {
                owner.AfterChildrenDescriptorKeyword(node, ctx);
            }
            protected override void EnterNode(SqlDescriptorKeyword node, TContext ctx)
            {
                owner.EnterNodeDescriptorKeyword(node, ctx);
            }
            protected override void ExitNode(SqlDescriptorKeyword node, TContext ctx)
            {
                owner.ExitNodeDescriptorKeyword(node, ctx);
            }
        }
        /// <summary>
        /// Binds SqlDeterministicCharacteristic; the full node name after Sql, Characteristic
        /// included, forms the target, for example EnterNodeDeterministicCharacteristic.
        /// </summary>
        private class DeterministicCharacteristicDelegate : AstDelegate<SqlDeterministicCharacteristic, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public DeterministicCharacteristicDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(SqlDeterministicCharacteristic node, TContext ctx)
            {
                owner.VisitDeterministicCharacteristic(node, ctx);
            }
            protected override void BeforeChildren(SqlDeterministicCharacteristic node, TContext ctx)
            {
                owner.BeforeChildrenDeterministicCharacteristic(node, ctx);
            }
            protected override void AfterChildren(SqlDeterministicCharacteristic node, TContext ctx)
            {
                owner.AfterChildrenDeterministicCharacteristic(node, ctx);
            }
            protected override void EnterNode(SqlDeterministicCharacteristic node, TContext ctx)
            {
                owner.EnterNodeDeterministicCharacteristic(node, ctx);
            }
            protected override void ExitNode(SqlDeterministicCharacteristic node, TContext ctx)
            {
                owner.ExitNodeDeterministicCharacteristic(node, ctx);
            }
        }
        /// <summary>
        /// Routes SqlDirectInvocation hooks to the DirectInvocation provider methods without
        /// inspecting the node, so any handling of a null node is left entirely to those methods.
        /// </summary>
        private class DirectInvocationDelegate : AstDelegate<SqlDirectInvocation, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public DirectInvocationDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(SqlDirectInvocation node, TContext ctx)
            {
                owner.VisitDirectInvocation(node, ctx);
            }
            protected override void BeforeChildren(SqlDirectInvocation node, TContext ctx)
            {
                owner.BeforeChildrenDirectInvocation(node, ctx);
            }
            protected override void AfterChildren(SqlDirectInvocation node, TContext ctx)
            {
                owner.AfterChildrenDirectInvocation(node, ctx);
            }
            protected override void EnterNode(SqlDirectInvocation node, TContext ctx)
            {
                owner.EnterNodeDirectInvocation(node, ctx);
            }
            protected override void ExitNode(SqlDirectInvocation node, TContext ctx)
            {
                owner.ExitNodeDirectInvocation(node, ctx);
            }
        }
        /// <summary>
        /// Handles SqlDirectionKeyword; its target family is DirectionKeyword, separate from the
        /// DirectInvocation family just above despite the shared Direct prefix.
        /// </summary>
        private class DirectionKeywordDelegate : AstDelegate<SqlDirectionKeyword, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public DirectionKeywordDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(SqlDirectionKeyword node, TContext ctx)
            {
                owner.VisitDirectionKeyword(node, ctx);
            }
            protected override void BeforeChildren(SqlDirectionKeyword node, TContext ctx)
            {
                owner.BeforeChildrenDirectionKeyword(node, ctx);
            }
            protected override void AfterChildren(SqlDirectionKeyword node, TContext ctx)
            {
                owner.AfterChildrenDirectionKeyword(node, ctx);
            }
            protected override void EnterNode(SqlDirectionKeyword node, TContext ctx)
            {
                owner.EnterNodeDirectionKeyword(node, ctx);
            }
            protected override void ExitNode(SqlDirectionKeyword node, TContext ctx)
            {
                owner.ExitNodeDirectionKeyword(node, ctx);
            }
        }
        /// <summary>
        /// SqlDisconnect and SqlDisconnectObject each get their own delegate; the Disconnect
        /// targets here and the DisconnectObject targets below differ only by suffix, so a handler
        /// written for one node type is never reached through the other's delegate.
        /// </summary>
        private class DisconnectDelegate : AstDelegate<SqlDisconnect, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public DisconnectDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(SqlDisconnect node, TContext ctx)
            {
                owner.VisitDisconnect(node, ctx);
            }
            protected override void BeforeChildren(SqlDisconnect node, TContext ctx)
            {
                owner.BeforeChildrenDisconnect(node, ctx);
            }
            protected override void AfterChildren(SqlDisconnect node, TContext ctx)
            {
                owner.AfterChildrenDisconnect(node, ctx);
            }
            protected override void EnterNode(SqlDisconnect node, TContext ctx)
            {
                owner.EnterNodeDisconnect(node, ctx);
            }
            protected override void ExitNode(SqlDisconnect node, TContext ctx)
            {
                owner.ExitNodeDisconnect(node, ctx);
            }
        }
        /// <summary>
        /// Routes SqlDisconnectObject; its provider reference is handled as in the other delegates,
        /// set once by the constructor and never reassigned.
        /// </summary>
        private class DisconnectObjectDelegate : AstDelegate<SqlDisconnectObject, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public DisconnectObjectDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(SqlDisconnectObject node, TContext ctx)
            {
                owner.VisitDisconnectObject(node, ctx);
            }
            protected override void BeforeChildren(SqlDisconnectObject node, TContext ctx)
            {
                owner.BeforeChildrenDisconnectObject(node, ctx);
            }
            protected override void AfterChildren(SqlDisconnectObject node, TContext ctx)
            {
                owner.AfterChildrenDisconnectObject(node, ctx);
            }
            protected override void EnterNode(SqlDisconnectObject node, TContext ctx)
            {
                owner.EnterNodeDisconnectObject(node, ctx);
            }
            protected override void ExitNode(SqlDisconnectObject node, TContext ctx)
            {
                owner.ExitNodeDisconnectObject(node, ctx);
            }
        }
        /// <summary>
        /// Binds SqlDot to the Dot provider methods, the shortest name in this group; the same rule
        /// gives VisitDot, BeforeChildrenDot, AfterChildrenDot, EnterNodeDot and ExitNodeDot.
        /// </summary>
        private class DotDelegate : AstDelegate<SqlDot, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public DotDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(SqlDot node, TContext ctx)
            {
                owner.VisitDot(node, ctx);
            }
            protected override void BeforeChildren(SqlDot node, TContext ctx)
            {
                owner.BeforeChildrenDot(node, ctx);
            }
            protected override void AfterChildren(SqlDot node, TContext ctx)
            {
                owner.AfterChildrenDot(node, ctx);
            }
            protected override void EnterNode(SqlDot node, TContext ctx)
            {
                owner.EnterNodeDot(node, ctx);
            }
            protected override void ExitNode(SqlDot node, TContext ctx)
            {
                owner.ExitNodeDot(node, ctx);
            }
        }
        /// <summary>
        /// Handles SqlDoubleDot as a node type separate from SqlDot, so its hooks go to the
        /// DoubleDot methods and never to the Dot ones.
        /// </summary>
        private class DoubleDotDelegate : AstDelegate<SqlDoubleDot, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public DoubleDotDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(SqlDoubleDot node, TContext ctx)
            {
                // DoubleDot visits go only to VisitDoubleDot; a provider that wants the same
                // handling for SqlDot and SqlDoubleDot has to route both methods to shared code
                // itself.
                owner.VisitDoubleDot(node, ctx);
            }
            protected override void BeforeChildren(SqlDoubleDot node, TContext ctx)
            {
                owner.BeforeChildrenDoubleDot(node, ctx);
            }
            protected override void AfterChildren(SqlDoubleDot node, TContext ctx)
            {
                owner.AfterChildrenDoubleDot(node, ctx);
            }
            protected override void EnterNode(SqlDoubleDot node, TContext ctx)
            {
                owner.EnterNodeDoubleDot(node, ctx);
            }
            protected override void ExitNode(SqlDoubleDot node, TContext ctx)
            {
                owner.ExitNodeDoubleDot(node, ctx);
            }
        }
        /// <summary>
        /// Routes SqlDynamicParameterSpecification hooks; the full name, Specification included, is
        /// the suffix of each target.
        /// </summary>
        private class DynamicParameterSpecificationDelegate : AstDelegate<SqlDynamicParameterSpecification, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public DynamicParameterSpecificationDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request): base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(SqlDynamicParameterSpecification node, TContext ctx)
            {
                owner.VisitDynamicParameterSpecification(node, ctx);
            }
            protected override void BeforeChildren(SqlDynamicParameterSpecification node, TContext ctx)
            {
                owner.BeforeChildrenDynamicParameterSpecification(node, ctx);
            }
            protected override void AfterChildren(SqlDynamicParameterSpecification node, TContext ctx)
            {
                owner.AfterChildrenDynamicParameterSpecification(node, ctx);
            }
            protected override void EnterNode(SqlDynamicParameterSpecification node, TContext ctx)
            {
                owner.EnterNodeDynamicParameterSpecification(node, ctx);
            }
            protected override void ExitNode(SqlDynamicParameterSpecification node, TContext ctx)
            {
                owner.ExitNodeDynamicParameterSpecification(node, ctx);
            }
        }
        /// <summary>
        /// Binds SqlDynamicResultSetRoutineCharacteristic, the longest node name here; each of its
        /// five overrides names the matching provider method in full, for example
        /// AfterChildrenDynamicResultSetRoutineCharacteristic.
        /// </summary>
        private class DynamicResultSetRoutineCharacteristicDelegate : AstDelegate<SqlDynamicResultSetRoutineCharacteristic, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public DynamicResultSetRoutineCharacteristicDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(SqlDynamicResultSetRoutineCharacteristic node, TContext ctx)
            {
                owner.VisitDynamicResultSetRoutineCharacteristic(node, ctx);
            }
            protected override void BeforeChildren(SqlDynamicResultSetRoutineCharacteristic node, TContext ctx)
            {
                owner.BeforeChildrenDynamicResultSetRoutineCharacteristic(node, ctx);
            }
            protected override void AfterChildren(SqlDynamicResultSetRoutineCharacteristic node, TContext ctx)
            {
                owner.AfterChildrenDynamicResultSetRoutineCharacteristic(node, ctx);
            }
            protected override void EnterNode(SqlDynamicResultSetRoutineCharacteristic node, TContext ctx)
            {
                owner.EnterNodeDynamicResultSetRoutineCharacteristic(node, ctx);
            }
            protected override void ExitNode(SqlDynamicResultSetRoutineCharacteristic node, TContext ctx)
            {
                owner.ExitNodeDynamicResultSetRoutineCharacteristic(node, ctx);
            }
        }
        /// <summary>
        /// Handles SqlEmptyArray; no override checks the node's contents, so an empty-array node is
        /// routed like any other node.
        /// </summary>
        private class EmptyArrayDelegate : AstDelegate<SqlEmptyArray, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public EmptyArrayDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(SqlEmptyArray node, TContext ctx)
            {
                // The node is passed on as is, so VisitEmptyArray alone decides what an empty
                // array means for the walk.
                owner.VisitEmptyArray(node, ctx);
            }
            protected override void BeforeChildren(SqlEmptyArray node, TContext ctx)
            {
                owner.BeforeChildrenEmptyArray(node, ctx);
            }
            protected override void AfterChildren(SqlEmptyArray node, TContext ctx)
            {
                owner.AfterChildrenEmptyArray(node, ctx);
            }
            protected override void EnterNode(SqlEmptyArray node, TContext ctx)
            {
                owner.EnterNodeEmptyArray(node, ctx);
            }
            protected override void ExitNode(SqlEmptyArray node, TContext ctx)
            {
                owner.ExitNodeEmptyArray(node, ctx);
            }
        }
        /// <summary>
        /// Routes SqlEmptyMultiset to the EmptyMultiset provider methods, kept apart from the
        /// EmptyArray family so the two empty-collection nodes can be handled differently.
        /// </summary>
        private class EmptyMultisetDelegate : AstDelegate<SqlEmptyMultiset, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
            public EmptyMultisetDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(SqlEmptyMultiset node, TContext ctx)

            {
                owner.VisitEmptyMultiset(node, ctx);
            }
            protected override void BeforeChildren(SqlEmptyMultiset node, TContext ctx)
            {
                owner.BeforeChildrenEmptyMultiset(node, ctx);
            }
            protected override void AfterChildren(SqlEmptyMultiset node, TContext ctx)
            {
                owner.AfterChildrenEmptyMultiset(node, ctx);
            }
            protected override void EnterNode(SqlEmptyMultiset node, TContext ctx)
            {
                owner.EnterNodeEmptyMultiset(node, ctx);
            }
            protected override void ExitNode(SqlEmptyMultiset node, TContext ctx)
            {
                owner.ExitNodeEmptyMultiset(node, ctx);
            }
        }
        private partial class EmptySpecificationDelegate : AstDelegate<SqlEmptySpecification, TContext>
        {
            /// <summary>
            /// Provider reference for the SqlEmptySpecification hooks, fixed at construction like
            /// the other delegates' owner fields.
            /// </summary>
            private readonly SqlDelegateProvider<TContext> owner;
            /// <summary>
            /// Builds the delegate for SqlEmptySpecification; request goes to the base and owner is
            /// stored as given.
            /// </summary>
            public EmptySpecificationDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Forwards SqlEmptySpecification visits to VisitEmptySpecification with node and ctx
            /// untouched.
            /// </summary>
            protected override void Visit(SqlEmptySpecification node, TContext ctx)
            {
                owner.VisitEmptySpecification(node, ctx);
            }
            /// <summary>
            /// Routes the BeforeChildren hook to BeforeChildrenEmptySpecification; any further hook
            /// for this node type follows the same hook-name-plus-suffix rule.
            /// </summary>
            protected override void BeforeChildren(SqlEmptySpecification node, TContext ctx)
            {
                owner.BeforeChildrenEmptySpecification(node, ctx);
            }
        }
        #endregion

    }
}
