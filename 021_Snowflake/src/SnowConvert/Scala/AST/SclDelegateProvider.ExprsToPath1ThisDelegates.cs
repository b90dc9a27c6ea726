/*
 * These nested classes connect each of a set of Scala syntax node types to the provider's per-type
 * hook methods. Each class derives from AstDelegate for one node type. Most of them override
 * Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode, and each override passes the node
 * and the TContext value straight to the owning SclDelegateProvider method whose name joins the
 * hook name and the node type name. The delegates keep no logic of their own. The only state they
 * set here is the owner reference, fixed in the constructor next to the VisitorRequest given to
 * the base class. When and in what order the hooks fire is decided by AstDelegate and its callers,
 * so changing behaviour for a node type means changing the matching provider method, not the
 * delegate.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Snowflake.SnowConvert.Scala.AST;

public abstract partial class SclDelegateProvider<TContext> : DelegateProviderBase<TContext>
{
    private partial class ExprsDelegate : AstDelegate<SclExprs, TContext>
    {
        /// <summary>
        /// Gives request to the AstDelegate base and stores the provider, so every SclExprs hook
        /// below can reach the provider's Exprs methods. The owner argument is not checked for
        /// null; a null owner only shows up as a NullReferenceException when the first hook is
        /// forwarded.
        /// </summary>
        public ExprsDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        /// <summary>
        /// Passes the node and context on exactly as received, with no filtering or extra
        /// arguments, so the effect of this hook is whatever VisitExprs does, including any
        /// exception it throws.
        /// </summary>
        protected override void Visit(SclExprs node, TContext ctx)
        {
            owner.VisitExprs(node, ctx);
        }
        /// <summary>
        /// Each hook has its own provider method, so the provider can tell which hook fired for an
        /// SclExprs node only by which method is called.
        /// </summary>
        protected override void BeforeChildren(SclExprs node, TContext ctx)
        {
            owner.BeforeChildrenExprs(node, ctx);
        }
        /// <summary>
        /// ctx is passed by value. If TContext is a struct, AfterChildrenExprs gets a copy, and
        /// changes it makes to that copy do not reach whoever called this hook.
        /// </summary>
        protected override void AfterChildren(SclExprs node, TContext ctx)
        {
            owner.AfterChildrenExprs(node, ctx);
        }
        /// <summary>
        /// No try or catch wraps any forward here, so an exception from EnterNodeExprs passes
        /// straight back through the delegate to its caller.
        /// </summary>
        protected override void EnterNode(SclExprs node, TContext ctx)
        {
            owner.EnterNodeExprs(node, ctx);
        }
        /// <summary>
        /// The last of the five SclExprs hooks, forwarded the same way as the others, with nothing
        /// done before or after the call.
        /// </summary>
        protected override void ExitNode(SclExprs node, TContext ctx)
        {
            owner.ExitNodeExprs(node, ctx);
        }
    }

    /// <summary>
    /// Binds SclGenerator nodes to the provider's Generator methods. Because it is nested inside
    /// the provider, it can call those methods whatever their access level.
    /// </summary>
    private class GeneratorDelegate : AstDelegate<SclGenerator, TContext>
    {
        /// <summary>
        /// Readonly and assigned only in the constructor, so a delegate stays bound to the same
        /// provider for its whole lifetime.
        /// </summary>
        readonly SclDelegateProvider<TContext> owner;
        /// <summary>
        /// The request goes unchanged to the base constructor, and the provider is stored without a
        /// null check.
        /// </summary>
        public GeneratorDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        /// <summary>
        /// The SclGenerator node is forwarded as the concrete type that AstDelegate was closed
        /// over, so VisitGenerator needs no cast.
        /// </summary>
        protected override void Visit(SclGenerator node, TContext ctx)
        {
            owner.VisitGenerator(node, ctx);
        }
        /// <summary>
        /// BeforeChildrenGenerator receives the same node and ctx that reached this override, with
        /// nothing added.
        /// </summary>
        protected override void BeforeChildren(SclGenerator node, TContext ctx)
        {
            owner.BeforeChildrenGenerator(node, ctx);
        }
        /// <summary>
        /// AfterChildrenGenerator is a separate provider method from BeforeChildrenGenerator, so
        /// the provider can handle the two hooks differently.
        /// </summary>
        protected override void AfterChildren(SclGenerator node, TContext ctx)
        {
            owner.AfterChildrenGenerator(node, ctx);
        }
        /// <summary>
        /// Returns nothing; any result of EnterNodeGenerator has to travel through ctx or through
        /// the provider's own state.
        /// </summary>
        protected override void EnterNode(SclGenerator node, TContext ctx)
        {
            owner.EnterNodeGenerator(node, ctx);
        }
        /// <summary>
        /// Forwards ExitNode for SclGenerator, the last of the five hooks this class overrides.
        /// </summary>
        protected override void ExitNode(SclGenerator node, TContext ctx)
        {
            owner.ExitNodeGenerator(node, ctx);
        }
    }

    /// <summary>
    /// Connects SclGuard nodes to the provider's Guard methods, using the same five-hook forwarding
    /// pattern as the other delegates here.
    /// </summary>
    private class GuardDelegate : AstDelegate<SclGuard, TContext>
    {
        /// <summary>
        /// Holds the provider that every SclGuard hook is sent to; it is never reassigned after
        /// construction.
        /// </summary>
        readonly SclDelegateProvider<TContext> owner;
        /// <summary>
        /// The request is only passed to AstDelegate. This class never reads it.
        /// </summary>
        public GuardDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        /// <summary>
        /// VisitGuard gets the node and ctx exactly as received.
        /// </summary>
        protected override void Visit(SclGuard node, TContext ctx)
        {
            owner.VisitGuard(node, ctx);
        }
        /// <summary>
        /// Maps BeforeChildren to BeforeChildrenGuard, one provider method per hook.
        /// </summary>
        protected override void BeforeChildren(SclGuard node, TContext ctx)
        {
            owner.BeforeChildrenGuard(node, ctx);
        }
        /// <summary>
        /// Maps AfterChildren to AfterChildrenGuard; any exception it throws is not caught here.
        /// </summary>
        protected override void AfterChildren(SclGuard node, TContext ctx)
        {
            owner.AfterChildrenGuard(node, ctx);
        }
        /// <summary>
        /// Maps EnterNode to EnterNodeGuard.
        /// </summary>
        protected override void EnterNode(SclGuard node, TContext ctx)
        {
            owner.EnterNodeGuard(node, ctx);
        }
        /// <summary>
        /// Maps ExitNode to ExitNodeGuard, with no work before or after the call.
        /// </summary>
        protected override void ExitNode(SclGuard node, TContext ctx)
        {
            owner.ExitNodeGuard(node, ctx);
        }
    }

    /// <summary>
    /// Connects SclPostfixExpr nodes to the provider's PostfixExpr methods.
    /// </summary>
    private class PostfixExprDelegate : AstDelegate<SclPostfixExpr, TContext>
    {
        /// <summary>
        /// The provider reference used by all five PostfixExpr forwards below.
        /// </summary>
        readonly SclDelegateProvider<TContext> owner;
        /// <summary>
        /// Stores owner as given; a null value only fails later, when a hook is forwarded.
        /// </summary>
        public PostfixExprDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        /// <summary>
        /// Forwards Visit to VisitPostfixExpr with the same node and context.
        /// </summary>
        protected override void Visit(SclPostfixExpr node, TContext ctx)
        {
            owner.VisitPostfixExpr(node, ctx);
        }
        /// <summary>
        /// If TContext is a reference type, BeforeChildrenPostfixExpr sees the same context object
        /// the caller holds, so changes it makes are visible afterwards.
        /// </summary>
        protected override void BeforeChildren(SclPostfixExpr node, TContext ctx)
        {
            owner.BeforeChildrenPostfixExpr(node, ctx);
        }
        /// <summary>
        /// Forwards AfterChildren to AfterChildrenPostfixExpr.
        /// </summary>
        protected override void AfterChildren(SclPostfixExpr node, TContext ctx)
        {
            owner.AfterChildrenPostfixExpr(node, ctx);
        }
        /// <summary>
        /// Forwards EnterNode to EnterNodePostfixExpr.
        /// </summary>
        protected override void EnterNode(SclPostfixExpr node, TContext ctx)
        {
            owner.EnterNodePostfixExpr(node, ctx);
        }
        /// <summary>
        /// Forwards ExitNode to ExitNodePostfixExpr.
        /// </summary>
        protected override void ExitNode(SclPostfixExpr node, TContext ctx)
        {
            owner.ExitNodePostfixExpr(node, ctx);
        }
    }

    /// <summary>
    /// Connects SclSimpleExprDot nodes to the provider's SimpleExprDot methods.
    /// </summary>
    private class SimpleExprDotDelegate : AstDelegate<SclSimpleExprDot, TContext>
    {
        /// <summary>
        /// Set once and then only read by the forwarding overrides.
        /// </summary>
        readonly SclDelegateProvider<TContext> owner;
        /// <summary>
        /// The request goes to the base class, and owner is kept for the hooks.
        /// </summary>
        public SimpleExprDotDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        /// <summary>
        /// Forwards Visit to VisitSimpleExprDot unchanged.
        /// </summary>
        protected override void Visit(SclSimpleExprDot node, TContext ctx)
        {
            owner.VisitSimpleExprDot(node, ctx);
        }
        /// <summary>
        /// Forwards BeforeChildren to BeforeChildrenSimpleExprDot.
        /// </summary>
        protected override void BeforeChildren(SclSimpleExprDot node, TContext ctx)
        {
            owner.BeforeChildrenSimpleExprDot(node, ctx);
        }
        /// <summary>
        /// Forwards AfterChildren to AfterChildrenSimpleExprDot.
        /// </summary>
        protected override void AfterChildren(SclSimpleExprDot node, TContext ctx)
        {
            owner.AfterChildrenSimpleExprDot(node, ctx);
        }
        /// <summary>
        /// Forwards EnterNode to EnterNodeSimpleExprDot.
        /// </summary>
        protected override void EnterNode(SclSimpleExprDot node, TContext ctx)
        {
            owner.EnterNodeSimpleExprDot(node, ctx);
        }
        /// <summary>
        /// Forwards ExitNode to ExitNodeSimpleExprDot.
        /// </summary>
        protected override void ExitNode(SclSimpleExprDot node, TContext ctx)
        {
            owner.ExitNodeSimpleExprDot(node, ctx);
        }
    }

    /// <summary>
    /// Connects SclCallFunctionExpr nodes to the provider's CallFunctionExpr methods. Its members
    /// are indented differently from its neighbours, but its behaviour is the same.
    /// </summary>
    private class CallFunctionExprDelegate : AstDelegate<SclCallFunctionExpr, TContext>
{
    /// <summary>
    /// The provider that all CallFunctionExpr hooks are sent to.
    /// </summary>
    readonly SclDelegateProvider<TContext> owner;
    /// <summary>
    /// Hands request to AstDelegate and keeps owner.
    /// </summary>
    public CallFunctionExprDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
    {
        this.owner = owner;
    }
    /// <summary>
    /// Forwards Visit to VisitCallFunctionExpr.
    /// </summary>
    protected override void Visit(SclCallFunctionExpr node, TContext ctx)
    {
        owner.VisitCallFunctionExpr(node, ctx);
    }
    /// <summary>
    /// Forwards BeforeChildren to BeforeChildrenCallFunctionExpr.
    /// </summary>
    protected override void BeforeChildren(SclCallFunctionExpr node, TContext ctx)
    {
        owner.BeforeChildrenCallFunctionExpr(node, ctx);
    }
    /// <summary>
    /// Forwards AfterChildren to AfterChildrenCallFunctionExpr.
    /// </summary>
    protected override void AfterChildren(SclCallFunctionExpr node, TContext ctx)
    {
        owner.AfterChildrenCallFunctionExpr(node, ctx);
    }
    /// <summary>
    /// Forwards EnterNode to EnterNodeCallFunctionExpr.
    /// </summary>
    protected override void EnterNode(SclCallFunctionExpr node, TContext ctx)
    {
        owner.EnterNodeCallFunctionExpr(node, ctx);
    }
    /// <summary>
    /// Forwards ExitNode to ExitNodeCallFunctionExpr.
    /// </summary>
    protected override void ExitNode(SclCallFunctionExpr node, TContext ctx)
    {
        owner.ExitNodeCallFunctionExpr(node, ctx);
    }
    }

    /// <summary>
    /// Connects SclSimpleExpr nodes to the provider's SimpleExpr methods. This is a separate
    /// delegate from the SclSimpleExprDot one above, with its own set of provider methods.
    /// </summary>
    private class SimpleExprDelegate : AstDelegate<SclSimpleExpr, TContext>
    {
        /// <summary>
        /// Readonly reference to the provider, used by every hook below.
        /// </summary>
        readonly SclDelegateProvider<TContext> owner;
        /// <summary>
        /// Stores owner and passes request to the base constructor.
        /// </summary>
        public SimpleExprDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        /// <summary>
        /// Forwards Visit to VisitSimpleExpr.
        /// </summary>
        protected override void Visit(SclSimpleExpr node, TContext ctx)
        {
            owner.VisitSimpleExpr(node, ctx);
        }
        /// <summary>
        /// Forwards BeforeChildren to BeforeChildrenSimpleExpr.
        /// </summary>
        protected override void BeforeChildren(SclSimpleExpr node, TContext ctx)
        {
            owner.BeforeChildrenSimpleExpr(node, ctx);
        }
        /// <summary>
        /// Forwards AfterChildren to AfterChildrenSimpleExpr.
        /// </summary>
        protected override void AfterChildren(SclSimpleExpr node, TContext ctx)
        {
            owner.AfterChildrenSimpleExpr(node, ctx);
        }
        /// <summary>
        /// Forwards EnterNode to EnterNodeSimpleExpr.
        /// </summary>
        protected override void EnterNode(SclSimpleExpr node, TContext ctx)
        {
            owner.EnterNodeSimpleExpr(node, ctx);
        }
        /// <summary>
        /// Forwards ExitNode to ExitNodeSimpleExpr.
        /// </summary>
        protected override void ExitNode(SclSimpleExpr node, TContext ctx)
        {
            owner.ExitNodeSimpleExpr(node, ctx);
        }
    }

    /// <summary>
    /// Connects SclSingleExprBlockExpr nodes to the provider's SingleExprBlockExpr methods.
    /// </summary>
    private class SingleExprBlockExprDelegate : AstDelegate<SclSingleExprBlockExpr, TContext>
    {
        /// <summary>
        /// Fixed at construction and used only for forwarding.
        /// </summary>
        readonly SclDelegateProvider<TContext> owner;
        /// <summary>
        /// The request is for AstDelegate; owner is kept here.
        /// </summary>
        public SingleExprBlockExprDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        /// <summary>
        /// Forwards Visit to VisitSingleExprBlockExpr.
        /// </summary>
        protected override void Visit(SclSingleExprBlockExpr node, TContext ctx)
        {
            owner.VisitSingleExprBlockExpr(node, ctx);
        }
        /// <summary>
        /// Forwards BeforeChildren to BeforeChildrenSingleExprBlockExpr.
        /// </summary>
        protected override void BeforeChildren(SclSingleExprBlockExpr node, TContext ctx)
        {
            owner.BeforeChildrenSingleExprBlockExpr(node, ctx);
        }
        /// <summary>
        /// Forwards AfterChildren to AfterChildrenSingleExprBlockExpr.
        /// </summary>
        protected override void AfterChildren(SclSingleExprBlockExpr node, TContext ctx)
        {
            owner.AfterChildrenSingleExprBlockExpr(node, ctx);
        }
        /// <summary>
        /// Forwards EnterNode to EnterNodeSingleExprBlockExpr.
        /// </summary>
        protected override void EnterNode(SclSingleExprBlockExpr node, TContext ctx)
        {
            owner.EnterNodeSingleExprBlockExpr(node, ctx);
        }
        /// <summary>
        /// Forwards ExitNode to ExitNodeSingleExprBlockExpr.
        /// </summary>
        protected override void ExitNode(SclSingleExprBlockExpr node, TContext ctx)
        {
            owner.ExitNodeSingleExprBlockExpr(node, ctx);
        }
    }

    /// <summary>
    /// Connects SclSingleExprBraceExprLambda nodes to the provider's SingleExprBraceExprLambda
    /// methods.
    /// </summary>
    private class SingleExprBraceExprLambdaDelegate : AstDelegate<SclSingleExprBraceExprLambda, TContext>
    {
        /// <summary>
        /// The provider reference; it is not changed after the constructor.
        /// </summary>
        readonly SclDelegateProvider<TContext> owner;
        /// <summary>
        /// Passes request to the base and stores owner without checking it.
        /// </summary>
        public SingleExprBraceExprLambdaDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        /// <summary>
        /// Forwards Visit to VisitSingleExprBraceExprLambda.
        /// </summary>
        protected override void Visit(SclSingleExprBraceExprLambda node, TContext ctx)
        {
            owner.VisitSingleExprBraceExprLambda(node, ctx);
        }
        /// <summary>
        /// Forwards BeforeChildren to BeforeChildrenSingleExprBraceExprLambda.
        /// </summary>
        protected override void BeforeChildren(SclSingleExprBraceExprLambda node, TContext ctx)
        {
            owner.BeforeChildrenSingleExprBraceExprLambda(node, ctx);
        }
        /// <summary>
        /// Forwards AfterChildren to AfterChildrenSingleExprBraceExprLambda.
        /// </summary>
        protected override void AfterChildren(SclSingleExprBraceExprLambda node, TContext ctx)
        {
            owner.AfterChildrenSingleExprBraceExprLambda(node, ctx);
        }
        /// <summary>
        /// Forwards EnterNode to EnterNodeSingleExprBraceExprLambda.
        /// </summary>
        protected override void EnterNode(SclSingleExprBraceExprLambda node, TContext ctx)
        {
            owner.EnterNodeSingleExprBraceExprLambda(node, ctx);
        }
        /// <summary>
        /// Forwards ExitNode to ExitNodeSingleExprBraceExprLambda.
        /// </summary>
        protected override void ExitNode(SclSingleExprBraceExprLambda node, TContext ctx)
        {
            owner.ExitNodeSingleExprBraceExprLambda(node, ctx);
        }
    }

    /// <summary>
    /// Connects SclSingleExprLiteral nodes to the provider's SingleExprLiteral methods.
    /// </summary>
    private class SingleExprLiteralDelegate : AstDelegate<SclSingleExprLiteral, TContext>
    {
        /// <summary>
        /// Readonly provider reference shared by the five overrides below.
        /// </summary>
        readonly SclDelegateProvider<TContext> owner;
        /// <summary>
        /// Stores owner; request goes to AstDelegate.
        /// </summary>
        public SingleExprLiteralDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        /// <summary>
        /// Forwards Visit to VisitSingleExprLiteral.
        /// </summary>
        protected override void Visit(SclSingleExprLiteral node, TContext ctx)
        {
            owner.VisitSingleExprLiteral(node, ctx);
        }
        /// <summary>
        /// Forwards BeforeChildren to BeforeChildrenSingleExprLiteral.
        /// </summary>
        protected override void BeforeChildren(SclSingleExprLiteral node, TContext ctx)
        {
            owner.BeforeChildrenSingleExprLiteral(node, ctx);
        }
        /// <summary>
        /// Forwards AfterChildren to AfterChildrenSingleExprLiteral.
        /// </summary>
        protected override void AfterChildren(SclSingleExprLiteral node, TContext ctx)
        {
            owner.AfterChildrenSingleExprLiteral(node, ctx);
        }
        /// <summary>
        /// Forwards EnterNode to EnterNodeSingleExprLiteral.
        /// </summary>
        protected override void EnterNode(SclSingleExprLiteral node, TContext ctx)
        {
            owner.EnterNodeSingleExprLiteral(node, ctx);
        }
        /// <summary>
        /// Forwards ExitNode to ExitNodeSingleExprLiteral.
        /// </summary>
        protected override void ExitNode(SclSingleExprLiteral node, TContext ctx)
        {
            owner.ExitNodeSingleExprLiteral(node, ctx);
        }
    }

    /// <summary>
    /// Connects SclSingleExprParExprs nodes to the provider's SingleExprParExprs methods.
    /// </summary>
    private class SingleExprParExprsDelegate : AstDelegate<SclSingleExprParExprs, TContext>
    {
        /// <summary>
        /// The provider that receives every SingleExprParExprs hook.
        /// </summary>
        readonly SclDelegateProvider<TContext> owner;
        /// <summary>
        /// Hands request to the base class and keeps owner.
        /// </summary>
        public SingleExprParExprsDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        /// <summary>
        /// Forwards Visit to VisitSingleExprParExprs.
        /// </summary>
        protected override void Visit(SclSingleExprParExprs node, TContext ctx)
        {
            owner.VisitSingleExprParExprs(node, ctx);
        }
        /// <summary>
        /// Forwards BeforeChildren to BeforeChildrenSingleExprParExprs.
        /// </summary>
        protected override void BeforeChildren(SclSingleExprParExprs node, TContext ctx)
        {
            owner.BeforeChildrenSingleExprParExprs(node, ctx);
        }
        /// <summary>
        /// Forwards AfterChildren to AfterChildrenSingleExprParExprs.
        /// </summary>
        protected override void AfterChildren(SclSingleExprParExprs node, TContext ctx)
        {
            owner.AfterChildrenSingleExprParExprs(node, ctx);
        }
        /// <summary>
        /// Forwards EnterNode to EnterNodeSingleExprParExprs.
        /// </summary>
        protected override void EnterNode(SclSingleExprParExprs node, TContext ctx)
        {
            owner.EnterNodeSingleExprParExprs(node, ctx);
        }
        /// <summary>
        /// Forwards ExitNode to ExitNodeSingleExprParExprs.
        /// </summary>
        protected override void ExitNode(SclSingleExprParExprs node, TContext ctx)
        {
            owner.ExitNodeSingleExprParExprs(node, ctx);
        }
    }

    /// <summary>
    /// Connects SclSingleExprPath nodes to the provider's SingleExprPath methods.
    /// </summary>
    private class SingleExprPathDelegate : AstDelegate<SclSingleExprPath, TContext>
    {
        /// <summary>
        /// Set once in the constructor.
        /// </summary>
        readonly SclDelegateProvider<TContext> owner;
        /// <summary>
        /// Stores owner; request goes to AstDelegate.
        /// </summary>
        public SingleExprPathDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        /// <summary>
        /// Forwards Visit to VisitSingleExprPath.
        /// </summary>
        protected override void Visit(SclSingleExprPath node, TContext ctx)
        {
            owner.VisitSingleExprPath(node, ctx);
        }
        /// <summary>
        /// Forwards BeforeChildren to BeforeChildrenSingleExprPath.
        /// </summary>
        protected override void BeforeChildren(SclSingleExprPath node, TContext ctx)
        {
            owner.BeforeChildrenSingleExprPath(node, ctx);
        }
        /// <summary>
        /// Forwards AfterChildren to AfterChildrenSingleExprPath.
        /// </summary>
        protected override void AfterChildren(SclSingleExprPath node, TContext ctx)
        {
            owner.AfterChildrenSingleExprPath(node, ctx);
        }
        /// <summary>
        /// Forwards EnterNode to EnterNodeSingleExprPath.
        /// </summary>
        protected override void EnterNode(SclSingleExprPath node, TContext ctx)
        {
            owner.EnterNodeSingleExprPath(node, ctx);
        }
        /// <summary>
        /// Forwards ExitNode to ExitNodeSingleExprPath.
        /// </summary>
        protected override void ExitNode(SclSingleExprPath node, TContext ctx)
        {
            owner.ExitNodeSingleExprPath(node, ctx);
        }
    }

    /// <summary>
    /// Connects SclSingleExprUnderscore nodes to the provider's SingleExprUnderscore methods. This
    /// is distinct from the SclTailExprUnderscore delegate further down.
    /// </summary>
    private class SingleExprUnderscoreDelegate : AstDelegate<SclSingleExprUnderscore, TContext>
    {
        /// <summary>
        /// Readonly provider reference.
        /// </summary>
        readonly SclDelegateProvider<TContext> owner;
        /// <summary>
        /// Passes request to the base and stores owner.
        /// </summary>
        public SingleExprUnderscoreDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        /// <summary>
        /// Forwards Visit to VisitSingleExprUnderscore.
        /// </summary>
        protected override void Visit(SclSingleExprUnderscore node, TContext ctx)
        {
            owner.VisitSingleExprUnderscore(node, ctx);
        }
        /// <summary>
        /// Forwards BeforeChildren to BeforeChildrenSingleExprUnderscore.
        /// </summary>
        protected override void BeforeChildren(SclSingleExprUnderscore node, TContext ctx)
        {
            owner.BeforeChildrenSingleExprUnderscore(node, ctx);
        }
        /// <summary>
        /// Forwards AfterChildren to AfterChildrenSingleExprUnderscore.
        /// </summary>
        protected override void AfterChildren(SclSingleExprUnderscore node, TContext ctx)
        {
            owner.AfterChildrenSingleExprUnderscore(node, ctx);
        }
        /// <summary>
        /// Forwards EnterNode to EnterNodeSingleExprUnderscore.
        /// </summary>
        protected override void EnterNode(SclSingleExprUnderscore node, TContext ctx)
        {
            owner.EnterNodeSingleExprUnderscore(node, ctx);
        }
        /// <summary>
        /// Forwards ExitNode to ExitNodeSingleExprUnderscore.
        /// </summary>
        protected override void ExitNode(SclSingleExprUnderscore node, TContext ctx)
        {
            owner.ExitNodeSingleExprUnderscore(node, ctx);
        }
    }

    /// <summary>
    /// Connects SclSingleSqlExpr nodes to the provider's SingleSqlExpr methods.
    /// </summary>
    private class SingleSqlExprDelegate : AstDelegate<SclSingleSqlExpr, TContext>
    {
        /// <summary>
        /// The provider used by the SingleSqlExpr forwards.
        /// </summary>
        readonly SclDelegateProvider<TContext> owner;
        /// <summary>
        /// Stores owner; request goes to AstDelegate.
        /// </summary>
        public SingleSqlExprDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        /// <summary>
        /// Forwards Visit to VisitSingleSqlExpr.
        /// </summary>
        protected override void Visit(SclSingleSqlExpr node, TContext ctx)
        {
            owner.VisitSingleSqlExpr(node, ctx);
        }
        /// <summary>
        /// Forwards BeforeChildren to BeforeChildrenSingleSqlExpr.
        /// </summary>
        protected override void BeforeChildren(SclSingleSqlExpr node, TContext ctx)
        {
            owner.BeforeChildrenSingleSqlExpr(node, ctx);
        }
        /// <summary>
        /// Forwards AfterChildren to AfterChildrenSingleSqlExpr.
        /// </summary>
        protected override void AfterChildren(SclSingleSqlExpr node, TContext ctx)
        {
            owner.AfterChildrenSingleSqlExpr(node, ctx);
        }
        /// <summary>
        /// Forwards EnterNode to EnterNodeSingleSqlExpr.
        /// </summary>
        protected override void EnterNode(SclSingleSqlExpr node, TContext ctx)
        {
            owner.EnterNodeSingleSqlExpr(node, ctx);
        }
        /// <summary>
        /// Forwards ExitNode to ExitNodeSingleSqlExpr.
        /// </summary>
        protected override void ExitNode(SclSingleSqlExpr node, TContext ctx)
        {
            owner.ExitNodeSingleSqlExpr(node, ctx);
        }
    }

    /// <summary>
    /// Connects SclSingleExprNew nodes to the provider's SingleExprNew methods. The two delegates
    /// that follow handle SclSingleExprNewClassTemplate and SclSingleExprNewTemplateBody, each with
    /// its own provider methods.
    /// </summary>
    private class SingleExprNewDelegate : AstDelegate<SclSingleExprNew, TContext>
    {
        /// <summary>
        /// Provider reference, fixed for the delegate's lifetime.
        /// </summary>
        readonly SclDelegateProvider<TContext> owner;
        /// <summary>
        /// Hands request to the base and keeps owner.
        /// </summary>
        public SingleExprNewDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        /// <summary>
        /// Forwards Visit to VisitSingleExprNew.
        /// </summary>
        protected override void Visit(SclSingleExprNew node, TContext ctx)
        {
            owner.VisitSingleExprNew(node, ctx);
        }
        /// <summary>
        /// Forwards BeforeChildren to BeforeChildrenSingleExprNew.
        /// </summary>
        protected override void BeforeChildren(SclSingleExprNew node, TContext ctx)
        {
            owner.BeforeChildrenSingleExprNew(node, ctx);
        }
        /// <summary>
        /// Forwards AfterChildren to AfterChildrenSingleExprNew.
        /// </summary>
        protected override void AfterChildren(SclSingleExprNew node, TContext ctx)
        {
            owner.AfterChildrenSingleExprNew(node, ctx);
        }
        /// <summary>
        /// Forwards EnterNode to EnterNodeSingleExprNew.
        /// </summary>
        protected override void EnterNode(SclSingleExprNew node, TContext ctx)
        {
            owner.EnterNodeSingleExprNew(node, ctx);
        }
        /// <summary>
        /// Forwards ExitNode to ExitNodeSingleExprNew.
        /// </summary>
        protected override void ExitNode(SclSingleExprNew node, TContext ctx)
        {
            owner.ExitNodeSingleExprNew(node, ctx);
        }
    }

    /// <summary>
    /// Connects SclSingleExprNewClassTemplate nodes to the provider's SingleExprNewClassTemplate
    /// methods.
    /// </summary>
    private class SingleExprNewClassTemplateDelegate : AstDelegate<SclSingleExprNewClassTemplate, TContext>
    {
        /// <summary>
        /// Readonly provider reference.
        /// </summary>
        readonly SclDelegateProvider<TContext> owner;
        /// <summary>
        /// Stores owner; request goes to AstDelegate.
        /// </summary>
        public SingleExprNewClassTemplateDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        /// <summary>
        /// Forwards Visit to VisitSingleExprNewClassTemplate.
        /// </summary>
        protected override void Visit(SclSingleExprNewClassTemplate node, TContext ctx)
        {
            owner.VisitSingleExprNewClassTemplate(node, ctx);
        }
        /// <summary>
        /// Forwards BeforeChildren to BeforeChildrenSingleExprNewClassTemplate.
        /// </summary>
        protected override void BeforeChildren(SclSingleExprNewClassTemplate node, TContext ctx)
        {
            owner.BeforeChildrenSingleExprNewClassTemplate(node, ctx);
        }
        /// <summary>
        /// Forwards AfterChildren to AfterChildrenSingleExprNewClassTemplate.
        /// </summary>
        protected override void AfterChildren(SclSingleExprNewClassTemplate node, TContext ctx)
        {
            owner.AfterChildrenSingleExprNewClassTemplate(node, ctx);
        }
        /// <summary>
        /// Forwards EnterNode to EnterNodeSingleExprNewClassTemplate.
        /// </summary>
        protected override void EnterNode(SclSingleExprNewClassTemplate node, TContext ctx)
        {
            owner.EnterNodeSingleExprNewClassTemplate(node, ctx);
        }
        /// <summary>
        /// Forwards ExitNode to ExitNodeSingleExprNewClassTemplate.
        /// </summary>
        protected override void ExitNode(SclSingleExprNewClassTemplate node, TContext ctx)
        {
            owner.ExitNodeSingleExprNewClassTemplate(node, ctx);
        }
    }

    /// <summary>
    /// Connects SclSingleExprNewTemplateBody nodes to the provider's SingleExprNewTemplateBody
    /// methods.
    /// </summary>
    private class SingleExprNewTemplateBodyDelegate : AstDelegate<SclSingleExprNewTemplateBody, TContext>
    {
        /// <summary>
        /// The provider that receives these hooks.
        /// </summary>
        readonly SclDelegateProvider<TContext> owner;
        /// <summary>
        /// Passes request to the base and stores owner.
        /// </summary>
        public SingleExprNewTemplateBodyDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        /// <summary>
        /// Forwards Visit to VisitSingleExprNewTemplateBody.
        /// </summary>
        protected override void Visit(SclSingleExprNewTemplateBody node, TContext ctx)
        {
            owner.VisitSingleExprNewTemplateBody(node, ctx);
        }
        /// <summary>
        /// Forwards BeforeChildren to BeforeChildrenSingleExprNewTemplateBody.
        /// </summary>
        protected override void BeforeChildren(SclSingleExprNewTemplateBody node, TContext ctx)
        {
            owner.BeforeChildrenSingleExprNewTemplateBody(node, ctx);
        }
        /// <summary>
        /// Forwards AfterChildren to AfterChildrenSingleExprNewTemplateBody.
        /// </summary>
        protected override void AfterChildren(SclSingleExprNewTemplateBody node, TContext ctx)
        {
            owner.AfterChildrenSingleExprNewTemplateBody(node, ctx);
        }
        /// <summary>
        /// Forwards EnterNode to EnterNodeSingleExprNewTemplateBody.
        /// </summary>
        protected override void EnterNode(SclSingleExprNewTemplateBody node, TContext ctx)
        {
            owner.EnterNodeSingleExprNewTemplateBody(node, ctx);
        }
        /// <summary>
        /// Forwards ExitNode to ExitNodeSingleExprNewTemplateBody.
        /// </summary>
        protected override void ExitNode(SclSingleExprNewTemplateBody node, TContext ctx)
        {
            owner.ExitNodeSingleExprNewTemplateBody(node, ctx);
        }
    }

    /// <summary>
    /// Connects SclTailCallFunction nodes to the provider's TailCallFunction methods. It is
    /// separate from the SclCallFunctionExpr delegate, so the provider handles the two node types
    /// in different methods.
    /// </summary>
    private class TailCallFunctionDelegate : AstDelegate<SclTailCallFunction, TContext>
    {
        /// <summary>
        /// Set once and only read afterwards.
        /// </summary>
        readonly SclDelegateProvider<TContext> owner;
        /// <summary>
        /// Stores owner; request goes to AstDelegate.
        /// </summary>
        public TailCallFunctionDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        /// <summary>
        /// Forwards Visit to VisitTailCallFunction.
        /// </summary>
        protected override void Visit(SclTailCallFunction node, TContext ctx)
        {
            owner.VisitTailCallFunction(node, ctx);
        }
        /// <summary>
        /// Forwards BeforeChildren to BeforeChildrenTailCallFunction.
        /// </summary>
        protected override void BeforeChildren(SclTailCallFunction node, TContext ctx)
        {
            owner.BeforeChildrenTailCallFunction(node, ctx);
        }
        /// <summary>
        /// Forwards AfterChildren to AfterChildrenTailCallFunction.
        /// </summary>
        protected override void AfterChildren(SclTailCallFunction node, TContext ctx)
        {
            owner.AfterChildrenTailCallFunction(node, ctx);
        }
        /// <summary>
        /// Forwards EnterNode to EnterNodeTailCallFunction.
        /// </summary>
        protected override void EnterNode(SclTailCallFunction node, TContext ctx)
        {
            owner.EnterNodeTailCallFunction(node, ctx);
        }
        /// <summary>
        /// Forwards ExitNode to ExitNodeTailCallFunction.
        /// </summary>
        protected override void ExitNode(SclTailCallFunction node, TContext ctx)
        {
            owner.ExitNodeTailCallFunction(node, ctx);
        }
    }

    /// <summary>
    /// Connects SclTailExprArgumentExprs nodes to the provider's TailExprArgumentExprs methods.
    /// </summary>
    private class TailExprArgumentExprsDelegate : AstDelegate<SclTailExprArgumentExprs, TContext>
    {
        /// <summary>
        /// Readonly provider reference.
        /// </summary>
        readonly SclDelegateProvider<TContext> owner;
        /// <summary>
        /// Hands request to the base and keeps owner.
        /// </summary>
        public TailExprArgumentExprsDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        /// <summary>
        /// Forwards Visit to VisitTailExprArgumentExprs.
        /// </summary>
        protected override void Visit(SclTailExprArgumentExprs node, TContext ctx)
        {
            owner.VisitTailExprArgumentExprs(node, ctx);
        }
        /// <summary>
        /// Forwards BeforeChildren to BeforeChildrenTailExprArgumentExprs.
        /// </summary>
        protected override void BeforeChildren(SclTailExprArgumentExprs node, TContext ctx)
        {
            owner.BeforeChildrenTailExprArgumentExprs(node, ctx);
        }
        /// <summary>
        /// Forwards AfterChildren to AfterChildrenTailExprArgumentExprs.
        /// </summary>
        protected override void AfterChildren(SclTailExprArgumentExprs node, TContext ctx)
        {
            owner.AfterChildrenTailExprArgumentExprs(node, ctx);
        }
        /// <summary>
        /// Forwards EnterNode to EnterNodeTailExprArgumentExprs.
        /// </summary>
        protected override void EnterNode(SclTailExprArgumentExprs node, TContext ctx)
        {
            owner.EnterNodeTailExprArgumentExprs(node, ctx);
        }
        /// <summary>
        /// Forwards ExitNode to ExitNodeTailExprArgumentExprs.
        /// </summary>
        protected override void ExitNode(SclTailExprArgumentExprs node, TContext ctx)
        {
            owner.ExitNodeTailExprArgumentExprs(node, ctx);
        }
    }

    /// <summary>
    /// Connects SclTailExprDotId nodes to the provider's TailExprDotId methods.
    /// </summary>
    private class TailExprDotIdDelegate : AstDelegate<SclTailExprDotId, TContext>
    {
        /// <summary>
        /// The provider used by the TailExprDotId forwards.
        /// </summary>
        readonly SclDelegateProvider<TContext> owner;
        /// <summary>
        /// Stores owner; request goes to AstDelegate.
        /// </summary>
        public TailExprDotIdDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        /// <summary>
        /// Forwards Visit to VisitTailExprDotId.
        /// </summary>
        protected override void Visit(SclTailExprDotId node, TContext ctx)
        {
            owner.VisitTailExprDotId(node, ctx);
        }
        /// <summary>
        /// Forwards BeforeChildren to BeforeChildrenTailExprDotId.
        /// </summary>
        protected override void BeforeChildren(SclTailExprDotId node, TContext ctx)
        {
            owner.BeforeChildrenTailExprDotId(node, ctx);
        }
        /// <summary>
        /// Forwards AfterChildren to AfterChildrenTailExprDotId.
        /// </summary>
        protected override void AfterChildren(SclTailExprDotId node, TContext ctx)
        {
            owner.AfterChildrenTailExprDotId(node, ctx);
        }
        /// <summary>
        /// Forwards EnterNode to EnterNodeTailExprDotId.
        /// </summary>
        protected override void EnterNode(SclTailExprDotId node, TContext ctx)
        {
            owner.EnterNodeTailExprDotId(node, ctx);
        }
        /// <summary>
        /// Forwards ExitNode to ExitNodeTailExprDotId.
        /// </summary>
        protected override void ExitNode(SclTailExprDotId node, TContext ctx)
        {
            owner.ExitNodeTailExprDotId(node, ctx);
        }
    }

    /// <summary>
    /// Connects SclTailExprTypeArgs nodes to the provider's TailExprTypeArgs methods.
    /// </summary>
    private class TailExprTypeArgsDelegate : AstDelegate<SclTailExprTypeArgs, TContext>
    {
        /// <summary>
        /// Provider reference, fixed at construction.
        /// </summary>
        readonly SclDelegateProvider<TContext> owner;
        /// <summary>
        /// Passes request to the base and stores owner.
        /// </summary>
        public TailExprTypeArgsDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        /// <summary>
        /// Forwards Visit to VisitTailExprTypeArgs.
        /// </summary>
        protected override void Visit(SclTailExprTypeArgs node, TContext ctx)
        {
            owner.VisitTailExprTypeArgs(node, ctx);
        }
        /// <summary>
        /// Forwards BeforeChildren to BeforeChildrenTailExprTypeArgs.
        /// </summary>
        protected override void BeforeChildren(SclTailExprTypeArgs node, TContext ctx)
        {
            owner.BeforeChildrenTailExprTypeArgs(node, ctx);
        }
        /// <summary>
        /// Forwards AfterChildren to AfterChildrenTailExprTypeArgs.
        /// </summary>
        protected override void AfterChildren(SclTailExprTypeArgs node, TContext ctx)
        {
            owner.AfterChildrenTailExprTypeArgs(node, ctx);
        }
        /// <summary>
        /// Forwards EnterNode to EnterNodeTailExprTypeArgs.
        /// </summary>
        protected override void EnterNode(SclTailExprTypeArgs node, TContext ctx)
        {
            owner.EnterNodeTailExprTypeArgs(node, ctx);
        }
        /// <summary>
        /// Forwards ExitNode to ExitNodeTailExprTypeArgs.
        /// </summary>
        protected override void ExitNode(SclTailExprTypeArgs node, TContext ctx)
        {
            owner.ExitNodeTailExprTypeArgs(node, ctx);
        }
    }

    /// <summary>
    /// Connects SclTailExprUnderscore nodes to the provider's TailExprUnderscore methods.
    /// </summary>
    private class TailExprUnderscoreDelegate : AstDelegate<SclTailExprUnderscore, TContext>
    {
        /// <summary>
        /// Readonly provider reference.
        /// </summary>
        readonly SclDelegateProvider<TContext> owner;
        /// <summary>
        /// Stores owner; request goes to AstDelegate.
        /// </summary>
        public TailExprUnderscoreDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        /// <summary>
        /// Forwards Visit to VisitTailExprUnderscore.
        /// </summary>
        protected override void Visit(SclTailExprUnderscore node, TContext ctx)
        {
            owner.VisitTailExprUnderscore(node, ctx);
        }
        /// <summary>
        /// Forwards BeforeChildren to BeforeChildrenTailExprUnderscore.
        /// </summary>
        protected override void BeforeChildren(SclTailExprUnderscore node, TContext ctx)
        {
            owner.BeforeChildrenTailExprUnderscore(node, ctx);
        }
        /// <summary>
        /// Forwards AfterChildren to AfterChildrenTailExprUnderscore.
        /// </summary>
        protected override void AfterChildren(SclTailExprUnderscore node, TContext ctx)
        {
            owner.AfterChildrenTailExprUnderscore(node, ctx);
        }
        /// <summary>
        /// Forwards EnterNode to EnterNodeTailExprUnderscore.
        /// </summary>
        protected override void EnterNode(SclTailExprUnderscore node, TContext ctx)
        {
            owner.EnterNodeTailExprUnderscore(node, ctx);
        }
        /// <summary>
        /// Forwards ExitNode to ExitNodeTailExprUnderscore.
        /// </summary>
        protected override void ExitNode(SclTailExprUnderscore node, TContext ctx)
        {
            owner.ExitNodeTailExprUnderscore(node, ctx);
        }
    }

    /// <summary>
    /// Connects SclInterpolatedBlock nodes to the provider's InterpolatedBlock methods. It is the
    /// first of four Interpolat* delegates, each with its own set of provider methods.
    /// </summary>
    private class InterpolatedBlockDelegate : AstDelegate<SclInterpolatedBlock, TContext>
{
    /// <summary>
    /// The provider that receives InterpolatedBlock hooks.
    /// </summary>
    readonly SclDelegateProvider<TContext> owner;
    /// <summary>
    /// Hands request to the base and keeps owner.
    /// </summary>
    public InterpolatedBlockDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
    {
        this.owner = owner;
    }
    /// <summary>
    /// Forwards Visit to VisitInterpolatedBlock.
    /// </summary>
    protected override void Visit(SclInterpolatedBlock node, TContext ctx)
    {
        owner.VisitInterpolatedBlock(node, ctx);
    }
    /// <summary>
    /// Forwards BeforeChildren to BeforeChildrenInterpolatedBlock.
    /// </summary>
    protected override void BeforeChildren(SclInterpolatedBlock node, TContext ctx)
    {
        owner.BeforeChildrenInterpolatedBlock(node, ctx);
    }
    /// <summary>
    /// Forwards AfterChildren to AfterChildrenInterpolatedBlock.
    /// </summary>
    protected override void AfterChildren(SclInterpolatedBlock node, TContext ctx)
    {
        owner.AfterChildrenInterpolatedBlock(node, ctx);
    }
    /// <summary>
    /// Forwards EnterNode to EnterNodeInterpolatedBlock.
    /// </summary>
    protected override void EnterNode(SclInterpolatedBlock node, TContext ctx)
    {
        owner.EnterNodeInterpolatedBlock(node, ctx);
    }
    /// <summary>
    /// Forwards ExitNode to ExitNodeInterpolatedBlock.
    /// </summary>
    protected override void ExitNode(SclInterpolatedBlock node, TContext ctx)
    {
        owner.ExitNodeInterpolatedBlock(node, ctx);
    }
    }

    /// <summary>
    /// Connects SclInterpolatedId nodes to the provider's InterpolatedId methods.
    /// </summary>
    private class InterpolatedIdDelegate : AstDelegate<SclInterpolatedId, TContext>
{
    /// <summary>
    /// Readonly provider reference.
    /// </summary>
    readonly SclDelegateProvider<TContext> owner;
    /// <summary>
    /// Stores owner; request goes to AstDelegate.
    /// </summary>
    public InterpolatedIdDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
    {
        this.owner = owner;
    }
    /// <summary>
    /// Forwards Visit to VisitInterpolatedId.
    /// </summary>
    protected override void Visit(SclInterpolatedId node, TContext ctx)
    {
        owner.VisitInterpolatedId(node, ctx);
    }
    /// <summary>
    /// Forwards BeforeChildren to BeforeChildrenInterpolatedId.
    /// </summary>
    protected override void BeforeChildren(SclInterpolatedId node, TContext ctx)
    {
        owner.BeforeChildrenInterpolatedId(node, ctx);
    }
    /// <summary>
    /// Forwards AfterChildren to AfterChildrenInterpolatedId.
    /// </summary>
    protected override void AfterChildren(SclInterpolatedId node, TContext ctx)
    {
        owner.AfterChildrenInterpolatedId(node, ctx);
    }
    /// <summary>
    /// Forwards EnterNode to EnterNodeInterpolatedId.
    /// </summary>
    protected override void EnterNode(SclInterpolatedId node, TContext ctx)
    {
        owner.EnterNodeInterpolatedId(node, ctx);
    }
    /// <summary>
    /// Forwards ExitNode to ExitNodeInterpolatedId.
    /// </summary>
    protected override void ExitNode(SclInterpolatedId node, TContext ctx)
    {
        owner.ExitNodeInterpolatedId(node, ctx);
    }
    }

    /// <summary>
    /// Connects SclInterpolatedString nodes to the provider's InterpolatedString methods.
    /// </summary>
    private class InterpolatedStringDelegate : AstDelegate<SclInterpolatedString, TContext>
{
    /// <summary>
    /// Provider reference, set once.
    /// </summary>
    readonly SclDelegateProvider<TContext> owner;
    /// <summary>
    /// Passes request to the base and stores owner.
    /// </summary>
    public InterpolatedStringDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
    {
        this.owner = owner;
    }
    /// <summary>
    /// Forwards Visit to VisitInterpolatedString.
    /// </summary>
    protected override void Visit(SclInterpolatedString node, TContext ctx)
    {
        owner.VisitInterpolatedString(node, ctx);
    }
    /// <summary>
    /// Forwards BeforeChildren to BeforeChildrenInterpolatedString.
    /// </summary>
    protected override void BeforeChildren(SclInterpolatedString node, TContext ctx)
    {
        owner.BeforeChildrenInterpolatedString(node, ctx);
    }
    /// <summary>
    /// Forwards AfterChildren to AfterChildrenInterpolatedString.
    /// </summary>
    protected override void AfterChildren(SclInterpolatedString node, TContext ctx)
    {
        owner.AfterChildrenInterpolatedString(node, ctx);
    }
    /// <summary>
    /// Forwards EnterNode to EnterNodeInterpolatedString.
    /// </summary>
    protected override void EnterNode(SclInterpolatedString node, TContext ctx)
    {
        owner.EnterNodeInterpolatedString(node, ctx);
    }
    /// <summary>
    /// Forwards ExitNode to ExitNodeInterpolatedString.
    /// </summary>
    protected override void ExitNode(SclInterpolatedString node, TContext ctx)
    {
        owner.ExitNodeInterpolatedString(node, ctx);
    }
    }

    /// <summary>
    /// Connects SclInterpolation nodes to the provider's Interpolation methods.
    /// </summary>
    private class InterpolationDelegate : AstDelegate<SclInterpolation, TContext>
{
    /// <summary>
    /// The provider used by the Interpolation forwards.
    /// </summary>
    readonly SclDelegateProvider<TContext> owner;
    /// <summary>
    /// Hands request to the base and keeps owner.
    /// </summary>
    public InterpolationDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
    {
        this.owner = owner;
    }
    /// <summary>
    /// Forwards Visit to VisitInterpolation.
    /// </summary>
    protected override void Visit(SclInterpolation node, TContext ctx)
    {
        owner.VisitInterpolation(node, ctx);
    }
    /// <summary>
    /// Forwards BeforeChildren to BeforeChildrenInterpolation.
    /// </summary>
    protected override void BeforeChildren(SclInterpolation node, TContext ctx)
    {
        owner.BeforeChildrenInterpolation(node, ctx);
    }
    /// <summary>
    /// Forwards AfterChildren to AfterChildrenInterpolation.
    /// </summary>
    protected override void AfterChildren(SclInterpolation node, TContext ctx)
    {
        owner.AfterChildrenInterpolation(node, ctx);
    }
    /// <summary>
    /// Forwards EnterNode to EnterNodeInterpolation.
    /// </summary>
    protected override void EnterNode(SclInterpolation node, TContext ctx)
    {
        owner.EnterNodeInterpolation(node, ctx);
    }
    /// <summary>
    /// Forwards ExitNode to ExitNodeInterpolation.
    /// </summary>
    protected override void ExitNode(SclInterpolation node, TContext ctx)
    {
        owner.ExitNodeInterpolation(node, ctx);
    }
    }

    /// <summary>
    /// Connects SclPath1Id nodes to the provider's Path1Id methods.
    /// </summary>
    private class Path1IdDelegate : AstDelegate<SclPath1Id, TContext>
    {
        /// <summary>
        /// Readonly provider reference.
        /// </summary>
        readonly SclDelegateProvider<TContext> owner;
        /// <summary>
        /// Stores owner; request goes to AstDelegate.
        /// </summary>
        public Path1IdDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        /// <summary>
        /// Forwards Visit to VisitPath1Id.
        /// </summary>
        protected override void Visit(SclPath1Id node, TContext ctx)
        {
            owner.VisitPath1Id(node, ctx);
        }
        /// <summary>
        /// Forwards BeforeChildren to BeforeChildrenPath1Id.
        /// </summary>
        protected override void BeforeChildren(SclPath1Id node, TContext ctx)
        {
            owner.BeforeChildrenPath1Id(node, ctx);
        }
        /// <summary>
        /// Forwards AfterChildren to AfterChildrenPath1Id.
        /// </summary>
        protected override void AfterChildren(SclPath1Id node, TContext ctx)
        {
            owner.AfterChildrenPath1Id(node, ctx);
        }
        /// <summary>
        /// Forwards EnterNode to EnterNodePath1Id.
        /// </summary>
        protected override void EnterNode(SclPath1Id node, TContext ctx)
        {
            owner.EnterNodePath1Id(node, ctx);
        }
        /// <summary>
        /// Forwards ExitNode to ExitNodePath1Id.
        /// </summary>
        protected override void ExitNode(SclPath1Id node, TContext ctx)
        {
            owner.ExitNodePath1Id(node, ctx);
        }
    }

    /// <summary>
    /// Connects SclPath1SuperId nodes to the provider's Path1SuperId methods.
    /// </summary>
    private class Path1SuperIdDelegate : AstDelegate<SclPath1SuperId, TContext>
    {
        /// <summary>
        /// Provider reference, fixed at construction.
        /// </summary>
        readonly SclDelegateProvider<TContext> owner;
        /// <summary>
        /// Passes request to the base and stores owner.
        /// </summary>
        public Path1SuperIdDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
        /// <summary>
        /// Forwards Visit to VisitPath1SuperId.
        /// </summary>
        protected override void Visit(SclPath1SuperId node, TContext ctx)
        {
            owner.VisitPath1SuperId(node, ctx);
        }
        /// <summary>
        /// Forwards BeforeChildren to BeforeChildrenPath1SuperId.
        /// </summary>
        protected override void BeforeChildren(SclPath1SuperId node, TContext ctx)
        {
            owner.BeforeChildrenPath1SuperId(node, ctx);
        }
        /// <summary>
        /// Forwards AfterChildren to AfterChildrenPath1SuperId.
        /// </summary>
        protected override void AfterChildren(SclPath1SuperId node, TContext ctx)
        {
            owner.AfterChildrenPath1SuperId(node, ctx);
        }
        /// <summary>
        /// Forwards EnterNode to EnterNodePath1SuperId.
        /// </summary>
        protected override void EnterNode(SclPath1SuperId node, TContext ctx)
        {
            owner.EnterNodePath1SuperId(node, ctx);
        }
        /// <summary>
        /// Forwards ExitNode to ExitNodePath1SuperId.
        /// </summary>
        protected override void ExitNode(SclPath1SuperId node, TContext ctx)
        {
            owner.ExitNodePath1SuperId(node, ctx);
        }
    }

    private partial class Path1ThisDelegate : AstDelegate<SclPath1This, TContext>
    {
        /// <summary>
        /// The provider reference for SclPath1This nodes. This partial declaration holds only the
        /// field and the constructor, and no hook overrides.
        /// </summary>
        readonly SclDelegateProvider<TContext> owner;
        /// <summary>
        /// Like the other constructors, it sends request to AstDelegate and stores owner without a
        /// null check, so the delegate is bound to one provider from here on.
        /// </summary>
        public Path1ThisDelegate(SclDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }
    }
}
