/*
 * Declares overridable hooks for most Scala syntax node types, one per VisitorRequest phase
 * (Visit, BeforeChildren, AfterChildren, EnterNode, ExitNode), that a subclass overrides to react
 * when a traversal reaches such a node. Each hook's default body passes the same node and context
 * to the same-phase hook of a more general node type. Events therefore climb a chain such as
 * PrefixOperatorExpr to PrefixExpr to InfixExpr to Compound, where the empty Compound hooks end
 * it. Overriding a general hook also catches every more specific node that forwards to it, unless
 * a more specific override stops the chain by not calling base. Each attribute tags its hook with
 * its phase and a number shared by that node type's hooks.
 */
using Zenletia.Common.Tools;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using System.Diagnostics.CodeAnalysis;
namespace Snowflake.SnowConvert.Scala.AST
 {
   /// <summary>
   /// Main class that provides hooks to the observers
   /// </summary>
   public abstract partial class SclDelegateProvider<TContext> : DelegateProviderBase<TContext>
   {



/// <summary>
/// Tags this hook with the ExitNode phase and the number 283, which no other node type in this
/// class body uses; the first attribute argument is 0 on every hook shown.
/// </summary>
[DelegateRequestAttribute(0,283,VisitorRequest.ExitNode)]
protected virtual void ExitNodeTryClause(SnowConvert.Scala.AST.SclTryClause node, TContext ctx)
{
	// Forwards straight to the Compound exit hook, whose default body does nothing, so a subclass
	// that overrides ExitNodeCompound also sees try clauses unless it overrides this hook without
	// calling base.
	ExitNodeCompound(node,ctx);
}

/// <summary>
/// The lambda hooks, all tagged 284, forward to the matching Expr hook rather than going directly
/// to Compound, so an unhandled lambda event travels two hops: ExprLambda to Expr to Compound.
/// </summary>
[DelegateRequestAttribute(0,284,VisitorRequest.Visit)]
protected virtual void VisitExprLambda(SnowConvert.Scala.AST.SclExprLambda node, TContext ctx)
{
	// Passing the lambda node to VisitExpr compiles only because SclExprLambda is an SclExpr, so
	// an override of VisitExpr runs for lambda nodes too; a counter kept in VisitExpr, for
	// example, counts each lambda once.
	VisitExpr(node,ctx);
}

/// <summary>
/// Every phase forwards only to the same phase of the more general type, never to a different
/// phase, so overriding BeforeChildrenExpr does not affect how lambda Visit events are handled.
/// </summary>
[DelegateRequestAttribute(0,284,VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenExprLambda(SnowConvert.Scala.AST.SclExprLambda node, TContext ctx)
{
	BeforeChildrenExpr(node,ctx);
}

[DelegateRequestAttribute(0,284,VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenExprLambda(SnowConvert.Scala.AST.SclExprLambda node, TContext ctx)
{
	AfterChildrenExpr(node,ctx);
}

/// <summary>
/// The same ctx value is handed along unchanged at each hop, so a general override further up the
/// chain receives exactly what the traversal supplied for this node.
/// </summary>
[DelegateRequestAttribute(0,284,VisitorRequest.EnterNode)]
protected virtual void EnterNodeExprLambda(SnowConvert.Scala.AST.SclExprLambda node, TContext ctx)
{
	EnterNodeExpr(node,ctx);
}

[DelegateRequestAttribute(0,284,VisitorRequest.ExitNode)]
protected virtual void ExitNodeExprLambda(SnowConvert.Scala.AST.SclExprLambda node, TContext ctx)
{
	ExitNodeExpr(node,ctx);
}

/// <summary>
/// Expr hooks, number 285, are both the targets of the lambda hooks and the handlers for plain
/// SclExpr nodes; an override here receives the node typed as SclExpr and can tell a lambda apart
/// only by testing its runtime type.
/// </summary>
[DelegateRequestAttribute(0,285,VisitorRequest.Visit)]
protected virtual void VisitExpr(SnowConvert.Scala.AST.SclExpr node, TContext ctx)
{
	VisitCompound(node,ctx);
}

[DelegateRequestAttribute(0,285,VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenExpr(SnowConvert.Scala.AST.SclExpr node, TContext ctx)
{
	BeforeChildrenCompound(node,ctx);
}

[DelegateRequestAttribute(0,285,VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenExpr(SnowConvert.Scala.AST.SclExpr node, TContext ctx)
{
	AfterChildrenCompound(node,ctx);
}

[DelegateRequestAttribute(0,285,VisitorRequest.EnterNode)]
protected virtual void EnterNodeExpr(SnowConvert.Scala.AST.SclExpr node, TContext ctx)
{
	EnterNodeCompound(node,ctx);
}

[DelegateRequestAttribute(0,285,VisitorRequest.ExitNode)]
protected virtual void ExitNodeExpr(SnowConvert.Scala.AST.SclExpr node, TContext ctx)
{
	ExitNodeCompound(node,ctx);
}

/// <summary>
/// Generator clause hooks, number 286, go directly to Compound with no intermediate level, so only
/// a generator or Compound override can act on them.
/// </summary>
[DelegateRequestAttribute(0,286,VisitorRequest.Visit)]
protected virtual void VisitGeneratorClause(SnowConvert.Scala.AST.SclGeneratorClause node, TContext ctx)
{
	VisitCompound(node,ctx);
}

[DelegateRequestAttribute(0,286,VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenGeneratorClause(SnowConvert.Scala.AST.SclGeneratorClause node, TContext ctx)
{
	BeforeChildrenCompound(node,ctx);
}

[DelegateRequestAttribute(0,286,VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenGeneratorClause(SnowConvert.Scala.AST.SclGeneratorClause node, TContext ctx)
{
	AfterChildrenCompound(node,ctx);
}

[DelegateRequestAttribute(0,286,VisitorRequest.EnterNode)]
protected virtual void EnterNodeGeneratorClause(SnowConvert.Scala.AST.SclGeneratorClause node, TContext ctx)
{
	EnterNodeCompound(node,ctx);
}

[DelegateRequestAttribute(0,286,VisitorRequest.ExitNode)]
protected virtual void ExitNodeGeneratorClause(SnowConvert.Scala.AST.SclGeneratorClause node, TContext ctx)
{
	ExitNodeCompound(node,ctx);
}

/// <summary>
/// Prefix-operator hooks, number 287, start the longest kind of chain in this class body:
/// PrefixOperatorExpr to PrefixExpr to InfixExpr to Compound, three hops before the empty terminal
/// body.
/// </summary>
[DelegateRequestAttribute(0,287,VisitorRequest.Visit)]
protected virtual void VisitPrefixOperatorExpr(SnowConvert.Scala.AST.SclPrefixOperatorExpr node, TContext ctx)
{
	// With no overrides, visiting an SclPrefixOperatorExpr calls VisitPrefixOperatorExpr, then
	// VisitPrefixExpr, then VisitInfixExpr, then VisitCompound, which returns without doing
	// anything.
	VisitPrefixExpr(node,ctx);
}

[DelegateRequestAttribute(0,287,VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenPrefixOperatorExpr(SnowConvert.Scala.AST.SclPrefixOperatorExpr node, TContext ctx)
{
	BeforeChildrenPrefixExpr(node,ctx);
}

[DelegateRequestAttribute(0,287,VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenPrefixOperatorExpr(SnowConvert.Scala.AST.SclPrefixOperatorExpr node, TContext ctx)
{
	AfterChildrenPrefixExpr(node,ctx);
}

[DelegateRequestAttribute(0,287,VisitorRequest.EnterNode)]
protected virtual void EnterNodePrefixOperatorExpr(SnowConvert.Scala.AST.SclPrefixOperatorExpr node, TContext ctx)
{
	EnterNodePrefixExpr(node,ctx);
}

[DelegateRequestAttribute(0,287,VisitorRequest.ExitNode)]
protected virtual void ExitNodePrefixOperatorExpr(SnowConvert.Scala.AST.SclPrefixOperatorExpr node, TContext ctx)
{
	ExitNodePrefixExpr(node,ctx);
}

/// <summary>
/// Infix hooks, number 288, receive plain infix nodes and also, through the PrefixExpr hooks below,
/// every prefix and prefix-operator node, since SclPrefixExpr must be an SclInfixExpr for those
/// forwarding calls to compile.
/// </summary>
[DelegateRequestAttribute(0,288,VisitorRequest.Visit)]
protected virtual void VisitInfixExpr(SnowConvert.Scala.AST.SclInfixExpr node, TContext ctx)
{
	// Because three node types can arrive here, logic in an override of this hook that assumes a
	// plain infix node also runs for prefix and prefix-operator nodes.
	VisitCompound(node,ctx);
}

[DelegateRequestAttribute(0,288,VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenInfixExpr(SnowConvert.Scala.AST.SclInfixExpr node, TContext ctx)
{
	BeforeChildrenCompound(node,ctx);
}

[DelegateRequestAttribute(0,288,VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenInfixExpr(SnowConvert.Scala.AST.SclInfixExpr node, TContext ctx)
{
	AfterChildrenCompound(node,ctx);
}

[DelegateRequestAttribute(0,288,VisitorRequest.EnterNode)]
protected virtual void EnterNodeInfixExpr(SnowConvert.Scala.AST.SclInfixExpr node, TContext ctx)
{
	EnterNodeCompound(node,ctx);
}

[DelegateRequestAttribute(0,288,VisitorRequest.ExitNode)]
protected virtual void ExitNodeInfixExpr(SnowConvert.Scala.AST.SclInfixExpr node, TContext ctx)
{
	ExitNodeCompound(node,ctx);
}

/// <summary>
/// PrefixExpr hooks, number 289, forward to the infix level rather than to Compound, so changing an
/// infix override changes how prefix nodes are handled as well.
/// </summary>
[DelegateRequestAttribute(0,289,VisitorRequest.Visit)]
protected virtual void VisitPrefixExpr(SnowConvert.Scala.AST.SclPrefixExpr node, TContext ctx)
{
	VisitInfixExpr(node,ctx);
}

[DelegateRequestAttribute(0,289,VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenPrefixExpr(SnowConvert.Scala.AST.SclPrefixExpr node, TContext ctx)
{
	BeforeChildrenInfixExpr(node,ctx);
}

[DelegateRequestAttribute(0,289,VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenPrefixExpr(SnowConvert.Scala.AST.SclPrefixExpr node, TContext ctx)
{
	AfterChildrenInfixExpr(node,ctx);
}

[DelegateRequestAttribute(0,289,VisitorRequest.EnterNode)]
protected virtual void EnterNodePrefixExpr(SnowConvert.Scala.AST.SclPrefixExpr node, TContext ctx)
{
	EnterNodeInfixExpr(node,ctx);
}

/// <summary>
/// Exit events follow the same chain as the other phases: a prefix-operator exit reaches
/// ExitNodeInfixExpr after two hops unless an override on the way does not call base.
/// </summary>
[DelegateRequestAttribute(0,289,VisitorRequest.ExitNode)]
protected virtual void ExitNodePrefixExpr(SnowConvert.Scala.AST.SclPrefixExpr node, TContext ctx)
{
	ExitNodeInfixExpr(node,ctx);
}

/// <summary>
/// Pattern1, Pattern2, Patterns and SimplePattern hooks (numbers 290 to 293) each forward to
/// Compound directly; none passes through another pattern level, so overriding VisitPatterns does
/// not see Pattern1, Pattern2 or SimplePattern nodes.
/// </summary>
[DelegateRequestAttribute(0,290,VisitorRequest.Visit)]
protected virtual void VisitPattern1(SnowConvert.Scala.AST.SclPattern1 node, TContext ctx)
{
	VisitCompound(node,ctx);
}

[DelegateRequestAttribute(0,290,VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenPattern1(SnowConvert.Scala.AST.SclPattern1 node, TContext ctx)
{
	BeforeChildrenCompound(node,ctx);
}

[DelegateRequestAttribute(0,290,VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenPattern1(SnowConvert.Scala.AST.SclPattern1 node, TContext ctx)
{
	AfterChildrenCompound(node,ctx);
}

[DelegateRequestAttribute(0,290,VisitorRequest.EnterNode)]
protected virtual void EnterNodePattern1(SnowConvert.Scala.AST.SclPattern1 node, TContext ctx)
{
	EnterNodeCompound(node,ctx);
}

[DelegateRequestAttribute(0,290,VisitorRequest.ExitNode)]
protected virtual void ExitNodePattern1(SnowConvert.Scala.AST.SclPattern1 node, TContext ctx)
{
	ExitNodeCompound(node,ctx);
}

/// <summary>
/// Pattern2 hooks, number 291, are siblings of the Pattern1 hooks rather than a level above or
/// below them in the chain.
/// </summary>
[DelegateRequestAttribute(0,291,VisitorRequest.Visit)]
protected virtual void VisitPattern2(SnowConvert.Scala.AST.SclPattern2 node, TContext ctx)
{
	VisitCompound(node,ctx);
}

[DelegateRequestAttribute(0,291,VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenPattern2(SnowConvert.Scala.AST.SclPattern2 node, TContext ctx)
{
	BeforeChildrenCompound(node,ctx);
}

[DelegateRequestAttribute(0,291,VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenPattern2(SnowConvert.Scala.AST.SclPattern2 node, TContext ctx)
{
	AfterChildrenCompound(node,ctx);
}

[DelegateRequestAttribute(0,291,VisitorRequest.EnterNode)]
protected virtual void EnterNodePattern2(SnowConvert.Scala.AST.SclPattern2 node, TContext ctx)
{
	EnterNodeCompound(node,ctx);
}

[DelegateRequestAttribute(0,291,VisitorRequest.ExitNode)]
protected virtual void ExitNodePattern2(SnowConvert.Scala.AST.SclPattern2 node, TContext ctx)
{
	ExitNodeCompound(node,ctx);
}

/// <summary>
/// Patterns hooks, number 292, are not a common parent for the other pattern hooks; code meant for
/// every pattern kind belongs in a Compound override or in each pattern hook.
/// </summary>
[DelegateRequestAttribute(0,292,VisitorRequest.Visit)]
protected virtual void VisitPatterns(SnowConvert.Scala.AST.SclPatterns node, TContext ctx)
{
	VisitCompound(node,ctx);
}

[DelegateRequestAttribute(0,292,VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenPatterns(SnowConvert.Scala.AST.SclPatterns node, TContext ctx)
{
	BeforeChildrenCompound(node,ctx);
}

[DelegateRequestAttribute(0,292,VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenPatterns(SnowConvert.Scala.AST.SclPatterns node, TContext ctx)
{
	AfterChildrenCompound(node,ctx);
}

[DelegateRequestAttribute(0,292,VisitorRequest.EnterNode)]
protected virtual void EnterNodePatterns(SnowConvert.Scala.AST.SclPatterns node, TContext ctx)
{
	EnterNodeCompound(node,ctx);
}

[DelegateRequestAttribute(0,292,VisitorRequest.ExitNode)]
protected virtual void ExitNodePatterns(SnowConvert.Scala.AST.SclPatterns node, TContext ctx)
{
	ExitNodeCompound(node,ctx);
}

[DelegateRequestAttribute(0,293,VisitorRequest.Visit)]
protected virtual void VisitSimplePattern(SnowConvert.Scala.AST.SclSimplePattern node, TContext ctx)
{
	VisitCompound(node,ctx);
}

[DelegateRequestAttribute(0,293,VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenSimplePattern(SnowConvert.Scala.AST.SclSimplePattern node, TContext ctx)
{
	BeforeChildrenCompound(node,ctx);
}

[DelegateRequestAttribute(0,293,VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenSimplePattern(SnowConvert.Scala.AST.SclSimplePattern node, TContext ctx)
{
	AfterChildrenCompound(node,ctx);
}

[DelegateRequestAttribute(0,293,VisitorRequest.EnterNode)]
protected virtual void EnterNodeSimplePattern(SnowConvert.Scala.AST.SclSimplePattern node, TContext ctx)
{
	EnterNodeCompound(node,ctx);
}

[DelegateRequestAttribute(0,293,VisitorRequest.ExitNode)]
protected virtual void ExitNodeSimplePattern(SnowConvert.Scala.AST.SclSimplePattern node, TContext ctx)
{
	ExitNodeCompound(node,ctx);
}

/// <summary>
/// ResultExpr hooks, number 294, are the top of a second three-hop chain:
/// ResultExprBlockCompoundType to ResultExprBlock to ResultExpr to Compound.
/// </summary>
[DelegateRequestAttribute(0,294,VisitorRequest.Visit)]
protected virtual void VisitResultExpr(SnowConvert.Scala.AST.SclResultExpr node, TContext ctx)
{
	VisitCompound(node,ctx);
}

[DelegateRequestAttribute(0,294,VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenResultExpr(SnowConvert.Scala.AST.SclResultExpr node, TContext ctx)
{
	BeforeChildrenCompound(node,ctx);
}

[DelegateRequestAttribute(0,294,VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenResultExpr(SnowConvert.Scala.AST.SclResultExpr node, TContext ctx)
{
	AfterChildrenCompound(node,ctx);
}

[DelegateRequestAttribute(0,294,VisitorRequest.EnterNode)]
protected virtual void EnterNodeResultExpr(SnowConvert.Scala.AST.SclResultExpr node, TContext ctx)
{
	EnterNodeCompound(node,ctx);
}

[DelegateRequestAttribute(0,294,VisitorRequest.ExitNode)]
protected virtual void ExitNodeResultExpr(SnowConvert.Scala.AST.SclResultExpr node, TContext ctx)
{
	ExitNodeCompound(node,ctx);
}

[DelegateRequestAttribute(0,295,VisitorRequest.Visit)]
protected virtual void VisitResultExprBlock(SnowConvert.Scala.AST.SclResultExprBlock node, TContext ctx)
{
	// Because this hook calls VisitResultExpr rather than VisitCompound, an override of
	// VisitResultExpr also runs for every result-expression block and for its compound-type
	// variant.
	VisitResultExpr(node,ctx);
}

[DelegateRequestAttribute(0,295,VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenResultExprBlock(SnowConvert.Scala.AST.SclResultExprBlock node, TContext ctx)
{
	BeforeChildrenResultExpr(node,ctx);
}

[DelegateRequestAttribute(0,295,VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenResultExprBlock(SnowConvert.Scala.AST.SclResultExprBlock node, TContext ctx)
{
	AfterChildrenResultExpr(node,ctx);
}

[DelegateRequestAttribute(0,295,VisitorRequest.EnterNode)]
protected virtual void EnterNodeResultExprBlock(SnowConvert.Scala.AST.SclResultExprBlock node, TContext ctx)
{
	EnterNodeResultExpr(node,ctx);
}

[DelegateRequestAttribute(0,295,VisitorRequest.ExitNode)]
protected virtual void ExitNodeResultExprBlock(SnowConvert.Scala.AST.SclResultExprBlock node, TContext ctx)
{
	ExitNodeResultExpr(node,ctx);
}

/// <summary>
/// Number 296 hooks reach Compound after three forwards; overriding VisitResultExprBlock without
/// calling base stops the event there, and VisitResultExpr and VisitCompound then never see it for
/// these nodes.
/// </summary>
[DelegateRequestAttribute(0,296,VisitorRequest.Visit)]
protected virtual void VisitResultExprBlockCompoundType(SnowConvert.Scala.AST.SclResultExprBlockCompoundType node, TContext ctx)
{
	VisitResultExprBlock(node,ctx);
}

[DelegateRequestAttribute(0,296,VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenResultExprBlockCompoundType(SnowConvert.Scala.AST.SclResultExprBlockCompoundType node, TContext ctx)
{
	BeforeChildrenResultExprBlock(node,ctx);
}

[DelegateRequestAttribute(0,296,VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenResultExprBlockCompoundType(SnowConvert.Scala.AST.SclResultExprBlockCompoundType node, TContext ctx)
{
	AfterChildrenResultExprBlock(node,ctx);
}

[DelegateRequestAttribute(0,296,VisitorRequest.EnterNode)]
protected virtual void EnterNodeResultExprBlockCompoundType(SnowConvert.Scala.AST.SclResultExprBlockCompoundType node, TContext ctx)
{
	EnterNodeResultExprBlock(node,ctx);
}

[DelegateRequestAttribute(0,296,VisitorRequest.ExitNode)]
protected virtual void ExitNodeResultExprBlockCompoundType(SnowConvert.Scala.AST.SclResultExprBlockCompoundType node, TContext ctx)
{
	ExitNodeResultExprBlock(node,ctx);
}

/// <summary>
/// SimpleExprBase hooks, number 297, go directly to Compound with no intermediate level.
/// </summary>
[DelegateRequestAttribute(0,297,VisitorRequest.Visit)]
protected virtual void VisitSimpleExprBase(SnowConvert.Scala.AST.SclSimpleExprBase node, TContext ctx)
{
	VisitCompound(node,ctx);
}

[DelegateRequestAttribute(0,297,VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenSimpleExprBase(SnowConvert.Scala.AST.SclSimpleExprBase node, TContext ctx)
{
	BeforeChildrenCompound(node,ctx);
}

[DelegateRequestAttribute(0,297,VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenSimpleExprBase(SnowConvert.Scala.AST.SclSimpleExprBase node, TContext ctx)
{
	AfterChildrenCompound(node,ctx);
}

[DelegateRequestAttribute(0,297,VisitorRequest.EnterNode)]
protected virtual void EnterNodeSimpleExprBase(SnowConvert.Scala.AST.SclSimpleExprBase node, TContext ctx)
{
	EnterNodeCompound(node,ctx);
}

[DelegateRequestAttribute(0,297,VisitorRequest.ExitNode)]
protected virtual void ExitNodeSimpleExprBase(SnowConvert.Scala.AST.SclSimpleExprBase node, TContext ctx)
{
	ExitNodeCompound(node,ctx);
}

/// <summary>
/// SingleExpr hooks, number 298, serve both plain SclSingleExpr nodes and the XML variant below,
/// which forwards here.
/// </summary>
[DelegateRequestAttribute(0,298,VisitorRequest.Visit)]
protected virtual void VisitSingleExpr(SnowConvert.Scala.AST.SclSingleExpr node, TContext ctx)
{
	VisitCompound(node,ctx);
}

[DelegateRequestAttribute(0,298,VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenSingleExpr(SnowConvert.Scala.AST.SclSingleExpr node, TContext ctx)
{
	BeforeChildrenCompound(node,ctx);
}

[DelegateRequestAttribute(0,298,VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenSingleExpr(SnowConvert.Scala.AST.SclSingleExpr node, TContext ctx)
{
	AfterChildrenCompound(node,ctx);
}

[DelegateRequestAttribute(0,298,VisitorRequest.EnterNode)]
protected virtual void EnterNodeSingleExpr(SnowConvert.Scala.AST.SclSingleExpr node, TContext ctx)
{
	EnterNodeCompound(node,ctx);
}

[DelegateRequestAttribute(0,298,VisitorRequest.ExitNode)]
protected virtual void ExitNodeSingleExpr(SnowConvert.Scala.AST.SclSingleExpr node, TContext ctx)
{
	ExitNodeCompound(node,ctx);
}

/// <summary>
/// XML single-expression hooks, number 299, forward one level to SingleExpr before reaching
/// Compound, so a SingleExpr override sees these nodes unless this hook is overridden without
/// calling base.
/// </summary>
[DelegateRequestAttribute(0,299,VisitorRequest.Visit)]
protected virtual void VisitSingleExprXmlExpr(SnowConvert.Scala.AST.SclSingleExprXmlExpr node, TContext ctx)
{
	VisitSingleExpr(node,ctx);
}

[DelegateRequestAttribute(0,299,VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenSingleExprXmlExpr(SnowConvert.Scala.AST.SclSingleExprXmlExpr node, TContext ctx)
{
	BeforeChildrenSingleExpr(node,ctx);
}

[DelegateRequestAttribute(0,299,VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenSingleExprXmlExpr(SnowConvert.Scala.AST.SclSingleExprXmlExpr node, TContext ctx)
{
	AfterChildrenSingleExpr(node,ctx);
}

[DelegateRequestAttribute(0,299,VisitorRequest.EnterNode)]
protected virtual void EnterNodeSingleExprXmlExpr(SnowConvert.Scala.AST.SclSingleExprXmlExpr node, TContext ctx)
{
	EnterNodeSingleExpr(node,ctx);
}

[DelegateRequestAttribute(0,299,VisitorRequest.ExitNode)]
protected virtual void ExitNodeSingleExprXmlExpr(SnowConvert.Scala.AST.SclSingleExprXmlExpr node, TContext ctx)
{
	ExitNodeSingleExpr(node,ctx);
}

/// <summary>
/// TailExpr hooks, number 300, go directly to Compound.
/// </summary>
[DelegateRequestAttribute(0,300,VisitorRequest.Visit)]
protected virtual void VisitTailExpr(SnowConvert.Scala.AST.SclTailExpr node, TContext ctx)
{
	VisitCompound(node,ctx);
}

[DelegateRequestAttribute(0,300,VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenTailExpr(SnowConvert.Scala.AST.SclTailExpr node, TContext ctx)
{
	BeforeChildrenCompound(node,ctx);
}

[DelegateRequestAttribute(0,300,VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenTailExpr(SnowConvert.Scala.AST.SclTailExpr node, TContext ctx)
{
	AfterChildrenCompound(node,ctx);
}

[DelegateRequestAttribute(0,300,VisitorRequest.EnterNode)]
protected virtual void EnterNodeTailExpr(SnowConvert.Scala.AST.SclTailExpr node, TContext ctx)
{
	EnterNodeCompound(node,ctx);
}

[DelegateRequestAttribute(0,300,VisitorRequest.ExitNode)]
protected virtual void ExitNodeTailExpr(SnowConvert.Scala.AST.SclTailExpr node, TContext ctx)
{
	ExitNodeCompound(node,ctx);
}

/// <summary>
/// InterpolationItem hooks, number 301, go directly to Compound.
/// </summary>
[DelegateRequestAttribute(0,301,VisitorRequest.Visit)]
protected virtual void VisitInterpolationItem(SnowConvert.Scala.AST.SclInterpolationItem node, TContext ctx)
{
	VisitCompound(node,ctx);
}

[DelegateRequestAttribute(0,301,VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenInterpolationItem(SnowConvert.Scala.AST.SclInterpolationItem node, TContext ctx)
{
	BeforeChildrenCompound(node,ctx);
}

[DelegateRequestAttribute(0,301,VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenInterpolationItem(SnowConvert.Scala.AST.SclInterpolationItem node, TContext ctx)
{
	AfterChildrenCompound(node,ctx);
}

[DelegateRequestAttribute(0,301,VisitorRequest.EnterNode)]
protected virtual void EnterNodeInterpolationItem(SnowConvert.Scala.AST.SclInterpolationItem node, TContext ctx)
{
	EnterNodeCompound(node,ctx);
}

[DelegateRequestAttribute(0,301,VisitorRequest.ExitNode)]
protected virtual void ExitNodeInterpolationItem(SnowConvert.Scala.AST.SclInterpolationItem node, TContext ctx)
{
	ExitNodeCompound(node,ctx);
}

/// <summary>
/// Compound hooks, number 302, are where every chain in this class body ends; their bodies are
/// empty, so the default for every node type above is to do nothing. Overriding one of them acts on
/// all node types whose chains reach it, but only for that phase.
/// </summary>
[DelegateRequestAttribute(0,302,VisitorRequest.Visit)]
protected virtual void VisitCompound(SnowConvert.Scala.AST.SclCompound node, TContext ctx)
{
}

/// <summary>
/// Receives the BeforeChildren event of every forwarding node type above; the node arrives typed as
/// SclCompound, so an override must test its runtime type to specialize.
/// </summary>
[DelegateRequestAttribute(0,302,VisitorRequest.BeforeChildren)]
protected virtual void BeforeChildrenCompound(SnowConvert.Scala.AST.SclCompound node, TContext ctx)
{
}

[DelegateRequestAttribute(0,302,VisitorRequest.AfterChildren)]
protected virtual void AfterChildrenCompound(SnowConvert.Scala.AST.SclCompound node, TContext ctx)
{
}

[DelegateRequestAttribute(0,302,VisitorRequest.EnterNode)]
protected virtual void EnterNodeCompound(SnowConvert.Scala.AST.SclCompound node, TContext ctx)
{
}

/// <summary>
/// Also the direct target of ExitNodeTryClause, so an override here sees try-clause exits alongside
/// the exits of every other chain.
/// </summary>
[DelegateRequestAttribute(0,302,VisitorRequest.ExitNode)]
protected virtual void ExitNodeCompound(SnowConvert.Scala.AST.SclCompound node, TContext ctx)
{
}

/// <summary>
/// SclAtom's hook, number 303, is empty and calls nothing, so atom visits never reach VisitCompound
/// through it; code that must act on atom visits has to override this method itself.
/// </summary>
[DelegateRequestAttribute(0,303,VisitorRequest.Visit)]
protected virtual void VisitAtom(SnowConvert.Scala.AST.SclAtom node, TContext ctx)
{
}
   }

 }
