/*
 * Supplies the overridable callbacks that a JavaScript syntax-tree walk invokes for each node
 * type. Every node type gets five handlers: Visit, BeforeChildren, AfterChildren, EnterNode and
 * ExitNode. Each handler carries a DelegateRequest attribute that pairs that type's number with
 * the request kind. Most handlers pass the same node and context on to the handler of a broader
 * node category, so one override on a general handler such as VisitCompound reaches every narrower
 * handler that is not itself overridden. The chains shown end in empty bodies for JSAtom and
 * JSCompound, so a provider that overrides nothing does no work. The context value is passed along
 * unchanged at every step.
 */
#nullable enable

using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using static Zenletia.Common.Tools.DelegateProviderBase;

namespace Zenletia.JavaScript.AST;

#pragma warning disable CA1062 // Validate arguments of public methods

public abstract partial class JSDelegateProvider<TContext> : DelegateProviderBase<TContext>
{

#region Delegates

	#region JSNegate delegates


	/// <summary>
	/// Forwards to the unary-operator category handler through a virtual call on this, so a derived
	/// override of VisitOperatorUnaryExpr runs for negation nodes. An override of VisitNegate
	/// replaces that behaviour for JSNegate alone and still reaches the category handler only if it
	/// calls base.
	/// </summary>
	[DelegateRequest(0, 88, VisitorRequest.Visit)]
	protected virtual void VisitNegate(JSNegate node, TContext ctx)
		=> this.VisitOperatorUnaryExpr(node, ctx);



	/// <summary>
	/// Same forwarding for the BeforeChildren request. Each request kind has its own chain, so
	/// overriding only VisitOperatorUnaryExpr leaves this path untouched.
	/// </summary>
	[DelegateRequest(0, 88, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenNegate(JSNegate node, TContext ctx)
		=> this.BeforeChildrenOperatorUnaryExpr(node, ctx);



	[DelegateRequest(0, 88, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenNegate(JSNegate node, TContext ctx)
		=> this.AfterChildrenOperatorUnaryExpr(node, ctx);



	/// <summary>
	/// EnterNode and ExitNode also forward to their own unary-operator counterparts rather than to
	/// the Visit chain.
	/// </summary>
	[DelegateRequest(0, 88, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeNegate(JSNegate node, TContext ctx)
		=> this.EnterNodeOperatorUnaryExpr(node, ctx);



	[DelegateRequest(0, 88, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeNegate(JSNegate node, TContext ctx)
		=> this.ExitNodeOperatorUnaryExpr(node, ctx);


	#endregion



	#region JSPositive delegates


	/// <summary>
	/// JSPositive shares the whole unary-operator chain with JSNegate, so the two node types act
	/// identically unless one of these five handlers is overridden.
	/// </summary>
	[DelegateRequest(0, 89, VisitorRequest.Visit)]
	protected virtual void VisitPositive(JSPositive node, TContext ctx)
		=> this.VisitOperatorUnaryExpr(node, ctx);



	/// <summary>
	/// Forwards to BeforeChildrenOperatorUnaryExpr, mirroring the JSNegate set.
	/// </summary>
	[DelegateRequest(0, 89, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenPositive(JSPositive node, TContext ctx)
		=> this.BeforeChildrenOperatorUnaryExpr(node, ctx);



	[DelegateRequest(0, 89, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenPositive(JSPositive node, TContext ctx)
		=> this.AfterChildrenOperatorUnaryExpr(node, ctx);



	[DelegateRequest(0, 89, VisitorRequest.EnterNode)]
	protected virtual void EnterNodePositive(JSPositive node, TContext ctx)
		=> this.EnterNodeOperatorUnaryExpr(node, ctx);



	[DelegateRequest(0, 89, VisitorRequest.ExitNode)]
	protected virtual void ExitNodePositive(JSPositive node, TContext ctx)
		=> this.ExitNodeOperatorUnaryExpr(node, ctx);


	#endregion



	#region JSNot delegates


	/// <summary>
	/// Logical-not nodes enter the same unary-operator chain, so a general unary override also
	/// fires for them.
	/// </summary>
	[DelegateRequest(0, 90, VisitorRequest.Visit)]
	protected virtual void VisitNot(JSNot node, TContext ctx)
		=> this.VisitOperatorUnaryExpr(node, ctx);



	[DelegateRequest(0, 90, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenNot(JSNot node, TContext ctx)
		=> this.BeforeChildrenOperatorUnaryExpr(node, ctx);



	[DelegateRequest(0, 90, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenNot(JSNot node, TContext ctx)
		=> this.AfterChildrenOperatorUnaryExpr(node, ctx);



	[DelegateRequest(0, 90, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeNot(JSNot node, TContext ctx)
		=> this.EnterNodeOperatorUnaryExpr(node, ctx);



	[DelegateRequest(0, 90, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeNot(JSNot node, TContext ctx)
		=> this.ExitNodeOperatorUnaryExpr(node, ctx);


	#endregion



	#region JSBitNot delegates


	/// <summary>
	/// Bitwise-not nodes follow the identical pattern under their own request number, 91.
	/// </summary>
	[DelegateRequest(0, 91, VisitorRequest.Visit)]
	protected virtual void VisitBitNot(JSBitNot node, TContext ctx)
		=> this.VisitOperatorUnaryExpr(node, ctx);



	[DelegateRequest(0, 91, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenBitNot(JSBitNot node, TContext ctx)
		=> this.BeforeChildrenOperatorUnaryExpr(node, ctx);



	[DelegateRequest(0, 91, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenBitNot(JSBitNot node, TContext ctx)
		=> this.AfterChildrenOperatorUnaryExpr(node, ctx);



	[DelegateRequest(0, 91, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeBitNot(JSBitNot node, TContext ctx)
		=> this.EnterNodeOperatorUnaryExpr(node, ctx);



	[DelegateRequest(0, 91, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeBitNot(JSBitNot node, TContext ctx)
		=> this.ExitNodeOperatorUnaryExpr(node, ctx);


	#endregion



	#region JSSpread delegates


	/// <summary>
	/// Spread nodes are routed through the unary-operator category as well, so any unary-operator
	/// override also receives JSSpread nodes. Override these five handlers to handle spread
	/// separately.
	/// </summary>
	[DelegateRequest(0, 92, VisitorRequest.Visit)]
	protected virtual void VisitSpread(JSSpread node, TContext ctx)
		=> this.VisitOperatorUnaryExpr(node, ctx);



	/// <summary>
	/// Passes the spread node on as a unary operator expression for the BeforeChildren request.
	/// </summary>
	[DelegateRequest(0, 92, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenSpread(JSSpread node, TContext ctx)
		=> this.BeforeChildrenOperatorUnaryExpr(node, ctx);



	[DelegateRequest(0, 92, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenSpread(JSSpread node, TContext ctx)
		=> this.AfterChildrenOperatorUnaryExpr(node, ctx);



	[DelegateRequest(0, 92, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeSpread(JSSpread node, TContext ctx)
		=> this.EnterNodeOperatorUnaryExpr(node, ctx);



	[DelegateRequest(0, 92, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeSpread(JSSpread node, TContext ctx)
		=> this.ExitNodeOperatorUnaryExpr(node, ctx);


	#endregion



	#region JSVarDeclarationKeyword delegates


	/// <summary>
	/// Declaration-keyword nodes forward to the Keyword handlers, not to the Compound ones, so only
	/// Keyword-level overrides or overrides further up that chain reach them.
	/// </summary>
	[DelegateRequest(0, 111, VisitorRequest.Visit)]
	protected virtual void VisitVarDeclarationKeyword(JSVarDeclarationKeyword node, TContext ctx)
		=> this.VisitKeyword(node, ctx);



	[DelegateRequest(0, 111, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenVarDeclarationKeyword(JSVarDeclarationKeyword node, TContext ctx)
		=> this.BeforeChildrenKeyword(node, ctx);



	[DelegateRequest(0, 111, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenVarDeclarationKeyword(JSVarDeclarationKeyword node, TContext ctx)
		=> this.AfterChildrenKeyword(node, ctx);



	[DelegateRequest(0, 111, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeVarDeclarationKeyword(JSVarDeclarationKeyword node, TContext ctx)
		=> this.EnterNodeKeyword(node, ctx);



	[DelegateRequest(0, 111, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeVarDeclarationKeyword(JSVarDeclarationKeyword node, TContext ctx)
		=> this.ExitNodeKeyword(node, ctx);


	#endregion



	#region JSVarDeclarator delegates


	/// <summary>
	/// Declarator nodes forward to the VarDecl category. An override of VisitVarDecl therefore also
	/// runs for every JSVarDeclarator that has no override of its own.
	/// </summary>
	[DelegateRequest(0, 93, VisitorRequest.Visit)]
	protected virtual void VisitVarDeclarator(JSVarDeclarator node, TContext ctx)
		=> this.VisitVarDecl(node, ctx);



	[DelegateRequest(0, 93, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenVarDeclarator(JSVarDeclarator node, TContext ctx)
		=> this.BeforeChildrenVarDecl(node, ctx);



	[DelegateRequest(0, 93, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenVarDeclarator(JSVarDeclarator node, TContext ctx)
		=> this.AfterChildrenVarDecl(node, ctx);



	[DelegateRequest(0, 93, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeVarDeclarator(JSVarDeclarator node, TContext ctx)
		=> this.EnterNodeVarDecl(node, ctx);



	[DelegateRequest(0, 93, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeVarDeclarator(JSVarDeclarator node, TContext ctx)
		=> this.ExitNodeVarDecl(node, ctx);


	#endregion



	#region JSVarInit delegates


	/// <summary>
	/// Initializer nodes skip the Expr level and go straight to Compound. An override of VisitExpr
	/// does not reach JSVarInit; an override of VisitCompound does.
	/// </summary>
	[DelegateRequest(0, 94, VisitorRequest.Visit)]
	protected virtual void VisitVarInit(JSVarInit node, TContext ctx)
		=> this.VisitCompound(node, ctx);



	[DelegateRequest(0, 94, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenVarInit(JSVarInit node, TContext ctx)
		=> this.BeforeChildrenCompound(node, ctx);



	[DelegateRequest(0, 94, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenVarInit(JSVarInit node, TContext ctx)
		=> this.AfterChildrenCompound(node, ctx);



	[DelegateRequest(0, 94, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeVarInit(JSVarInit node, TContext ctx)
		=> this.EnterNodeCompound(node, ctx);



	[DelegateRequest(0, 94, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeVarInit(JSVarInit node, TContext ctx)
		=> this.ExitNodeCompound(node, ctx);


	#endregion



	#region JSVarStat delegates


	/// <summary>
	/// Variable statements forward to the Stat category, the same target used by JSWhile, JSWith
	/// and JSYieldStat in this file.
	/// </summary>
	[DelegateRequest(0, 95, VisitorRequest.Visit)]
	protected virtual void VisitVarStat(JSVarStat node, TContext ctx)
		=> this.VisitStat(node, ctx);



	[DelegateRequest(0, 95, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenVarStat(JSVarStat node, TContext ctx)
		=> this.BeforeChildrenStat(node, ctx);



	[DelegateRequest(0, 95, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenVarStat(JSVarStat node, TContext ctx)
		=> this.AfterChildrenStat(node, ctx);



	[DelegateRequest(0, 95, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeVarStat(JSVarStat node, TContext ctx)
		=> this.EnterNodeStat(node, ctx);



	[DelegateRequest(0, 95, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeVarStat(JSVarStat node, TContext ctx)
		=> this.ExitNodeStat(node, ctx);


	#endregion



	#region JSVoidExpr delegates


	/// <summary>
	/// Void expressions go through Expr, which in turn forwards to Compound. For example,
	/// VisitVoidExpr(n, c) calls VisitExpr(n, c), then VisitCompound(n, c), whose empty body ends
	/// the chain.
	/// </summary>
	[DelegateRequest(0, 96, VisitorRequest.Visit)]
	protected virtual void VisitVoidExpr(JSVoidExpr node, TContext ctx)
		=> this.VisitExpr(node, ctx);



	/// <summary>
	/// BeforeChildren follows the same two-step route, VoidExpr then Expr then Compound.
	/// </summary>
	[DelegateRequest(0, 96, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenVoidExpr(JSVoidExpr node, TContext ctx)
		=> this.BeforeChildrenExpr(node, ctx);



	[DelegateRequest(0, 96, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenVoidExpr(JSVoidExpr node, TContext ctx)
		=> this.AfterChildrenExpr(node, ctx);



	/// <summary>
	/// EnterNode and ExitNode forward to EnterNodeExpr and ExitNodeExpr, which take part in their
	/// own chains.
	/// </summary>
	[DelegateRequest(0, 96, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeVoidExpr(JSVoidExpr node, TContext ctx)
		=> this.EnterNodeExpr(node, ctx);



	[DelegateRequest(0, 96, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeVoidExpr(JSVoidExpr node, TContext ctx)
		=> this.ExitNodeExpr(node, ctx);


	#endregion



	#region JSWhile delegates


	/// <summary>
	/// Loop nodes are treated as plain statements, so a Stat-level override sees JSWhile nodes
	/// unless these handlers are overridden.
	/// </summary>
	[DelegateRequest(0, 97, VisitorRequest.Visit)]
	protected virtual void VisitWhile(JSWhile node, TContext ctx)
		=> this.VisitStat(node, ctx);



	[DelegateRequest(0, 97, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenWhile(JSWhile node, TContext ctx)
		=> this.BeforeChildrenStat(node, ctx);



	[DelegateRequest(0, 97, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenWhile(JSWhile node, TContext ctx)
		=> this.AfterChildrenStat(node, ctx);



	[DelegateRequest(0, 97, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeWhile(JSWhile node, TContext ctx)
		=> this.EnterNodeStat(node, ctx);



	[DelegateRequest(0, 97, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeWhile(JSWhile node, TContext ctx)
		=> this.ExitNodeStat(node, ctx);


	#endregion



	#region JSWith delegates


	/// <summary>
	/// With-statement nodes forward to the Stat handlers in the same way as JSWhile.
	/// </summary>
	[DelegateRequest(0, 98, VisitorRequest.Visit)]
	protected virtual void VisitWith(JSWith node, TContext ctx)
		=> this.VisitStat(node, ctx);



	[DelegateRequest(0, 98, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenWith(JSWith node, TContext ctx)
		=> this.BeforeChildrenStat(node, ctx);



	[DelegateRequest(0, 98, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenWith(JSWith node, TContext ctx)
		=> this.AfterChildrenStat(node, ctx);



	[DelegateRequest(0, 98, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeWith(JSWith node, TContext ctx)
		=> this.EnterNodeStat(node, ctx);



	[DelegateRequest(0, 98, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeWith(JSWith node, TContext ctx)
		=> this.ExitNodeStat(node, ctx);


	#endregion



	#region JSYieldStat delegates


	/// <summary>
	/// Yield statements also forward to the Stat category, under request number 99.
	/// </summary>
	[DelegateRequest(0, 99, VisitorRequest.Visit)]
	protected virtual void VisitYieldStat(JSYieldStat node, TContext ctx)
		=> this.VisitStat(node, ctx);



	[DelegateRequest(0, 99, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenYieldStat(JSYieldStat node, TContext ctx)
		=> this.BeforeChildrenStat(node, ctx);



	[DelegateRequest(0, 99, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenYieldStat(JSYieldStat node, TContext ctx)
		=> this.AfterChildrenStat(node, ctx);



	[DelegateRequest(0, 99, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeYieldStat(JSYieldStat node, TContext ctx)
		=> this.EnterNodeStat(node, ctx);



	[DelegateRequest(0, 99, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeYieldStat(JSYieldStat node, TContext ctx)
		=> this.ExitNodeStat(node, ctx);


	#endregion

	#region JSArgumentList delegates


	/// <summary>
	/// Argument-list nodes forward directly to Compound, bypassing Expr, so only Compound-level
	/// overrides reach them through the chain.
	/// </summary>
	[DelegateRequest(0, 112, VisitorRequest.Visit)]
	protected virtual void VisitArgumentList(JSArgumentList node, TContext ctx)
		=> this.VisitCompound(node, ctx);



	[DelegateRequest(0, 112, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenArgumentList(JSArgumentList node, TContext ctx)
		=> this.BeforeChildrenCompound(node, ctx);



	[DelegateRequest(0, 112, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenArgumentList(JSArgumentList node, TContext ctx)
		=> this.AfterChildrenCompound(node, ctx);



	[DelegateRequest(0, 112, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeArgumentList(JSArgumentList node, TContext ctx)
		=> this.EnterNodeCompound(node, ctx);



	[DelegateRequest(0, 112, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeArgumentList(JSArgumentList node, TContext ctx)
		=> this.ExitNodeCompound(node, ctx);



	#endregion


#endregion

#region Auxiliar delegates

	/// <summary>
	/// Atom handlers have empty bodies and forward nowhere. An override of VisitCompound or
	/// VisitExpr is therefore never reached from a JSAtom; atom behaviour must be added by
	/// overriding these methods.
	/// </summary>
	[DelegateRequest(0, 113, VisitorRequest.Visit)]
	protected virtual void VisitAtom(JSAtom node, TContext ctx)
	{ }

	[DelegateRequest(0, 113, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenAtom(JSAtom node, TContext ctx)
	{ }

	[DelegateRequest(0, 113, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenAtom(JSAtom node, TContext ctx)
	{ }

	[DelegateRequest(0, 113, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeAtom(JSAtom node, TContext ctx)
	{ }

	[DelegateRequest(0, 113, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeAtom(JSAtom node, TContext ctx)
	{ }

	/// <summary>
	/// Generic handlers for binary operations of any operator type. TOperator is constrained to
	/// JSOperator, and each body passes the node on as a JSExpr, which compiles only because
	/// JSBinaryOperation&lt;TOperator&gt; converts to JSExpr.
	/// </summary>
	[DelegateRequest(0, 114, VisitorRequest.Visit)]
	protected virtual void VisitBinaryOperation1<TOperator>(JSBinaryOperation<TOperator> node, TContext ctx)
		where TOperator : JSOperator
		=> this.VisitExpr(node, ctx);

	/// <summary>
	/// Forwards the generic binary node to the Expr BeforeChildren handler, which continues to
	/// Compound.
	/// </summary>
	[DelegateRequest(0, 114, VisitorRequest.Visit)]
	protected virtual void BeforeChildrenBinaryOperation1<TOperator>(JSBinaryOperation<TOperator> node, TContext ctx)
		where TOperator : JSOperator
		=> this.BeforeChildrenExpr(node, ctx);

	/// <summary>
	/// Forwards to AfterChildrenExpr, which in turn calls the empty AfterChildrenCompound.
	/// </summary>
	[DelegateRequest(0, 114, VisitorRequest.Visit)]
	protected virtual void AfterChildrenBinaryOperation1<TOperator>(JSBinaryOperation<TOperator> node, TContext ctx)
		where TOperator : JSOperator
		=> this.AfterChildrenExpr(node, ctx);

	[DelegateRequest(0, 114, VisitorRequest.Visit)]
	protected virtual void EnterNodeBinaryOperation1<TOperator>(JSBinaryOperation<TOperator> node, TContext ctx)
		where TOperator : JSOperator
		=> this.EnterNodeExpr(node, ctx);

	[DelegateRequest(0, 114, VisitorRequest.Visit)]
	protected virtual void ExitNodeBinaryOperation1<TOperator>(JSBinaryOperation<TOperator> node, TContext ctx)
		where TOperator : JSOperator
		=> this.ExitNodeExpr(node, ctx);

	/// <summary>
	/// The non-generic JSBinaryOperation closes the generic chain with TOperator set to JSOperator.
	/// Traced: VisitBinaryOperation(n, c) calls VisitBinaryOperation1&lt;JSOperator&gt;(n, c), then
	/// VisitExpr(n, c), then VisitCompound(n, c), whose empty body ends it.
	/// </summary>
	[DelegateRequest(0, 115, VisitorRequest.Visit)]
	protected virtual void VisitBinaryOperation(JSBinaryOperation node, TContext ctx)
		=> this.VisitBinaryOperation1<JSOperator>(node, ctx);

	/// <summary>
	/// Same closure for BeforeChildren: BeforeChildrenBinaryOperation1&lt;JSOperator&gt;, then
	/// BeforeChildrenExpr, then BeforeChildrenCompound.
	/// </summary>
	[DelegateRequest(0, 115, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenBinaryOperation(JSBinaryOperation node, TContext ctx)
		=> this.BeforeChildrenBinaryOperation1<JSOperator>(node, ctx);

	[DelegateRequest(0, 115, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenBinaryOperation(JSBinaryOperation node, TContext ctx)
		=> this.AfterChildrenBinaryOperation1<JSOperator>(node, ctx);

	/// <summary>
	/// EnterNode takes the generic handler with JSOperator, which forwards to EnterNodeExpr.
	/// </summary>
	[DelegateRequest(0, 115, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeBinaryOperation(JSBinaryOperation node, TContext ctx)
		=> this.EnterNodeBinaryOperation1<JSOperator>(node, ctx);

	[DelegateRequest(0, 115, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeBinaryOperation(JSBinaryOperation node, TContext ctx)
		=> this.ExitNodeBinaryOperation1<JSOperator>(node, ctx);

	/// <summary>
	/// Class-member nodes forward straight to Compound, like JSVarInit and JSArgumentList.
	/// </summary>
	[DelegateRequest(0, 116, VisitorRequest.Visit)]
	protected virtual void VisitClassMember(JSClassMember node, TContext ctx)
		=> this.VisitCompound(node, ctx);

	[DelegateRequest(0, 116, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenClassMember(JSClassMember node, TContext ctx)
		=> this.BeforeChildrenCompound(node, ctx);

	[DelegateRequest(0, 116, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenClassMember(JSClassMember node, TContext ctx)
		=> this.AfterChildrenCompound(node, ctx);

	[DelegateRequest(0, 116, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeClassMember(JSClassMember node, TContext ctx)
		=> this.EnterNodeCompound(node, ctx);

	[DelegateRequest(0, 116, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeClassMember(JSClassMember node, TContext ctx)
		=> this.ExitNodeCompound(node, ctx);

	/// <summary>
	/// Terminal Compound handlers with empty bodies. Overriding one of them catches, through the
	/// chains in this file, JSVarInit, JSArgumentList, JSClassMember and everything routed via
	/// Expr, such as JSVoidExpr and binary operations, unless a narrower handler is overridden
	/// without calling base.
	/// </summary>
	[DelegateRequest(0, 117, VisitorRequest.Visit)]
	protected virtual void VisitCompound(JSCompound node, TContext ctx)
	{ }

	/// <summary>
	/// Empty BeforeChildren endpoint shared by every chain that reaches Compound.
	/// </summary>
	[DelegateRequest(0, 117, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenCompound(JSCompound node, TContext ctx)
	{ }

	[DelegateRequest(0, 117, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenCompound(JSCompound node, TContext ctx)
	{ }

	[DelegateRequest(0, 117, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeCompound(JSCompound node, TContext ctx)
	{ }

	/// <summary>
	/// Empty ExitNode endpoint. Nothing runs on exit for compound-derived nodes unless this or a
	/// narrower ExitNode handler is overridden.
	/// </summary>
	[DelegateRequest(0, 117, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeCompound(JSCompound node, TContext ctx)
	{ }

	/// <summary>
	/// Expr-level Visit forwards to Compound, so an override here sits between specific expression
	/// handlers and the general Compound handler.
	/// </summary>
	[DelegateRequest(0, 118, VisitorRequest.Visit)]
	protected virtual void VisitExpr(JSExpr node, TContext ctx)
		=> this.VisitCompound(node, ctx);

	/// <summary>
	/// Expr-level BeforeChildren forwards to the empty Compound counterpart.
	/// </summary>
	[DelegateRequest(0, 118, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenExpr(JSExpr node, TContext ctx)
		=> this.BeforeChildrenCompound(node, ctx);

	/// <summary>
	/// Expr-level AfterChildren forwards to AfterChildrenCompound, completing the AfterChildren
	/// route for void expressions and binary operations.
	/// </summary>
	[DelegateRequest(0, 118, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenExpr(JSExpr node, TContext ctx)
		=> this.AfterChildrenCompound(node, ctx);

#endregion
}
