/*
 * Adapts a group of T-SQL syntax node types to the traversal hooks of the generic AstDelegate
 * base, with one small nested class per node type. Each adapter keeps a reference to the enclosing
 * TSqlDelegateProvider. For every hook it overrides, it calls the provider method whose name joins
 * the hook name with the node name, passing the node and context straight through. The
 * VisitorRequest given to each constructor goes directly to the base constructor. Every override
 * here is a single forwarding call, so all real behaviour lives in the provider methods and in
 * whatever the TContext value carries.
 */
namespace Miberia.Transact.Sql.Ast
{
    public abstract partial class TSqlDelegateProvider<TContext> : Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
    {
        private partial class CreateOrAlterTriggerStartDelegate : Zenletia.Common.Tools.AstDelegate<TSqlCreateOrAlterTriggerStart, TContext>
        {
            /// <summary>
            /// Only the exit hook is overridden here. It forwards the TSqlCreateOrAlterTriggerStart
            /// node and context to the owner's ExitNodeCreateOrAlterTriggerStart, so exit-time work
            /// for this node type belongs in that provider method.
            /// </summary>
            protected override void ExitNode(TSqlCreateOrAlterTriggerStart node, TContext ctx) => owner.ExitNodeCreateOrAlterTriggerStart(node, ctx);
        }

        /// <summary>
        /// Routes the five traversal hooks for TSqlEnableDisableTriggerStatement nodes to the
        /// provider methods with matching hook and node names. The class decides nothing itself, so
        /// changing how this statement is handled means changing those provider methods, not this
        /// adapter.
        /// </summary>
        private class EnableDisableTriggerStatementDelegate : Zenletia.Common.Tools.AstDelegate<TSqlEnableDisableTriggerStatement, TContext>
        {
            /// <summary>
            /// Set once in the constructor and never reassigned. Every hook dereferences it, so a
            /// null owner is not caught when the adapter is built; instead the first hook call
            /// throws a NullReferenceException.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Hands the request to the AstDelegate base constructor and keeps the owner. Neither
            /// argument is checked or inspected here.
            /// </summary>
            public EnableDisableTriggerStatementDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) => this.owner = owner;

            /// <summary>
            /// The node is passed on without a cast, so the provider method receives the same
            /// static type that the base hands to this override.
            /// </summary>
            protected override void Visit(TSqlEnableDisableTriggerStatement node, TContext ctx) => owner.VisitEnableDisableTriggerStatement(node, ctx);

            /// <summary>
            /// Before-children and after-children are both forwarded so the provider can run code
            /// on either side of the node's children. Removing one override would stop the matching
            /// provider method from being reached through this adapter.
            /// </summary>
            protected override void BeforeChildren(TSqlEnableDisableTriggerStatement node, TContext ctx) => owner.BeforeChildrenEnableDisableTriggerStatement(node, ctx);

            protected override void AfterChildren(TSqlEnableDisableTriggerStatement node, TContext ctx) => owner.AfterChildrenEnableDisableTriggerStatement(node, ctx);

            /// <summary>
            /// Enter and exit forward the same way: the node and ctx reach the provider exactly as
            /// received, with nothing added, filtered or reordered.
            /// </summary>
            protected override void EnterNode(TSqlEnableDisableTriggerStatement node, TContext ctx) => owner.EnterNodeEnableDisableTriggerStatement(node, ctx);

            protected override void ExitNode(TSqlEnableDisableTriggerStatement node, TContext ctx) => owner.ExitNodeEnableDisableTriggerStatement(node, ctx);
        }

        /// <summary>
        /// Applies the same one-to-one forwarding to TSqlForActionTime nodes. Each hook name
        /// becomes the prefix of the provider method it calls, for example EnterNode becomes
        /// EnterNodeForActionTime.
        /// </summary>
        private class ForActionTimeDelegate : Zenletia.Common.Tools.AstDelegate<TSqlForActionTime, TContext>
        {
            /// <summary>
            /// Holds the provider whose ForActionTime methods run. It is readonly, so one adapter
            /// instance always reports to the same provider.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the owner and passes the request to the base constructor, the same as every
            /// other adapter constructor here.
            /// </summary>
            public ForActionTimeDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) => this.owner = owner;

            protected override void Visit(TSqlForActionTime node, TContext ctx) => owner.VisitForActionTime(node, ctx);

            protected override void BeforeChildren(TSqlForActionTime node, TContext ctx) => owner.BeforeChildrenForActionTime(node, ctx);

            protected override void AfterChildren(TSqlForActionTime node, TContext ctx) => owner.AfterChildrenForActionTime(node, ctx);

            protected override void EnterNode(TSqlForActionTime node, TContext ctx) => owner.EnterNodeForActionTime(node, ctx);

            protected override void ExitNode(TSqlForActionTime node, TContext ctx) => owner.ExitNodeForActionTime(node, ctx);
        }

        /// <summary>
        /// Adapter for TSqlLogonTriggerClause nodes. As a worked case, a BeforeChildren call with
        /// node n and context c becomes owner.BeforeChildrenLogonTriggerClause(n, c), with no other
        /// effect.
        /// </summary>
        private class LogonTriggerClauseDelegate : Zenletia.Common.Tools.AstDelegate<TSqlLogonTriggerClause, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The owner is not null-checked; a null owner surfaces only on the first forwarded
            /// hook.
            /// </summary>
            public LogonTriggerClauseDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) => this.owner = owner;

            protected override void Visit(TSqlLogonTriggerClause node, TContext ctx) => owner.VisitLogonTriggerClause(node, ctx);

            protected override void BeforeChildren(TSqlLogonTriggerClause node, TContext ctx) => owner.BeforeChildrenLogonTriggerClause(node, ctx);

            protected override void AfterChildren(TSqlLogonTriggerClause node, TContext ctx) => owner.AfterChildrenLogonTriggerClause(node, ctx);

            protected override void EnterNode(TSqlLogonTriggerClause node, TContext ctx) => owner.EnterNodeLogonTriggerClause(node, ctx);

            protected override void ExitNode(TSqlLogonTriggerClause node, TContext ctx) => owner.ExitNodeLogonTriggerClause(node, ctx);
        }

        /// <summary>
        /// Adapter for TSqlMultipleTriggerEvent nodes. Each of its five overrides forwards to the
        /// provider method of the same hook name suffixed with MultipleTriggerEvent.
        /// </summary>
        private class MultipleTriggerEventDelegate : Zenletia.Common.Tools.AstDelegate<TSqlMultipleTriggerEvent, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public MultipleTriggerEventDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) => this.owner = owner;

            /// <summary>
            /// Visit goes to VisitMultipleTriggerEvent unchanged. Whatever result that method
            /// produces has to be recorded in ctx or in provider state, because these overrides
            /// return void.
            /// </summary>
            protected override void Visit(TSqlMultipleTriggerEvent node, TContext ctx) => owner.VisitMultipleTriggerEvent(node, ctx);

            protected override void BeforeChildren(TSqlMultipleTriggerEvent node, TContext ctx) => owner.BeforeChildrenMultipleTriggerEvent(node, ctx);

            protected override void AfterChildren(TSqlMultipleTriggerEvent node, TContext ctx) => owner.AfterChildrenMultipleTriggerEvent(node, ctx);

            protected override void EnterNode(TSqlMultipleTriggerEvent node, TContext ctx) => owner.EnterNodeMultipleTriggerEvent(node, ctx);

            protected override void ExitNode(TSqlMultipleTriggerEvent node, TContext ctx) => owner.ExitNodeMultipleTriggerEvent(node, ctx);
        }

        /// <summary>
        /// Adapter for TSqlTriggerOnAllServerClause nodes, forwarding every hook to the provider's
        /// TriggerOnAllServerClause methods.
        /// </summary>
        private class TriggerOnAllServerClauseDelegate : Zenletia.Common.Tools.AstDelegate<TSqlTriggerOnAllServerClause, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public TriggerOnAllServerClauseDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) => this.owner = owner;

            /// <summary>
            /// Whatever the provider's VisitTriggerOnAllServerClause does runs here. Exceptions it
            /// throws are not caught, so they propagate to the base traversal code that invoked
            /// this hook.
            /// </summary>
            protected override void Visit(TSqlTriggerOnAllServerClause node, TContext ctx) => owner.VisitTriggerOnAllServerClause(node, ctx);

            protected override void BeforeChildren(TSqlTriggerOnAllServerClause node, TContext ctx) => owner.BeforeChildrenTriggerOnAllServerClause(node, ctx);

            protected override void AfterChildren(TSqlTriggerOnAllServerClause node, TContext ctx) => owner.AfterChildrenTriggerOnAllServerClause(node, ctx);

            protected override void EnterNode(TSqlTriggerOnAllServerClause node, TContext ctx) => owner.EnterNodeTriggerOnAllServerClause(node, ctx);

            protected override void ExitNode(TSqlTriggerOnAllServerClause node, TContext ctx) => owner.ExitNodeTriggerOnAllServerClause(node, ctx);
        }

        /// <summary>
        /// Adapter for TSqlTriggerOnDatabaseClause nodes. It forwards the same five hooks as its
        /// neighbours, with TriggerOnDatabaseClause as the method-name suffix.
        /// </summary>
        private class TriggerOnDatabaseClauseDelegate : Zenletia.Common.Tools.AstDelegate<TSqlTriggerOnDatabaseClause, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Like its siblings, it captures the owner for later forwarding and passes the request
            /// up to AstDelegate.
            /// </summary>
            public TriggerOnDatabaseClauseDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) => this.owner = owner;

            protected override void Visit(TSqlTriggerOnDatabaseClause node, TContext ctx) => owner.VisitTriggerOnDatabaseClause(node, ctx);

            protected override void BeforeChildren(TSqlTriggerOnDatabaseClause node, TContext ctx) => owner.BeforeChildrenTriggerOnDatabaseClause(node, ctx);

            protected override void AfterChildren(TSqlTriggerOnDatabaseClause node, TContext ctx) => owner.AfterChildrenTriggerOnDatabaseClause(node, ctx);

            protected override void EnterNode(TSqlTriggerOnDatabaseClause node, TContext ctx) => owner.EnterNodeTriggerOnDatabaseClause(node, ctx);

            protected override void ExitNode(TSqlTriggerOnDatabaseClause node, TContext ctx) => owner.ExitNodeTriggerOnDatabaseClause(node, ctx);
        }

        /// <summary>
        /// Adapter for TSqlWithAppend nodes. As a traced case, Visit(node, ctx) becomes
        /// owner.VisitWithAppend(node, ctx), and ExitNode(node, ctx) becomes
        /// owner.ExitNodeWithAppend(node, ctx).
        /// </summary>
        private class WithAppendDelegate : Zenletia.Common.Tools.AstDelegate<TSqlWithAppend, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public WithAppendDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) => this.owner = owner;

            protected override void Visit(TSqlWithAppend node, TContext ctx) => owner.VisitWithAppend(node, ctx);

            protected override void BeforeChildren(TSqlWithAppend node, TContext ctx) => owner.BeforeChildrenWithAppend(node, ctx);

            protected override void AfterChildren(TSqlWithAppend node, TContext ctx) => owner.AfterChildrenWithAppend(node, ctx);

            protected override void EnterNode(TSqlWithAppend node, TContext ctx) => owner.EnterNodeWithAppend(node, ctx);

            protected override void ExitNode(TSqlWithAppend node, TContext ctx) => owner.ExitNodeWithAppend(node, ctx);
        }

        /// <summary>
        /// Adapter for TSqlAsDataTypePostArgument nodes, forwarding each hook to the provider's
        /// AsDataTypePostArgument methods without any cast or check.
        /// </summary>
        private class AsDataTypePostArgumentDelegate : Zenletia.Common.Tools.AstDelegate<TSqlAsDataTypePostArgument, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public AsDataTypePostArgumentDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) => this.owner = owner;

            protected override void Visit(TSqlAsDataTypePostArgument node, TContext ctx) => owner.VisitAsDataTypePostArgument(node, ctx);

            protected override void BeforeChildren(TSqlAsDataTypePostArgument node, TContext ctx) => owner.BeforeChildrenAsDataTypePostArgument(node, ctx);

            protected override void AfterChildren(TSqlAsDataTypePostArgument node, TContext ctx) => owner.AfterChildrenAsDataTypePostArgument(node, ctx);

            protected override void EnterNode(TSqlAsDataTypePostArgument node, TContext ctx) => owner.EnterNodeAsDataTypePostArgument(node, ctx);

            protected override void ExitNode(TSqlAsDataTypePostArgument node, TContext ctx) => owner.ExitNodeAsDataTypePostArgument(node, ctx);
        }

        /// <summary>
        /// Adapter for TSqlAssignment nodes. Every hook is a direct call on the owner, so the order
        /// in which the hooks fire is the order the base class calls them in.
        /// </summary>
        private class AssignmentDelegate : Zenletia.Common.Tools.AstDelegate<TSqlAssignment, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public AssignmentDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) => this.owner = owner;

            /// <summary>
            /// Visit forwards to VisitAssignment. The node reference is passed through, so changes
            /// the provider makes to the node's state are made to the tree node itself.
            /// </summary>
            protected override void Visit(TSqlAssignment node, TContext ctx) => owner.VisitAssignment(node, ctx);

            protected override void BeforeChildren(TSqlAssignment node, TContext ctx) => owner.BeforeChildrenAssignment(node, ctx);

            protected override void AfterChildren(TSqlAssignment node, TContext ctx) => owner.AfterChildrenAssignment(node, ctx);

            protected override void EnterNode(TSqlAssignment node, TContext ctx) => owner.EnterNodeAssignment(node, ctx);

            protected override void ExitNode(TSqlAssignment node, TContext ctx) => owner.ExitNodeAssignment(node, ctx);
        }

        /// <summary>
        /// Adapter for TSqlAtomicBlock nodes, forwarding all five hooks to the provider's
        /// AtomicBlock methods.
        /// </summary>
        private class AtomicBlockDelegate : Zenletia.Common.Tools.AstDelegate<TSqlAtomicBlock, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public AtomicBlockDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) => this.owner = owner;

            protected override void Visit(TSqlAtomicBlock node, TContext ctx) => owner.VisitAtomicBlock(node, ctx);

            /// <summary>
            /// The before-children and after-children forwards give the provider a point before and
            /// a point after the block's children for any work that has to surround them.
            /// </summary>
            protected override void BeforeChildren(TSqlAtomicBlock node, TContext ctx) => owner.BeforeChildrenAtomicBlock(node, ctx);

            protected override void AfterChildren(TSqlAtomicBlock node, TContext ctx) => owner.AfterChildrenAtomicBlock(node, ctx);

            protected override void EnterNode(TSqlAtomicBlock node, TContext ctx) => owner.EnterNodeAtomicBlock(node, ctx);

            protected override void ExitNode(TSqlAtomicBlock node, TContext ctx) => owner.ExitNodeAtomicBlock(node, ctx);
        }

        /// <summary>
        /// Adapter for TSqlAtomicBlockWith nodes. It is a separate type from the AtomicBlock
        /// adapter, so its hooks reach the AtomicBlockWith provider methods, not the AtomicBlock
        /// ones.
        /// </summary>
        private class AtomicBlockWithDelegate : Zenletia.Common.Tools.AstDelegate<TSqlAtomicBlockWith, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public AtomicBlockWithDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) => this.owner = owner;

            protected override void Visit(TSqlAtomicBlockWith node, TContext ctx) => owner.VisitAtomicBlockWith(node, ctx);

            protected override void BeforeChildren(TSqlAtomicBlockWith node, TContext ctx) => owner.BeforeChildrenAtomicBlockWith(node, ctx);

            protected override void AfterChildren(TSqlAtomicBlockWith node, TContext ctx) => owner.AfterChildrenAtomicBlockWith(node, ctx);

            protected override void EnterNode(TSqlAtomicBlockWith node, TContext ctx) => owner.EnterNodeAtomicBlockWith(node, ctx);

            protected override void ExitNode(TSqlAtomicBlockWith node, TContext ctx) => owner.ExitNodeAtomicBlockWith(node, ctx);
        }

        /// <summary>
        /// Adapter for TSqlAtomicLanguageSetting nodes, mapping each hook to the provider method of
        /// the same hook name suffixed with AtomicLanguageSetting.
        /// </summary>
        private class AtomicLanguageSettingDelegate : Zenletia.Common.Tools.AstDelegate<TSqlAtomicLanguageSetting, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public AtomicLanguageSettingDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) => this.owner = owner;

            protected override void Visit(TSqlAtomicLanguageSetting node, TContext ctx) => owner.VisitAtomicLanguageSetting(node, ctx);

            protected override void BeforeChildren(TSqlAtomicLanguageSetting node, TContext ctx) => owner.BeforeChildrenAtomicLanguageSetting(node, ctx);

            protected override void AfterChildren(TSqlAtomicLanguageSetting node, TContext ctx) => owner.AfterChildrenAtomicLanguageSetting(node, ctx);

            protected override void EnterNode(TSqlAtomicLanguageSetting node, TContext ctx) => owner.EnterNodeAtomicLanguageSetting(node, ctx);

            protected override void ExitNode(TSqlAtomicLanguageSetting node, TContext ctx) => owner.ExitNodeAtomicLanguageSetting(node, ctx);
        }

        /// <summary>
        /// Adapter for TSqlAuthorizationName nodes. Its five overrides each make exactly one
        /// provider call and nothing else.
        /// </summary>
        private class AuthorizationNameDelegate : Zenletia.Common.Tools.AstDelegate<TSqlAuthorizationName, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public AuthorizationNameDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) => this.owner = owner;

            protected override void Visit(TSqlAuthorizationName node, TContext ctx) => owner.VisitAuthorizationName(node, ctx);

            protected override void BeforeChildren(TSqlAuthorizationName node, TContext ctx) => owner.BeforeChildrenAuthorizationName(node, ctx);

            protected override void AfterChildren(TSqlAuthorizationName node, TContext ctx) => owner.AfterChildrenAuthorizationName(node, ctx);

            protected override void EnterNode(TSqlAuthorizationName node, TContext ctx) => owner.EnterNodeAuthorizationName(node, ctx);

            protected override void ExitNode(TSqlAuthorizationName node, TContext ctx) => owner.ExitNodeAuthorizationName(node, ctx);
        }

        /// <summary>
        /// Adapter for TSqlBeginDialogStatement nodes, forwarding every hook to the provider's
        /// BeginDialogStatement methods.
        /// </summary>
        private class BeginDialogStatementDelegate : Zenletia.Common.Tools.AstDelegate<TSqlBeginDialogStatement, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public BeginDialogStatementDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) => this.owner = owner;

            protected override void Visit(TSqlBeginDialogStatement node, TContext ctx) => owner.VisitBeginDialogStatement(node, ctx);

            protected override void BeforeChildren(TSqlBeginDialogStatement node, TContext ctx) => owner.BeforeChildrenBeginDialogStatement(node, ctx);

            protected override void AfterChildren(TSqlBeginDialogStatement node, TContext ctx) => owner.AfterChildrenBeginDialogStatement(node, ctx);

            protected override void EnterNode(TSqlBeginDialogStatement node, TContext ctx) => owner.EnterNodeBeginDialogStatement(node, ctx);

            protected override void ExitNode(TSqlBeginDialogStatement node, TContext ctx) => owner.ExitNodeBeginDialogStatement(node, ctx);
        }

        /// <summary>
        /// Adapter for TSqlBeginDialogToService nodes. Each hook is a single call to the matching
        /// BeginDialogToService provider method.
        /// </summary>
        private class BeginDialogToServiceDelegate : Zenletia.Common.Tools.AstDelegate<TSqlBeginDialogToService, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public BeginDialogToServiceDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) => this.owner = owner;

            protected override void Visit(TSqlBeginDialogToService node, TContext ctx) => owner.VisitBeginDialogToService(node, ctx);

            protected override void BeforeChildren(TSqlBeginDialogToService node, TContext ctx) => owner.BeforeChildrenBeginDialogToService(node, ctx);

            protected override void AfterChildren(TSqlBeginDialogToService node, TContext ctx) => owner.AfterChildrenBeginDialogToService(node, ctx);

            protected override void EnterNode(TSqlBeginDialogToService node, TContext ctx) => owner.EnterNodeBeginDialogToService(node, ctx);

            protected override void ExitNode(TSqlBeginDialogToService node, TContext ctx) => owner.ExitNodeBeginDialogToService(node, ctx);
        }

        /// <summary>
        /// Adapter for TSqlBeginDialogWith nodes. It forwards to the BeginDialogWith provider
        /// methods, separate from those used for its TSqlBeginDialogWithElement children.
        /// </summary>
        private class BeginDialogWithDelegate : Zenletia.Common.Tools.AstDelegate<TSqlBeginDialogWith, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public BeginDialogWithDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) => this.owner = owner;

            protected override void Visit(TSqlBeginDialogWith node, TContext ctx) => owner.VisitBeginDialogWith(node, ctx);

            protected override void BeforeChildren(TSqlBeginDialogWith node, TContext ctx) => owner.BeforeChildrenBeginDialogWith(node, ctx);

            protected override void AfterChildren(TSqlBeginDialogWith node, TContext ctx) => owner.AfterChildrenBeginDialogWith(node, ctx);

            protected override void EnterNode(TSqlBeginDialogWith node, TContext ctx) => owner.EnterNodeBeginDialogWith(node, ctx);

            protected override void ExitNode(TSqlBeginDialogWith node, TContext ctx) => owner.ExitNodeBeginDialogWith(node, ctx);
        }

        /// <summary>
        /// Adapter for TSqlBeginDialogWithElement nodes. Each element node gets its own set of hook
        /// calls on the provider's BeginDialogWithElement methods.
        /// </summary>
        private class BeginDialogWithElementDelegate : Zenletia.Common.Tools.AstDelegate<TSqlBeginDialogWithElement, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public BeginDialogWithElementDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) => this.owner = owner;

            protected override void Visit(TSqlBeginDialogWithElement node, TContext ctx) => owner.VisitBeginDialogWithElement(node, ctx);

            protected override void BeforeChildren(TSqlBeginDialogWithElement node, TContext ctx) => owner.BeforeChildrenBeginDialogWithElement(node, ctx);

            protected override void AfterChildren(TSqlBeginDialogWithElement node, TContext ctx) => owner.AfterChildrenBeginDialogWithElement(node, ctx);

            protected override void EnterNode(TSqlBeginDialogWithElement node, TContext ctx) => owner.EnterNodeBeginDialogWithElement(node, ctx);

            protected override void ExitNode(TSqlBeginDialogWithElement node, TContext ctx) => owner.ExitNodeBeginDialogWithElement(node, ctx);
        }

        /// <summary>
        /// Adapter for TSqlBeginTransaction nodes, forwarding all five hooks to the provider's
        /// BeginTransaction methods.
        /// </summary>
        private class BeginTransactionDelegate : Zenletia.Common.Tools.AstDelegate<TSqlBeginTransaction, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public BeginTransactionDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) => this.owner = owner;

            protected override void Visit(TSqlBeginTransaction node, TContext ctx) => owner.VisitBeginTransaction(node, ctx);

            protected override void BeforeChildren(TSqlBeginTransaction node, TContext ctx) => owner.BeforeChildrenBeginTransaction(node, ctx);

            protected override void AfterChildren(TSqlBeginTransaction node, TContext ctx) => owner.AfterChildrenBeginTransaction(node, ctx);

            protected override void EnterNode(TSqlBeginTransaction node, TContext ctx) => owner.EnterNodeBeginTransaction(node, ctx);

            protected override void ExitNode(TSqlBeginTransaction node, TContext ctx) => owner.ExitNodeBeginTransaction(node, ctx);
        }

        /// <summary>
        /// Adapter for TSqlChangeTableChangesArguments nodes. Each hook goes to the provider method
        /// named after the hook with ChangeTableChangesArguments appended.
        /// </summary>
        private class ChangeTableChangesArgumentsDelegate : Zenletia.Common.Tools.AstDelegate<TSqlChangeTableChangesArguments, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public ChangeTableChangesArgumentsDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) => this.owner = owner;

            protected override void Visit(TSqlChangeTableChangesArguments node, TContext ctx) => owner.VisitChangeTableChangesArguments(node, ctx);

            protected override void BeforeChildren(TSqlChangeTableChangesArguments node, TContext ctx) => owner.BeforeChildrenChangeTableChangesArguments(node, ctx);

            protected override void AfterChildren(TSqlChangeTableChangesArguments node, TContext ctx) => owner.AfterChildrenChangeTableChangesArguments(node, ctx);

            protected override void EnterNode(TSqlChangeTableChangesArguments node, TContext ctx) => owner.EnterNodeChangeTableChangesArguments(node, ctx);

            protected override void ExitNode(TSqlChangeTableChangesArguments node, TContext ctx) => owner.ExitNodeChangeTableChangesArguments(node, ctx);
        }

        /// <summary>
        /// Adapter for TSqlChangeTableFunctionCall nodes, forwarding each hook to the provider's
        /// ChangeTableFunctionCall methods with the node and ctx untouched.
        /// </summary>
        private class ChangeTableFunctionCallDelegate : Zenletia.Common.Tools.AstDelegate<TSqlChangeTableFunctionCall, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public ChangeTableFunctionCallDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) => this.owner = owner;

            protected override void Visit(TSqlChangeTableFunctionCall node, TContext ctx) => owner.VisitChangeTableFunctionCall(node, ctx);

            protected override void BeforeChildren(TSqlChangeTableFunctionCall node, TContext ctx) => owner.BeforeChildrenChangeTableFunctionCall(node, ctx);

            protected override void AfterChildren(TSqlChangeTableFunctionCall node, TContext ctx) => owner.AfterChildrenChangeTableFunctionCall(node, ctx);

            protected override void EnterNode(TSqlChangeTableFunctionCall node, TContext ctx) => owner.EnterNodeChangeTableFunctionCall(node, ctx);

            protected override void ExitNode(TSqlChangeTableFunctionCall node, TContext ctx) => owner.ExitNodeChangeTableFunctionCall(node, ctx);
        }

        /// <summary>
        /// Adapter for TSqlChangeTableVersionArguments nodes. It uses the same one-call-per-hook
        /// scheme as the other ChangeTable adapters above it.
        /// </summary>
        private class ChangeTableVersionArgumentsDelegate : Zenletia.Common.Tools.AstDelegate<TSqlChangeTableVersionArguments, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public ChangeTableVersionArgumentsDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) => this.owner = owner;

            protected override void Visit(TSqlChangeTableVersionArguments node, TContext ctx) => owner.VisitChangeTableVersionArguments(node, ctx);

            protected override void BeforeChildren(TSqlChangeTableVersionArguments node, TContext ctx) => owner.BeforeChildrenChangeTableVersionArguments(node, ctx);

            protected override void AfterChildren(TSqlChangeTableVersionArguments node, TContext ctx) => owner.AfterChildrenChangeTableVersionArguments(node, ctx);

            protected override void EnterNode(TSqlChangeTableVersionArguments node, TContext ctx) => owner.EnterNodeChangeTableVersionArguments(node, ctx);

            protected override void ExitNode(TSqlChangeTableVersionArguments node, TContext ctx) => owner.ExitNodeChangeTableVersionArguments(node, ctx);
        }

        /// <summary>
        /// Adapter for TSqlCheckConstraintDefinition nodes. Unlike the other adapters here, every
        /// hook casts the node to the ANSI Miberia.AnsiSql.AST.SqlCheckConstraintDefinition type
        /// before calling the provider's CheckConstraintDefinition methods.
        /// </summary>
        private class CheckConstraintDefinitionDelegate : Zenletia.Common.Tools.AstDelegate<TSqlCheckConstraintDefinition, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public CheckConstraintDefinitionDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) => this.owner = owner;

            /// <summary>
            /// The explicit cast decides which owner overload runs. The node is passed as the ANSI
            /// SqlCheckConstraintDefinition type, so the provider method taking that type is
            /// called. Removing the cast could make overload resolution pick a different method or
            /// fail to compile.
            /// </summary>
            protected override void Visit(TSqlCheckConstraintDefinition node, TContext ctx) => owner.VisitCheckConstraintDefinition((Miberia.AnsiSql.AST.SqlCheckConstraintDefinition)node, ctx);

            /// <summary>
            /// Uses the same cast as Visit, so all five hooks for a check constraint reach provider
            /// methods that take the ANSI node type. A change to one cast should be made to all
            /// five to keep the hooks consistent.
            /// </summary>
            protected override void BeforeChildren(TSqlCheckConstraintDefinition node, TContext ctx) => owner.BeforeChildrenCheckConstraintDefinition((Miberia.AnsiSql.AST.SqlCheckConstraintDefinition)node, ctx);

            protected override void AfterChildren(TSqlCheckConstraintDefinition node, TContext ctx) => owner.AfterChildrenCheckConstraintDefinition((Miberia.AnsiSql.AST.SqlCheckConstraintDefinition)node, ctx);

            protected override void EnterNode(TSqlCheckConstraintDefinition node, TContext ctx) => owner.EnterNodeCheckConstraintDefinition((Miberia.AnsiSql.AST.SqlCheckConstraintDefinition)node, ctx);

            protected override void ExitNode(TSqlCheckConstraintDefinition node, TContext ctx) => owner.ExitNodeCheckConstraintDefinition((Miberia.AnsiSql.AST.SqlCheckConstraintDefinition)node, ctx);
        }

        /// <summary>
        /// Adapter for TSqlCheckEnableNoValidate nodes. It forwards without casts to the provider's
        /// CheckEnableNoValidate methods.
        /// </summary>
        private class CheckEnableNoValidateDelegate : Zenletia.Common.Tools.AstDelegate<TSqlCheckEnableNoValidate, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public CheckEnableNoValidateDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) => this.owner = owner;

            protected override void Visit(TSqlCheckEnableNoValidate node, TContext ctx) => owner.VisitCheckEnableNoValidate(node, ctx);

            protected override void BeforeChildren(TSqlCheckEnableNoValidate node, TContext ctx) => owner.BeforeChildrenCheckEnableNoValidate(node, ctx);

            protected override void AfterChildren(TSqlCheckEnableNoValidate node, TContext ctx) => owner.AfterChildrenCheckEnableNoValidate(node, ctx);

            protected override void EnterNode(TSqlCheckEnableNoValidate node, TContext ctx) => owner.EnterNodeCheckEnableNoValidate(node, ctx);

            protected override void ExitNode(TSqlCheckEnableNoValidate node, TContext ctx) => owner.ExitNodeCheckEnableNoValidate(node, ctx);
        }

        /// <summary>
        /// Adapter for TSqlCheckpointStat nodes, forwarding each of the five hooks to the
        /// provider's CheckpointStat methods.
        /// </summary>
        private class CheckpointStatDelegate : Zenletia.Common.Tools.AstDelegate<TSqlCheckpointStat, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public CheckpointStatDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) => this.owner = owner;

            protected override void Visit(TSqlCheckpointStat node, TContext ctx) => owner.VisitCheckpointStat(node, ctx);

            protected override void BeforeChildren(TSqlCheckpointStat node, TContext ctx) => owner.BeforeChildrenCheckpointStat(node, ctx);

            protected override void AfterChildren(TSqlCheckpointStat node, TContext ctx) => owner.AfterChildrenCheckpointStat(node, ctx);

            protected override void EnterNode(TSqlCheckpointStat node, TContext ctx) => owner.EnterNodeCheckpointStat(node, ctx);

            protected override void ExitNode(TSqlCheckpointStat node, TContext ctx) => owner.ExitNodeCheckpointStat(node, ctx);
        }

        /// <summary>
        /// Adapter for TSqlClusteredNonClusteredKeyword nodes. Each hook makes one call to the
        /// matching ClusteredNonClusteredKeyword provider method.
        /// </summary>
        private class ClusteredNonClusteredKeywordDelegate : Zenletia.Common.Tools.AstDelegate<TSqlClusteredNonClusteredKeyword, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public ClusteredNonClusteredKeywordDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) => this.owner = owner;

            protected override void Visit(TSqlClusteredNonClusteredKeyword node, TContext ctx) => owner.VisitClusteredNonClusteredKeyword(node, ctx);

            protected override void BeforeChildren(TSqlClusteredNonClusteredKeyword node, TContext ctx) => owner.BeforeChildrenClusteredNonClusteredKeyword(node, ctx);

            protected override void AfterChildren(TSqlClusteredNonClusteredKeyword node, TContext ctx) => owner.AfterChildrenClusteredNonClusteredKeyword(node, ctx);

            protected override void EnterNode(TSqlClusteredNonClusteredKeyword node, TContext ctx) => owner.EnterNodeClusteredNonClusteredKeyword(node, ctx);

            protected override void ExitNode(TSqlClusteredNonClusteredKeyword node, TContext ctx) => owner.ExitNodeClusteredNonClusteredKeyword(node, ctx);
        }

        private partial class ColumnDefinitionTableHintDelegate : Zenletia.Common.Tools.AstDelegate<TSqlColumnDefinitionTableHint, TContext>
        {
            /// <summary>
            /// The provider that this adapter's hook overrides are expected to forward to. It is
            /// readonly and assigned only by the constructor below.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <summary>
            /// Captures the owner and passes the request to the AstDelegate base constructor. As
            /// with the other constructors, a null owner is accepted here and only fails once
            /// something dereferences it.
            /// </summary>
            public ColumnDefinitionTableHintDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) => this.owner = owner;
        }
    }
}
