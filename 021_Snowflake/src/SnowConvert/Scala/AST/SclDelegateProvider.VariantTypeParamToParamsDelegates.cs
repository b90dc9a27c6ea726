/*
 * Routes visitor callbacks for twenty-five syntax-node types back to methods on the enclosing
 * provider. Each nested class derives from AstDelegate closed over one node type and the
 * provider's TContext. It keeps a reference to the provider that built it and turns its five
 * overridden hooks (Visit, BeforeChildren, AfterChildren, EnterNode, ExitNode) into calls to the
 * provider method named by hook plus node suffix, such as VisitViewType. No class keeps state
 * beyond that reference, so node and context pass straight through and all behaviour lives in the
 * provider's methods. The VisitorRequest goes to the base constructor unchanged.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Snowflake.SnowConvert.Scala.AST;

public abstract partial class SclDelegateProvider<TContext> : DelegateProviderBase<TContext>
{
    /// <summary>
    /// Binds SclVariantTypeParam nodes to the provider. Because it is nested inside the generic
    /// provider, it shares the provider's TContext, so a provider for one context type builds
    /// delegates only for that same context type. As a nested type it can also reach the provider's
    /// private and protected members, so the methods it forwards to need not be public.
    /// </summary>
    private class VariantTypeParamDelegate : AstDelegate<SclVariantTypeParam, TContext>
    {
        /// <summary>
        /// Readonly and assigned only in the constructor, so a delegate stays bound for its whole
        /// life to the one provider instance that created it. No null check is made, so a null
        /// owner shows up only when a hook first runs, as a NullReferenceException.
        /// </summary>
        private readonly SclDelegateProvider<TContext> owner;

        /// <summary>
        /// The base(request) call runs before the expression body assigns owner, so owner is still
        /// null while the AstDelegate constructor executes; a hook invoked from inside that
        /// constructor would find no owner yet.
        /// </summary>
        public VariantTypeParamDelegate(
            SclDelegateProvider<TContext> owner,
            VisitorRequest                request) : base(request) => this.owner = owner;

        /// <summary>
        /// Passes the node and context on without inspecting or wrapping them. If TContext is a
        /// value type, ctx arrives here by value and is passed on by value again, so changes the
        /// provider makes to its own parameter do not reach the caller's variable.
        /// </summary>
        protected override void Visit(SclVariantTypeParam node, TContext ctx) => owner.VisitVariantTypeParam(node, ctx);
        /// <summary>
        /// Nothing here reorders, filters or skips calls, so the order in which the five provider
        /// methods run for one node is exactly the order in which the base class invokes these five
        /// overrides.
        /// </summary>
        protected override void BeforeChildren(SclVariantTypeParam node, TContext ctx) => owner.BeforeChildrenVariantTypeParam(node, ctx);
        protected override void AfterChildren(SclVariantTypeParam node, TContext ctx) => owner.AfterChildrenVariantTypeParam(node, ctx);
        protected override void EnterNode(SclVariantTypeParam node, TContext ctx) => owner.EnterNodeVariantTypeParam(node, ctx);
        protected override void ExitNode(SclVariantTypeParam node, TContext ctx) => owner.ExitNodeVariantTypeParam(node, ctx);
    }

    /// <summary>
    /// Binds SclViewType nodes to the provider. Worked trace: when the base class calls EnterNode
    /// with an SclViewType node n and context c, control goes straight to
    /// owner.EnterNodeViewType(n, c) and then returns with no further work.
    /// </summary>
    private class ViewTypeDelegate : AstDelegate<SclViewType, TContext>
    {
        /// <summary>
        /// Holds the same kind of provider back-reference as every other delegate here; delegates
        /// built by one provider never call into another provider.
        /// </summary>
        private readonly SclDelegateProvider<TContext> owner;

        public ViewTypeDelegate(
            SclDelegateProvider<TContext> owner,
            VisitorRequest                request) : base(request) => this.owner = owner;

        protected override void Visit(SclViewType node, TContext ctx) => owner.VisitViewType(node, ctx);
        protected override void BeforeChildren(SclViewType node, TContext ctx) => owner.BeforeChildrenViewType(node, ctx);
        protected override void AfterChildren(SclViewType node, TContext ctx) => owner.AfterChildrenViewType(node, ctx);
        protected override void EnterNode(SclViewType node, TContext ctx) => owner.EnterNodeViewType(node, ctx);
        protected override void ExitNode(SclViewType node, TContext ctx) => owner.ExitNodeViewType(node, ctx);
    }

    /// <summary>
    /// Binds SclSelfTypeId nodes to the provider. It has a separate class from SclSelfTypeThis
    /// below, so each of the two node types reaches only its own five provider methods and their
    /// handlers stay apart.
    /// </summary>
    private class SelfTypeIdDelegate : AstDelegate<SclSelfTypeId, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;

        public SelfTypeIdDelegate(
            SclDelegateProvider<TContext> owner,
            VisitorRequest                request) : base(request) => this.owner = owner;

        /// <summary>
        /// All five hooks return void, so any result of handling an SclSelfTypeId node has to be
        /// recorded through ctx or inside the provider itself.
        /// </summary>
        protected override void Visit(SclSelfTypeId node, TContext ctx) => owner.VisitSelfTypeId(node, ctx);
        protected override void BeforeChildren(SclSelfTypeId node, TContext ctx) => owner.BeforeChildrenSelfTypeId(node, ctx);
        protected override void AfterChildren(SclSelfTypeId node, TContext ctx) => owner.AfterChildrenSelfTypeId(node, ctx);
        protected override void EnterNode(SclSelfTypeId node, TContext ctx) => owner.EnterNodeSelfTypeId(node, ctx);
        protected override void ExitNode(SclSelfTypeId node, TContext ctx) => owner.ExitNodeSelfTypeId(node, ctx);
    }

    /// <summary>
    /// Binds SclSelfTypeThis nodes to the provider, forwarding to the five methods with the
    /// SelfTypeThis suffix rather than the SelfTypeId ones used above.
    /// </summary>
    private class SelfTypeThisDelegate : AstDelegate<SclSelfTypeThis, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;

        public SelfTypeThisDelegate(
            SclDelegateProvider<TContext> owner,
            VisitorRequest                request) : base(request) => this.owner = owner;

        protected override void Visit(SclSelfTypeThis node, TContext ctx) => owner.VisitSelfTypeThis(node, ctx);
        protected override void BeforeChildren(SclSelfTypeThis node, TContext ctx) => owner.BeforeChildrenSelfTypeThis(node, ctx);
        protected override void AfterChildren(SclSelfTypeThis node, TContext ctx) => owner.AfterChildrenSelfTypeThis(node, ctx);
        protected override void EnterNode(SclSelfTypeThis node, TContext ctx) => owner.EnterNodeSelfTypeThis(node, ctx);
        protected override void ExitNode(SclSelfTypeThis node, TContext ctx) => owner.ExitNodeSelfTypeThis(node, ctx);
    }

    /// <summary>
    /// Binds SclSimpleTypeId nodes to the provider. It opens a run of delegates for node types
    /// whose names begin with SclSimpleType; each one is still a separate class with its own target
    /// methods.
    /// </summary>
    private class SimpleTypeIdDelegate : AstDelegate<SclSimpleTypeId, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;

        public SimpleTypeIdDelegate(
            SclDelegateProvider<TContext> owner,
            VisitorRequest                request) : base(request) => this.owner = owner;

        /// <summary>
        /// The node keeps its static type SclSimpleTypeId on the way through, so the provider
        /// method receives it without a cast.
        /// </summary>
        protected override void Visit(SclSimpleTypeId node, TContext ctx) => owner.VisitSimpleTypeId(node, ctx);
        protected override void BeforeChildren(SclSimpleTypeId node, TContext ctx) => owner.BeforeChildrenSimpleTypeId(node, ctx);
        protected override void AfterChildren(SclSimpleTypeId node, TContext ctx) => owner.AfterChildrenSimpleTypeId(node, ctx);
        protected override void EnterNode(SclSimpleTypeId node, TContext ctx) => owner.EnterNodeSimpleTypeId(node, ctx);
        protected override void ExitNode(SclSimpleTypeId node, TContext ctx) => owner.ExitNodeSimpleTypeId(node, ctx);
    }

    /// <summary>
    /// Binds SclSimpleTypePathType nodes to the provider. None of these hooks catches anything, so
    /// an exception thrown by a SimpleTypePathType provider method leaves through the hook to
    /// whoever called it.
    /// </summary>
    private class SimpleTypePathTypeDelegate : AstDelegate<SclSimpleTypePathType, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;

        public SimpleTypePathTypeDelegate(
            SclDelegateProvider<TContext> owner,
            VisitorRequest                request) : base(request) => this.owner = owner;

        protected override void Visit(SclSimpleTypePathType node, TContext ctx) => owner.VisitSimpleTypePathType(node, ctx);
        protected override void BeforeChildren(SclSimpleTypePathType node, TContext ctx) => owner.BeforeChildrenSimpleTypePathType(node, ctx);
        protected override void AfterChildren(SclSimpleTypePathType node, TContext ctx) => owner.AfterChildrenSimpleTypePathType(node, ctx);
        protected override void EnterNode(SclSimpleTypePathType node, TContext ctx) => owner.EnterNodeSimpleTypePathType(node, ctx);
        protected override void ExitNode(SclSimpleTypePathType node, TContext ctx) => owner.ExitNodeSimpleTypePathType(node, ctx);
    }

    /// <summary>
    /// Binds SclSimpleTypeStableId nodes to the provider. The constructor takes the owner first and
    /// the request second. The two parameters have different types, so a call with the arguments
    /// swapped fails to compile instead of binding wrongly.
    /// </summary>
    private class SimpleTypeStableIdDelegate : AstDelegate<SclSimpleTypeStableId, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;

        /// <summary>
        /// Like every delegate here, it can only be constructed from inside the provider type,
        /// because the class is private and nested.
        /// </summary>
        public SimpleTypeStableIdDelegate(
            SclDelegateProvider<TContext> owner,
            VisitorRequest                request) : base(request) => this.owner = owner;

        protected override void Visit(SclSimpleTypeStableId node, TContext ctx) => owner.VisitSimpleTypeStableId(node, ctx);
        protected override void BeforeChildren(SclSimpleTypeStableId node, TContext ctx) => owner.BeforeChildrenSimpleTypeStableId(node, ctx);
        protected override void AfterChildren(SclSimpleTypeStableId node, TContext ctx) => owner.AfterChildrenSimpleTypeStableId(node, ctx);
        protected override void EnterNode(SclSimpleTypeStableId node, TContext ctx) => owner.EnterNodeSimpleTypeStableId(node, ctx);
        protected override void ExitNode(SclSimpleTypeStableId node, TContext ctx) => owner.ExitNodeSimpleTypeStableId(node, ctx);
    }

    /// <summary>
    /// Binds SclSimpleTypeTypeArgs nodes to the provider. The compiler checks that each node
    /// argument converts to the parameter type of the provider method it targets, so that is what a
    /// hook edited to call the wrong method would have to pass.
    /// </summary>
    private class SimpleTypeTypeArgsDelegate : AstDelegate<SclSimpleTypeTypeArgs, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;

        public SimpleTypeTypeArgsDelegate(
            SclDelegateProvider<TContext> owner,
            VisitorRequest                request) : base(request) => this.owner = owner;

        /// <summary>
        /// Forwards to VisitSimpleTypeTypeArgs, which is distinct from VisitSimpleTypeTypes in the
        /// SclSimpleTypeTypes delegate further down.
        /// </summary>
        protected override void Visit(SclSimpleTypeTypeArgs node, TContext ctx) => owner.VisitSimpleTypeTypeArgs(node, ctx);
        protected override void BeforeChildren(SclSimpleTypeTypeArgs node, TContext ctx) => owner.BeforeChildrenSimpleTypeTypeArgs(node, ctx);
        protected override void AfterChildren(SclSimpleTypeTypeArgs node, TContext ctx) => owner.AfterChildrenSimpleTypeTypeArgs(node, ctx);
        protected override void EnterNode(SclSimpleTypeTypeArgs node, TContext ctx) => owner.EnterNodeSimpleTypeTypeArgs(node, ctx);
        protected override void ExitNode(SclSimpleTypeTypeArgs node, TContext ctx) => owner.ExitNodeSimpleTypeTypeArgs(node, ctx);
    }

    /// <summary>
    /// Binds SclSimpleTypeTypeBound nodes to the provider. With five hooks for each of twenty-five
    /// node types, the delegates here make 125 distinct provider calls, and each of those provider
    /// methods must exist for this code to compile.
    /// </summary>
    private class SimpleTypeTypeBoundDelegate : AstDelegate<SclSimpleTypeTypeBound, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;

        public SimpleTypeTypeBoundDelegate(
            SclDelegateProvider<TContext> owner,
            VisitorRequest                request) : base(request) => this.owner = owner;

        protected override void Visit(SclSimpleTypeTypeBound node, TContext ctx) => owner.VisitSimpleTypeTypeBound(node, ctx);
        protected override void BeforeChildren(SclSimpleTypeTypeBound node, TContext ctx) => owner.BeforeChildrenSimpleTypeTypeBound(node, ctx);
        protected override void AfterChildren(SclSimpleTypeTypeBound node, TContext ctx) => owner.AfterChildrenSimpleTypeTypeBound(node, ctx);
        protected override void EnterNode(SclSimpleTypeTypeBound node, TContext ctx) => owner.EnterNodeSimpleTypeTypeBound(node, ctx);
        protected override void ExitNode(SclSimpleTypeTypeBound node, TContext ctx) => owner.ExitNodeSimpleTypeTypeBound(node, ctx);
    }

    /// <summary>
    /// Binds SclSimpleTypeTypes nodes to the provider. Supporting another node type means repeating
    /// this exact shape: the class, the owner field, the two-argument constructor, the five
    /// overrides, and five provider methods with the matching suffix.
    /// </summary>
    private class SimpleTypeTypesDelegate : AstDelegate<SclSimpleTypeTypes, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;

        public SimpleTypeTypesDelegate(
            SclDelegateProvider<TContext> owner,
            VisitorRequest                request) : base(request) => this.owner = owner;

        /// <summary>
        /// The target name is built as hook name plus the class name without its Delegate suffix:
        /// Visit plus SimpleTypeTypes gives VisitSimpleTypeTypes.
        /// </summary>
        protected override void Visit(SclSimpleTypeTypes node, TContext ctx) => owner.VisitSimpleTypeTypes(node, ctx);
        protected override void BeforeChildren(SclSimpleTypeTypes node, TContext ctx) => owner.BeforeChildrenSimpleTypeTypes(node, ctx);
        protected override void AfterChildren(SclSimpleTypeTypes node, TContext ctx) => owner.AfterChildrenSimpleTypeTypes(node, ctx);
        protected override void EnterNode(SclSimpleTypeTypes node, TContext ctx) => owner.EnterNodeSimpleTypeTypes(node, ctx);
        protected override void ExitNode(SclSimpleTypeTypes node, TContext ctx) => owner.ExitNodeSimpleTypeTypes(node, ctx);
    }

    /// <summary>
    /// Binds SclTypeParamId nodes to the provider. It is paired with the SclTypeParamUnderscore
    /// delegate below, and each of the two forwards to its own set of methods.
    /// </summary>
    private class TypeParamIdDelegate : AstDelegate<SclTypeParamId, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;

        public TypeParamIdDelegate(
            SclDelegateProvider<TContext> owner,
            VisitorRequest                request) : base(request) => this.owner = owner;

        /// <summary>
        /// Visit passes the same node instance it was given, so reference identity is kept between
        /// the base class call and the provider method.
        /// </summary>
        protected override void Visit(SclTypeParamId node, TContext ctx) => owner.VisitTypeParamId(node, ctx);
        protected override void BeforeChildren(SclTypeParamId node, TContext ctx) => owner.BeforeChildrenTypeParamId(node, ctx);
        protected override void AfterChildren(SclTypeParamId node, TContext ctx) => owner.AfterChildrenTypeParamId(node, ctx);
        protected override void EnterNode(SclTypeParamId node, TContext ctx) => owner.EnterNodeTypeParamId(node, ctx);
        protected override void ExitNode(SclTypeParamId node, TContext ctx) => owner.ExitNodeTypeParamId(node, ctx);
    }

    /// <summary>
    /// Binds SclTypeParamUnderscore nodes to the provider, forwarding each hook to the method of
    /// the same prefix with the TypeParamUnderscore suffix.
    /// </summary>
    private class TypeParamUnderscoreDelegate : AstDelegate<SclTypeParamUnderscore, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;

        public TypeParamUnderscoreDelegate(
            SclDelegateProvider<TContext> owner,
            VisitorRequest                request) : base(request) => this.owner = owner;

        protected override void Visit(SclTypeParamUnderscore node, TContext ctx) => owner.VisitTypeParamUnderscore(node, ctx);
        protected override void BeforeChildren(SclTypeParamUnderscore node, TContext ctx) => owner.BeforeChildrenTypeParamUnderscore(node, ctx);
        protected override void AfterChildren(SclTypeParamUnderscore node, TContext ctx) => owner.AfterChildrenTypeParamUnderscore(node, ctx);
        protected override void EnterNode(SclTypeParamUnderscore node, TContext ctx) => owner.EnterNodeTypeParamUnderscore(node, ctx);
        protected override void ExitNode(SclTypeParamUnderscore node, TContext ctx) => owner.ExitNodeTypeParamUnderscore(node, ctx);
    }

    /// <summary>
    /// Binds SclTypeFunctionArgTypes nodes to the provider. It has no fields beyond owner, so one
    /// instance can serve any number of nodes of this type without carrying data from one node to
    /// the next.
    /// </summary>
    private class TypeFunctionArgTypesDelegate : AstDelegate<SclTypeFunctionArgTypes, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;

        public TypeFunctionArgTypesDelegate(
            SclDelegateProvider<TContext> owner,
            VisitorRequest                request) : base(request) => this.owner = owner;

        protected override void Visit(SclTypeFunctionArgTypes node, TContext ctx) => owner.VisitTypeFunctionArgTypes(node, ctx);
        protected override void BeforeChildren(SclTypeFunctionArgTypes node, TContext ctx) => owner.BeforeChildrenTypeFunctionArgTypes(node, ctx);
        protected override void AfterChildren(SclTypeFunctionArgTypes node, TContext ctx) => owner.AfterChildrenTypeFunctionArgTypes(node, ctx);
        protected override void EnterNode(SclTypeFunctionArgTypes node, TContext ctx) => owner.EnterNodeTypeFunctionArgTypes(node, ctx);
        protected override void ExitNode(SclTypeFunctionArgTypes node, TContext ctx) => owner.ExitNodeTypeFunctionArgTypes(node, ctx);
    }

    /// <summary>
    /// Binds SclTypeInfixType nodes to the provider. Each override is expression-bodied and makes
    /// exactly one call, so these methods add no extra work to a visit.
    /// </summary>
    private class TypeInfixTypeDelegate : AstDelegate<SclTypeInfixType, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;

        public TypeInfixTypeDelegate(
            SclDelegateProvider<TContext> owner,
            VisitorRequest                request) : base(request) => this.owner = owner;

        /// <summary>
        /// Returns once VisitTypeInfixType returns, with nothing further done in the delegate.
        /// </summary>
        protected override void Visit(SclTypeInfixType node, TContext ctx) => owner.VisitTypeInfixType(node, ctx);
        protected override void BeforeChildren(SclTypeInfixType node, TContext ctx) => owner.BeforeChildrenTypeInfixType(node, ctx);
        protected override void AfterChildren(SclTypeInfixType node, TContext ctx) => owner.AfterChildrenTypeInfixType(node, ctx);
        protected override void EnterNode(SclTypeInfixType node, TContext ctx) => owner.EnterNodeTypeInfixType(node, ctx);
        protected override void ExitNode(SclTypeInfixType node, TContext ctx) => owner.ExitNodeTypeInfixType(node, ctx);
    }

    /// <summary>
    /// Binds SclParamTypeLambda nodes to the provider. It is the first of three delegates for node
    /// types named SclParamType followed by a suffix, and each of the three has its own class and
    /// its own set of provider methods.
    /// </summary>
    private class ParamTypeLambdaDelegate : AstDelegate<SclParamTypeLambda, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;

        public ParamTypeLambdaDelegate(
            SclDelegateProvider<TContext> owner,
            VisitorRequest                request) : base(request) => this.owner = owner;

        protected override void Visit(SclParamTypeLambda node, TContext ctx) => owner.VisitParamTypeLambda(node, ctx);
        protected override void BeforeChildren(SclParamTypeLambda node, TContext ctx) => owner.BeforeChildrenParamTypeLambda(node, ctx);
        protected override void AfterChildren(SclParamTypeLambda node, TContext ctx) => owner.AfterChildrenParamTypeLambda(node, ctx);
        protected override void EnterNode(SclParamTypeLambda node, TContext ctx) => owner.EnterNodeParamTypeLambda(node, ctx);
        protected override void ExitNode(SclParamTypeLambda node, TContext ctx) => owner.ExitNodeParamTypeLambda(node, ctx);
    }

    /// <summary>
    /// Binds SclParamTypeType nodes to the provider, forwarding each hook to the method with the
    /// ParamTypeType suffix.
    /// </summary>
    private class ParamTypeTypeDelegate : AstDelegate<SclParamTypeType, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;

        public ParamTypeTypeDelegate(
            SclDelegateProvider<TContext> owner,
            VisitorRequest                request) : base(request) => this.owner = owner;

        protected override void Visit(SclParamTypeType node, TContext ctx) => owner.VisitParamTypeType(node, ctx);
        protected override void BeforeChildren(SclParamTypeType node, TContext ctx) => owner.BeforeChildrenParamTypeType(node, ctx);
        protected override void AfterChildren(SclParamTypeType node, TContext ctx) => owner.AfterChildrenParamTypeType(node, ctx);
        protected override void EnterNode(SclParamTypeType node, TContext ctx) => owner.EnterNodeParamTypeType(node, ctx);
        protected override void ExitNode(SclParamTypeType node, TContext ctx) => owner.ExitNodeParamTypeType(node, ctx);
    }

    /// <summary>
    /// Binds SclParamTypeTypeAsterix nodes to the provider. The spelling Asterix appears in both
    /// the node type and the target method names, and each override must use that exact spelling to
    /// bind.
    /// </summary>
    private class ParamTypeTypeAsterixDelegate : AstDelegate<SclParamTypeTypeAsterix, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;

        public ParamTypeTypeAsterixDelegate(
            SclDelegateProvider<TContext> owner,
            VisitorRequest                request) : base(request) => this.owner = owner;

        /// <summary>
        /// Passes ctx on as received; this delegate neither reads it nor replaces it.
        /// </summary>
        protected override void Visit(SclParamTypeTypeAsterix node, TContext ctx) => owner.VisitParamTypeTypeAsterix(node, ctx);
        protected override void BeforeChildren(SclParamTypeTypeAsterix node, TContext ctx) => owner.BeforeChildrenParamTypeTypeAsterix(node, ctx);
        protected override void AfterChildren(SclParamTypeTypeAsterix node, TContext ctx) => owner.AfterChildrenParamTypeTypeAsterix(node, ctx);
        protected override void EnterNode(SclParamTypeTypeAsterix node, TContext ctx) => owner.EnterNodeParamTypeTypeAsterix(node, ctx);
        protected override void ExitNode(SclParamTypeTypeAsterix node, TContext ctx) => owner.ExitNodeParamTypeTypeAsterix(node, ctx);
    }

    /// <summary>
    /// Binds SclAssignExpr nodes to the provider, forwarding every hook to the matching method with
    /// the AssignExpr suffix.
    /// </summary>
    private class AssignExprDelegate : AstDelegate<SclAssignExpr, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;

        public AssignExprDelegate(
            SclDelegateProvider<TContext> owner,
            VisitorRequest                request) : base(request) => this.owner = owner;

        /// <summary>
        /// A node reaching this delegate goes only to the AssignExpr methods; no other node type's
        /// handler is called from here.
        /// </summary>
        protected override void Visit(SclAssignExpr node, TContext ctx) => owner.VisitAssignExpr(node, ctx);
        protected override void BeforeChildren(SclAssignExpr node, TContext ctx) => owner.BeforeChildrenAssignExpr(node, ctx);
        protected override void AfterChildren(SclAssignExpr node, TContext ctx) => owner.AfterChildrenAssignExpr(node, ctx);
        protected override void EnterNode(SclAssignExpr node, TContext ctx) => owner.EnterNodeAssignExpr(node, ctx);
        protected override void ExitNode(SclAssignExpr node, TContext ctx) => owner.ExitNodeAssignExpr(node, ctx);
    }

    /// <summary>
    /// Binds SclColonParamType nodes to the provider, forwarding each hook to the method with the
    /// ColonParamType suffix.
    /// </summary>
    private class ColonParamTypeDelegate : AstDelegate<SclColonParamType, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;

        public ColonParamTypeDelegate(
            SclDelegateProvider<TContext> owner,
            VisitorRequest                request) : base(request) => this.owner = owner;

        protected override void Visit(SclColonParamType node, TContext ctx) => owner.VisitColonParamType(node, ctx);
        protected override void BeforeChildren(SclColonParamType node, TContext ctx) => owner.BeforeChildrenColonParamType(node, ctx);
        protected override void AfterChildren(SclColonParamType node, TContext ctx) => owner.AfterChildrenColonParamType(node, ctx);
        protected override void EnterNode(SclColonParamType node, TContext ctx) => owner.EnterNodeColonParamType(node, ctx);
        protected override void ExitNode(SclColonParamType node, TContext ctx) => owner.ExitNodeColonParamType(node, ctx);
    }

    /// <summary>
    /// Binds SclFunTypeParamClause nodes to the provider. Its shape matches the other twenty-four
    /// delegates; only the node type and the method suffix differ.
    /// </summary>
    private class FunTypeParamClauseDelegate : AstDelegate<SclFunTypeParamClause, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;

        public FunTypeParamClauseDelegate(
            SclDelegateProvider<TContext> owner,
            VisitorRequest                request) : base(request) => this.owner = owner;

        protected override void Visit(SclFunTypeParamClause node, TContext ctx) => owner.VisitFunTypeParamClause(node, ctx);
        protected override void BeforeChildren(SclFunTypeParamClause node, TContext ctx) => owner.BeforeChildrenFunTypeParamClause(node, ctx);
        protected override void AfterChildren(SclFunTypeParamClause node, TContext ctx) => owner.AfterChildrenFunTypeParamClause(node, ctx);
        protected override void EnterNode(SclFunTypeParamClause node, TContext ctx) => owner.EnterNodeFunTypeParamClause(node, ctx);
        protected override void ExitNode(SclFunTypeParamClause node, TContext ctx) => owner.ExitNodeFunTypeParamClause(node, ctx);
    }

    /// <summary>
    /// Binds SclImplicitParams nodes to the provider, forwarding each hook to the method with the
    /// ImplicitParams suffix.
    /// </summary>
    private class ImplicitParamsDelegate : AstDelegate<SclImplicitParams, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;

        public ImplicitParamsDelegate(
            SclDelegateProvider<TContext> owner,
            VisitorRequest                request) : base(request) => this.owner = owner;

        /// <summary>
        /// Gives VisitImplicitParams the node and context unchanged.
        /// </summary>
        protected override void Visit(SclImplicitParams node, TContext ctx) => owner.VisitImplicitParams(node, ctx);
        protected override void BeforeChildren(SclImplicitParams node, TContext ctx) => owner.BeforeChildrenImplicitParams(node, ctx);
        protected override void AfterChildren(SclImplicitParams node, TContext ctx) => owner.AfterChildrenImplicitParams(node, ctx);
        protected override void EnterNode(SclImplicitParams node, TContext ctx) => owner.EnterNodeImplicitParams(node, ctx);
        protected override void ExitNode(SclImplicitParams node, TContext ctx) => owner.ExitNodeImplicitParams(node, ctx);
    }

    /// <summary>
    /// Binds SclParam nodes to the provider. SclParam, SclParamClause, SclParamClauses and
    /// SclParams are four separate node types, each with its own delegate and its own five target
    /// methods.
    /// </summary>
    private class ParamDelegate : AstDelegate<SclParam, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;

        public ParamDelegate(
            SclDelegateProvider<TContext> owner,
            VisitorRequest                request) : base(request) => this.owner = owner;

        /// <summary>
        /// Calls VisitParam and not VisitParams; the two names differ only by one letter, and they
        /// belong to different delegates.
        /// </summary>
        protected override void Visit(SclParam node, TContext ctx) => owner.VisitParam(node, ctx);
        protected override void BeforeChildren(SclParam node, TContext ctx) => owner.BeforeChildrenParam(node, ctx);
        protected override void AfterChildren(SclParam node, TContext ctx) => owner.AfterChildrenParam(node, ctx);
        protected override void EnterNode(SclParam node, TContext ctx) => owner.EnterNodeParam(node, ctx);
        protected override void ExitNode(SclParam node, TContext ctx) => owner.ExitNodeParam(node, ctx);
    }

    /// <summary>
    /// Binds SclParamClause nodes to the provider, forwarding each hook to the method with the
    /// ParamClause suffix.
    /// </summary>
    private class ParamClauseDelegate : AstDelegate<SclParamClause, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;

        public ParamClauseDelegate(
            SclDelegateProvider<TContext> owner,
            VisitorRequest                request) : base(request) => this.owner = owner;

        protected override void Visit(SclParamClause node, TContext ctx) => owner.VisitParamClause(node, ctx);
        protected override void BeforeChildren(SclParamClause node, TContext ctx) => owner.BeforeChildrenParamClause(node, ctx);
        protected override void AfterChildren(SclParamClause node, TContext ctx) => owner.AfterChildrenParamClause(node, ctx);
        protected override void EnterNode(SclParamClause node, TContext ctx) => owner.EnterNodeParamClause(node, ctx);
        protected override void ExitNode(SclParamClause node, TContext ctx) => owner.ExitNodeParamClause(node, ctx);
    }

    /// <summary>
    /// Binds SclParamClauses nodes to the provider. It is distinct from the singular SclParamClause
    /// delegate above, and its targets all end in ParamClauses.
    /// </summary>
    private class ParamClausesDelegate : AstDelegate<SclParamClauses, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;

        public ParamClausesDelegate(
            SclDelegateProvider<TContext> owner,
            VisitorRequest                request) : base(request) => this.owner = owner;

        protected override void Visit(SclParamClauses node, TContext ctx) => owner.VisitParamClauses(node, ctx);
        protected override void BeforeChildren(SclParamClauses node, TContext ctx) => owner.BeforeChildrenParamClauses(node, ctx);
        protected override void AfterChildren(SclParamClauses node, TContext ctx) => owner.AfterChildrenParamClauses(node, ctx);
        protected override void EnterNode(SclParamClauses node, TContext ctx) => owner.EnterNodeParamClauses(node, ctx);
        protected override void ExitNode(SclParamClauses node, TContext ctx) => owner.ExitNodeParamClauses(node, ctx);
    }

    /// <summary>
    /// Binds SclParams nodes to the provider. It is the last delegate here and follows the same
    /// pattern: the owner is fixed at construction, and each of its five hooks becomes a single
    /// call into the provider.
    /// </summary>
    private class ParamsDelegate : AstDelegate<SclParams, TContext>
    {
        private readonly SclDelegateProvider<TContext> owner;

        public ParamsDelegate(
            SclDelegateProvider<TContext> owner,
            VisitorRequest                request) : base(request) => this.owner = owner;

        /// <summary>
        /// Forwards to VisitParams, which is a separate method from VisitParam in the SclParam
        /// delegate.
        /// </summary>
        protected override void Visit(SclParams node, TContext ctx) => owner.VisitParams(node, ctx);
        protected override void BeforeChildren(SclParams node, TContext ctx) => owner.BeforeChildrenParams(node, ctx);
        protected override void AfterChildren(SclParams node, TContext ctx) => owner.AfterChildrenParams(node, ctx);
        protected override void EnterNode(SclParams node, TContext ctx) => owner.EnterNodeParams(node, ctx);
        protected override void ExitNode(SclParams node, TContext ctx) => owner.ExitNodeParams(node, ctx);
    }
}
