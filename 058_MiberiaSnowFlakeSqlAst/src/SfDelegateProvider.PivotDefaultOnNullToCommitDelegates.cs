/*
 * Routes each Snowflake AST node type listed here to its own handler methods on the enclosing
 * SfDelegateProvider, through one small private delegate class per node type. Each delegate
 * derives from AstDelegate for its node type and keeps a reference to the provider it calls. It
 * overrides five hooks: Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode. Each hook
 * does no work of its own and passes the node and context to the provider method named by joining
 * the hook with the node kind. The pivot operation, select body and COMMENT ON delegates first
 * cast the node to its Sql type, so those calls bind to the provider methods that take the ANSI
 * node types. Any per-visit data travels in the TContext argument, which every hook passes along
 * untouched.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using static Zenletia.Common.Tools.DelegateProviderBase;

namespace Miberia.SnowFlake.Sql.Ast;

// Auto-generated
[DelegateProviderRoot(1, 335)]
public abstract partial class SfDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    private partial class PivotDefaultOnNullDelegate : AstDelegate<SfPivotDefaultOnNull, TContext>
    {
        /// <summary>
        /// Passes the node on without a cast, so VisitPivotDefaultOnNull receives the Snowflake
        /// node type itself; the other four hooks of this delegate forward the same way.
        /// </summary>
        protected override void Visit(SfPivotDefaultOnNull node, TContext ctx) =>
            owner.VisitPivotDefaultOnNull(node, ctx);

        protected override void BeforeChildren(SfPivotDefaultOnNull node, TContext ctx) =>
            owner.BeforeChildrenPivotDefaultOnNull(node, ctx);

        protected override void AfterChildren(SfPivotDefaultOnNull node, TContext ctx) =>
            owner.AfterChildrenPivotDefaultOnNull(node, ctx);
            
        /// <summary>
        /// EnterNode and ExitNode are forwarded just like the child hooks. This delegate imposes no
        /// order of its own, so when each hook runs is decided by the AstDelegate base that invokes
        /// it.
        /// </summary>
        protected override void EnterNode(SfPivotDefaultOnNull node, TContext ctx) =>
            owner.EnterNodePivotDefaultOnNull(node, ctx);
            
        protected override void ExitNode(SfPivotDefaultOnNull node, TContext ctx) =>
            owner.ExitNodePivotDefaultOnNull(node, ctx);
    }

    /// <summary>
    /// Delegate for SfPivotInItem nodes. It pairs each of the five AstDelegate hooks with the
    /// provider method whose name is that hook plus PivotInItem.
    /// </summary>
    private class PivotInItemDelegate : AstDelegate<SfPivotInItem, TContext>
    {
        /// <summary>
        /// The provider that receives every forwarded call. It is readonly, so once constructed,
        /// this delegate stays bound to that one provider for its whole lifetime.
        /// </summary>
        private readonly SfDelegateProvider<TContext> owner;

        /// <summary>
        /// The request goes straight to the AstDelegate base constructor; the delegate itself keeps
        /// only the owner.
        /// </summary>
        public PivotInItemDelegate(SfDelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SfPivotInItem node, TContext ctx) =>
            owner.VisitPivotInItem(node, ctx);

        protected override void BeforeChildren(SfPivotInItem node, TContext ctx) =>
            owner.BeforeChildrenPivotInItem(node, ctx);

        protected override void AfterChildren(SfPivotInItem node, TContext ctx) =>
            owner.AfterChildrenPivotInItem(node, ctx);
            
        protected override void EnterNode(SfPivotInItem node, TContext ctx) =>
            owner.EnterNodePivotInItem(node, ctx);
            
        protected override void ExitNode(SfPivotInItem node, TContext ctx) =>
            owner.ExitNodePivotInItem(node, ctx);
    }

    /// <summary>
    /// Delegate for SfPivotOperation nodes. Unlike most delegates here, every hook casts the node
    /// to SqlPivotOperation before forwarding it.
    /// </summary>
    private class PivotOperationDelegate : AstDelegate<SfPivotOperation, TContext>
    {
        /// <summary>
        /// Read by all five hooks below and never reassigned after the constructor runs.
        /// </summary>
        private readonly SfDelegateProvider<TContext> owner;

        public PivotOperationDelegate(SfDelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The cast makes the static type SqlPivotOperation, so the call binds to the provider
        /// method taking that ANSI node type. A node whose runtime type is not a SqlPivotOperation
        /// would throw InvalidCastException here, before any handler runs.
        /// </summary>
        protected override void Visit(SfPivotOperation node, TContext ctx) =>
            owner.VisitPivotOperation((SqlPivotOperation)node, ctx);

        protected override void BeforeChildren(SfPivotOperation node, TContext ctx) =>
            owner.BeforeChildrenPivotOperation((SqlPivotOperation)node, ctx);

        protected override void AfterChildren(SfPivotOperation node, TContext ctx) =>
            owner.AfterChildrenPivotOperation((SqlPivotOperation)node, ctx);
            
        /// <summary>
        /// EnterNode and ExitNode apply the same cast, so all five hooks for this node kind reach
        /// the SqlPivotOperation-typed handlers.
        /// </summary>
        protected override void EnterNode(SfPivotOperation node, TContext ctx) =>
            owner.EnterNodePivotOperation((SqlPivotOperation)node, ctx);
            
        protected override void ExitNode(SfPivotOperation node, TContext ctx) =>
            owner.ExitNodePivotOperation((SqlPivotOperation)node, ctx);
    }

    /// <summary>
    /// Delegate for SfCharacterSubstringFunctionExpr nodes. It forwards to the
    /// CharacterSubstringFunctionExpr handlers without casting the node.
    /// </summary>
    private class CharacterSubstringFunctionExprDelegate : AstDelegate<SfCharacterSubstringFunctionExpr, TContext>
    {
        private readonly SfDelegateProvider<TContext> owner;

        public CharacterSubstringFunctionExprDelegate(SfDelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            // Nothing checks the argument, so a null owner would not fail here; it would fail with
            // NullReferenceException on the first forwarded hook.
            this.owner = owner;
        }

        /// <summary>
        /// The hook returns nothing. Any result of handling this node has to be kept by the
        /// provider or written into ctx.
        /// </summary>
        protected override void Visit(SfCharacterSubstringFunctionExpr node, TContext ctx) =>
            owner.VisitCharacterSubstringFunctionExpr(node, ctx);

        protected override void BeforeChildren(SfCharacterSubstringFunctionExpr node, TContext ctx) =>
            owner.BeforeChildrenCharacterSubstringFunctionExpr(node, ctx);

        protected override void AfterChildren(SfCharacterSubstringFunctionExpr node, TContext ctx) =>
            owner.AfterChildrenCharacterSubstringFunctionExpr(node, ctx);
            
        protected override void EnterNode(SfCharacterSubstringFunctionExpr node, TContext ctx) =>
            owner.EnterNodeCharacterSubstringFunctionExpr(node, ctx);
            
        protected override void ExitNode(SfCharacterSubstringFunctionExpr node, TContext ctx) =>
            owner.ExitNodeCharacterSubstringFunctionExpr(node, ctx);
    }

    /// <summary>
    /// Delegate for SfCommaLengthExpr nodes. Each hook calls the CommaLengthExpr-named provider
    /// method with the node exactly as received.
    /// </summary>
    private class CommaLengthExprDelegate : AstDelegate<SfCommaLengthExpr, TContext>
    {
        private readonly SfDelegateProvider<TContext> owner;

        /// <summary>
        /// Both arguments are needed: owner is stored for forwarding, and request is consumed by
        /// the AstDelegate base.
        /// </summary>
        public CommaLengthExprDelegate(SfDelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SfCommaLengthExpr node, TContext ctx) =>
            owner.VisitCommaLengthExpr(node, ctx);

        protected override void BeforeChildren(SfCommaLengthExpr node, TContext ctx) =>
            owner.BeforeChildrenCommaLengthExpr(node, ctx);

        protected override void AfterChildren(SfCommaLengthExpr node, TContext ctx) =>
            owner.AfterChildrenCommaLengthExpr(node, ctx);
            
        protected override void EnterNode(SfCommaLengthExpr node, TContext ctx) =>
            owner.EnterNodeCommaLengthExpr(node, ctx);
            
        protected override void ExitNode(SfCommaLengthExpr node, TContext ctx) =>
            owner.ExitNodeCommaLengthExpr(node, ctx);
    }

    /// <summary>
    /// Delegate for SfTryCastFunction nodes. It forwards to the TryCastFunction handlers and does
    /// not cast the node.
    /// </summary>
    private class TryCastFunctionDelegate : AstDelegate<SfTryCastFunction, TContext>
    {
        private readonly SfDelegateProvider<TContext> owner;

        public TryCastFunctionDelegate(SfDelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Because the node stays typed as SfTryCastFunction, the call binds to a provider method
        /// that accepts SfTryCastFunction.
        /// </summary>
        protected override void Visit(SfTryCastFunction node, TContext ctx) =>
            owner.VisitTryCastFunction(node, ctx);

        protected override void BeforeChildren(SfTryCastFunction node, TContext ctx) =>
            owner.BeforeChildrenTryCastFunction(node, ctx);

        protected override void AfterChildren(SfTryCastFunction node, TContext ctx) =>
            owner.AfterChildrenTryCastFunction(node, ctx);
            
        protected override void EnterNode(SfTryCastFunction node, TContext ctx) =>
            owner.EnterNodeTryCastFunction(node, ctx);
            
        protected override void ExitNode(SfTryCastFunction node, TContext ctx) =>
            owner.ExitNodeTryCastFunction(node, ctx);
    }

    /// <summary>
    /// Delegate for SfEmptyQuery nodes. Like the others, it forwards all five hooks, so the
    /// provider alone decides what, if anything, each hook does for this node.
    /// </summary>
    private class EmptyQueryDelegate : AstDelegate<SfEmptyQuery, TContext>
    {
        private readonly SfDelegateProvider<TContext> owner;

        /// <summary>
        /// Builds the delegate for one provider; the request is handed to the base and is not
        /// stored here.
        /// </summary>
        public EmptyQueryDelegate(SfDelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SfEmptyQuery node, TContext ctx) =>
            owner.VisitEmptyQuery(node, ctx);

        protected override void BeforeChildren(SfEmptyQuery node, TContext ctx) =>
            owner.BeforeChildrenEmptyQuery(node, ctx);

        protected override void AfterChildren(SfEmptyQuery node, TContext ctx) =>
            owner.AfterChildrenEmptyQuery(node, ctx);
            
        protected override void EnterNode(SfEmptyQuery node, TContext ctx) =>
            owner.EnterNodeEmptyQuery(node, ctx);
            
        protected override void ExitNode(SfEmptyQuery node, TContext ctx) =>
            owner.ExitNodeEmptyQuery(node, ctx);
    }

    /// <summary>
    /// Delegate for SfFetch nodes, forwarding every hook uncast to the Fetch-named provider
    /// methods.
    /// </summary>
    private class FetchDelegate : AstDelegate<SfFetch, TContext>
    {
        private readonly SfDelegateProvider<TContext> owner;

        public FetchDelegate(SfDelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The node and ctx reach VisitFetch unchanged; this delegate neither inspects nor replaces
        /// either one.
        /// </summary>
        protected override void Visit(SfFetch node, TContext ctx) =>
            owner.VisitFetch(node, ctx);

        protected override void BeforeChildren(SfFetch node, TContext ctx) =>
            owner.BeforeChildrenFetch(node, ctx);

        protected override void AfterChildren(SfFetch node, TContext ctx) =>
            owner.AfterChildrenFetch(node, ctx);
            
        protected override void EnterNode(SfFetch node, TContext ctx) =>
            owner.EnterNodeFetch(node, ctx);
            
        protected override void ExitNode(SfFetch node, TContext ctx) =>
            owner.ExitNodeFetch(node, ctx);
    }

    /// <summary>
    /// Delegate for SfLimit nodes, forwarding every hook to the Limit-named provider methods with
    /// the node as given.
    /// </summary>
    private class LimitDelegate : AstDelegate<SfLimit, TContext>
    {
        private readonly SfDelegateProvider<TContext> owner;

        /// <summary>
        /// Takes the provider and the request in the same order as every other delegate constructor
        /// here.
        /// </summary>
        public LimitDelegate(SfDelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SfLimit node, TContext ctx) =>
            owner.VisitLimit(node, ctx);

        protected override void BeforeChildren(SfLimit node, TContext ctx) =>
            owner.BeforeChildrenLimit(node, ctx);

        protected override void AfterChildren(SfLimit node, TContext ctx) =>
            owner.AfterChildrenLimit(node, ctx);
            
        protected override void EnterNode(SfLimit node, TContext ctx) =>
            owner.EnterNodeLimit(node, ctx);
            
        protected override void ExitNode(SfLimit node, TContext ctx) =>
            owner.ExitNodeLimit(node, ctx);
    }

    /// <summary>
    /// Delegate for SfNestedQuerySyntax nodes. It forwards to the NestedQuerySyntax handlers, which
    /// are a separate set from the QuerySyntax handlers used by QuerySyntaxDelegate.
    /// </summary>
    private class NestedQuerySyntaxDelegate : AstDelegate<SfNestedQuerySyntax, TContext>
    {
        private readonly SfDelegateProvider<TContext> owner;

        public NestedQuerySyntaxDelegate(SfDelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The node is passed as SfNestedQuerySyntax, so the call binds to the NestedQuerySyntax
        /// handler and not to the one used for SfQuerySyntax.
        /// </summary>
        protected override void Visit(SfNestedQuerySyntax node, TContext ctx) =>
            owner.VisitNestedQuerySyntax(node, ctx);

        protected override void BeforeChildren(SfNestedQuerySyntax node, TContext ctx) =>
            owner.BeforeChildrenNestedQuerySyntax(node, ctx);

        protected override void AfterChildren(SfNestedQuerySyntax node, TContext ctx) =>
            owner.AfterChildrenNestedQuerySyntax(node, ctx);
            
        protected override void EnterNode(SfNestedQuerySyntax node, TContext ctx) =>
            owner.EnterNodeNestedQuerySyntax(node, ctx);
            
        protected override void ExitNode(SfNestedQuerySyntax node, TContext ctx) =>
            owner.ExitNodeNestedQuerySyntax(node, ctx);
    }

    /// <summary>
    /// Delegate for SfOffset nodes. Each hook forwards uncast to the matching Offset-named provider
    /// method.
    /// </summary>
    private class OffsetDelegate : AstDelegate<SfOffset, TContext>
    {
        private readonly SfDelegateProvider<TContext> owner;

        public OffsetDelegate(SfDelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The same node and context reach VisitOffset as arrived here.
        /// </summary>
        protected override void Visit(SfOffset node, TContext ctx) =>
            owner.VisitOffset(node, ctx);

        protected override void BeforeChildren(SfOffset node, TContext ctx) =>
            owner.BeforeChildrenOffset(node, ctx);

        protected override void AfterChildren(SfOffset node, TContext ctx) =>
            owner.AfterChildrenOffset(node, ctx);
            
        protected override void EnterNode(SfOffset node, TContext ctx) =>
            owner.EnterNodeOffset(node, ctx);
            
        protected override void ExitNode(SfOffset node, TContext ctx) =>
            owner.ExitNodeOffset(node, ctx);
    }

    /// <summary>
    /// Delegate for SfQuerySyntax nodes, forwarding to the QuerySyntax-named handlers without a
    /// cast.
    /// </summary>
    private class QuerySyntaxDelegate : AstDelegate<SfQuerySyntax, TContext>
    {
        private readonly SfDelegateProvider<TContext> owner;

        /// <summary>
        /// Binds the delegate to its provider; the request is consumed by the AstDelegate base.
        /// </summary>
        public QuerySyntaxDelegate(SfDelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SfQuerySyntax node, TContext ctx) =>
            owner.VisitQuerySyntax(node, ctx);

        protected override void BeforeChildren(SfQuerySyntax node, TContext ctx) =>
            owner.BeforeChildrenQuerySyntax(node, ctx);

        protected override void AfterChildren(SfQuerySyntax node, TContext ctx) =>
            owner.AfterChildrenQuerySyntax(node, ctx);
            
        protected override void EnterNode(SfQuerySyntax node, TContext ctx) =>
            owner.EnterNodeQuerySyntax(node, ctx);
            
        protected override void ExitNode(SfQuerySyntax node, TContext ctx) =>
            owner.ExitNodeQuerySyntax(node, ctx);
    }

    /// <summary>
    /// Delegate for SfSelectBody nodes. Like the pivot operation delegate, it casts each node to
    /// the ANSI SqlSelectBody before forwarding.
    /// </summary>
    private class SelectBodyDelegate : AstDelegate<SfSelectBody, TContext>
    {
        private readonly SfDelegateProvider<TContext> owner;

        public SelectBodyDelegate(SfDelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The cast makes the call bind to the provider method that takes SqlSelectBody. A node
        /// that is not a SqlSelectBody at runtime would throw InvalidCastException here.
        /// </summary>
        protected override void Visit(SfSelectBody node, TContext ctx) =>
            owner.VisitSelectBody((SqlSelectBody)node, ctx);

        protected override void BeforeChildren(SfSelectBody node, TContext ctx) =>
            owner.BeforeChildrenSelectBody((SqlSelectBody)node, ctx);

        protected override void AfterChildren(SfSelectBody node, TContext ctx) =>
            owner.AfterChildrenSelectBody((SqlSelectBody)node, ctx);
            
        /// <summary>
        /// EnterNode and ExitNode repeat the cast, so all five hooks reach the same
        /// SqlSelectBody-typed handlers.
        /// </summary>
        protected override void EnterNode(SfSelectBody node, TContext ctx) =>
            owner.EnterNodeSelectBody((SqlSelectBody)node, ctx);
            
        protected override void ExitNode(SfSelectBody node, TContext ctx) =>
            owner.ExitNodeSelectBody((SqlSelectBody)node, ctx);
    }

    /// <summary>
    /// Delegate for SfTop nodes. Each hook forwards uncast to the Top-named provider method.
    /// </summary>
    private class TopDelegate : AstDelegate<SfTop, TContext>
    {
        private readonly SfDelegateProvider<TContext> owner;

        public TopDelegate(SfDelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The hook adds no logic, so changing how SfTop is handled means changing the provider's
        /// Top methods, not this class.
        /// </summary>
        protected override void Visit(SfTop node, TContext ctx) =>
            owner.VisitTop(node, ctx);

        protected override void BeforeChildren(SfTop node, TContext ctx) =>
            owner.BeforeChildrenTop(node, ctx);

        protected override void AfterChildren(SfTop node, TContext ctx) =>
            owner.AfterChildrenTop(node, ctx);
            
        protected override void EnterNode(SfTop node, TContext ctx) =>
            owner.EnterNodeTop(node, ctx);
            
        protected override void ExitNode(SfTop node, TContext ctx) =>
            owner.ExitNodeTop(node, ctx);
    }

    /// <summary>
    /// Delegate for SfViewQuerySyntax nodes. It forwards to the ViewQuerySyntax handlers, which are
    /// distinct from the QuerySyntax and NestedQuerySyntax ones.
    /// </summary>
    private class ViewQuerySyntaxDelegate : AstDelegate<SfViewQuerySyntax, TContext>
    {
        private readonly SfDelegateProvider<TContext> owner;

        /// <summary>
        /// Binds the delegate to a single provider instance; the request goes to the base.
        /// </summary>
        public ViewQuerySyntaxDelegate(SfDelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SfViewQuerySyntax node, TContext ctx) =>
            owner.VisitViewQuerySyntax(node, ctx);

        protected override void BeforeChildren(SfViewQuerySyntax node, TContext ctx) =>
            owner.BeforeChildrenViewQuerySyntax(node, ctx);

        protected override void AfterChildren(SfViewQuerySyntax node, TContext ctx) =>
            owner.AfterChildrenViewQuerySyntax(node, ctx);
            
        protected override void EnterNode(SfViewQuerySyntax node, TContext ctx) =>
            owner.EnterNodeViewQuerySyntax(node, ctx);
            
        protected override void ExitNode(SfViewQuerySyntax node, TContext ctx) =>
            owner.ExitNodeViewQuerySyntax(node, ctx);
    }

    /// <summary>
    /// Delegate for SfWithManagedAccess nodes, forwarding every hook to the WithManagedAccess-named
    /// provider methods.
    /// </summary>
    private class WithManagedAccessDelegate : AstDelegate<SfWithManagedAccess, TContext>
    {
        private readonly SfDelegateProvider<TContext> owner;

        public WithManagedAccessDelegate(SfDelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The node type is kept as SfWithManagedAccess, so the call binds to the handler accepting
        /// that type.
        /// </summary>
        protected override void Visit(SfWithManagedAccess node, TContext ctx) =>
            owner.VisitWithManagedAccess(node, ctx);

        protected override void BeforeChildren(SfWithManagedAccess node, TContext ctx) =>
            owner.BeforeChildrenWithManagedAccess(node, ctx);

        protected override void AfterChildren(SfWithManagedAccess node, TContext ctx) =>
            owner.AfterChildrenWithManagedAccess(node, ctx);
            
        protected override void EnterNode(SfWithManagedAccess node, TContext ctx) =>
            owner.EnterNodeWithManagedAccess(node, ctx);
            
        protected override void ExitNode(SfWithManagedAccess node, TContext ctx) =>
            owner.ExitNodeWithManagedAccess(node, ctx);
    }

    /// <summary>
    /// Delegate for SfScriptingBlock nodes. Each of the five hooks maps to the ScriptingBlock-named
    /// provider method.
    /// </summary>
    private class ScriptingBlockDelegate : AstDelegate<SfScriptingBlock, TContext>
    {
        private readonly SfDelegateProvider<TContext> owner;

        public ScriptingBlockDelegate(SfDelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// This only forwards the call; anything the provider does with the block's contents
        /// happens in VisitScriptingBlock, not here.
        /// </summary>
        protected override void Visit(SfScriptingBlock node, TContext ctx) =>
            owner.VisitScriptingBlock(node, ctx);

        protected override void BeforeChildren(SfScriptingBlock node, TContext ctx) =>
            owner.BeforeChildrenScriptingBlock(node, ctx);

        protected override void AfterChildren(SfScriptingBlock node, TContext ctx) =>
            owner.AfterChildrenScriptingBlock(node, ctx);
            
        protected override void EnterNode(SfScriptingBlock node, TContext ctx) =>
            owner.EnterNodeScriptingBlock(node, ctx);
            
        protected override void ExitNode(SfScriptingBlock node, TContext ctx) =>
            owner.ExitNodeScriptingBlock(node, ctx);
    }

    /// <summary>
    /// Delegate for SfAssignStat nodes, forwarding uncast to the AssignStat handlers.
    /// </summary>
    private class AssignStatDelegate : AstDelegate<SfAssignStat, TContext>
    {
        private readonly SfDelegateProvider<TContext> owner;

        /// <summary>
        /// The constructor follows the shared pattern: it stores the provider and passes the
        /// request to the base.
        /// </summary>
        public AssignStatDelegate(SfDelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SfAssignStat node, TContext ctx) =>
            owner.VisitAssignStat(node, ctx);

        protected override void BeforeChildren(SfAssignStat node, TContext ctx) =>
            owner.BeforeChildrenAssignStat(node, ctx);

        protected override void AfterChildren(SfAssignStat node, TContext ctx) =>
            owner.AfterChildrenAssignStat(node, ctx);
            
        protected override void EnterNode(SfAssignStat node, TContext ctx) =>
            owner.EnterNodeAssignStat(node, ctx);
            
        protected override void ExitNode(SfAssignStat node, TContext ctx) =>
            owner.ExitNodeAssignStat(node, ctx);
    }

    /// <summary>
    /// Delegate for SfAsStringBody nodes, forwarding every hook to the AsStringBody-named provider
    /// methods.
    /// </summary>
    private class AsStringBodyDelegate : AstDelegate<SfAsStringBody, TContext>
    {
        private readonly SfDelegateProvider<TContext> owner;

        public AsStringBodyDelegate(SfDelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The node and ctx are passed along unchanged; the hook returns nothing.
        /// </summary>
        protected override void Visit(SfAsStringBody node, TContext ctx) =>
            owner.VisitAsStringBody(node, ctx);

        protected override void BeforeChildren(SfAsStringBody node, TContext ctx) =>
            owner.BeforeChildrenAsStringBody(node, ctx);

        protected override void AfterChildren(SfAsStringBody node, TContext ctx) =>
            owner.AfterChildrenAsStringBody(node, ctx);
            
        protected override void EnterNode(SfAsStringBody node, TContext ctx) =>
            owner.EnterNodeAsStringBody(node, ctx);
            
        protected override void ExitNode(SfAsStringBody node, TContext ctx) =>
            owner.ExitNodeAsStringBody(node, ctx);
    }

    /// <summary>
    /// Delegate for SfAtName nodes. Each hook forwards uncast to the AtName-named provider method.
    /// </summary>
    private class AtNameDelegate : AstDelegate<SfAtName, TContext>
    {
        private readonly SfDelegateProvider<TContext> owner;

        /// <summary>
        /// Stores the provider used by all five hooks; the request is handled by the base.
        /// </summary>
        public AtNameDelegate(SfDelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SfAtName node, TContext ctx) =>
            owner.VisitAtName(node, ctx);

        protected override void BeforeChildren(SfAtName node, TContext ctx) =>
            owner.BeforeChildrenAtName(node, ctx);

        protected override void AfterChildren(SfAtName node, TContext ctx) =>
            owner.AfterChildrenAtName(node, ctx);
            
        protected override void EnterNode(SfAtName node, TContext ctx) =>
            owner.EnterNodeAtName(node, ctx);
            
        protected override void ExitNode(SfAtName node, TContext ctx) =>
            owner.ExitNodeAtName(node, ctx);
    }

    /// <summary>
    /// Delegate for SfBegin nodes, forwarding each hook to the Begin-named provider methods.
    /// </summary>
    private class BeginDelegate : AstDelegate<SfBegin, TContext>
    {
        private readonly SfDelegateProvider<TContext> owner;

        public BeginDelegate(SfDelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// VisitBegin gets the node typed as SfBegin, with no conversion.
        /// </summary>
        protected override void Visit(SfBegin node, TContext ctx) =>
            owner.VisitBegin(node, ctx);

        protected override void BeforeChildren(SfBegin node, TContext ctx) =>
            owner.BeforeChildrenBegin(node, ctx);

        protected override void AfterChildren(SfBegin node, TContext ctx) =>
            owner.AfterChildrenBegin(node, ctx);
            
        protected override void EnterNode(SfBegin node, TContext ctx) =>
            owner.EnterNodeBegin(node, ctx);
            
        protected override void ExitNode(SfBegin node, TContext ctx) =>
            owner.ExitNodeBegin(node, ctx);
    }

    /// <summary>
    /// Delegate for SfCaller nodes, forwarding every hook to the Caller-named provider methods
    /// without a cast.
    /// </summary>
    private class CallerDelegate : AstDelegate<SfCaller, TContext>
    {
        private readonly SfDelegateProvider<TContext> owner;

        public CallerDelegate(SfDelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// This only forwards the call; the Caller handlers on the provider decide what the hook
        /// does.
        /// </summary>
        protected override void Visit(SfCaller node, TContext ctx) =>
            owner.VisitCaller(node, ctx);

        protected override void BeforeChildren(SfCaller node, TContext ctx) =>
            owner.BeforeChildrenCaller(node, ctx);

        protected override void AfterChildren(SfCaller node, TContext ctx) =>
            owner.AfterChildrenCaller(node, ctx);
            
        protected override void EnterNode(SfCaller node, TContext ctx) =>
            owner.EnterNodeCaller(node, ctx);
            
        protected override void ExitNode(SfCaller node, TContext ctx) =>
            owner.ExitNodeCaller(node, ctx);
    }

    /// <summary>
    /// Delegate for SfOwner nodes. The field named owner still holds the provider; the SfOwner
    /// being visited arrives only as the node parameter.
    /// </summary>
    private class OwnerDelegate : AstDelegate<SfOwner, TContext>
    {
        /// <summary>
        /// Holds the provider, not an SfOwner node. The hooks call methods on this field and pass
        /// the SfOwner node as the argument, so the two should not be swapped when editing.
        /// </summary>
        private readonly SfDelegateProvider<TContext> owner;

        public OwnerDelegate(SfDelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Reads as owner.VisitOwner(node): the provider's VisitOwner method is called with the
        /// SfOwner node.
        /// </summary>
        protected override void Visit(SfOwner node, TContext ctx) =>
            owner.VisitOwner(node, ctx);

        protected override void BeforeChildren(SfOwner node, TContext ctx) =>
            owner.BeforeChildrenOwner(node, ctx);

        protected override void AfterChildren(SfOwner node, TContext ctx) =>
            owner.AfterChildrenOwner(node, ctx);
            
        protected override void EnterNode(SfOwner node, TContext ctx) =>
            owner.EnterNodeOwner(node, ctx);
            
        protected override void ExitNode(SfOwner node, TContext ctx) =>
            owner.ExitNodeOwner(node, ctx);
    }

    /// <summary>
    /// Delegate for SfCloneStatement nodes, forwarding every hook uncast to the
    /// CloneStatement-named provider methods.
    /// </summary>
    private class CloneStatementDelegate : AstDelegate<SfCloneStatement, TContext>
    {
        private readonly SfDelegateProvider<TContext> owner;

        /// <summary>
        /// Binds the delegate to its provider and hands the request to the base.
        /// </summary>
        public CloneStatementDelegate(SfDelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SfCloneStatement node, TContext ctx) =>
            owner.VisitCloneStatement(node, ctx);

        protected override void BeforeChildren(SfCloneStatement node, TContext ctx) =>
            owner.BeforeChildrenCloneStatement(node, ctx);

        protected override void AfterChildren(SfCloneStatement node, TContext ctx) =>
            owner.AfterChildrenCloneStatement(node, ctx);
            
        protected override void EnterNode(SfCloneStatement node, TContext ctx) =>
            owner.EnterNodeCloneStatement(node, ctx);
            
        protected override void ExitNode(SfCloneStatement node, TContext ctx) =>
            owner.ExitNodeCloneStatement(node, ctx);
    }

    /// <summary>
    /// Delegate for SfColonAssign nodes. It forwards to the ColonAssign handlers, which are
    /// separate from the AssignStat handlers used by AssignStatDelegate.
    /// </summary>
    private class ColonAssignDelegate : AstDelegate<SfColonAssign, TContext>
    {
        private readonly SfDelegateProvider<TContext> owner;

        public ColonAssignDelegate(SfDelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The node stays typed as SfColonAssign, so the call reaches the ColonAssign handler.
        /// </summary>
        protected override void Visit(SfColonAssign node, TContext ctx) =>
            owner.VisitColonAssign(node, ctx);

        protected override void BeforeChildren(SfColonAssign node, TContext ctx) =>
            owner.BeforeChildrenColonAssign(node, ctx);

        protected override void AfterChildren(SfColonAssign node, TContext ctx) =>
            owner.AfterChildrenColonAssign(node, ctx);
            
        protected override void EnterNode(SfColonAssign node, TContext ctx) =>
            owner.EnterNodeColonAssign(node, ctx);
            
        protected override void ExitNode(SfColonAssign node, TContext ctx) =>
            owner.ExitNodeColonAssign(node, ctx);
    }

    /// <summary>
    /// Delegate for SfCommentOn nodes. Each hook casts the node to the ANSI SqlCommentOn before
    /// forwarding, as the pivot operation and select body delegates do.
    /// </summary>
    private class CommentOnDelegate : AstDelegate<SfCommentOn, TContext>
    {
        private readonly SfDelegateProvider<TContext> owner;

        public CommentOnDelegate(SfDelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The cast makes the call bind to the provider method that takes SqlCommentOn. A node that
        /// is not a SqlCommentOn at runtime would throw InvalidCastException here.
        /// </summary>
        protected override void Visit(SfCommentOn node, TContext ctx) =>
            owner.VisitCommentOn((SqlCommentOn)node, ctx);

        protected override void BeforeChildren(SfCommentOn node, TContext ctx) =>
            owner.BeforeChildrenCommentOn((SqlCommentOn)node, ctx);

        protected override void AfterChildren(SfCommentOn node, TContext ctx) =>
            owner.AfterChildrenCommentOn((SqlCommentOn)node, ctx);
            
        /// <summary>
        /// EnterNode and ExitNode repeat the cast, so all five hooks reach the SqlCommentOn-typed
        /// handlers.
        /// </summary>
        protected override void EnterNode(SfCommentOn node, TContext ctx) =>
            owner.EnterNodeCommentOn((SqlCommentOn)node, ctx);
            
        protected override void ExitNode(SfCommentOn node, TContext ctx) =>
            owner.ExitNodeCommentOn((SqlCommentOn)node, ctx);
    }

    /// <summary>
    /// Delegate for SfCommentOnDynamicTable nodes. Unlike CommentOnDelegate, it applies no cast and
    /// forwards to its own CommentOnDynamicTable handlers.
    /// </summary>
    private class CommentOnDynamicTableDelegate : AstDelegate<SfCommentOnDynamicTable, TContext>
    {
        private readonly SfDelegateProvider<TContext> owner;

        public CommentOnDynamicTableDelegate(SfDelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Keeps the SfCommentOnDynamicTable type, so the call binds to VisitCommentOnDynamicTable
        /// and not to the SqlCommentOn-typed handler used for SfCommentOn.
        /// </summary>
        protected override void Visit(SfCommentOnDynamicTable node, TContext ctx) =>
            owner.VisitCommentOnDynamicTable(node, ctx);

        protected override void BeforeChildren(SfCommentOnDynamicTable node, TContext ctx) =>
            owner.BeforeChildrenCommentOnDynamicTable(node, ctx);

        protected override void AfterChildren(SfCommentOnDynamicTable node, TContext ctx) =>
            owner.AfterChildrenCommentOnDynamicTable(node, ctx);
            
        protected override void EnterNode(SfCommentOnDynamicTable node, TContext ctx) =>
            owner.EnterNodeCommentOnDynamicTable(node, ctx);
            
        protected override void ExitNode(SfCommentOnDynamicTable node, TContext ctx) =>
            owner.ExitNodeCommentOnDynamicTable(node, ctx);
    }

    /// <summary>
    /// Delegate for SfCommit nodes. Each of the five hooks forwards uncast to the Commit-named
    /// provider method.
    /// </summary>
    private class CommitDelegate : AstDelegate<SfCommit, TContext>
    {
        private readonly SfDelegateProvider<TContext> owner;

        /// <summary>
        /// Stores the provider and passes the request to the AstDelegate base, the same shape as
        /// every other constructor here.
        /// </summary>
        public CommitDelegate(SfDelegateProvider<TContext> owner,
            VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The node and ctx reach VisitCommit unchanged; the hook returns nothing.
        /// </summary>
        protected override void Visit(SfCommit node, TContext ctx) =>
            owner.VisitCommit(node, ctx);

        protected override void BeforeChildren(SfCommit node, TContext ctx) =>
            owner.BeforeChildrenCommit(node, ctx);

        protected override void AfterChildren(SfCommit node, TContext ctx) =>
            owner.AfterChildrenCommit(node, ctx);
            
        protected override void EnterNode(SfCommit node, TContext ctx) =>
            owner.EnterNodeCommit(node, ctx);
            
        protected override void ExitNode(SfCommit node, TContext ctx) =>
            owner.ExitNodeCommit(node, ctx);
    }

}
