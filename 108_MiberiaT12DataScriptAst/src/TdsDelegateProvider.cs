/*
 * Supplies the default visitor hooks for the node types of this script syntax tree, on top of the
 * SQL-level delegate provider it derives from. Each node type gets up to five virtual hooks, one
 * per VisitorRequest value (Visit, BeforeChildren, AfterChildren, EnterNode, ExitNode), and each
 * hook carries a DelegateRequest attribute. Every hook only forwards the node and the unchanged
 * context to the same-kind hook of a broader node type: keyword kinds go to the Keyword hooks, the
 * comma goes to the Punctuator hooks, and identifiers, keywords and literals go to the Atom hooks.
 * TdsNlString goes to the Literal hooks. A subclass overrides at whichever level of this chain it
 * wants to handle, and every narrower type whose own hook it leaves alone inherits that handling
 * through the forwarding. No hook keeps state of its own, so anything shared between hooks must
 * travel in the TContext value.
 */
using Zenletia.Common.AST;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Script.Ast;

[DelegateProviderRoot(2, 498)]
public abstract partial class TdsDelegateProvider<TContext> :
	Sql.Ast.TdDelegateProvider<TContext>
{
	/// <summary>
	/// Passes TdsLanguageServices.Instance to the base constructor, so a subclass that needs no
	/// other language services can chain to this constructor and pass nothing.
	/// </summary>
	protected TdsDelegateProvider() :
		base(TdsLanguageServices.Instance)
	{
	}
	/// <summary>
	/// Lets a subclass supply its own LanguageServices object, which goes straight to the base
	/// constructor; this constructor adds no state of its own.
	/// </summary>
	protected TdsDelegateProvider(LanguageServices language):
		base(language)
	{
	}
	/// <summary>
	/// The five hooks for one node type share the same second number, here 450 for
	/// TdsActionsKeyword, and differ only in the VisitorRequest value, so a hook added for an
	/// existing type keeps that type's number.
	/// </summary>
	[DelegateRequest(2, 450, VisitorRequest.Visit)]
	protected virtual void VisitActionsKeyword(TdsActionsKeyword node, TContext ctx)
	{
		// Because this forwards to VisitKeyword, an override of VisitKeyword also governs action
		// keywords unless this method is overridden too; an override here that still wants the
		// generic keyword handling must call base.
		VisitKeyword(node, ctx);
	}
	[DelegateRequest(2, 450, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenActionsKeyword(TdsActionsKeyword node, TContext ctx)
	{
		// Same routing as Visit: the node is passed up to BeforeChildrenKeyword with the same ctx
		// instance.
		BeforeChildrenKeyword(node, ctx);
	}
	[DelegateRequest(2, 450, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenActionsKeyword(TdsActionsKeyword node, TContext ctx)
	{
		AfterChildrenKeyword(node, ctx);
	}
	[DelegateRequest(2, 450, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeActionsKeyword(TdsActionsKeyword node, TContext ctx)
	{
		EnterNodeKeyword(node, ctx);
	}
	[DelegateRequest(2, 450, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeActionsKeyword(TdsActionsKeyword node, TContext ctx)
	{
		// The ExitNode hook mirrors EnterNode; overriding one of them does not change the other,
		// since each request kind forwards on its own.
		ExitNodeKeyword(node, ctx);
	}
	/// <summary>
	/// TdsAttrOrAttributesKeyword uses 451. By default all five of its hooks reach the Atom level
	/// through two forwarding steps, first to the Keyword hook and then to the Atom hook.
	/// </summary>
	[DelegateRequest(2, 451, VisitorRequest.Visit)]
	protected virtual void VisitAttrOrAttributesKeyword(TdsAttrOrAttributesKeyword node, TContext ctx)
	{
		// Forwards to VisitKeyword, which forwards to VisitAtom, so both levels can be overridden
		// independently.
		VisitKeyword(node, ctx);
	}
	[DelegateRequest(2, 451, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenAttrOrAttributesKeyword(TdsAttrOrAttributesKeyword node, TContext ctx)
	{
		BeforeChildrenKeyword(node, ctx);
	}
	[DelegateRequest(2, 451, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenAttrOrAttributesKeyword(TdsAttrOrAttributesKeyword node, TContext ctx)
	{
		AfterChildrenKeyword(node, ctx);
	}
	[DelegateRequest(2, 451, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeAttrOrAttributesKeyword(TdsAttrOrAttributesKeyword node, TContext ctx)
	{
		EnterNodeKeyword(node, ctx);
	}
	[DelegateRequest(2, 451, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeAttrOrAttributesKeyword(TdsAttrOrAttributesKeyword node, TContext ctx)
	{
		ExitNodeKeyword(node, ctx);
	}
	/// <summary>
	/// TdsCharOrCharacterKeyword uses 452 and follows the same keyword routing as the other keyword
	/// kinds.
	/// </summary>
	[DelegateRequest(2, 452, VisitorRequest.Visit)]
	protected virtual void VisitCharOrCharacterKeyword(TdsCharOrCharacterKeyword node, TContext ctx)
	{
		VisitKeyword(node, ctx);
	}
	[DelegateRequest(2, 452, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenCharOrCharacterKeyword(TdsCharOrCharacterKeyword node, TContext ctx)
	{
		BeforeChildrenKeyword(node, ctx);
	}
	[DelegateRequest(2, 452, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenCharOrCharacterKeyword(TdsCharOrCharacterKeyword node, TContext ctx)
	{
		AfterChildrenKeyword(node, ctx);
	}
	[DelegateRequest(2, 452, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeCharOrCharacterKeyword(TdsCharOrCharacterKeyword node, TContext ctx)
	{
		EnterNodeKeyword(node, ctx);
	}
	[DelegateRequest(2, 452, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeCharOrCharacterKeyword(TdsCharOrCharacterKeyword node, TContext ctx)
	{
		ExitNodeKeyword(node, ctx);
	}
	/// <summary>
	/// The comma, which uses 453, is the only node type here routed to the Punctuator hooks instead
	/// of the Keyword or Atom hooks, so an override of the Keyword hooks never sees commas.
	/// </summary>
	[DelegateRequest(2, 453, VisitorRequest.Visit)]
	protected virtual void VisitComma(TdsComma node, TContext ctx)
	{
		// Hands the comma to VisitPunctuator. What happens after that depends on the Punctuator
		// hook, not on anything declared among these hooks.
		VisitPunctuator(node, ctx);
	}
	[DelegateRequest(2, 453, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenComma(TdsComma node, TContext ctx)
	{
		BeforeChildrenPunctuator(node, ctx);
	}
	[DelegateRequest(2, 453, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenComma(TdsComma node, TContext ctx)
	{
		AfterChildrenPunctuator(node, ctx);
	}
	[DelegateRequest(2, 453, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeComma(TdsComma node, TContext ctx)
	{
		EnterNodePunctuator(node, ctx);
	}
	[DelegateRequest(2, 453, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeComma(TdsComma node, TContext ctx)
	{
		ExitNodePunctuator(node, ctx);
	}
	/// <summary>
	/// TdsConsumerOrProducerKeyword uses 454 and routes every request kind to the matching Keyword
	/// hook.
	/// </summary>
	[DelegateRequest(2, 454, VisitorRequest.Visit)]
	protected virtual void VisitConsumerOrProducerKeyword(TdsConsumerOrProducerKeyword node, TContext ctx)
	{
		VisitKeyword(node, ctx);
	}
	[DelegateRequest(2, 454, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenConsumerOrProducerKeyword(TdsConsumerOrProducerKeyword node, TContext ctx)
	{
		BeforeChildrenKeyword(node, ctx);
	}
	[DelegateRequest(2, 454, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenConsumerOrProducerKeyword(TdsConsumerOrProducerKeyword node, TContext ctx)
	{
		AfterChildrenKeyword(node, ctx);
	}
	[DelegateRequest(2, 454, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeConsumerOrProducerKeyword(TdsConsumerOrProducerKeyword node, TContext ctx)
	{
		EnterNodeKeyword(node, ctx);
	}
	[DelegateRequest(2, 454, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeConsumerOrProducerKeyword(TdsConsumerOrProducerKeyword node, TContext ctx)
	{
		ExitNodeKeyword(node, ctx);
	}
	/// <summary>
	/// TdsExecExecuteKeyword uses 455. Like every keyword kind here, it has no handling of its own
	/// until a subclass overrides one of its hooks.
	/// </summary>
	[DelegateRequest(2, 455, VisitorRequest.Visit)]
	protected virtual void VisitExecExecuteKeyword(TdsExecExecuteKeyword node, TContext ctx)
	{
		VisitKeyword(node, ctx);
	}
	[DelegateRequest(2, 455, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenExecExecuteKeyword(TdsExecExecuteKeyword node, TContext ctx)
	{
		BeforeChildrenKeyword(node, ctx);
	}
	[DelegateRequest(2, 455, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenExecExecuteKeyword(TdsExecExecuteKeyword node, TContext ctx)
	{
		AfterChildrenKeyword(node, ctx);
	}
	[DelegateRequest(2, 455, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeExecExecuteKeyword(TdsExecExecuteKeyword node, TContext ctx)
	{
		EnterNodeKeyword(node, ctx);
	}
	[DelegateRequest(2, 455, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeExecExecuteKeyword(TdsExecExecuteKeyword node, TContext ctx)
	{
		ExitNodeKeyword(node, ctx);
	}
	/// <summary>
	/// TdsFormatValuesKeywords uses 456. Despite the plural name, its node type is passed to the
	/// single-keyword hooks just like the others.
	/// </summary>
	[DelegateRequest(2, 456, VisitorRequest.Visit)]
	protected virtual void VisitFormatValuesKeywords(TdsFormatValuesKeywords node, TContext ctx)
	{
		VisitKeyword(node, ctx);
	}
	[DelegateRequest(2, 456, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenFormatValuesKeywords(TdsFormatValuesKeywords node, TContext ctx)
	{
		BeforeChildrenKeyword(node, ctx);
	}
	[DelegateRequest(2, 456, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenFormatValuesKeywords(TdsFormatValuesKeywords node, TContext ctx)
	{
		AfterChildrenKeyword(node, ctx);
	}
	[DelegateRequest(2, 456, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeFormatValuesKeywords(TdsFormatValuesKeywords node, TContext ctx)
	{
		EnterNodeKeyword(node, ctx);
	}
	[DelegateRequest(2, 456, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeFormatValuesKeywords(TdsFormatValuesKeywords node, TContext ctx)
	{
		ExitNodeKeyword(node, ctx);
	}
	/// <summary>
	/// TdsForThruKeyword uses 457. Example chain for Visit: VisitForThruKeyword forwards to
	/// VisitKeyword, which forwards to VisitAtom.
	/// </summary>
	[DelegateRequest(2, 457, VisitorRequest.Visit)]
	protected virtual void VisitForThruKeyword(TdsForThruKeyword node, TContext ctx)
	{
		VisitKeyword(node, ctx);
	}
	[DelegateRequest(2, 457, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenForThruKeyword(TdsForThruKeyword node, TContext ctx)
	{
		BeforeChildrenKeyword(node, ctx);
	}
	[DelegateRequest(2, 457, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenForThruKeyword(TdsForThruKeyword node, TContext ctx)
	{
		AfterChildrenKeyword(node, ctx);
	}
	[DelegateRequest(2, 457, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeForThruKeyword(TdsForThruKeyword node, TContext ctx)
	{
		EnterNodeKeyword(node, ctx);
	}
	[DelegateRequest(2, 457, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeForThruKeyword(TdsForThruKeyword node, TContext ctx)
	{
		ExitNodeKeyword(node, ctx);
	}
	/// <summary>
	/// TdsHoldFreeKeyword uses 458 and follows the keyword routing.
	/// </summary>
	[DelegateRequest(2, 458, VisitorRequest.Visit)]
	protected virtual void VisitHoldFreeKeyword(TdsHoldFreeKeyword node, TContext ctx)
	{
		VisitKeyword(node, ctx);
	}
	[DelegateRequest(2, 458, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenHoldFreeKeyword(TdsHoldFreeKeyword node, TContext ctx)
	{
		BeforeChildrenKeyword(node, ctx);
	}
	[DelegateRequest(2, 458, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenHoldFreeKeyword(TdsHoldFreeKeyword node, TContext ctx)
	{
		AfterChildrenKeyword(node, ctx);
	}
	[DelegateRequest(2, 458, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeHoldFreeKeyword(TdsHoldFreeKeyword node, TContext ctx)
	{
		EnterNodeKeyword(node, ctx);
	}
	[DelegateRequest(2, 458, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeHoldFreeKeyword(TdsHoldFreeKeyword node, TContext ctx)
	{
		ExitNodeKeyword(node, ctx);
	}
	/// <summary>
	/// TdsIdent uses 459 and skips the Keyword level, going straight to the Atom hooks, so
	/// identifiers reach only Atom-level overrides.
	/// </summary>
	[DelegateRequest(2, 459, VisitorRequest.Visit)]
	protected virtual void VisitIdent(TdsIdent node, TContext ctx)
	{
		// An override of VisitAtom therefore sees identifiers, keywords of every kind and
		// literals, unless a narrower hook along the way is overridden without calling base.
		VisitAtom(node, ctx);
	}
	[DelegateRequest(2, 459, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenIdent(TdsIdent node, TContext ctx)
	{
		BeforeChildrenAtom(node, ctx);
	}
	[DelegateRequest(2, 459, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenIdent(TdsIdent node, TContext ctx)
	{
		AfterChildrenAtom(node, ctx);
	}
	[DelegateRequest(2, 459, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeIdent(TdsIdent node, TContext ctx)
	{
		EnterNodeAtom(node, ctx);
	}
	[DelegateRequest(2, 459, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeIdent(TdsIdent node, TContext ctx)
	{
		ExitNodeAtom(node, ctx);
	}
	/// <summary>
	/// TdsInsertUpdateKeyword uses 460 and routes to the Keyword hooks.
	/// </summary>
	[DelegateRequest(2, 460, VisitorRequest.Visit)]
	protected virtual void VisitInsertUpdateKeyword(TdsInsertUpdateKeyword node, TContext ctx)
	{
		VisitKeyword(node, ctx);
	}
	[DelegateRequest(2, 460, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenInsertUpdateKeyword(TdsInsertUpdateKeyword node, TContext ctx)
	{
		BeforeChildrenKeyword(node, ctx);
	}
	[DelegateRequest(2, 460, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenInsertUpdateKeyword(TdsInsertUpdateKeyword node, TContext ctx)
	{
		AfterChildrenKeyword(node, ctx);
	}
	[DelegateRequest(2, 460, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeInsertUpdateKeyword(TdsInsertUpdateKeyword node, TContext ctx)
	{
		EnterNodeKeyword(node, ctx);
	}
	[DelegateRequest(2, 460, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeInsertUpdateKeyword(TdsInsertUpdateKeyword node, TContext ctx)
	{
		ExitNodeKeyword(node, ctx);
	}
	/// <summary>
	/// The Keyword hooks, which use 461, are the shared fallback for every keyword kind in this
	/// provider. Each forwards to the matching Atom hook, so a single override here changes the
	/// default for all keyword nodes at once.
	/// </summary>
	[DelegateRequest(2, 461, VisitorRequest.Visit)]
	protected virtual void VisitKeyword(TdsKeyword node, TContext ctx)
	{
		VisitAtom(node, ctx);
	}
	[DelegateRequest(2, 461, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenKeyword(TdsKeyword node, TContext ctx)
	{
		// The keyword kinds reach BeforeChildrenAtom only through this method. Overriding it
		// without calling base cuts all of them off from the Atom level for this request kind.
		BeforeChildrenAtom(node, ctx);
	}
	[DelegateRequest(2, 461, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenKeyword(TdsKeyword node, TContext ctx)
	{
		// The keyword kinds reach AfterChildrenAtom only through this method, so the same cut-off
		// applies if it is overridden without calling base.
		AfterChildrenAtom(node, ctx);
	}
	[DelegateRequest(2, 461, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeKeyword(TdsKeyword node, TContext ctx)
	{
		// The EnterNode keyword fallback forwards to EnterNodeAtom with the same node and context.
		EnterNodeAtom(node, ctx);
	}
	[DelegateRequest(2, 461, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeKeyword(TdsKeyword node, TContext ctx)
	{
		// The ExitNode keyword fallback forwards to ExitNodeAtom with the same node and context.
		ExitNodeAtom(node, ctx);
	}
	/// <summary>
	/// TdsLeadingOrTrailingKeyword uses 462 and routes to the Keyword hooks.
	/// </summary>
	[DelegateRequest(2, 462, VisitorRequest.Visit)]
	protected virtual void VisitLeadingOrTrailingKeyword(TdsLeadingOrTrailingKeyword node, TContext ctx)
	{
		VisitKeyword(node, ctx);
	}
	[DelegateRequest(2, 462, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenLeadingOrTrailingKeyword(TdsLeadingOrTrailingKeyword node, TContext ctx)
	{
		BeforeChildrenKeyword(node, ctx);
	}
	[DelegateRequest(2, 462, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenLeadingOrTrailingKeyword(TdsLeadingOrTrailingKeyword node, TContext ctx)
	{
		AfterChildrenKeyword(node, ctx);
	}
	[DelegateRequest(2, 462, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeLeadingOrTrailingKeyword(TdsLeadingOrTrailingKeyword node, TContext ctx)
	{
		EnterNodeKeyword(node, ctx);
	}
	[DelegateRequest(2, 462, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeLeadingOrTrailingKeyword(TdsLeadingOrTrailingKeyword node, TContext ctx)
	{
		ExitNodeKeyword(node, ctx);
	}
	/// <summary>
	/// TdsLeadingTrailingBothKeyword uses 463. It is a separate node type from
	/// TdsLeadingOrTrailingKeyword, and it has its own hooks and its own number.
	/// </summary>
	[DelegateRequest(2, 463, VisitorRequest.Visit)]
	protected virtual void VisitLeadingTrailingBothKeyword(TdsLeadingTrailingBothKeyword node, TContext ctx)
	{
		VisitKeyword(node, ctx);
	}
	[DelegateRequest(2, 463, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenLeadingTrailingBothKeyword(TdsLeadingTrailingBothKeyword node, TContext ctx)
	{
		BeforeChildrenKeyword(node, ctx);
	}
	[DelegateRequest(2, 463, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenLeadingTrailingBothKeyword(TdsLeadingTrailingBothKeyword node, TContext ctx)
	{
		AfterChildrenKeyword(node, ctx);
	}
	[DelegateRequest(2, 463, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeLeadingTrailingBothKeyword(TdsLeadingTrailingBothKeyword node, TContext ctx)
	{
		EnterNodeKeyword(node, ctx);
	}
	[DelegateRequest(2, 463, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeLeadingTrailingBothKeyword(TdsLeadingTrailingBothKeyword node, TContext ctx)
	{
		ExitNodeKeyword(node, ctx);
	}
	/// <summary>
	/// The Literal hooks use 464. They forward to the Atom hooks and also serve as the fallback for
	/// TdsNlString, which makes the longest chain here: VisitNlString, then VisitLiteral, then
	/// VisitAtom.
	/// </summary>
	[DelegateRequest(2, 464, VisitorRequest.Visit)]
	protected virtual void VisitLiteral(TdsLiteral node, TContext ctx)
	{
		VisitAtom(node, ctx);
	}
	[DelegateRequest(2, 464, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenLiteral(TdsLiteral node, TContext ctx)
	{
		BeforeChildrenAtom(node, ctx);
	}
	[DelegateRequest(2, 464, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenLiteral(TdsLiteral node, TContext ctx)
	{
		AfterChildrenAtom(node, ctx);
	}
	[DelegateRequest(2, 464, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeLiteral(TdsLiteral node, TContext ctx)
	{
		EnterNodeAtom(node, ctx);
	}
	[DelegateRequest(2, 464, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeLiteral(TdsLiteral node, TContext ctx)
	{
		ExitNodeAtom(node, ctx);
	}
	/// <summary>
	/// TdsMarkIgnoreKeyword uses 465 and routes to the Keyword hooks.
	/// </summary>
	[DelegateRequest(2, 465, VisitorRequest.Visit)]
	protected virtual void VisitMarkIgnoreKeyword(TdsMarkIgnoreKeyword node, TContext ctx)
	{
		VisitKeyword(node, ctx);
	}
	[DelegateRequest(2, 465, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenMarkIgnoreKeyword(TdsMarkIgnoreKeyword node, TContext ctx)
	{
		BeforeChildrenKeyword(node, ctx);
	}
	[DelegateRequest(2, 465, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenMarkIgnoreKeyword(TdsMarkIgnoreKeyword node, TContext ctx)
	{
		AfterChildrenKeyword(node, ctx);
	}
	[DelegateRequest(2, 465, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeMarkIgnoreKeyword(TdsMarkIgnoreKeyword node, TContext ctx)
	{
		EnterNodeKeyword(node, ctx);
	}
	[DelegateRequest(2, 465, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeMarkIgnoreKeyword(TdsMarkIgnoreKeyword node, TContext ctx)
	{
		ExitNodeKeyword(node, ctx);
	}
	/// <summary>
	/// TdsMissingExtraKeyword uses 466 and routes to the Keyword hooks.
	/// </summary>
	[DelegateRequest(2, 466, VisitorRequest.Visit)]
	protected virtual void VisitMissingExtraKeyword(TdsMissingExtraKeyword node, TContext ctx)
	{
		VisitKeyword(node, ctx);
	}
	[DelegateRequest(2, 466, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenMissingExtraKeyword(TdsMissingExtraKeyword node, TContext ctx)
	{
		BeforeChildrenKeyword(node, ctx);
	}
	[DelegateRequest(2, 466, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenMissingExtraKeyword(TdsMissingExtraKeyword node, TContext ctx)
	{
		AfterChildrenKeyword(node, ctx);
	}
	[DelegateRequest(2, 466, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeMissingExtraKeyword(TdsMissingExtraKeyword node, TContext ctx)
	{
		EnterNodeKeyword(node, ctx);
	}
	[DelegateRequest(2, 466, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeMissingExtraKeyword(TdsMissingExtraKeyword node, TContext ctx)
	{
		ExitNodeKeyword(node, ctx);
	}
	/// <summary>
	/// TdsNlString uses 467 and routes to the Literal hooks, not directly to the Atom hooks. An
	/// override of VisitLiteral therefore covers these nodes too.
	/// </summary>
	[DelegateRequest(2, 467, VisitorRequest.Visit)]
	protected virtual void VisitNlString(TdsNlString node, TContext ctx)
	{
		// An override of VisitNlString that does not call base skips both VisitLiteral and
		// VisitAtom for these nodes.
		VisitLiteral(node, ctx);
	}
	[DelegateRequest(2, 467, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenNlString(TdsNlString node, TContext ctx)
	{
		BeforeChildrenLiteral(node, ctx);
	}
	[DelegateRequest(2, 467, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenNlString(TdsNlString node, TContext ctx)
	{
		AfterChildrenLiteral(node, ctx);
	}
	[DelegateRequest(2, 467, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeNlString(TdsNlString node, TContext ctx)
	{
		// As with the other request kinds, EnterNodeLiteral receives the node typed as TdsLiteral,
		// so a handler there cannot tell an NlString from a plain literal without checking the
		// node's runtime type.
		EnterNodeLiteral(node, ctx);
	}
	[DelegateRequest(2, 467, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeNlString(TdsNlString node, TContext ctx)
	{
		ExitNodeLiteral(node, ctx);
	}
	/// <summary>
	/// TdsNullsOrBlanksKeyword uses 468 and, like the other keyword kinds, falls back to
	/// VisitKeyword and then to VisitAtom.
	/// </summary>
	[DelegateRequest(2, 468, VisitorRequest.Visit)]
	protected virtual void VisitNullsOrBlanksKeyword(TdsNullsOrBlanksKeyword node, TContext ctx)
	{
		VisitKeyword(node, ctx);
	}
}
