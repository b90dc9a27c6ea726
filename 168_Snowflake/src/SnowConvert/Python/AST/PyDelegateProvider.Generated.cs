/*
 * Routes visitor callbacks for Python lambda-parameter, lambda-definition, for-if clause and
 * generator-expression-assign nodes to more general handlers. Each node type has five virtual
 * handlers, one per VisitorRequest kind (Visit, BeforeChildren, AfterChildren, EnterNode,
 * ExitNode). Each handler passes the node and context unchanged to the same-kind handler of a
 * broader category: Compound, LambdaParams, LambdaStarEtc or GenExp. A subclass can override one
 * specific handler to change a single node type, or override a category handler to change every
 * type that forwards to it. No state is kept here; the only shared data is the TContext value
 * passed through each call.
 */
namespace Snowflake.SnowConvert.Python.AST;

using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using static Zenletia.Common.Tools.DelegateProviderBase;

public abstract partial class PyDelegateProvider<TContext> : DelegateProviderBase<TContext>
{
	/// <summary>
	/// Each handler carries a DelegateRequest attribute with a VisitorRequest kind and two numbers.
	/// All five handlers of one node type share the same numbers, and the second number goes up by
	/// one for each node type, from 64 here to 81 at the end. PyLambdaParam forwards to the
	/// Compound handlers, so it gets whatever Compound does unless a subclass overrides this
	/// method.
	/// </summary>
	[DelegateRequest(0, 64, VisitorRequest.Visit)]
	protected virtual void VisitLambdaParam(PyLambdaParam node, TContext ctx)
	{
		// Forwarding is the only behaviour. An override that doesn't call base.VisitLambdaParam
		// cuts PyLambdaParam nodes off from VisitCompound, while other Compound-routed types keep
		// it.
		this.VisitCompound(node, ctx);
	}
	/// <summary>
	/// Each request kind maps only to the same kind on the general handler, so BeforeChildren never
	/// reaches AfterChildren, EnterNode or ExitNode logic.
	/// </summary>
	[DelegateRequest(0, 64, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenLambdaParam(PyLambdaParam node, TContext ctx)
	{
		this.BeforeChildrenCompound(node, ctx);
	}
	/// <summary>
	/// Same pass-through to the Compound handler for the AfterChildren request.
	/// </summary>
	[DelegateRequest(0, 64, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenLambdaParam(PyLambdaParam node, TContext ctx)
	{
		this.AfterChildrenCompound(node, ctx);
	}
	/// <summary>
	/// EnterNode forwards to EnterNodeCompound. An override here affects only PyLambdaParam nodes.
	/// </summary>
	[DelegateRequest(0, 64, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeLambdaParam(PyLambdaParam node, TContext ctx)
	{
		this.EnterNodeCompound(node, ctx);
	}
	/// <summary>
	/// ExitNode forwards to ExitNodeCompound. This closes the five-handler set for this node type.
	/// </summary>
	[DelegateRequest(0, 64, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeLambdaParam(PyLambdaParam node, TContext ctx)
	{
		this.ExitNodeCompound(node, ctx);
	}
	/// <summary>
	/// PyLambdaParamMaybeDefault follows the same pattern and forwards all five request kinds to
	/// the Compound handlers.
	/// </summary>
	[DelegateRequest(0, 65, VisitorRequest.Visit)]
	protected virtual void VisitLambdaParamMaybeDefault(PyLambdaParamMaybeDefault node, TContext ctx)
	{
		// The node is handed on as is; no type narrowing or context change happens before the
		// call.
		this.VisitCompound(node, ctx);
	}
	[DelegateRequest(0, 65, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenLambdaParamMaybeDefault(PyLambdaParamMaybeDefault node, TContext ctx)
	{
		this.BeforeChildrenCompound(node, ctx);
	}
	[DelegateRequest(0, 65, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenLambdaParamMaybeDefault(PyLambdaParamMaybeDefault node, TContext ctx)
	{
		this.AfterChildrenCompound(node, ctx);
	}
	[DelegateRequest(0, 65, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeLambdaParamMaybeDefault(PyLambdaParamMaybeDefault node, TContext ctx)
	{
		this.EnterNodeCompound(node, ctx);
	}
	[DelegateRequest(0, 65, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeLambdaParamMaybeDefault(PyLambdaParamMaybeDefault node, TContext ctx)
	{
		this.ExitNodeCompound(node, ctx);
	}
	/// <summary>
	/// PyLambdaParamNoDefault also falls back to the Compound handlers for every request kind.
	/// </summary>
	[DelegateRequest(0, 66, VisitorRequest.Visit)]
	protected virtual void VisitLambdaParamNoDefault(PyLambdaParamNoDefault node, TContext ctx)
	{
		this.VisitCompound(node, ctx);
	}
	[DelegateRequest(0, 66, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenLambdaParamNoDefault(PyLambdaParamNoDefault node, TContext ctx)
	{
		this.BeforeChildrenCompound(node, ctx);
	}
	[DelegateRequest(0, 66, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenLambdaParamNoDefault(PyLambdaParamNoDefault node, TContext ctx)
	{
		this.AfterChildrenCompound(node, ctx);
	}
	[DelegateRequest(0, 66, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeLambdaParamNoDefault(PyLambdaParamNoDefault node, TContext ctx)
	{
		this.EnterNodeCompound(node, ctx);
	}
	[DelegateRequest(0, 66, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeLambdaParamNoDefault(PyLambdaParamNoDefault node, TContext ctx)
	{
		this.ExitNodeCompound(node, ctx);
	}
	/// <summary>
	/// From here to 71, five types forward to the LambdaParams handlers instead of Compound:
	/// NoDefault, SlashNoDefault, SlashWithDefault, StarEtc and WithDefault. Overriding
	/// VisitLambdaParams in a subclass changes Visit for all five at once.
	/// </summary>
	[DelegateRequest(0, 67, VisitorRequest.Visit)]
	protected virtual void VisitLambdaParamsNoDefault(PyLambdaParamsNoDefault node, TContext ctx)
	{
		// The call compiles only if PyLambdaParamsNoDefault can be passed where VisitLambdaParams
		// expects its node, which ties this type to that category.
		this.VisitLambdaParams(node, ctx);
	}
	[DelegateRequest(0, 67, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenLambdaParamsNoDefault(PyLambdaParamsNoDefault node, TContext ctx)
	{
		this.BeforeChildrenLambdaParams(node, ctx);
	}
	[DelegateRequest(0, 67, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenLambdaParamsNoDefault(PyLambdaParamsNoDefault node, TContext ctx)
	{
		this.AfterChildrenLambdaParams(node, ctx);
	}
	[DelegateRequest(0, 67, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeLambdaParamsNoDefault(PyLambdaParamsNoDefault node, TContext ctx)
	{
		this.EnterNodeLambdaParams(node, ctx);
	}
	[DelegateRequest(0, 67, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeLambdaParamsNoDefault(PyLambdaParamsNoDefault node, TContext ctx)
	{
		this.ExitNodeLambdaParams(node, ctx);
	}
	/// <summary>
	/// PyLambdaParamsSlashNoDefault routes to the LambdaParams handlers, like the other plural
	/// LambdaParams* types.
	/// </summary>
	[DelegateRequest(0, 68, VisitorRequest.Visit)]
	protected virtual void VisitLambdaParamsSlashNoDefault(PyLambdaParamsSlashNoDefault node, TContext ctx)
	{
		// Worked case: a subclass overrides only VisitLambdaParams. A PyLambdaParamsSlashNoDefault
		// node then reaches that override through this call.
		this.VisitLambdaParams(node, ctx);
	}
	[DelegateRequest(0, 68, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenLambdaParamsSlashNoDefault(PyLambdaParamsSlashNoDefault node, TContext ctx)
	{
		this.BeforeChildrenLambdaParams(node, ctx);
	}
	[DelegateRequest(0, 68, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenLambdaParamsSlashNoDefault(PyLambdaParamsSlashNoDefault node, TContext ctx)
	{
		this.AfterChildrenLambdaParams(node, ctx);
	}
	[DelegateRequest(0, 68, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeLambdaParamsSlashNoDefault(PyLambdaParamsSlashNoDefault node, TContext ctx)
	{
		this.EnterNodeLambdaParams(node, ctx);
	}
	[DelegateRequest(0, 68, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeLambdaParamsSlashNoDefault(PyLambdaParamsSlashNoDefault node, TContext ctx)
	{
		this.ExitNodeLambdaParams(node, ctx);
	}
	/// <summary>
	/// PyLambdaParamsSlashWithDefault uses the same LambdaParams routing for all five request
	/// kinds.
	/// </summary>
	[DelegateRequest(0, 69, VisitorRequest.Visit)]
	protected virtual void VisitLambdaParamsSlashWithDefault(PyLambdaParamsSlashWithDefault node, TContext ctx)
	{
		this.VisitLambdaParams(node, ctx);
	}
	[DelegateRequest(0, 69, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenLambdaParamsSlashWithDefault(PyLambdaParamsSlashWithDefault node, TContext ctx)
	{
		this.BeforeChildrenLambdaParams(node, ctx);
	}
	[DelegateRequest(0, 69, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenLambdaParamsSlashWithDefault(PyLambdaParamsSlashWithDefault node, TContext ctx)
	{
		this.AfterChildrenLambdaParams(node, ctx);
	}
	[DelegateRequest(0, 69, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeLambdaParamsSlashWithDefault(PyLambdaParamsSlashWithDefault node, TContext ctx)
	{
		this.EnterNodeLambdaParams(node, ctx);
	}
	[DelegateRequest(0, 69, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeLambdaParamsSlashWithDefault(PyLambdaParamsSlashWithDefault node, TContext ctx)
	{
		this.ExitNodeLambdaParams(node, ctx);
	}
	/// <summary>
	/// PyLambdaParamsStarEtc forwards to LambdaParams, not to the LambdaStarEtc handlers that the
	/// PyLambdaStarEtc* types use further down.
	/// </summary>
	[DelegateRequest(0, 70, VisitorRequest.Visit)]
	protected virtual void VisitLambdaParamsStarEtc(PyLambdaParamsStarEtc node, TContext ctx)
	{
		this.VisitLambdaParams(node, ctx);
	}
	[DelegateRequest(0, 70, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenLambdaParamsStarEtc(PyLambdaParamsStarEtc node, TContext ctx)
	{
		this.BeforeChildrenLambdaParams(node, ctx);
	}
	[DelegateRequest(0, 70, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenLambdaParamsStarEtc(PyLambdaParamsStarEtc node, TContext ctx)
	{
		this.AfterChildrenLambdaParams(node, ctx);
	}
	[DelegateRequest(0, 70, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeLambdaParamsStarEtc(PyLambdaParamsStarEtc node, TContext ctx)
	{
		this.EnterNodeLambdaParams(node, ctx);
	}
	[DelegateRequest(0, 70, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeLambdaParamsStarEtc(PyLambdaParamsStarEtc node, TContext ctx)
	{
		this.ExitNodeLambdaParams(node, ctx);
	}
	/// <summary>
	/// PyLambdaParamsWithDefault is the last of the five types routed to LambdaParams.
	/// </summary>
	[DelegateRequest(0, 71, VisitorRequest.Visit)]
	protected virtual void VisitLambdaParamsWithDefault(PyLambdaParamsWithDefault node, TContext ctx)
	{
		this.VisitLambdaParams(node, ctx);
	}
	[DelegateRequest(0, 71, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenLambdaParamsWithDefault(PyLambdaParamsWithDefault node, TContext ctx)
	{
		this.BeforeChildrenLambdaParams(node, ctx);
	}
	[DelegateRequest(0, 71, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenLambdaParamsWithDefault(PyLambdaParamsWithDefault node, TContext ctx)
	{
		this.AfterChildrenLambdaParams(node, ctx);
	}
	[DelegateRequest(0, 71, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeLambdaParamsWithDefault(PyLambdaParamsWithDefault node, TContext ctx)
	{
		this.EnterNodeLambdaParams(node, ctx);
	}
	[DelegateRequest(0, 71, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeLambdaParamsWithDefault(PyLambdaParamsWithDefault node, TContext ctx)
	{
		// Overriding ExitNodeLambdaParams reaches this type only while this method stays as
		// written or calls base.
		this.ExitNodeLambdaParams(node, ctx);
	}
	/// <summary>
	/// The singular PyLambdaParamWithDefault goes back to the Compound handlers. Unlike the plural
	/// LambdaParams* types, it does not go through LambdaParams.
	/// </summary>
	[DelegateRequest(0, 72, VisitorRequest.Visit)]
	protected virtual void VisitLambdaParamWithDefault(PyLambdaParamWithDefault node, TContext ctx)
	{
		this.VisitCompound(node, ctx);
	}
	[DelegateRequest(0, 72, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenLambdaParamWithDefault(PyLambdaParamWithDefault node, TContext ctx)
	{
		this.BeforeChildrenCompound(node, ctx);
	}
	[DelegateRequest(0, 72, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenLambdaParamWithDefault(PyLambdaParamWithDefault node, TContext ctx)
	{
		this.AfterChildrenCompound(node, ctx);
	}
	[DelegateRequest(0, 72, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeLambdaParamWithDefault(PyLambdaParamWithDefault node, TContext ctx)
	{
		this.EnterNodeCompound(node, ctx);
	}
	[DelegateRequest(0, 72, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeLambdaParamWithDefault(PyLambdaParamWithDefault node, TContext ctx)
	{
		this.ExitNodeCompound(node, ctx);
	}
	/// <summary>
	/// PyLambdaSlashNoDefault forwards every request kind to the Compound handlers.
	/// </summary>
	[DelegateRequest(0, 73, VisitorRequest.Visit)]
	protected virtual void VisitLambdaSlashNoDefault(PyLambdaSlashNoDefault node, TContext ctx)
	{
		this.VisitCompound(node, ctx);
	}
	[DelegateRequest(0, 73, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenLambdaSlashNoDefault(PyLambdaSlashNoDefault node, TContext ctx)
	{
		this.BeforeChildrenCompound(node, ctx);
	}
	[DelegateRequest(0, 73, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenLambdaSlashNoDefault(PyLambdaSlashNoDefault node, TContext ctx)
	{
		this.AfterChildrenCompound(node, ctx);
	}
	[DelegateRequest(0, 73, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeLambdaSlashNoDefault(PyLambdaSlashNoDefault node, TContext ctx)
	{
		this.EnterNodeCompound(node, ctx);
	}
	[DelegateRequest(0, 73, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeLambdaSlashNoDefault(PyLambdaSlashNoDefault node, TContext ctx)
	{
		this.ExitNodeCompound(node, ctx);
	}
	/// <summary>
	/// PyLambdaSlashWithDefault does the same, so it shares Compound behaviour with the other
	/// singular lambda parts.
	/// </summary>
	[DelegateRequest(0, 74, VisitorRequest.Visit)]
	protected virtual void VisitLambdaSlashWithDefault(PyLambdaSlashWithDefault node, TContext ctx)
	{
		this.VisitCompound(node, ctx);
	}
	[DelegateRequest(0, 74, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenLambdaSlashWithDefault(PyLambdaSlashWithDefault node, TContext ctx)
	{
		this.BeforeChildrenCompound(node, ctx);
	}
	[DelegateRequest(0, 74, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenLambdaSlashWithDefault(PyLambdaSlashWithDefault node, TContext ctx)
	{
		this.AfterChildrenCompound(node, ctx);
	}
	[DelegateRequest(0, 74, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeLambdaSlashWithDefault(PyLambdaSlashWithDefault node, TContext ctx)
	{
		this.EnterNodeCompound(node, ctx);
	}
	[DelegateRequest(0, 74, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeLambdaSlashWithDefault(PyLambdaSlashWithDefault node, TContext ctx)
	{
		this.ExitNodeCompound(node, ctx);
	}
	/// <summary>
	/// Types 75 to 77 (Kwds, Star, StarComma) forward to the LambdaStarEtc handlers. Worked case: a
	/// PyLambdaStarEtcStar node's Visit calls VisitLambdaStarEtcStar, which calls
	/// VisitLambdaStarEtc. An override of VisitLambdaStarEtc therefore covers all three types.
	/// </summary>
	[DelegateRequest(0, 75, VisitorRequest.Visit)]
	protected virtual void VisitLambdaStarEtcKwds(PyLambdaStarEtcKwds node, TContext ctx)
	{
		// The context is passed by value as given, so any change a handler makes through a
		// reference-type TContext is visible to the later handlers in the chain.
		this.VisitLambdaStarEtc(node, ctx);
	}
	[DelegateRequest(0, 75, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenLambdaStarEtcKwds(PyLambdaStarEtcKwds node, TContext ctx)
	{
		this.BeforeChildrenLambdaStarEtc(node, ctx);
	}
	[DelegateRequest(0, 75, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenLambdaStarEtcKwds(PyLambdaStarEtcKwds node, TContext ctx)
	{
		this.AfterChildrenLambdaStarEtc(node, ctx);
	}
	[DelegateRequest(0, 75, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeLambdaStarEtcKwds(PyLambdaStarEtcKwds node, TContext ctx)
	{
		this.EnterNodeLambdaStarEtc(node, ctx);
	}
	[DelegateRequest(0, 75, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeLambdaStarEtcKwds(PyLambdaStarEtcKwds node, TContext ctx)
	{
		this.ExitNodeLambdaStarEtc(node, ctx);
	}
	/// <summary>
	/// PyLambdaStarEtcStar routes to the LambdaStarEtc handlers.
	/// </summary>
	[DelegateRequest(0, 76, VisitorRequest.Visit)]
	protected virtual void VisitLambdaStarEtcStar(PyLambdaStarEtcStar node, TContext ctx)
	{
		this.VisitLambdaStarEtc(node, ctx);
	}
	[DelegateRequest(0, 76, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenLambdaStarEtcStar(PyLambdaStarEtcStar node, TContext ctx)
	{
		this.BeforeChildrenLambdaStarEtc(node, ctx);
	}
	[DelegateRequest(0, 76, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenLambdaStarEtcStar(PyLambdaStarEtcStar node, TContext ctx)
	{
		this.AfterChildrenLambdaStarEtc(node, ctx);
	}
	[DelegateRequest(0, 76, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeLambdaStarEtcStar(PyLambdaStarEtcStar node, TContext ctx)
	{
		this.EnterNodeLambdaStarEtc(node, ctx);
	}
	[DelegateRequest(0, 76, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeLambdaStarEtcStar(PyLambdaStarEtcStar node, TContext ctx)
	{
		this.ExitNodeLambdaStarEtc(node, ctx);
	}
	/// <summary>
	/// PyLambdaStarEtcStarComma is the third type routed to LambdaStarEtc.
	/// </summary>
	[DelegateRequest(0, 77, VisitorRequest.Visit)]
	protected virtual void VisitLambdaStarEtcStarComma(PyLambdaStarEtcStarComma node, TContext ctx)
	{
		this.VisitLambdaStarEtc(node, ctx);
	}
	[DelegateRequest(0, 77, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenLambdaStarEtcStarComma(PyLambdaStarEtcStarComma node, TContext ctx)
	{
		this.BeforeChildrenLambdaStarEtc(node, ctx);
	}
	[DelegateRequest(0, 77, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenLambdaStarEtcStarComma(PyLambdaStarEtcStarComma node, TContext ctx)
	{
		this.AfterChildrenLambdaStarEtc(node, ctx);
	}
	[DelegateRequest(0, 77, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeLambdaStarEtcStarComma(PyLambdaStarEtcStarComma node, TContext ctx)
	{
		this.EnterNodeLambdaStarEtc(node, ctx);
	}
	[DelegateRequest(0, 77, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeLambdaStarEtcStarComma(PyLambdaStarEtcStarComma node, TContext ctx)
	{
		// Overriding this method without calling base stops ExitNodeLambdaStarEtc from running for
		// StarComma nodes only.
		this.ExitNodeLambdaStarEtc(node, ctx);
	}
	/// <summary>
	/// PyLambDef, the lambda node itself, forwards to the Compound handlers rather than to any
	/// lambda-specific category.
	/// </summary>
	[DelegateRequest(0, 78, VisitorRequest.Visit)]
	protected virtual void VisitLambDef(PyLambDef node, TContext ctx)
	{
		this.VisitCompound(node, ctx);
	}
	[DelegateRequest(0, 78, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenLambDef(PyLambDef node, TContext ctx)
	{
		this.BeforeChildrenCompound(node, ctx);
	}
	[DelegateRequest(0, 78, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenLambDef(PyLambDef node, TContext ctx)
	{
		this.AfterChildrenCompound(node, ctx);
	}
	[DelegateRequest(0, 78, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeLambDef(PyLambDef node, TContext ctx)
	{
		this.EnterNodeCompound(node, ctx);
	}
	[DelegateRequest(0, 78, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeLambDef(PyLambDef node, TContext ctx)
	{
		this.ExitNodeCompound(node, ctx);
	}
	/// <summary>
	/// PyForIfClause forwards all five request kinds to the Compound handlers.
	/// </summary>
	[DelegateRequest(0, 79, VisitorRequest.Visit)]
	protected virtual void VisitForIfClause(PyForIfClause node, TContext ctx)
	{
		this.VisitCompound(node, ctx);
	}
	[DelegateRequest(0, 79, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenForIfClause(PyForIfClause node, TContext ctx)
	{
		this.BeforeChildrenCompound(node, ctx);
	}
	[DelegateRequest(0, 79, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenForIfClause(PyForIfClause node, TContext ctx)
	{
		this.AfterChildrenCompound(node, ctx);
	}
	[DelegateRequest(0, 79, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeForIfClause(PyForIfClause node, TContext ctx)
	{
		this.EnterNodeCompound(node, ctx);
	}
	[DelegateRequest(0, 79, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeForIfClause(PyForIfClause node, TContext ctx)
	{
		this.ExitNodeCompound(node, ctx);
	}
	/// <summary>
	/// PyForIfClauses, the plural node, also goes straight to Compound and does not pass through
	/// the PyForIfClause handlers.
	/// </summary>
	[DelegateRequest(0, 80, VisitorRequest.Visit)]
	protected virtual void VisitForIfClauses(PyForIfClauses node, TContext ctx)
	{
		// Because there is no chaining through VisitForIfClause, an override there does not affect
		// PyForIfClauses nodes.
		this.VisitCompound(node, ctx);
	}
	[DelegateRequest(0, 80, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenForIfClauses(PyForIfClauses node, TContext ctx)
	{
		this.BeforeChildrenCompound(node, ctx);
	}
	[DelegateRequest(0, 80, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenForIfClauses(PyForIfClauses node, TContext ctx)
	{
		this.AfterChildrenCompound(node, ctx);
	}
	[DelegateRequest(0, 80, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeForIfClauses(PyForIfClauses node, TContext ctx)
	{
		this.EnterNodeCompound(node, ctx);
	}
	[DelegateRequest(0, 80, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeForIfClauses(PyForIfClauses node, TContext ctx)
	{
		this.ExitNodeCompound(node, ctx);
	}
	/// <summary>
	/// PyGenExpAssign is the only type here that forwards to the GenExp handlers. Overriding
	/// VisitGenExp therefore also changes how these nodes are visited.
	/// </summary>
	[DelegateRequest(0, 81, VisitorRequest.Visit)]
	protected virtual void VisitGenExpAssign(PyGenExpAssign node, TContext ctx)
	{
		// An override of VisitGenExpAssign can run its own logic and still call base to keep the
		// GenExp behaviour.
		this.VisitGenExp(node, ctx);
	}
	[DelegateRequest(0, 81, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenGenExpAssign(PyGenExpAssign node, TContext ctx)
	{
		this.BeforeChildrenGenExp(node, ctx);
	}
	[DelegateRequest(0, 81, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenGenExpAssign(PyGenExpAssign node, TContext ctx)
	{
		this.AfterChildrenGenExp(node, ctx);
	}
	[DelegateRequest(0, 81, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeGenExpAssign(PyGenExpAssign node, TContext ctx)
	{
		this.EnterNodeGenExp(node, ctx);
	}
	[DelegateRequest(0, 81, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeGenExpAssign(PyGenExpAssign node, TContext ctx)
	{
		// The last handler forwards ExitNode to ExitNodeGenExp. Like every other handler here, it
		// returns nothing, and any result must go through the context.
		this.ExitNodeGenExp(node, ctx);
	}
}
