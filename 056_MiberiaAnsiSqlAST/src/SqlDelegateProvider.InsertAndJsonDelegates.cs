/*
 * Routes tree-walk hooks for SQL INSERT nodes and for JSON-related nodes to per-node-type methods
 * on the enclosing SqlDelegateProvider. Each nested class derives from AstDelegate, closed over
 * one node type and TContext, and forwards every hook override to one owner method named after
 * that hook and node type. The node and context pass through unchanged. These classes keep no
 * state of their own beyond the provider reference, so any state carried across a walk lives in
 * the provider or in ctx. The order in which Visit, BeforeChildren, AfterChildren, EnterNode and
 * ExitNode fire is set by AstDelegate and the visitor, not by these classes.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
	#pragma warning disable 0658, 1591
	 
     [Zenletia.Common.Tools.DelegateProviderBase.DelegateProviderRoot(0, 992)]
     public abstract partial class SqlDelegateProvider<TContext> : Zenletia.Common.Tools.DelegateProviderBase<TContext> {
     private partial class InsertStartKeywordDelegate : AstDelegate<Miberia.AnsiSql.AST.SqlInsertStartKeyword, TContext>
    {
        /// <summary>
        /// SqlInsertStartKeyword nodes get four hooks in this body: BeforeChildren, AfterChildren,
        /// EnterNode and ExitNode. Each passes the node and ctx to the matching InsertStartKeyword
        /// method on owner, with no work before or after the call. No Visit override is declared in
        /// this body.
        /// </summary>
        protected override void BeforeChildren(Miberia.AnsiSql.AST.SqlInsertStartKeyword node, TContext ctx)
        => owner.BeforeChildrenInsertStartKeyword(node, ctx);
        /// <summary>
        /// The call is an expression body returning void. Anything the owner method throws reaches
        /// the caller of this hook without being caught.
        /// </summary>
        protected override void AfterChildren(Miberia.AnsiSql.AST.SqlInsertStartKeyword node, TContext ctx)
        => owner.AfterChildrenInsertStartKeyword(node, ctx);
        /// <summary>
        /// EnterNode and ExitNode are forwarded as two separate calls. This class keeps nothing
        /// between them, so any pairing between entering and leaving a node must be tracked in the
        /// owner or in ctx.
        /// </summary>
        protected override void EnterNode(Miberia.AnsiSql.AST.SqlInsertStartKeyword node, TContext ctx)
        => owner.EnterNodeInsertStartKeyword(node, ctx);
        /// <summary>
        /// ExitNode is the last override in this class, and it forwards in the same way as the
        /// others.
        /// </summary>
        protected override void ExitNode(Miberia.AnsiSql.AST.SqlInsertStartKeyword node, TContext ctx)
        => owner.ExitNodeInsertStartKeyword(node, ctx);
    }
     /// <summary>
     /// SqlInsertStatement nodes get all five hooks, each forwarded to the InsertStatement method
     /// of the same hook name on the provider. This is the general shape that the remaining
     /// delegates in this body repeat for their own node types.
     /// </summary>
     private class InsertStatementDelegate : AstDelegate<Miberia.AnsiSql.AST.SqlInsertStatement, TContext>
    {
        /// <summary>
        /// The provider is set once in the constructor and is readonly. Every forwarded hook for
        /// this delegate's lifetime therefore reaches the same provider instance.
        /// </summary>
        private readonly Miberia.AnsiSql.AST.SqlDelegateProvider<TContext> owner;
		
        /// <summary>
        /// The base constructor receives the VisitorRequest before owner is assigned, because a
        /// base initializer runs before the constructor body. Owner is not checked for null, so a
        /// null provider only shows up as a NullReferenceException at the first forwarded hook.
        /// </summary>
        public InsertStatementDelegate(Miberia.AnsiSql.AST.SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		=> this.owner = owner;
        /// <summary>
        /// Visit hands the node straight to VisitInsertStatement and returns nothing, so any result
        /// must go through the provider or through ctx.
        /// </summary>
        protected override void Visit(Miberia.AnsiSql.AST.SqlInsertStatement node, TContext ctx)
        => owner.VisitInsertStatement(node, ctx);
        /// <summary>
        /// BeforeChildren and AfterChildren each forward to one owner method. This class adds no
        /// code around child traversal.
        /// </summary>
        protected override void BeforeChildren(Miberia.AnsiSql.AST.SqlInsertStatement node, TContext ctx)
        => owner.BeforeChildrenInsertStatement(node, ctx);
        protected override void AfterChildren(Miberia.AnsiSql.AST.SqlInsertStatement node, TContext ctx)
        => owner.AfterChildrenInsertStatement(node, ctx);
        protected override void EnterNode(Miberia.AnsiSql.AST.SqlInsertStatement node, TContext ctx)
        => owner.EnterNodeInsertStatement(node, ctx);
        protected override void ExitNode(Miberia.AnsiSql.AST.SqlInsertStatement node, TContext ctx)
        => owner.ExitNodeInsertStatement(node, ctx);
    }
     /// <summary>
     /// SqlInsertValuesConstructor nodes are handled here. All five hooks map to the provider's
     /// InsertValuesConstructor methods, passing the node and context through unchanged.
     /// </summary>
     private class InsertValuesConstructorDelegate : AstDelegate<Miberia.AnsiSql.AST.SqlInsertValuesConstructor, TContext>
    {
        /// <summary>
        /// The provider is the only field, so this delegate keeps no per-node data between one hook
        /// and the next.
        /// </summary>
        private readonly Miberia.AnsiSql.AST.SqlDelegateProvider<TContext> owner;
		
        /// <summary>
        /// Same construction as the other delegates: the request goes to AstDelegate, and the
        /// provider reference is stored for forwarding.
        /// </summary>
        public InsertValuesConstructorDelegate(Miberia.AnsiSql.AST.SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		=> this.owner = owner;
        /// <summary>
        /// Visit goes to VisitInsertValuesConstructor, using the same argument order as every other
        /// forward: node first, then ctx.
        /// </summary>
        protected override void Visit(Miberia.AnsiSql.AST.SqlInsertValuesConstructor node, TContext ctx)
        => owner.VisitInsertValuesConstructor(node, ctx);
        protected override void BeforeChildren(Miberia.AnsiSql.AST.SqlInsertValuesConstructor node, TContext ctx)
        => owner.BeforeChildrenInsertValuesConstructor(node, ctx);
        protected override void AfterChildren(Miberia.AnsiSql.AST.SqlInsertValuesConstructor node, TContext ctx)
        => owner.AfterChildrenInsertValuesConstructor(node, ctx);
        protected override void EnterNode(Miberia.AnsiSql.AST.SqlInsertValuesConstructor node, TContext ctx)
        => owner.EnterNodeInsertValuesConstructor(node, ctx);
        protected override void ExitNode(Miberia.AnsiSql.AST.SqlInsertValuesConstructor node, TContext ctx)
        => owner.ExitNodeInsertValuesConstructor(node, ctx);
    }
     /// <summary>
     /// Forwards hooks for SqlInsertValuesDefaultValues nodes to the provider's
     /// InsertValuesDefaultValues methods, one owner call per hook.
     /// </summary>
     private class InsertValuesDefaultValuesDelegate : AstDelegate<Miberia.AnsiSql.AST.SqlInsertValuesDefaultValues, TContext>
    {
        private readonly Miberia.AnsiSql.AST.SqlDelegateProvider<TContext> owner;
		
        /// <summary>
        /// A delegate is bound to exactly one provider. A second provider needs its own delegate
        /// instance.
        /// </summary>
        public InsertValuesDefaultValuesDelegate(Miberia.AnsiSql.AST.SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		=> this.owner = owner;
        /// <summary>
        /// Visit for this node type calls VisitInsertValuesDefaultValues on the stored provider.
        /// </summary>
        protected override void Visit(Miberia.AnsiSql.AST.SqlInsertValuesDefaultValues node, TContext ctx)
        => owner.VisitInsertValuesDefaultValues(node, ctx);
        protected override void BeforeChildren(Miberia.AnsiSql.AST.SqlInsertValuesDefaultValues node, TContext ctx)
        => owner.BeforeChildrenInsertValuesDefaultValues(node, ctx);
        protected override void AfterChildren(Miberia.AnsiSql.AST.SqlInsertValuesDefaultValues node, TContext ctx)
        => owner.AfterChildrenInsertValuesDefaultValues(node, ctx);
        protected override void EnterNode(Miberia.AnsiSql.AST.SqlInsertValuesDefaultValues node, TContext ctx)
        => owner.EnterNodeInsertValuesDefaultValues(node, ctx);
        protected override void ExitNode(Miberia.AnsiSql.AST.SqlInsertValuesDefaultValues node, TContext ctx)
        => owner.ExitNodeInsertValuesDefaultValues(node, ctx);
    }
     /// <summary>
     /// Forwards hooks for SqlInsertValuesSubQuery nodes to the provider's InsertValuesSubQuery
     /// methods.
     /// </summary>
     private class InsertValuesSubQueryDelegate : AstDelegate<Miberia.AnsiSql.AST.SqlInsertValuesSubQuery, TContext>
    {
        private readonly Miberia.AnsiSql.AST.SqlDelegateProvider<TContext> owner;
		
        /// <summary>
        /// The request is handed unchanged to the base class. This class never reads it.
        /// </summary>
        public InsertValuesSubQueryDelegate(Miberia.AnsiSql.AST.SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		=> this.owner = owner;
        /// <summary>
        /// Visit forwards to VisitInsertValuesSubQuery. The node's children are not touched in this
        /// class.
        /// </summary>
        protected override void Visit(Miberia.AnsiSql.AST.SqlInsertValuesSubQuery node, TContext ctx)
        => owner.VisitInsertValuesSubQuery(node, ctx);
        /// <summary>
        /// BeforeChildren forwards to BeforeChildrenInsertValuesSubQuery and does nothing else.
        /// Whether and when children are walked is decided outside this method.
        /// </summary>
        protected override void BeforeChildren(Miberia.AnsiSql.AST.SqlInsertValuesSubQuery node, TContext ctx)
        => owner.BeforeChildrenInsertValuesSubQuery(node, ctx);
        protected override void AfterChildren(Miberia.AnsiSql.AST.SqlInsertValuesSubQuery node, TContext ctx)
        => owner.AfterChildrenInsertValuesSubQuery(node, ctx);
        protected override void EnterNode(Miberia.AnsiSql.AST.SqlInsertValuesSubQuery node, TContext ctx)
        => owner.EnterNodeInsertValuesSubQuery(node, ctx);
        protected override void ExitNode(Miberia.AnsiSql.AST.SqlInsertValuesSubQuery node, TContext ctx)
        => owner.ExitNodeInsertValuesSubQuery(node, ctx);
    }
     /// <summary>
     /// Forwards hooks for SqlJsonColumnWrapperBehavior nodes to the provider's
     /// JsonColumnWrapperBehavior methods.
     /// </summary>
     private class JsonColumnWrapperBehaviorDelegate : AstDelegate<Miberia.AnsiSql.AST.SqlJsonColumnWrapperBehavior, TContext>
    {
        private readonly Miberia.AnsiSql.AST.SqlDelegateProvider<TContext> owner;
		
        /// <summary>
        /// Construction matches the sibling delegates: the base takes the request, and the field
        /// takes the provider.
        /// </summary>
        public JsonColumnWrapperBehaviorDelegate(Miberia.AnsiSql.AST.SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		=> this.owner = owner;
        /// <summary>
        /// Visit for this node type calls VisitJsonColumnWrapperBehavior.
        /// </summary>
        protected override void Visit(Miberia.AnsiSql.AST.SqlJsonColumnWrapperBehavior node, TContext ctx)
        => owner.VisitJsonColumnWrapperBehavior(node, ctx);
        protected override void BeforeChildren(Miberia.AnsiSql.AST.SqlJsonColumnWrapperBehavior node, TContext ctx)
        => owner.BeforeChildrenJsonColumnWrapperBehavior(node, ctx);
        protected override void AfterChildren(Miberia.AnsiSql.AST.SqlJsonColumnWrapperBehavior node, TContext ctx)
        => owner.AfterChildrenJsonColumnWrapperBehavior(node, ctx);
        protected override void EnterNode(Miberia.AnsiSql.AST.SqlJsonColumnWrapperBehavior node, TContext ctx)
        => owner.EnterNodeJsonColumnWrapperBehavior(node, ctx);
        protected override void ExitNode(Miberia.AnsiSql.AST.SqlJsonColumnWrapperBehavior node, TContext ctx)
        => owner.ExitNodeJsonColumnWrapperBehavior(node, ctx);
    }
     /// <summary>
     /// Forwards hooks for SqlJsonQuotesBehavior nodes to the provider's JsonQuotesBehavior
     /// methods, one call per override.
     /// </summary>
     private class JsonQuotesBehaviorDelegate : AstDelegate<Miberia.AnsiSql.AST.SqlJsonQuotesBehavior, TContext>
    {
        private readonly Miberia.AnsiSql.AST.SqlDelegateProvider<TContext> owner;
		
        /// <summary>
        /// The stored provider is the target of all five forwarded hooks below.
        /// </summary>
        public JsonQuotesBehaviorDelegate(Miberia.AnsiSql.AST.SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		=> this.owner = owner;
        /// <summary>
        /// Visit forwards to VisitJsonQuotesBehavior with the node and context unchanged.
        /// </summary>
        protected override void Visit(Miberia.AnsiSql.AST.SqlJsonQuotesBehavior node, TContext ctx)
        => owner.VisitJsonQuotesBehavior(node, ctx);
        protected override void BeforeChildren(Miberia.AnsiSql.AST.SqlJsonQuotesBehavior node, TContext ctx)
        => owner.BeforeChildrenJsonQuotesBehavior(node, ctx);
        protected override void AfterChildren(Miberia.AnsiSql.AST.SqlJsonQuotesBehavior node, TContext ctx)
        => owner.AfterChildrenJsonQuotesBehavior(node, ctx);
        protected override void EnterNode(Miberia.AnsiSql.AST.SqlJsonQuotesBehavior node, TContext ctx)
        => owner.EnterNodeJsonQuotesBehavior(node, ctx);
        protected override void ExitNode(Miberia.AnsiSql.AST.SqlJsonQuotesBehavior node, TContext ctx)
        => owner.ExitNodeJsonQuotesBehavior(node, ctx);
    }
     /// <summary>
     /// Forwards hooks for SqlJsonTableFormattedColumnDefinition nodes to the provider's
     /// JsonTableFormattedColumnDefinition methods.
     /// </summary>
     private class JsonTableFormattedColumnDefinitionDelegate : AstDelegate<Miberia.AnsiSql.AST.SqlJsonTableFormattedColumnDefinition, TContext>
    {
        private readonly Miberia.AnsiSql.AST.SqlDelegateProvider<TContext> owner;
		
        /// <summary>
        /// The provider is captured here. It is never replaced, so the routing target is fixed for
        /// the life of the delegate.
        /// </summary>
        public JsonTableFormattedColumnDefinitionDelegate(Miberia.AnsiSql.AST.SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		=> this.owner = owner;
        /// <summary>
        /// Visit for this node type goes to VisitJsonTableFormattedColumnDefinition.
        /// </summary>
        protected override void Visit(Miberia.AnsiSql.AST.SqlJsonTableFormattedColumnDefinition node, TContext ctx)
        => owner.VisitJsonTableFormattedColumnDefinition(node, ctx);
        protected override void BeforeChildren(Miberia.AnsiSql.AST.SqlJsonTableFormattedColumnDefinition node, TContext ctx)
        => owner.BeforeChildrenJsonTableFormattedColumnDefinition(node, ctx);
        protected override void AfterChildren(Miberia.AnsiSql.AST.SqlJsonTableFormattedColumnDefinition node, TContext ctx)
        => owner.AfterChildrenJsonTableFormattedColumnDefinition(node, ctx);
        protected override void EnterNode(Miberia.AnsiSql.AST.SqlJsonTableFormattedColumnDefinition node, TContext ctx)
        => owner.EnterNodeJsonTableFormattedColumnDefinition(node, ctx);
        protected override void ExitNode(Miberia.AnsiSql.AST.SqlJsonTableFormattedColumnDefinition node, TContext ctx)
        => owner.ExitNodeJsonTableFormattedColumnDefinition(node, ctx);
    }
     /// <summary>
     /// Forwards hooks for SqlJsonTableNestedColumns nodes to the provider's JsonTableNestedColumns
     /// methods.
     /// </summary>
     private class JsonTableNestedColumnsDelegate : AstDelegate<Miberia.AnsiSql.AST.SqlJsonTableNestedColumns, TContext>
    {
        private readonly Miberia.AnsiSql.AST.SqlDelegateProvider<TContext> owner;
		
        /// <summary>
        /// Same constructor shape as the sibling delegates: the request goes to the base, and the
        /// provider goes to the field.
        /// </summary>
        public JsonTableNestedColumnsDelegate(Miberia.AnsiSql.AST.SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		=> this.owner = owner;
        /// <summary>
        /// Visit forwards to VisitJsonTableNestedColumns.
        /// </summary>
        protected override void Visit(Miberia.AnsiSql.AST.SqlJsonTableNestedColumns node, TContext ctx)
        => owner.VisitJsonTableNestedColumns(node, ctx);
        protected override void BeforeChildren(Miberia.AnsiSql.AST.SqlJsonTableNestedColumns node, TContext ctx)
        => owner.BeforeChildrenJsonTableNestedColumns(node, ctx);
        /// <summary>
        /// AfterChildren forwards to AfterChildrenJsonTableNestedColumns. Work that depends on the
        /// children being done belongs in that owner method, not here.
        /// </summary>
        protected override void AfterChildren(Miberia.AnsiSql.AST.SqlJsonTableNestedColumns node, TContext ctx)
        => owner.AfterChildrenJsonTableNestedColumns(node, ctx);
        protected override void EnterNode(Miberia.AnsiSql.AST.SqlJsonTableNestedColumns node, TContext ctx)
        => owner.EnterNodeJsonTableNestedColumns(node, ctx);
        protected override void ExitNode(Miberia.AnsiSql.AST.SqlJsonTableNestedColumns node, TContext ctx)
        => owner.ExitNodeJsonTableNestedColumns(node, ctx);
    }
     /// <summary>
     /// Forwards hooks for SqlJsonTableOrdinalityColumnDefinition nodes to the provider's
     /// JsonTableOrdinalityColumnDefinition methods.
     /// </summary>
     private class JsonTableOrdinalityColumnDefinitionDelegate : AstDelegate<Miberia.AnsiSql.AST.SqlJsonTableOrdinalityColumnDefinition, TContext>
    {
        private readonly Miberia.AnsiSql.AST.SqlDelegateProvider<TContext> owner;
		
        /// <summary>
        /// The provider and the request are taken once at construction, and this delegate changes
        /// neither afterwards.
        /// </summary>
        public JsonTableOrdinalityColumnDefinitionDelegate(Miberia.AnsiSql.AST.SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		=> this.owner = owner;
        /// <summary>
        /// Visit for this node type goes to VisitJsonTableOrdinalityColumnDefinition.
        /// </summary>
        protected override void Visit(Miberia.AnsiSql.AST.SqlJsonTableOrdinalityColumnDefinition node, TContext ctx)
        => owner.VisitJsonTableOrdinalityColumnDefinition(node, ctx);
        protected override void BeforeChildren(Miberia.AnsiSql.AST.SqlJsonTableOrdinalityColumnDefinition node, TContext ctx)
        => owner.BeforeChildrenJsonTableOrdinalityColumnDefinition(node, ctx);
        protected override void AfterChildren(Miberia.AnsiSql.AST.SqlJsonTableOrdinalityColumnDefinition node, TContext ctx)
        => owner.AfterChildrenJsonTableOrdinalityColumnDefinition(node, ctx);
        protected override void EnterNode(Miberia.AnsiSql.AST.SqlJsonTableOrdinalityColumnDefinition node, TContext ctx)
        => owner.EnterNodeJsonTableOrdinalityColumnDefinition(node, ctx);
        protected override void ExitNode(Miberia.AnsiSql.AST.SqlJsonTableOrdinalityColumnDefinition node, TContext ctx)
        => owner.ExitNodeJsonTableOrdinalityColumnDefinition(node, ctx);
    }
     /// <summary>
     /// Forwards hooks for SqlJsonTableRegularColumnDefinition nodes to the provider's
     /// JsonTableRegularColumnDefinition methods.
     /// </summary>
     private class JsonTableRegularColumnDefinitionDelegate : AstDelegate<Miberia.AnsiSql.AST.SqlJsonTableRegularColumnDefinition, TContext>
    {
        private readonly Miberia.AnsiSql.AST.SqlDelegateProvider<TContext> owner;
		
        /// <summary>
        /// Construction stores the provider that the forwards below call into.
        /// </summary>
        public JsonTableRegularColumnDefinitionDelegate(Miberia.AnsiSql.AST.SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		=> this.owner = owner;
        /// <summary>
        /// Visit forwards to VisitJsonTableRegularColumnDefinition.
        /// </summary>
        protected override void Visit(Miberia.AnsiSql.AST.SqlJsonTableRegularColumnDefinition node, TContext ctx)
        => owner.VisitJsonTableRegularColumnDefinition(node, ctx);
        protected override void BeforeChildren(Miberia.AnsiSql.AST.SqlJsonTableRegularColumnDefinition node, TContext ctx)
        => owner.BeforeChildrenJsonTableRegularColumnDefinition(node, ctx);
        protected override void AfterChildren(Miberia.AnsiSql.AST.SqlJsonTableRegularColumnDefinition node, TContext ctx)
        => owner.AfterChildrenJsonTableRegularColumnDefinition(node, ctx);
        protected override void EnterNode(Miberia.AnsiSql.AST.SqlJsonTableRegularColumnDefinition node, TContext ctx)
        => owner.EnterNodeJsonTableRegularColumnDefinition(node, ctx);
        protected override void ExitNode(Miberia.AnsiSql.AST.SqlJsonTableRegularColumnDefinition node, TContext ctx)
        => owner.ExitNodeJsonTableRegularColumnDefinition(node, ctx);
    }
     /// <summary>
     /// Forwards hooks for SqlWithConditionalUnconditionalArray nodes to the provider's
     /// WithConditionalUnconditionalArray methods.
     /// </summary>
     private class WithConditionalUnconditionalArrayDelegate : AstDelegate<Miberia.AnsiSql.AST.SqlWithConditionalUnconditionalArray, TContext>
    {
        private readonly Miberia.AnsiSql.AST.SqlDelegateProvider<TContext> owner;
		
        /// <summary>
        /// The base receives the request, and the field receives the provider.
        /// </summary>
        public WithConditionalUnconditionalArrayDelegate(Miberia.AnsiSql.AST.SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		=> this.owner = owner;
        /// <summary>
        /// Visit for this node type calls VisitWithConditionalUnconditionalArray.
        /// </summary>
        protected override void Visit(Miberia.AnsiSql.AST.SqlWithConditionalUnconditionalArray node, TContext ctx)
        => owner.VisitWithConditionalUnconditionalArray(node, ctx);
        protected override void BeforeChildren(Miberia.AnsiSql.AST.SqlWithConditionalUnconditionalArray node, TContext ctx)
        => owner.BeforeChildrenWithConditionalUnconditionalArray(node, ctx);
        protected override void AfterChildren(Miberia.AnsiSql.AST.SqlWithConditionalUnconditionalArray node, TContext ctx)
        => owner.AfterChildrenWithConditionalUnconditionalArray(node, ctx);
        protected override void EnterNode(Miberia.AnsiSql.AST.SqlWithConditionalUnconditionalArray node, TContext ctx)
        => owner.EnterNodeWithConditionalUnconditionalArray(node, ctx);
        protected override void ExitNode(Miberia.AnsiSql.AST.SqlWithConditionalUnconditionalArray node, TContext ctx)
        => owner.ExitNodeWithConditionalUnconditionalArray(node, ctx);
    }
     /// <summary>
     /// Forwards hooks for SqlWithoutArray nodes to the provider's WithoutArray methods.
     /// </summary>
     private class WithoutArrayDelegate : AstDelegate<Miberia.AnsiSql.AST.SqlWithoutArray, TContext>
    {
        private readonly Miberia.AnsiSql.AST.SqlDelegateProvider<TContext> owner;
		
        /// <summary>
        /// The provider is stored for the five forwards below and cannot be reassigned.
        /// </summary>
        public WithoutArrayDelegate(Miberia.AnsiSql.AST.SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		=> this.owner = owner;
        /// <summary>
        /// Visit forwards to VisitWithoutArray.
        /// </summary>
        protected override void Visit(Miberia.AnsiSql.AST.SqlWithoutArray node, TContext ctx)
        => owner.VisitWithoutArray(node, ctx);
        protected override void BeforeChildren(Miberia.AnsiSql.AST.SqlWithoutArray node, TContext ctx)
        => owner.BeforeChildrenWithoutArray(node, ctx);
        protected override void AfterChildren(Miberia.AnsiSql.AST.SqlWithoutArray node, TContext ctx)
        => owner.AfterChildrenWithoutArray(node, ctx);
        protected override void EnterNode(Miberia.AnsiSql.AST.SqlWithoutArray node, TContext ctx)
        => owner.EnterNodeWithoutArray(node, ctx);
        protected override void ExitNode(Miberia.AnsiSql.AST.SqlWithoutArray node, TContext ctx)
        => owner.ExitNodeWithoutArray(node, ctx);
    }
     /// <summary>
     /// Forwards hooks for SqlDefaultExprBehavior nodes to the provider's DefaultExprBehavior
     /// methods.
     /// </summary>
     private class DefaultExprBehaviorDelegate : AstDelegate<Miberia.AnsiSql.AST.SqlDefaultExprBehavior, TContext>
    {
        private readonly Miberia.AnsiSql.AST.SqlDelegateProvider<TContext> owner;
		
        /// <summary>
        /// Same construction as the sibling delegates.
        /// </summary>
        public DefaultExprBehaviorDelegate(Miberia.AnsiSql.AST.SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		=> this.owner = owner;
        /// <summary>
        /// Visit for this node type calls VisitDefaultExprBehavior.
        /// </summary>
        protected override void Visit(Miberia.AnsiSql.AST.SqlDefaultExprBehavior node, TContext ctx)
        => owner.VisitDefaultExprBehavior(node, ctx);
        protected override void BeforeChildren(Miberia.AnsiSql.AST.SqlDefaultExprBehavior node, TContext ctx)
        => owner.BeforeChildrenDefaultExprBehavior(node, ctx);
        protected override void AfterChildren(Miberia.AnsiSql.AST.SqlDefaultExprBehavior node, TContext ctx)
        => owner.AfterChildrenDefaultExprBehavior(node, ctx);
        protected override void EnterNode(Miberia.AnsiSql.AST.SqlDefaultExprBehavior node, TContext ctx)
        => owner.EnterNodeDefaultExprBehavior(node, ctx);
        protected override void ExitNode(Miberia.AnsiSql.AST.SqlDefaultExprBehavior node, TContext ctx)
        => owner.ExitNodeDefaultExprBehavior(node, ctx);
    }
     /// <summary>
     /// Forwards hooks for SqlEmptyArrayBehavior nodes to the provider's EmptyArrayBehavior
     /// methods.
     /// </summary>
     private class EmptyArrayBehaviorDelegate : AstDelegate<Miberia.AnsiSql.AST.SqlEmptyArrayBehavior, TContext>
    {
        private readonly Miberia.AnsiSql.AST.SqlDelegateProvider<TContext> owner;
		
        /// <summary>
        /// The provider is captured once, and all hooks of this delegate reach that one instance.
        /// </summary>
        public EmptyArrayBehaviorDelegate(Miberia.AnsiSql.AST.SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		=> this.owner = owner;
        /// <summary>
        /// Visit forwards to VisitEmptyArrayBehavior.
        /// </summary>
        protected override void Visit(Miberia.AnsiSql.AST.SqlEmptyArrayBehavior node, TContext ctx)
        => owner.VisitEmptyArrayBehavior(node, ctx);
        protected override void BeforeChildren(Miberia.AnsiSql.AST.SqlEmptyArrayBehavior node, TContext ctx)
        => owner.BeforeChildrenEmptyArrayBehavior(node, ctx);
        protected override void AfterChildren(Miberia.AnsiSql.AST.SqlEmptyArrayBehavior node, TContext ctx)
        => owner.AfterChildrenEmptyArrayBehavior(node, ctx);
        protected override void EnterNode(Miberia.AnsiSql.AST.SqlEmptyArrayBehavior node, TContext ctx)
        => owner.EnterNodeEmptyArrayBehavior(node, ctx);
        protected override void ExitNode(Miberia.AnsiSql.AST.SqlEmptyArrayBehavior node, TContext ctx)
        => owner.ExitNodeEmptyArrayBehavior(node, ctx);
    }
     /// <summary>
     /// Forwards hooks for SqlEmptyBehavior nodes to the provider's EmptyBehavior methods.
     /// </summary>
     private class EmptyBehaviorDelegate : AstDelegate<Miberia.AnsiSql.AST.SqlEmptyBehavior, TContext>
    {
        private readonly Miberia.AnsiSql.AST.SqlDelegateProvider<TContext> owner;
		
        /// <summary>
        /// The base takes the request, and the field takes the provider.
        /// </summary>
        public EmptyBehaviorDelegate(Miberia.AnsiSql.AST.SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		=> this.owner = owner;
        /// <summary>
        /// Visit for this node type calls VisitEmptyBehavior.
        /// </summary>
        protected override void Visit(Miberia.AnsiSql.AST.SqlEmptyBehavior node, TContext ctx)
        => owner.VisitEmptyBehavior(node, ctx);
        protected override void BeforeChildren(Miberia.AnsiSql.AST.SqlEmptyBehavior node, TContext ctx)
        => owner.BeforeChildrenEmptyBehavior(node, ctx);
        protected override void AfterChildren(Miberia.AnsiSql.AST.SqlEmptyBehavior node, TContext ctx)
        => owner.AfterChildrenEmptyBehavior(node, ctx);
        protected override void EnterNode(Miberia.AnsiSql.AST.SqlEmptyBehavior node, TContext ctx)
        => owner.EnterNodeEmptyBehavior(node, ctx);
        protected override void ExitNode(Miberia.AnsiSql.AST.SqlEmptyBehavior node, TContext ctx)
        => owner.ExitNodeEmptyBehavior(node, ctx);
    }
     /// <summary>
     /// Forwards hooks for SqlEmptyObjectBehavior nodes to the provider's EmptyObjectBehavior
     /// methods.
     /// </summary>
     private class EmptyObjectBehaviorDelegate : AstDelegate<Miberia.AnsiSql.AST.SqlEmptyObjectBehavior, TContext>
    {
        private readonly Miberia.AnsiSql.AST.SqlDelegateProvider<TContext> owner;
		
        /// <summary>
        /// Construction stores the provider that every forward below uses.
        /// </summary>
        public EmptyObjectBehaviorDelegate(Miberia.AnsiSql.AST.SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		=> this.owner = owner;
        /// <summary>
        /// Visit forwards to VisitEmptyObjectBehavior.
        /// </summary>
        protected override void Visit(Miberia.AnsiSql.AST.SqlEmptyObjectBehavior node, TContext ctx)
        => owner.VisitEmptyObjectBehavior(node, ctx);
        protected override void BeforeChildren(Miberia.AnsiSql.AST.SqlEmptyObjectBehavior node, TContext ctx)
        => owner.BeforeChildrenEmptyObjectBehavior(node, ctx);
        protected override void AfterChildren(Miberia.AnsiSql.AST.SqlEmptyObjectBehavior node, TContext ctx)
        => owner.AfterChildrenEmptyObjectBehavior(node, ctx);
        protected override void EnterNode(Miberia.AnsiSql.AST.SqlEmptyObjectBehavior node, TContext ctx)
        => owner.EnterNodeEmptyObjectBehavior(node, ctx);
        protected override void ExitNode(Miberia.AnsiSql.AST.SqlEmptyObjectBehavior node, TContext ctx)
        => owner.ExitNodeEmptyObjectBehavior(node, ctx);
    }
     /// <summary>
     /// Forwards hooks for SqlErrorBehavior nodes to the provider's ErrorBehavior methods.
     /// </summary>
     private class ErrorBehaviorDelegate : AstDelegate<Miberia.AnsiSql.AST.SqlErrorBehavior, TContext>
    {
        private readonly Miberia.AnsiSql.AST.SqlDelegateProvider<TContext> owner;
		
        /// <summary>
        /// Same two-step setup as the sibling delegates: base request first, then the provider
        /// field.
        /// </summary>
        public ErrorBehaviorDelegate(Miberia.AnsiSql.AST.SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		=> this.owner = owner;
        /// <summary>
        /// Visit for this node type calls VisitErrorBehavior.
        /// </summary>
        protected override void Visit(Miberia.AnsiSql.AST.SqlErrorBehavior node, TContext ctx)
        => owner.VisitErrorBehavior(node, ctx);
        protected override void BeforeChildren(Miberia.AnsiSql.AST.SqlErrorBehavior node, TContext ctx)
        => owner.BeforeChildrenErrorBehavior(node, ctx);
        protected override void AfterChildren(Miberia.AnsiSql.AST.SqlErrorBehavior node, TContext ctx)
        => owner.AfterChildrenErrorBehavior(node, ctx);
        protected override void EnterNode(Miberia.AnsiSql.AST.SqlErrorBehavior node, TContext ctx)
        => owner.EnterNodeErrorBehavior(node, ctx);
        protected override void ExitNode(Miberia.AnsiSql.AST.SqlErrorBehavior node, TContext ctx)
        => owner.ExitNodeErrorBehavior(node, ctx);
    }
     /// <summary>
     /// Forwards hooks for SqlJsonAPICommonSyntax nodes to the provider's JsonAPICommonSyntax
     /// methods.
     /// </summary>
     private class JsonAPICommonSyntaxDelegate : AstDelegate<Miberia.AnsiSql.AST.SqlJsonAPICommonSyntax, TContext>
    {
        private readonly Miberia.AnsiSql.AST.SqlDelegateProvider<TContext> owner;
		
        /// <summary>
        /// The provider is captured once and fixes the routing target of this delegate.
        /// </summary>
        public JsonAPICommonSyntaxDelegate(Miberia.AnsiSql.AST.SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		=> this.owner = owner;
        /// <summary>
        /// Visit forwards to VisitJsonAPICommonSyntax.
        /// </summary>
        protected override void Visit(Miberia.AnsiSql.AST.SqlJsonAPICommonSyntax node, TContext ctx)
        => owner.VisitJsonAPICommonSyntax(node, ctx);
        protected override void BeforeChildren(Miberia.AnsiSql.AST.SqlJsonAPICommonSyntax node, TContext ctx)
        => owner.BeforeChildrenJsonAPICommonSyntax(node, ctx);
        protected override void AfterChildren(Miberia.AnsiSql.AST.SqlJsonAPICommonSyntax node, TContext ctx)
        => owner.AfterChildrenJsonAPICommonSyntax(node, ctx);
        protected override void EnterNode(Miberia.AnsiSql.AST.SqlJsonAPICommonSyntax node, TContext ctx)
        => owner.EnterNodeJsonAPICommonSyntax(node, ctx);
        protected override void ExitNode(Miberia.AnsiSql.AST.SqlJsonAPICommonSyntax node, TContext ctx)
        => owner.ExitNodeJsonAPICommonSyntax(node, ctx);
    }
     /// <summary>
     /// Forwards hooks for SqlJsonArgument nodes to the provider's JsonArgument methods.
     /// </summary>
     private class JsonArgumentDelegate : AstDelegate<Miberia.AnsiSql.AST.SqlJsonArgument, TContext>
    {
        private readonly Miberia.AnsiSql.AST.SqlDelegateProvider<TContext> owner;
		
        /// <summary>
        /// The base takes the request, and the field takes the provider.
        /// </summary>
        public JsonArgumentDelegate(Miberia.AnsiSql.AST.SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		=> this.owner = owner;
        /// <summary>
        /// Visit for this node type calls VisitJsonArgument.
        /// </summary>
        protected override void Visit(Miberia.AnsiSql.AST.SqlJsonArgument node, TContext ctx)
        => owner.VisitJsonArgument(node, ctx);
        protected override void BeforeChildren(Miberia.AnsiSql.AST.SqlJsonArgument node, TContext ctx)
        => owner.BeforeChildrenJsonArgument(node, ctx);
        protected override void AfterChildren(Miberia.AnsiSql.AST.SqlJsonArgument node, TContext ctx)
        => owner.AfterChildrenJsonArgument(node, ctx);
        protected override void EnterNode(Miberia.AnsiSql.AST.SqlJsonArgument node, TContext ctx)
        => owner.EnterNodeJsonArgument(node, ctx);
        protected override void ExitNode(Miberia.AnsiSql.AST.SqlJsonArgument node, TContext ctx)
        => owner.ExitNodeJsonArgument(node, ctx);
    }
     /// <summary>
     /// Forwards hooks for SqlJsonInputClause nodes to the provider's JsonInputClause methods.
     /// </summary>
     private class JsonInputClauseDelegate : AstDelegate<Miberia.AnsiSql.AST.SqlJsonInputClause, TContext>
    {
        private readonly Miberia.AnsiSql.AST.SqlDelegateProvider<TContext> owner;
		
        /// <summary>
        /// Construction stores the provider used by all five forwards.
        /// </summary>
        public JsonInputClauseDelegate(Miberia.AnsiSql.AST.SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		=> this.owner = owner;
        /// <summary>
        /// Visit forwards to VisitJsonInputClause.
        /// </summary>
        protected override void Visit(Miberia.AnsiSql.AST.SqlJsonInputClause node, TContext ctx)
        => owner.VisitJsonInputClause(node, ctx);
        protected override void BeforeChildren(Miberia.AnsiSql.AST.SqlJsonInputClause node, TContext ctx)
        => owner.BeforeChildrenJsonInputClause(node, ctx);
        protected override void AfterChildren(Miberia.AnsiSql.AST.SqlJsonInputClause node, TContext ctx)
        => owner.AfterChildrenJsonInputClause(node, ctx);
        protected override void EnterNode(Miberia.AnsiSql.AST.SqlJsonInputClause node, TContext ctx)
        => owner.EnterNodeJsonInputClause(node, ctx);
        protected override void ExitNode(Miberia.AnsiSql.AST.SqlJsonInputClause node, TContext ctx)
        => owner.ExitNodeJsonInputClause(node, ctx);
    }
     /// <summary>
     /// Forwards hooks for SqlJsonPassingClause nodes to the provider's JsonPassingClause methods.
     /// </summary>
     private class JsonPassingClauseDelegate : AstDelegate<Miberia.AnsiSql.AST.SqlJsonPassingClause, TContext>
    {
        private readonly Miberia.AnsiSql.AST.SqlDelegateProvider<TContext> owner;
		
        /// <summary>
        /// Same constructor shape as the sibling delegates.
        /// </summary>
        public JsonPassingClauseDelegate(Miberia.AnsiSql.AST.SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		=> this.owner = owner;
        /// <summary>
        /// Visit for this node type calls VisitJsonPassingClause.
        /// </summary>
        protected override void Visit(Miberia.AnsiSql.AST.SqlJsonPassingClause node, TContext ctx)
        => owner.VisitJsonPassingClause(node, ctx);
        protected override void BeforeChildren(Miberia.AnsiSql.AST.SqlJsonPassingClause node, TContext ctx)
        => owner.BeforeChildrenJsonPassingClause(node, ctx);
        protected override void AfterChildren(Miberia.AnsiSql.AST.SqlJsonPassingClause node, TContext ctx)
        => owner.AfterChildrenJsonPassingClause(node, ctx);
        protected override void EnterNode(Miberia.AnsiSql.AST.SqlJsonPassingClause node, TContext ctx)
        => owner.EnterNodeJsonPassingClause(node, ctx);
        protected override void ExitNode(Miberia.AnsiSql.AST.SqlJsonPassingClause node, TContext ctx)
        => owner.ExitNodeJsonPassingClause(node, ctx);
    }
     /// <summary>
     /// Forwards hooks for SqlJsonTable nodes to the provider's JsonTable methods.
     /// </summary>
     private class JsonTableDelegate : AstDelegate<Miberia.AnsiSql.AST.SqlJsonTable, TContext>
    {
        private readonly Miberia.AnsiSql.AST.SqlDelegateProvider<TContext> owner;
		
        /// <summary>
        /// The provider is captured once and is the target of every hook below.
        /// </summary>
        public JsonTableDelegate(Miberia.AnsiSql.AST.SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		=> this.owner = owner;
        /// <summary>
        /// Visit forwards to VisitJsonTable.
        /// </summary>
        protected override void Visit(Miberia.AnsiSql.AST.SqlJsonTable node, TContext ctx)
        => owner.VisitJsonTable(node, ctx);
        protected override void BeforeChildren(Miberia.AnsiSql.AST.SqlJsonTable node, TContext ctx)
        => owner.BeforeChildrenJsonTable(node, ctx);
        protected override void AfterChildren(Miberia.AnsiSql.AST.SqlJsonTable node, TContext ctx)
        => owner.AfterChildrenJsonTable(node, ctx);
        protected override void EnterNode(Miberia.AnsiSql.AST.SqlJsonTable node, TContext ctx)
        => owner.EnterNodeJsonTable(node, ctx);
        protected override void ExitNode(Miberia.AnsiSql.AST.SqlJsonTable node, TContext ctx)
        => owner.ExitNodeJsonTable(node, ctx);
    }
     /// <summary>
     /// Forwards hooks for SqlJsonTableBehavior nodes to the provider's JsonTableBehavior methods.
     /// </summary>
     private class JsonTableBehaviorDelegate : AstDelegate<Miberia.AnsiSql.AST.SqlJsonTableBehavior, TContext>
    {
        private readonly Miberia.AnsiSql.AST.SqlDelegateProvider<TContext> owner;
		
        /// <summary>
        /// The base takes the request, and the field takes the provider.
        /// </summary>
        public JsonTableBehaviorDelegate(Miberia.AnsiSql.AST.SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		=> this.owner = owner;
        /// <summary>
        /// Visit for this node type calls VisitJsonTableBehavior.
        /// </summary>
        protected override void Visit(Miberia.AnsiSql.AST.SqlJsonTableBehavior node, TContext ctx)
        => owner.VisitJsonTableBehavior(node, ctx);
        protected override void BeforeChildren(Miberia.AnsiSql.AST.SqlJsonTableBehavior node, TContext ctx)
        => owner.BeforeChildrenJsonTableBehavior(node, ctx);
        protected override void AfterChildren(Miberia.AnsiSql.AST.SqlJsonTableBehavior node, TContext ctx)
        => owner.AfterChildrenJsonTableBehavior(node, ctx);
        protected override void EnterNode(Miberia.AnsiSql.AST.SqlJsonTableBehavior node, TContext ctx)
        => owner.EnterNodeJsonTableBehavior(node, ctx);
        protected override void ExitNode(Miberia.AnsiSql.AST.SqlJsonTableBehavior node, TContext ctx)
        => owner.ExitNodeJsonTableBehavior(node, ctx);
    }
     /// <summary>
     /// Forwards hooks for SqlJsonTableColumnsClause nodes to the provider's JsonTableColumnsClause
     /// methods.
     /// </summary>
     private class JsonTableColumnsClauseDelegate : AstDelegate<Miberia.AnsiSql.AST.SqlJsonTableColumnsClause, TContext>
    {
        private readonly Miberia.AnsiSql.AST.SqlDelegateProvider<TContext> owner;
		
        /// <summary>
        /// Construction stores the provider that all five forwards use.
        /// </summary>
        public JsonTableColumnsClauseDelegate(Miberia.AnsiSql.AST.SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		=> this.owner = owner;
        /// <summary>
        /// Visit forwards to VisitJsonTableColumnsClause.
        /// </summary>
        protected override void Visit(Miberia.AnsiSql.AST.SqlJsonTableColumnsClause node, TContext ctx)
        => owner.VisitJsonTableColumnsClause(node, ctx);
        protected override void BeforeChildren(Miberia.AnsiSql.AST.SqlJsonTableColumnsClause node, TContext ctx)
        => owner.BeforeChildrenJsonTableColumnsClause(node, ctx);
        protected override void AfterChildren(Miberia.AnsiSql.AST.SqlJsonTableColumnsClause node, TContext ctx)
        => owner.AfterChildrenJsonTableColumnsClause(node, ctx);
        protected override void EnterNode(Miberia.AnsiSql.AST.SqlJsonTableColumnsClause node, TContext ctx)
        => owner.EnterNodeJsonTableColumnsClause(node, ctx);
        protected override void ExitNode(Miberia.AnsiSql.AST.SqlJsonTableColumnsClause node, TContext ctx)
        => owner.ExitNodeJsonTableColumnsClause(node, ctx);
    }
     /// <summary>
     /// Forwards hooks for SqlJsonTableColumnsValue nodes to the provider's JsonTableColumnsValue
     /// methods.
     /// </summary>
     private class JsonTableColumnsValueDelegate : AstDelegate<Miberia.AnsiSql.AST.SqlJsonTableColumnsValue, TContext>
    {
        private readonly Miberia.AnsiSql.AST.SqlDelegateProvider<TContext> owner;
		
        /// <summary>
        /// Same two-step setup as the sibling delegates.
        /// </summary>
        public JsonTableColumnsValueDelegate(Miberia.AnsiSql.AST.SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		=> this.owner = owner;
        /// <summary>
        /// Visit for this node type calls VisitJsonTableColumnsValue.
        /// </summary>
        protected override void Visit(Miberia.AnsiSql.AST.SqlJsonTableColumnsValue node, TContext ctx)
        => owner.VisitJsonTableColumnsValue(node, ctx);
        protected override void BeforeChildren(Miberia.AnsiSql.AST.SqlJsonTableColumnsValue node, TContext ctx)
        => owner.BeforeChildrenJsonTableColumnsValue(node, ctx);
        protected override void AfterChildren(Miberia.AnsiSql.AST.SqlJsonTableColumnsValue node, TContext ctx)
        => owner.AfterChildrenJsonTableColumnsValue(node, ctx);
        protected override void EnterNode(Miberia.AnsiSql.AST.SqlJsonTableColumnsValue node, TContext ctx)
        => owner.EnterNodeJsonTableColumnsValue(node, ctx);
        protected override void ExitNode(Miberia.AnsiSql.AST.SqlJsonTableColumnsValue node, TContext ctx)
        => owner.ExitNodeJsonTableColumnsValue(node, ctx);
    }
     private partial class JsonValueExpressionDelegate : AstDelegate<Miberia.AnsiSql.AST.SqlJsonValueExpression, TContext>
    {
        /// <summary>
        /// The provider for SqlJsonValueExpression nodes is fixed at construction, like in the
        /// sibling delegates.
        /// </summary>
        private readonly Miberia.AnsiSql.AST.SqlDelegateProvider<TContext> owner;
		
        /// <summary>
        /// The request goes to AstDelegate, and the provider goes to the readonly field.
        /// </summary>
        public JsonValueExpressionDelegate(Miberia.AnsiSql.AST.SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
		=> this.owner = owner;
        /// <summary>
        /// Visit is the only hook this body forwards for SqlJsonValueExpression, sending it to
        /// VisitJsonValueExpression. BeforeChildren, AfterChildren, EnterNode and ExitNode are not
        /// overridden in this body.
        /// </summary>
        protected override void Visit(Miberia.AnsiSql.AST.SqlJsonValueExpression node, TContext ctx)
        => owner.VisitJsonValueExpression(node, ctx);
    }

	}
}
