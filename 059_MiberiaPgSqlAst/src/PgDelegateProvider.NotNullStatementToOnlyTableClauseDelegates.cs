/*
 * Routes visitor hooks for a set of Pg AST node types to methods on the enclosing
 * PgDelegateProvider. Each nested class derives from AstDelegate for one node type. Most of them
 * override Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode. As declared here,
 * InsertIntoBodyDelegate routes only ExitNode and RowsFromStatementDelegate routes four of these
 * hooks. Every override passes the node and context unchanged to the provider method named after
 * the hook plus the node type, so all behaviour for these nodes is written on the provider. The
 * delegates hold no state besides a provider reference and the VisitorRequest given to their base.
 */
namespace Miberia.Pg.Sql.Ast;

using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

/// <summary>
/// Default Delegate Provider for Pg
/// </summary>
/// <typeparam name="TContext">The context we want to use</typeparam>
public abstract partial class PgDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    private partial class InsertIntoBodyDelegate : AstDelegate<PgInsertIntoBody, TContext>
    {
        /// <summary>
        /// Passes the PgInsertIntoBody node and the context on as received. What happens when
        /// traversal leaves this node is therefore decided entirely by ExitNodeInsertIntoBody on
        /// the provider.
        /// </summary>
        protected override void ExitNode(PgInsertIntoBody node, TContext ctx) => owner.ExitNodeInsertIntoBody(node, ctx);
    }

    /// <summary>
    /// Binds the PgNotNullStatement node type to the provider. The first generic argument of
    /// AstDelegate fixes which node the overrides receive, so they get it already typed and need no
    /// cast or type test.
    /// </summary>
    private class NotNullStatementDelegate : AstDelegate<PgNotNullStatement, TContext>
    {
        /// <summary>
        /// A nested class in C# gets no implicit reference to an instance of its enclosing class,
        /// so the provider that receives the hooks is stored here. Being readonly, it stays the
        /// same provider for the delegate's whole lifetime.
        /// </summary>
        private readonly PgDelegateProvider<TContext> owner;

        /// <summary>
        /// The VisitorRequest goes straight to the base constructor and is not read in this class.
        /// The owner is not null-checked, so a null provider passes construction and fails with a
        /// NullReferenceException only when the first hook is called.
        /// </summary>
        public NotNullStatementDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            => this.owner = owner;

        /// <summary>
        /// Each override is a one-line forward: the same node and context reach the provider method
        /// whose name joins the hook name to the node type name. Renaming either the hook or the
        /// provider method means renaming the other.
        /// </summary>
        protected override void Visit(PgNotNullStatement node, TContext ctx)
            => owner.VisitNotNullStatement(node, ctx);

        /// <summary>
        /// BeforeChildren and AfterChildren go to separate provider methods, and the delegate keeps
        /// no per-node state between them. Anything that must pair the two calls has to live in ctx
        /// or in the provider.
        /// </summary>
        protected override void BeforeChildren(PgNotNullStatement node, TContext ctx)
            => owner.BeforeChildrenNotNullStatement(node, ctx);

        protected override void AfterChildren(PgNotNullStatement node, TContext ctx)
            => owner.AfterChildrenNotNullStatement(node, ctx);

        /// <summary>
        /// EnterNode and ExitNode are likewise separate forwards. Changing what happens on entry or
        /// exit is a change to the provider method, not to this class.
        /// </summary>
        protected override void EnterNode(PgNotNullStatement node, TContext ctx)
            => owner.EnterNodeNotNullStatement(node, ctx);

        protected override void ExitNode(PgNotNullStatement node, TContext ctx)
            => owner.ExitNodeNotNullStatement(node, ctx);
    }

    /// <summary>
    /// Routes PgPercRowTypeOrTypeAttribute hooks with the same five forwards. The node type name
    /// appears unchanged inside each provider method name called below.
    /// </summary>
    private class PercRowTypeOrTypeAttributeDelegate : AstDelegate<PgPercRowTypeOrTypeAttribute, TContext>
    {
        private readonly PgDelegateProvider<TContext> owner;

        /// <summary>
        /// Any PgDelegateProvider&lt;TContext&gt; may be passed as the owner, not only the instance
        /// that creates the delegate. The hooks go to whichever provider was given.
        /// </summary>
        public PercRowTypeOrTypeAttributeDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            => this.owner = owner;

        protected override void Visit(PgPercRowTypeOrTypeAttribute node, TContext ctx)
            => owner.VisitPercRowTypeOrTypeAttribute(node, ctx);

        protected override void BeforeChildren(PgPercRowTypeOrTypeAttribute node, TContext ctx)
            => owner.BeforeChildrenPercRowTypeOrTypeAttribute(node, ctx);

        protected override void AfterChildren(PgPercRowTypeOrTypeAttribute node, TContext ctx)
            => owner.AfterChildrenPercRowTypeOrTypeAttribute(node, ctx);

        protected override void EnterNode(PgPercRowTypeOrTypeAttribute node, TContext ctx)
            => owner.EnterNodePercRowTypeOrTypeAttribute(node, ctx);

        protected override void ExitNode(PgPercRowTypeOrTypeAttribute node, TContext ctx)
            => owner.ExitNodePercRowTypeOrTypeAttribute(node, ctx);
    }

    /// <summary>
    /// Routes PgRefreshMaterializedView hooks. Because TContext is the enclosing provider's type
    /// parameter, this delegate is always built for the same context type as its provider.
    /// </summary>
    private class RefreshMaterializedViewDelegate : AstDelegate<PgRefreshMaterializedView, TContext>
    {
        private readonly PgDelegateProvider<TContext> owner;

        public RefreshMaterializedViewDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            => this.owner = owner;

        /// <summary>
        /// If TContext is a value type, each forward passes a copy. Changes a provider method makes
        /// to ctx then do not come back to the caller of this hook.
        /// </summary>
        protected override void Visit(PgRefreshMaterializedView node, TContext ctx)
            => owner.VisitRefreshMaterializedView(node, ctx);

        protected override void BeforeChildren(PgRefreshMaterializedView node, TContext ctx)
            => owner.BeforeChildrenRefreshMaterializedView(node, ctx);

        protected override void AfterChildren(PgRefreshMaterializedView node, TContext ctx)
            => owner.AfterChildrenRefreshMaterializedView(node, ctx);

        protected override void EnterNode(PgRefreshMaterializedView node, TContext ctx)
            => owner.EnterNodeRefreshMaterializedView(node, ctx);

        protected override void ExitNode(PgRefreshMaterializedView node, TContext ctx)
            => owner.ExitNodeRefreshMaterializedView(node, ctx);
    }

    /// <summary>
    /// Routes PgOutputExpression hooks. The class is private, so only code inside
    /// PgDelegateProvider can construct it, and outside code can refer to an instance only through
    /// its AstDelegate base type.
    /// </summary>
    private class OutputExpressionDelegate : AstDelegate<PgOutputExpression, TContext>
    {
        private readonly PgDelegateProvider<TContext> owner;

        public OutputExpressionDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            => this.owner = owner;

        /// <summary>
        /// All five hooks return void. Anything the provider works out for this node must be left
        /// in ctx or in the provider's own fields.
        /// </summary>
        protected override void Visit(PgOutputExpression node, TContext ctx)
            => owner.VisitOutputExpression(node, ctx);

        protected override void BeforeChildren(PgOutputExpression node, TContext ctx)
            => owner.BeforeChildrenOutputExpression(node, ctx);

        protected override void AfterChildren(PgOutputExpression node, TContext ctx)
            => owner.AfterChildrenOutputExpression(node, ctx);

        protected override void EnterNode(PgOutputExpression node, TContext ctx)
            => owner.EnterNodeOutputExpression(node, ctx);

        protected override void ExitNode(PgOutputExpression node, TContext ctx)
            => owner.ExitNodeOutputExpression(node, ctx);
    }

    /// <summary>
    /// Routes PgLanguageKeyword hooks. The delegate stores nothing about the node it receives, so
    /// one instance can serve any number of PgLanguageKeyword nodes in turn.
    /// </summary>
    private class LanguageKeywordDelegate : AstDelegate<PgLanguageKeyword, TContext>
    {
        private readonly PgDelegateProvider<TContext> owner;

        /// <summary>
        /// Delegates created with the same owner all call into that one provider. State the
        /// provider keeps between hooks is therefore shared across every node type routed to it.
        /// </summary>
        public LanguageKeywordDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            => this.owner = owner;

        protected override void Visit(PgLanguageKeyword node, TContext ctx)
            => owner.VisitLanguageKeyword(node, ctx);

        protected override void BeforeChildren(PgLanguageKeyword node, TContext ctx)
            => owner.BeforeChildrenLanguageKeyword(node, ctx);

        protected override void AfterChildren(PgLanguageKeyword node, TContext ctx)
            => owner.AfterChildrenLanguageKeyword(node, ctx);

        protected override void EnterNode(PgLanguageKeyword node, TContext ctx)
            => owner.EnterNodeLanguageKeyword(node, ctx);

        protected override void ExitNode(PgLanguageKeyword node, TContext ctx)
            => owner.ExitNodeLanguageKeyword(node, ctx);
    }

    /// <summary>
    /// Routes PgLanguageLiteral hooks. It is a separate class from LanguageKeywordDelegate because
    /// each AstDelegate subclass is fixed to one node type by its generic argument.
    /// </summary>
    private class LanguageLiteralDelegate : AstDelegate<PgLanguageLiteral, TContext>
    {
        private readonly PgDelegateProvider<TContext> owner;

        public LanguageLiteralDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            => this.owner = owner;

        /// <summary>
        /// Visit is forwarded just like the four traversal hooks. This class sets no order among
        /// them; any ordering comes from the AstDelegate base and whatever drives it.
        /// </summary>
        protected override void Visit(PgLanguageLiteral node, TContext ctx)
            => owner.VisitLanguageLiteral(node, ctx);

        protected override void BeforeChildren(PgLanguageLiteral node, TContext ctx)
            => owner.BeforeChildrenLanguageLiteral(node, ctx);

        protected override void AfterChildren(PgLanguageLiteral node, TContext ctx)
            => owner.AfterChildrenLanguageLiteral(node, ctx);

        protected override void EnterNode(PgLanguageLiteral node, TContext ctx)
            => owner.EnterNodeLanguageLiteral(node, ctx);

        protected override void ExitNode(PgLanguageLiteral node, TContext ctx)
            => owner.ExitNodeLanguageLiteral(node, ctx);
    }

    /// <summary>
    /// Routes PgNullPredicateIsOrNotNull hooks. The node is not checked here, so a null node
    /// reaches VisitNullPredicateIsOrNotNull and the other provider methods as null.
    /// </summary>
    private class NullPredicateIsOrNotNullDelegate : AstDelegate<PgNullPredicateIsOrNotNull, TContext>
    {
        private readonly PgDelegateProvider<TContext> owner;

        public NullPredicateIsOrNotNullDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            => this.owner = owner;

        protected override void Visit(PgNullPredicateIsOrNotNull node, TContext ctx)
            => owner.VisitNullPredicateIsOrNotNull(node, ctx);

        protected override void BeforeChildren(PgNullPredicateIsOrNotNull node, TContext ctx)
            => owner.BeforeChildrenNullPredicateIsOrNotNull(node, ctx);

        protected override void AfterChildren(PgNullPredicateIsOrNotNull node, TContext ctx)
            => owner.AfterChildrenNullPredicateIsOrNotNull(node, ctx);

        protected override void EnterNode(PgNullPredicateIsOrNotNull node, TContext ctx)
            => owner.EnterNodeNullPredicateIsOrNotNull(node, ctx);

        protected override void ExitNode(PgNullPredicateIsOrNotNull node, TContext ctx)
            => owner.ExitNodeNullPredicateIsOrNotNull(node, ctx);
    }

    /// <summary>
    /// Routes PgNotValid hooks to the five provider methods whose names end in NotValid.
    /// </summary>
    private class NotValidDelegate : AstDelegate<PgNotValid, TContext>
    {
        private readonly PgDelegateProvider<TContext> owner;

        /// <summary>
        /// The base constructor receives the request before this constructor's body runs. The owner
        /// field is therefore assigned only after AstDelegate's constructor has returned.
        /// </summary>
        public NotValidDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            => this.owner = owner;

        protected override void Visit(PgNotValid node, TContext ctx)
            => owner.VisitNotValid(node, ctx);

        protected override void BeforeChildren(PgNotValid node, TContext ctx)
            => owner.BeforeChildrenNotValid(node, ctx);

        protected override void AfterChildren(PgNotValid node, TContext ctx)
            => owner.AfterChildrenNotValid(node, ctx);

        protected override void EnterNode(PgNotValid node, TContext ctx)
            => owner.EnterNodeNotValid(node, ctx);

        protected override void ExitNode(PgNotValid node, TContext ctx)
            => owner.ExitNodeNotValid(node, ctx);
    }

    /// <summary>
    /// Routes PgNoWait hooks. The forwards add no try or catch, so an exception thrown by a
    /// provider method propagates out of the hook unchanged.
    /// </summary>
    private class NoWaitDelegate : AstDelegate<PgNoWait, TContext>
    {
        private readonly PgDelegateProvider<TContext> owner;

        public NoWaitDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            => this.owner = owner;

        protected override void Visit(PgNoWait node, TContext ctx)
            => owner.VisitNoWait(node, ctx);

        protected override void BeforeChildren(PgNoWait node, TContext ctx)
            => owner.BeforeChildrenNoWait(node, ctx);

        protected override void AfterChildren(PgNoWait node, TContext ctx)
            => owner.AfterChildrenNoWait(node, ctx);

        protected override void EnterNode(PgNoWait node, TContext ctx)
            => owner.EnterNodeNoWait(node, ctx);

        protected override void ExitNode(PgNoWait node, TContext ctx)
            => owner.ExitNodeNoWait(node, ctx);
    }

    /// <summary>
    /// Routes PgLocalVariableDeclare hooks to the provider.
    /// </summary>
    private class LocalVariableDeclareDelegate : AstDelegate<PgLocalVariableDeclare, TContext>
    {
        private readonly PgDelegateProvider<TContext> owner;

        public LocalVariableDeclareDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            => this.owner = owner;

        /// <summary>
        /// The node parameter has the concrete PgLocalVariableDeclare type in every override, so
        /// the provider methods receive it without a downcast.
        /// </summary>
        protected override void Visit(PgLocalVariableDeclare node, TContext ctx)
            => owner.VisitLocalVariableDeclare(node, ctx);

        protected override void BeforeChildren(PgLocalVariableDeclare node, TContext ctx)
            => owner.BeforeChildrenLocalVariableDeclare(node, ctx);

        protected override void AfterChildren(PgLocalVariableDeclare node, TContext ctx)
            => owner.AfterChildrenLocalVariableDeclare(node, ctx);

        protected override void EnterNode(PgLocalVariableDeclare node, TContext ctx)
            => owner.EnterNodeLocalVariableDeclare(node, ctx);

        protected override void ExitNode(PgLocalVariableDeclare node, TContext ctx)
            => owner.ExitNodeLocalVariableDeclare(node, ctx);
    }

    /// <summary>
    /// Routes PgLockKeyShare hooks. This class and the two lock delegates after it have the same
    /// shape and differ only in node type and in the provider methods they call.
    /// </summary>
    private class LockKeyShareDelegate : AstDelegate<PgLockKeyShare, TContext>
    {
        private readonly PgDelegateProvider<TContext> owner;

        public LockKeyShareDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            => this.owner = owner;

        protected override void Visit(PgLockKeyShare node, TContext ctx)
            => owner.VisitLockKeyShare(node, ctx);

        protected override void BeforeChildren(PgLockKeyShare node, TContext ctx)
            => owner.BeforeChildrenLockKeyShare(node, ctx);

        protected override void AfterChildren(PgLockKeyShare node, TContext ctx)
            => owner.AfterChildrenLockKeyShare(node, ctx);

        protected override void EnterNode(PgLockKeyShare node, TContext ctx)
            => owner.EnterNodeLockKeyShare(node, ctx);

        protected override void ExitNode(PgLockKeyShare node, TContext ctx)
            => owner.ExitNodeLockKeyShare(node, ctx);
    }

    /// <summary>
    /// Routes PgLockNoKeyUpdate hooks to the provider methods whose names end in LockNoKeyUpdate.
    /// </summary>
    private class LockNoKeyUpdateDelegate : AstDelegate<PgLockNoKeyUpdate, TContext>
    {
        private readonly PgDelegateProvider<TContext> owner;

        public LockNoKeyUpdateDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            => this.owner = owner;

        protected override void Visit(PgLockNoKeyUpdate node, TContext ctx)
            => owner.VisitLockNoKeyUpdate(node, ctx);

        protected override void BeforeChildren(PgLockNoKeyUpdate node, TContext ctx)
            => owner.BeforeChildrenLockNoKeyUpdate(node, ctx);

        protected override void AfterChildren(PgLockNoKeyUpdate node, TContext ctx)
            => owner.AfterChildrenLockNoKeyUpdate(node, ctx);

        protected override void EnterNode(PgLockNoKeyUpdate node, TContext ctx)
            => owner.EnterNodeLockNoKeyUpdate(node, ctx);

        protected override void ExitNode(PgLockNoKeyUpdate node, TContext ctx)
            => owner.ExitNodeLockNoKeyUpdate(node, ctx);
    }

    /// <summary>
    /// Routes PgLockShare hooks. Adding another lock node type would follow this same pattern: a
    /// new nested class with five forwards and a matching set of provider methods.
    /// </summary>
    private class LockShareDelegate : AstDelegate<PgLockShare, TContext>
    {
        private readonly PgDelegateProvider<TContext> owner;

        public LockShareDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            => this.owner = owner;

        protected override void Visit(PgLockShare node, TContext ctx)
            => owner.VisitLockShare(node, ctx);

        protected override void BeforeChildren(PgLockShare node, TContext ctx)
            => owner.BeforeChildrenLockShare(node, ctx);

        protected override void AfterChildren(PgLockShare node, TContext ctx)
            => owner.AfterChildrenLockShare(node, ctx);

        protected override void EnterNode(PgLockShare node, TContext ctx)
            => owner.EnterNodeLockShare(node, ctx);

        protected override void ExitNode(PgLockShare node, TContext ctx)
            => owner.ExitNodeLockShare(node, ctx);
    }

    /// <summary>
    /// Routes PgMaterializedStatement hooks. Its node type is distinct from
    /// PgRefreshMaterializedView, so each has its own delegate and its own set of provider methods.
    /// </summary>
    private class MaterializedStatementDelegate : AstDelegate<PgMaterializedStatement, TContext>
    {
        private readonly PgDelegateProvider<TContext> owner;

        public MaterializedStatementDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            => this.owner = owner;

        protected override void Visit(PgMaterializedStatement node, TContext ctx)
            => owner.VisitMaterializedStatement(node, ctx);

        protected override void BeforeChildren(PgMaterializedStatement node, TContext ctx)
            => owner.BeforeChildrenMaterializedStatement(node, ctx);

        protected override void AfterChildren(PgMaterializedStatement node, TContext ctx)
            => owner.AfterChildrenMaterializedStatement(node, ctx);

        protected override void EnterNode(PgMaterializedStatement node, TContext ctx)
            => owner.EnterNodeMaterializedStatement(node, ctx);

        protected override void ExitNode(PgMaterializedStatement node, TContext ctx)
            => owner.ExitNodeMaterializedStatement(node, ctx);
    }

    /// <summary>
    /// Routes PgLimitClauseAll hooks to the provider methods whose names end in LimitClauseAll.
    /// </summary>
    private class LimitClauseAllDelegate : AstDelegate<PgLimitClauseAll, TContext>
    {
        private readonly PgDelegateProvider<TContext> owner;

        public LimitClauseAllDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            => this.owner = owner;

        protected override void Visit(PgLimitClauseAll node, TContext ctx)
            => owner.VisitLimitClauseAll(node, ctx);

        protected override void BeforeChildren(PgLimitClauseAll node, TContext ctx)
            => owner.BeforeChildrenLimitClauseAll(node, ctx);

        protected override void AfterChildren(PgLimitClauseAll node, TContext ctx)
            => owner.AfterChildrenLimitClauseAll(node, ctx);

        protected override void EnterNode(PgLimitClauseAll node, TContext ctx)
            => owner.EnterNodeLimitClauseAll(node, ctx);

        protected override void ExitNode(PgLimitClauseAll node, TContext ctx)
            => owner.ExitNodeLimitClauseAll(node, ctx);
    }

    /// <summary>
    /// Routes PgOwnedByName hooks to the provider, passing the node and ctx through without
    /// inspecting either.
    /// </summary>
    private class OwnedByNameDelegate : AstDelegate<PgOwnedByName, TContext>
    {
        private readonly PgDelegateProvider<TContext> owner;

        public OwnedByNameDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            => this.owner = owner;

        protected override void Visit(PgOwnedByName node, TContext ctx)
            => owner.VisitOwnedByName(node, ctx);

        protected override void BeforeChildren(PgOwnedByName node, TContext ctx)
            => owner.BeforeChildrenOwnedByName(node, ctx);

        protected override void AfterChildren(PgOwnedByName node, TContext ctx)
            => owner.AfterChildrenOwnedByName(node, ctx);

        protected override void EnterNode(PgOwnedByName node, TContext ctx)
            => owner.EnterNodeOwnedByName(node, ctx);

        protected override void ExitNode(PgOwnedByName node, TContext ctx)
            => owner.ExitNodeOwnedByName(node, ctx);
    }

    /// <summary>
    /// Routes PgParameterDeclarationValue hooks. The following class, for PgParameterDefaultExpr,
    /// is a separate delegate with its own provider methods.
    /// </summary>
    private class ParameterDeclarationValueDelegate : AstDelegate<PgParameterDeclarationValue, TContext>
    {
        private readonly PgDelegateProvider<TContext> owner;

        public ParameterDeclarationValueDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            => this.owner = owner;

        protected override void Visit(PgParameterDeclarationValue node, TContext ctx)
            => owner.VisitParameterDeclarationValue(node, ctx);

        protected override void BeforeChildren(PgParameterDeclarationValue node, TContext ctx)
            => owner.BeforeChildrenParameterDeclarationValue(node, ctx);

        protected override void AfterChildren(PgParameterDeclarationValue node, TContext ctx)
            => owner.AfterChildrenParameterDeclarationValue(node, ctx);

        protected override void EnterNode(PgParameterDeclarationValue node, TContext ctx)
            => owner.EnterNodeParameterDeclarationValue(node, ctx);

        protected override void ExitNode(PgParameterDeclarationValue node, TContext ctx)
            => owner.ExitNodeParameterDeclarationValue(node, ctx);
    }

    /// <summary>
    /// Routes PgParameterDefaultExpr hooks. Nothing here links it to
    /// ParameterDeclarationValueDelegate, so any relation between the two nodes is handled in the
    /// provider methods.
    /// </summary>
    private class ParameterDefaultExprDelegate : AstDelegate<PgParameterDefaultExpr, TContext>
    {
        private readonly PgDelegateProvider<TContext> owner;

        public ParameterDefaultExprDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            => this.owner = owner;

        protected override void Visit(PgParameterDefaultExpr node, TContext ctx)
            => owner.VisitParameterDefaultExpr(node, ctx);

        protected override void BeforeChildren(PgParameterDefaultExpr node, TContext ctx)
            => owner.BeforeChildrenParameterDefaultExpr(node, ctx);

        protected override void AfterChildren(PgParameterDefaultExpr node, TContext ctx)
            => owner.AfterChildrenParameterDefaultExpr(node, ctx);

        protected override void EnterNode(PgParameterDefaultExpr node, TContext ctx)
            => owner.EnterNodeParameterDefaultExpr(node, ctx);

        protected override void ExitNode(PgParameterDefaultExpr node, TContext ctx)
            => owner.ExitNodeParameterDefaultExpr(node, ctx);
    }

    /// <summary>
    /// Routes PgPerformQuery hooks to the provider methods whose names end in PerformQuery.
    /// </summary>
    private class PerformQueryDelegate : AstDelegate<PgPerformQuery, TContext>
    {
        private readonly PgDelegateProvider<TContext> owner;

        public PerformQueryDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            => this.owner = owner;

        protected override void Visit(PgPerformQuery node, TContext ctx)
            => owner.VisitPerformQuery(node, ctx);

        protected override void BeforeChildren(PgPerformQuery node, TContext ctx)
            => owner.BeforeChildrenPerformQuery(node, ctx);

        protected override void AfterChildren(PgPerformQuery node, TContext ctx)
            => owner.AfterChildrenPerformQuery(node, ctx);

        protected override void EnterNode(PgPerformQuery node, TContext ctx)
            => owner.EnterNodePerformQuery(node, ctx);

        protected override void ExitNode(PgPerformQuery node, TContext ctx)
            => owner.ExitNodePerformQuery(node, ctx);
    }

    /// <summary>
    /// Routes PgReturningClause hooks. Each override forwards exactly once, so every hook call here
    /// produces exactly one call on the provider.
    /// </summary>
    private class ReturningClauseDelegate : AstDelegate<PgReturningClause, TContext>
    {
        private readonly PgDelegateProvider<TContext> owner;

        public ReturningClauseDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            => this.owner = owner;

        protected override void Visit(PgReturningClause node, TContext ctx)
            => owner.VisitReturningClause(node, ctx);

        protected override void BeforeChildren(PgReturningClause node, TContext ctx)
            => owner.BeforeChildrenReturningClause(node, ctx);

        protected override void AfterChildren(PgReturningClause node, TContext ctx)
            => owner.AfterChildrenReturningClause(node, ctx);

        protected override void EnterNode(PgReturningClause node, TContext ctx)
            => owner.EnterNodeReturningClause(node, ctx);

        protected override void ExitNode(PgReturningClause node, TContext ctx)
            => owner.ExitNodeReturningClause(node, ctx);
    }

    /// <summary>
    /// Routes PgReturnsDataType hooks to the provider methods whose names end in ReturnsDataType.
    /// </summary>
    private class ReturnsDataTypeDelegate : AstDelegate<PgReturnsDataType, TContext>
    {
        private readonly PgDelegateProvider<TContext> owner;

        public ReturnsDataTypeDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            => this.owner = owner;

        protected override void Visit(PgReturnsDataType node, TContext ctx)
            => owner.VisitReturnsDataType(node, ctx);

        protected override void BeforeChildren(PgReturnsDataType node, TContext ctx)
            => owner.BeforeChildrenReturnsDataType(node, ctx);

        protected override void AfterChildren(PgReturnsDataType node, TContext ctx)
            => owner.AfterChildrenReturnsDataType(node, ctx);

        protected override void EnterNode(PgReturnsDataType node, TContext ctx)
            => owner.EnterNodeReturnsDataType(node, ctx);

        protected override void ExitNode(PgReturnsDataType node, TContext ctx)
            => owner.ExitNodeReturnsDataType(node, ctx);
    }

    /// <summary>
    /// Routes PgRowLevelSecurity hooks, using the same field, constructor and forwards as the other
    /// delegates in this class.
    /// </summary>
    private class RowLevelSecurityDelegate : AstDelegate<PgRowLevelSecurity, TContext>
    {
        private readonly PgDelegateProvider<TContext> owner;

        public RowLevelSecurityDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            => this.owner = owner;

        protected override void Visit(PgRowLevelSecurity node, TContext ctx)
            => owner.VisitRowLevelSecurity(node, ctx);

        protected override void BeforeChildren(PgRowLevelSecurity node, TContext ctx)
            => owner.BeforeChildrenRowLevelSecurity(node, ctx);

        protected override void AfterChildren(PgRowLevelSecurity node, TContext ctx)
            => owner.AfterChildrenRowLevelSecurity(node, ctx);

        protected override void EnterNode(PgRowLevelSecurity node, TContext ctx)
            => owner.EnterNodeRowLevelSecurity(node, ctx);

        protected override void ExitNode(PgRowLevelSecurity node, TContext ctx)
            => owner.ExitNodeRowLevelSecurity(node, ctx);
    }

    private partial class RowsFromStatementDelegate : AstDelegate<PgRowsFromStatement, TContext>
    {
        /// <summary>
        /// Holds the provider that the four forwards in this declaration call. It is readonly and
        /// set once, by the constructor below.
        /// </summary>
        private readonly PgDelegateProvider<TContext> owner;

        public RowsFromStatementDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            => this.owner = owner;

        protected override void Visit(PgRowsFromStatement node, TContext ctx)
            => owner.VisitRowsFromStatement(node, ctx);

        protected override void BeforeChildren(PgRowsFromStatement node, TContext ctx)
            => owner.BeforeChildrenRowsFromStatement(node, ctx);

        protected override void AfterChildren(PgRowsFromStatement node, TContext ctx)
            => owner.AfterChildrenRowsFromStatement(node, ctx);

        /// <summary>
        /// EnterNode forwards like the rest. This declaration routes Visit, BeforeChildren,
        /// AfterChildren and EnterNode for PgRowsFromStatement.
        /// </summary>
        protected override void EnterNode(PgRowsFromStatement node, TContext ctx)
            => owner.EnterNodeRowsFromStatement(node, ctx);
    }

    /// <summary>
    /// Routes PgOnConflictClause hooks. The OnConstraintClause delegate that follows is separate,
    /// so each clause node reaches its own provider methods.
    /// </summary>
    private class OnConflictClauseDelegate : AstDelegate<PgOnConflictClause, TContext>
    {
        private readonly PgDelegateProvider<TContext> owner;

        public OnConflictClauseDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            => this.owner = owner;

        protected override void Visit(PgOnConflictClause node, TContext ctx)
            => owner.VisitOnConflictClause(node, ctx);

        protected override void BeforeChildren(PgOnConflictClause node, TContext ctx)
            => owner.BeforeChildrenOnConflictClause(node, ctx);

        protected override void AfterChildren(PgOnConflictClause node, TContext ctx)
            => owner.AfterChildrenOnConflictClause(node, ctx);

        protected override void EnterNode(PgOnConflictClause node, TContext ctx)
            => owner.EnterNodeOnConflictClause(node, ctx);

        protected override void ExitNode(PgOnConflictClause node, TContext ctx)
            => owner.ExitNodeOnConflictClause(node, ctx);
    }

    /// <summary>
    /// Routes PgOnConstraintClause hooks to the provider methods whose names end in
    /// OnConstraintClause.
    /// </summary>
    private class OnConstraintClauseDelegate : AstDelegate<PgOnConstraintClause, TContext>
    {
        private readonly PgDelegateProvider<TContext> owner;

        public OnConstraintClauseDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            => this.owner = owner;

        protected override void Visit(PgOnConstraintClause node, TContext ctx)
            => owner.VisitOnConstraintClause(node, ctx);

        protected override void BeforeChildren(PgOnConstraintClause node, TContext ctx)
            => owner.BeforeChildrenOnConstraintClause(node, ctx);

        protected override void AfterChildren(PgOnConstraintClause node, TContext ctx)
            => owner.AfterChildrenOnConstraintClause(node, ctx);

        protected override void EnterNode(PgOnConstraintClause node, TContext ctx)
            => owner.EnterNodeOnConstraintClause(node, ctx);

        protected override void ExitNode(PgOnConstraintClause node, TContext ctx)
            => owner.ExitNodeOnConstraintClause(node, ctx);
    }

    /// <summary>
    /// Routes PgOnlyTableClause hooks with the same five forwards as the other full delegates.
    /// </summary>
    private class OnlyTableClauseDelegate : AstDelegate<PgOnlyTableClause, TContext>
    {
        private readonly PgDelegateProvider<TContext> owner;

        public OnlyTableClauseDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            => this.owner = owner;

        protected override void Visit(PgOnlyTableClause node, TContext ctx)
            => owner.VisitOnlyTableClause(node, ctx);

        protected override void BeforeChildren(PgOnlyTableClause node, TContext ctx)
            => owner.BeforeChildrenOnlyTableClause(node, ctx);

        protected override void AfterChildren(PgOnlyTableClause node, TContext ctx)
            => owner.AfterChildrenOnlyTableClause(node, ctx);

        protected override void EnterNode(PgOnlyTableClause node, TContext ctx)
            => owner.EnterNodeOnlyTableClause(node, ctx);

        /// <summary>
        /// Exit for PgOnlyTableClause goes to ExitNodeOnlyTableClause with the node and ctx
        /// unchanged, as every forward in this class does.
        /// </summary>
        protected override void ExitNode(PgOnlyTableClause node, TContext ctx)
            => owner.ExitNodeOnlyTableClause(node, ctx);
    }
}
