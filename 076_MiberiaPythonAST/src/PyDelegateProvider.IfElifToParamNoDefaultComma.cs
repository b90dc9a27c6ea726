/*
 * Routes visitor callbacks for PyIfElif, PyIfElse, PyClassDef, PyFor, PyWhile, the try, with and
 * parameter nodes and a few others to the handlers of broader node kinds. Each node type gets a
 * group of protected virtual hooks, one per VisitorRequest kind (Visit, BeforeChildren,
 * AfterChildren, EnterNode, ExitNode). Each hook carries a DelegateRequest attribute whose second
 * number is shared by that type's hooks. Every hook body only calls the same-kind hook of a more
 * general kind, passing node and ctx unchanged. Behaviour placed in a general handler therefore
 * reaches these types unless a derived provider overrides the specific hook. Some chains take two
 * steps: the comma parameter forms pass through their plain parameter hooks before reaching the
 * Compound ones.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using static Zenletia.Common.Tools.DelegateProviderBase;

namespace Miberia.Python.AST
{
	public abstract partial class PyDelegateProvider<TContext> : DelegateProviderBase<TContext>
	{
		/// <summary>
		/// All PyIfElif hooks carry the same first two attribute numbers; only the VisitorRequest
		/// value tells them apart, so copying a hook and changing its request kind is how a new
		/// kind would be added for this type.
		/// </summary>
		[DelegateRequest(0, 185, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeIfElif(PyIfElif node, TContext ctx)
		{
			// The call goes through virtual dispatch, so if a derived provider overrides
			// EnterNodeIf, elif nodes get that override as well, unless this method is overridden
			// too.
			EnterNodeIf(node, ctx);
		}
		[DelegateRequest(0, 185, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeIfElif(PyIfElif node, TContext ctx)
		{
			// Enter and exit both route to the If pair, so any state EnterNodeIf records in ctx
			// for an elif node can be undone by the matching ExitNodeIf; overriding only one of
			// the two breaks that pairing for elif nodes.
			ExitNodeIf(node, ctx);
		}
		/// <summary>
		/// PyIfElse uses the same If handlers as PyIfElif, so overriding the If hooks changes elif
		/// and else handling together.
		/// </summary>
		[DelegateRequest(0, 186, VisitorRequest.Visit)]
		protected virtual void VisitIfElse(PyIfElse node, TContext ctx)
		{
			// Visit is forwarded on its own, apart from the child-related hooks; overriding only
			// VisitIf leaves BeforeChildrenIf and AfterChildrenIf running as they were.
			VisitIf(node, ctx);
		}
		[DelegateRequest(0, 186, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenIfElse(PyIfElse node, TContext ctx)
		{
			// Runs before this node's children are handled, by way of the If version, so anything
			// it sets up in ctx is in place for the nested nodes.
			BeforeChildrenIf(node, ctx);
		}
		[DelegateRequest(0, 186, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenIfElse(PyIfElse node, TContext ctx)
		{
			// The counterpart of BeforeChildrenIfElse, also routed to the If kind, so setup and
			// teardown around the children stay on the same handler family.
			AfterChildrenIf(node, ctx);
		}
		[DelegateRequest(0, 186, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeIfElse(PyIfElse node, TContext ctx)
		{
			EnterNodeIf(node, ctx);
		}
		[DelegateRequest(0, 186, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeIfElse(PyIfElse node, TContext ctx)
		{
			ExitNodeIf(node, ctx);
		}
		/// <summary>
		/// PyClassDef forwards straight to the CompoundStat handlers, the same target that PyFor
		/// and PyWhile use below, so a CompoundStat override affects all three.
		/// </summary>
		[DelegateRequest(0, 187, VisitorRequest.Visit)]
		protected virtual void VisitClassDef(PyClassDef node, TContext ctx)
		{
			VisitCompoundStat(node, ctx);
		}
		[DelegateRequest(0, 187, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenClassDef(PyClassDef node, TContext ctx)
		{
			BeforeChildrenCompoundStat(node, ctx);
		}
		[DelegateRequest(0, 187, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenClassDef(PyClassDef node, TContext ctx)
		{
			AfterChildrenCompoundStat(node, ctx);
		}
		[DelegateRequest(0, 187, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeClassDef(PyClassDef node, TContext ctx)
		{
			// A derived provider that needs class-specific entry logic should override this method
			// and call the base version if the shared CompoundStat behaviour is still wanted;
			// without that call the CompoundStat hook no longer runs for class definitions.
			EnterNodeCompoundStat(node, ctx);
		}
		[DelegateRequest(0, 187, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeClassDef(PyClassDef node, TContext ctx)
		{
			ExitNodeCompoundStat(node, ctx);
		}
		/// <summary>
		/// PyFor shares the CompoundStat handlers with class definitions and while loops; a shared
		/// handler that must tell them apart has to check the node's runtime type itself.
		/// </summary>
		[DelegateRequest(0, 188, VisitorRequest.Visit)]
		protected virtual void VisitFor(PyFor node, TContext ctx)
		{
			VisitCompoundStat(node, ctx);
		}
		[DelegateRequest(0, 188, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenFor(PyFor node, TContext ctx)
		{
			BeforeChildrenCompoundStat(node, ctx);
		}
		[DelegateRequest(0, 188, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenFor(PyFor node, TContext ctx)
		{
			AfterChildrenCompoundStat(node, ctx);
		}
		[DelegateRequest(0, 188, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeFor(PyFor node, TContext ctx)
		{
			EnterNodeCompoundStat(node, ctx);
		}
		[DelegateRequest(0, 188, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeFor(PyFor node, TContext ctx)
		{
			ExitNodeCompoundStat(node, ctx);
		}
		/// <summary>
		/// PyWhile is routed in the same way as PyFor; the two differ only in the attribute number
		/// and the node type they accept.
		/// </summary>
		[DelegateRequest(0, 189, VisitorRequest.Visit)]
		protected virtual void VisitWhile(PyWhile node, TContext ctx)
		{
			VisitCompoundStat(node, ctx);
		}
		[DelegateRequest(0, 189, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenWhile(PyWhile node, TContext ctx)
		{
			BeforeChildrenCompoundStat(node, ctx);
		}
		[DelegateRequest(0, 189, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenWhile(PyWhile node, TContext ctx)
		{
			AfterChildrenCompoundStat(node, ctx);
		}
		[DelegateRequest(0, 189, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeWhile(PyWhile node, TContext ctx)
		{
			EnterNodeCompoundStat(node, ctx);
		}
		[DelegateRequest(0, 189, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeWhile(PyWhile node, TContext ctx)
		{
			ExitNodeCompoundStat(node, ctx);
		}
		/// <summary>
		/// PyFinally forwards to the Compound handlers, not to a Try kind, so overriding the Try
		/// hooks does not change how a finally node is handled.
		/// </summary>
		[DelegateRequest(0, 190, VisitorRequest.Visit)]
		protected virtual void VisitFinally(PyFinally node, TContext ctx)
		{
			VisitCompound(node, ctx);
		}
		[DelegateRequest(0, 190, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenFinally(PyFinally node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}
		[DelegateRequest(0, 190, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenFinally(PyFinally node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}
		[DelegateRequest(0, 190, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeFinally(PyFinally node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}
		[DelegateRequest(0, 190, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeFinally(PyFinally node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}
		/// <summary>
		/// PyTryExcepts and PyTryFinally both forward to the Try hooks, so a single override of,
		/// for example, VisitTry covers both forms.
		/// </summary>
		[DelegateRequest(0, 191, VisitorRequest.Visit)]
		protected virtual void VisitTryExcepts(PyTryExcepts node, TContext ctx)
		{
			VisitTry(node, ctx);
		}
		[DelegateRequest(0, 191, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenTryExcepts(PyTryExcepts node, TContext ctx)
		{
			BeforeChildrenTry(node, ctx);
		}
		[DelegateRequest(0, 191, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenTryExcepts(PyTryExcepts node, TContext ctx)
		{
			AfterChildrenTry(node, ctx);
		}
		/// <summary>
		/// Entry for a try-with-excepts node runs EnterNodeTry; its matching exit below runs
		/// ExitNodeTry, keeping the pair on one handler family.
		/// </summary>
		[DelegateRequest(0, 191, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeTryExcepts(PyTryExcepts node, TContext ctx)
		{
			EnterNodeTry(node, ctx);
		}
		[DelegateRequest(0, 191, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeTryExcepts(PyTryExcepts node, TContext ctx)
		{
			ExitNodeTry(node, ctx);
		}
		/// <summary>
		/// Same routing as PyTryExcepts under its own attribute number; only the accepted node type
		/// differs.
		/// </summary>
		[DelegateRequest(0, 192, VisitorRequest.Visit)]
		protected virtual void VisitTryFinally(PyTryFinally node, TContext ctx)
		{
			VisitTry(node, ctx);
		}
		[DelegateRequest(0, 192, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenTryFinally(PyTryFinally node, TContext ctx)
		{
			BeforeChildrenTry(node, ctx);
		}
		[DelegateRequest(0, 192, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenTryFinally(PyTryFinally node, TContext ctx)
		{
			AfterChildrenTry(node, ctx);
		}
		[DelegateRequest(0, 192, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeTryFinally(PyTryFinally node, TContext ctx)
		{
			EnterNodeTry(node, ctx);
		}
		[DelegateRequest(0, 192, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeTryFinally(PyTryFinally node, TContext ctx)
		{
			ExitNodeTry(node, ctx);
		}
		/// <summary>
		/// PyAsStarTarget goes straight to the Compound handlers, the most general kind this file
		/// forwards to apart from Stat.
		/// </summary>
		[DelegateRequest(0, 193, VisitorRequest.Visit)]
		protected virtual void VisitAsStarTarget(PyAsStarTarget node, TContext ctx)
		{
			VisitCompound(node, ctx);
		}
		[DelegateRequest(0, 193, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAsStarTarget(PyAsStarTarget node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}
		[DelegateRequest(0, 193, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAsStarTarget(PyAsStarTarget node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}
		[DelegateRequest(0, 193, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAsStarTarget(PyAsStarTarget node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}
		[DelegateRequest(0, 193, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAsStarTarget(PyAsStarTarget node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}
		/// <summary>
		/// PyWithComma, PyWithItem and PyWithPar all forward to the With hooks, so overriding those
		/// hooks changes all three with-forms at once.
		/// </summary>
		[DelegateRequest(0, 194, VisitorRequest.Visit)]
		protected virtual void VisitWithComma(PyWithComma node, TContext ctx)
		{
			VisitWith(node, ctx);
		}
		[DelegateRequest(0, 194, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenWithComma(PyWithComma node, TContext ctx)
		{
			BeforeChildrenWith(node, ctx);
		}
		[DelegateRequest(0, 194, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenWithComma(PyWithComma node, TContext ctx)
		{
			AfterChildrenWith(node, ctx);
		}
		[DelegateRequest(0, 194, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeWithComma(PyWithComma node, TContext ctx)
		{
			EnterNodeWith(node, ctx);
		}
		[DelegateRequest(0, 194, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeWithComma(PyWithComma node, TContext ctx)
		{
			ExitNodeWith(node, ctx);
		}
		/// <summary>
		/// PyWithItem follows the same pattern as PyWithComma; only the attribute number and the
		/// accepted node type differ.
		/// </summary>
		[DelegateRequest(0, 195, VisitorRequest.Visit)]
		protected virtual void VisitWithItem(PyWithItem node, TContext ctx)
		{
			VisitWith(node, ctx);
		}
		[DelegateRequest(0, 195, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenWithItem(PyWithItem node, TContext ctx)
		{
			BeforeChildrenWith(node, ctx);
		}
		[DelegateRequest(0, 195, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenWithItem(PyWithItem node, TContext ctx)
		{
			AfterChildrenWith(node, ctx);
		}
		[DelegateRequest(0, 195, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeWithItem(PyWithItem node, TContext ctx)
		{
			EnterNodeWith(node, ctx);
		}
		[DelegateRequest(0, 195, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeWithItem(PyWithItem node, TContext ctx)
		{
			ExitNodeWith(node, ctx);
		}
		/// <summary>
		/// PyWithPar is the last of the three with-forms and also lands on the With hooks.
		/// </summary>
		[DelegateRequest(0, 196, VisitorRequest.Visit)]
		protected virtual void VisitWithPar(PyWithPar node, TContext ctx)
		{
			VisitWith(node, ctx);
		}
		[DelegateRequest(0, 196, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenWithPar(PyWithPar node, TContext ctx)
		{
			BeforeChildrenWith(node, ctx);
		}
		[DelegateRequest(0, 196, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenWithPar(PyWithPar node, TContext ctx)
		{
			AfterChildrenWith(node, ctx);
		}
		[DelegateRequest(0, 196, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeWithPar(PyWithPar node, TContext ctx)
		{
			EnterNodeWith(node, ctx);
		}
		[DelegateRequest(0, 196, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeWithPar(PyWithPar node, TContext ctx)
		{
			ExitNodeWith(node, ctx);
		}
		/// <summary>
		/// PyFuncDef2 forwards to the Stat handlers rather than to CompoundStat as class
		/// definitions and loops do, so an override of the CompoundStat hooks does not reach it.
		/// </summary>
		[DelegateRequest(0, 197, VisitorRequest.Visit)]
		protected virtual void VisitFuncDef2(PyFuncDef2 node, TContext ctx)
		{
			VisitStat(node, ctx);
		}
		[DelegateRequest(0, 197, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenFuncDef2(PyFuncDef2 node, TContext ctx)
		{
			BeforeChildrenStat(node, ctx);
		}
		[DelegateRequest(0, 197, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenFuncDef2(PyFuncDef2 node, TContext ctx)
		{
			AfterChildrenStat(node, ctx);
		}
		[DelegateRequest(0, 197, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeFuncDef2(PyFuncDef2 node, TContext ctx)
		{
			EnterNodeStat(node, ctx);
		}
		[DelegateRequest(0, 197, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeFuncDef2(PyFuncDef2 node, TContext ctx)
		{
			ExitNodeStat(node, ctx);
		}
		/// <summary>
		/// PyAnnotation, PyDefault, PyKwds and PyParam each go directly to the Compound handlers
		/// with no intermediate kind.
		/// </summary>
		[DelegateRequest(0, 198, VisitorRequest.Visit)]
		protected virtual void VisitAnnotation(PyAnnotation node, TContext ctx)
		{
			VisitCompound(node, ctx);
		}
		[DelegateRequest(0, 198, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAnnotation(PyAnnotation node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}
		[DelegateRequest(0, 198, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAnnotation(PyAnnotation node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}
		[DelegateRequest(0, 198, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAnnotation(PyAnnotation node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}
		[DelegateRequest(0, 198, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAnnotation(PyAnnotation node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}
		/// <summary>
		/// PyDefault is routed like PyAnnotation, one step to the Compound handlers.
		/// </summary>
		[DelegateRequest(0, 199, VisitorRequest.Visit)]
		protected virtual void VisitDefault(PyDefault node, TContext ctx)
		{
			VisitCompound(node, ctx);
		}
		[DelegateRequest(0, 199, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDefault(PyDefault node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}
		[DelegateRequest(0, 199, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDefault(PyDefault node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}
		[DelegateRequest(0, 199, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDefault(PyDefault node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}
		[DelegateRequest(0, 199, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDefault(PyDefault node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}
		/// <summary>
		/// PyKwds is routed the same way, straight to Compound.
		/// </summary>
		[DelegateRequest(0, 200, VisitorRequest.Visit)]
		protected virtual void VisitKwds(PyKwds node, TContext ctx)
		{
			VisitCompound(node, ctx);
		}
		[DelegateRequest(0, 200, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenKwds(PyKwds node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}
		[DelegateRequest(0, 200, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenKwds(PyKwds node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}
		[DelegateRequest(0, 200, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeKwds(PyKwds node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}
		[DelegateRequest(0, 200, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeKwds(PyKwds node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}
		/// <summary>
		/// PyParam forwards directly to Compound; it is not part of the ParamMaybeDefault or
		/// ParamNoDefault chains below, so overriding those does not affect it.
		/// </summary>
		[DelegateRequest(0, 201, VisitorRequest.Visit)]
		protected virtual void VisitParam(PyParam node, TContext ctx)
		{
			VisitCompound(node, ctx);
		}
		[DelegateRequest(0, 201, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenParam(PyParam node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}
		[DelegateRequest(0, 201, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenParam(PyParam node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}
		[DelegateRequest(0, 201, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeParam(PyParam node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}
		[DelegateRequest(0, 201, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeParam(PyParam node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}
		/// <summary>
		/// PyParamMaybeDefault forwards to Compound and is itself the target of
		/// PyParamMaybeDefaultComma, so an override here covers both forms.
		/// </summary>
		[DelegateRequest(0, 202, VisitorRequest.Visit)]
		protected virtual void VisitParamMaybeDefault(PyParamMaybeDefault node, TContext ctx)
		{
			VisitCompound(node, ctx);
		}
		[DelegateRequest(0, 202, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenParamMaybeDefault(PyParamMaybeDefault node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}
		[DelegateRequest(0, 202, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenParamMaybeDefault(PyParamMaybeDefault node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}
		[DelegateRequest(0, 202, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeParamMaybeDefault(PyParamMaybeDefault node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}
		[DelegateRequest(0, 202, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeParamMaybeDefault(PyParamMaybeDefault node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}
		/// <summary>
		/// Two hops: a Visit on a PyParamMaybeDefaultComma runs VisitParamMaybeDefault, or its
		/// override, which by default then runs VisitCompound.
		/// </summary>
		[DelegateRequest(0, 203, VisitorRequest.Visit)]
		protected virtual void VisitParamMaybeDefaultComma(PyParamMaybeDefaultComma node, TContext ctx)
		{
			// Since the intermediate call is virtual, a derived provider that overrides
			// VisitParamMaybeDefault without calling base stops the comma form from reaching
			// VisitCompound as well.
			VisitParamMaybeDefault(node, ctx);
		}
		[DelegateRequest(0, 203, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenParamMaybeDefaultComma(PyParamMaybeDefaultComma node, TContext ctx)
		{
			BeforeChildrenParamMaybeDefault(node, ctx);
		}
		[DelegateRequest(0, 203, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenParamMaybeDefaultComma(PyParamMaybeDefaultComma node, TContext ctx)
		{
			AfterChildrenParamMaybeDefault(node, ctx);
		}
		[DelegateRequest(0, 203, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeParamMaybeDefaultComma(PyParamMaybeDefaultComma node, TContext ctx)
		{
			EnterNodeParamMaybeDefault(node, ctx);
		}
		[DelegateRequest(0, 203, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeParamMaybeDefaultComma(PyParamMaybeDefaultComma node, TContext ctx)
		{
			ExitNodeParamMaybeDefault(node, ctx);
		}
		/// <summary>
		/// PyParamNoDefault forwards to Compound and serves as the middle step for
		/// PyParamNoDefaultComma, mirroring the ParamMaybeDefault pair.
		/// </summary>
		[DelegateRequest(0, 204, VisitorRequest.Visit)]
		protected virtual void VisitParamNoDefault(PyParamNoDefault node, TContext ctx)
		{
			VisitCompound(node, ctx);
		}
		[DelegateRequest(0, 204, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenParamNoDefault(PyParamNoDefault node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}
		[DelegateRequest(0, 204, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenParamNoDefault(PyParamNoDefault node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}
		[DelegateRequest(0, 204, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeParamNoDefault(PyParamNoDefault node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}
		[DelegateRequest(0, 204, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeParamNoDefault(PyParamNoDefault node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}
		/// <summary>
		/// Like the ParamMaybeDefaultComma chain: a Visit here runs VisitParamNoDefault and, by
		/// default, VisitCompound after it.
		/// </summary>
		[DelegateRequest(0, 205, VisitorRequest.Visit)]
		protected virtual void VisitParamNoDefaultComma(PyParamNoDefaultComma node, TContext ctx)
		{
			VisitParamNoDefault(node, ctx);
		}
		[DelegateRequest(0, 205, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenParamNoDefaultComma(PyParamNoDefaultComma node, TContext ctx)
		{
			// BeforeChildren follows the same two-step chain, so setup written for
			// PyParamNoDefault also runs for the comma form unless this hook is overridden.
			BeforeChildrenParamNoDefault(node, ctx);
		}
	}
}
