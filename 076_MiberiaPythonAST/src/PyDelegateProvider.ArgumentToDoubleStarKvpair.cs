/*
 * Supplies default visitor callbacks for argument, keyword-argument, deletion-target,
 * assignment-target, group, atom-element and double-star key/value node kinds. Each callback
 * carries a DelegateRequest attribute that pairs a numeric key with one VisitorRequest phase.
 * Every callback is a protected virtual method that passes its node and context on to a more
 * general callback, so a derived provider overrides only the kinds and phases it needs and the
 * rest fall through. Most kinds forward straight to the matching Compound callback. The
 * deletion-target family forwards in a chain: DelTAtomTargets to DelTAtom, then to DelTarget, then
 * to Compound. No callback here reads or changes the node or the context.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST
{
	public abstract partial class PyDelegateProvider<TContext> : DelegateProviderBase<TContext>
	{
		#region Argument Actions

		/// <summary>
		/// Visit phase for PyArgument nodes. The five callbacks of this kind share the key 306 and
		/// differ only in their VisitorRequest value. Each later region repeats this pattern with
		/// its own key, which rises by one per kind through the section.
		/// </summary>
		[DelegateRequest(0, 306, VisitorRequest.Visit)]
		protected virtual void VisitArgument(PyArgument node, TContext ctx)
		{
			// The call compiles only because a PyArgument converts to VisitCompound's parameter
			// type. An override that still wants the compound default must call base.VisitArgument
			// or VisitCompound itself; otherwise that default is skipped for arguments.
			VisitCompound(node, ctx);
		}

		[DelegateRequest(0, 306, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenArgument(PyArgument node, TContext ctx)
		{
			// Nothing is done before or after the forward, so the compound BeforeChildren
			// behaviour applies to arguments unchanged.
			BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 306, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenArgument(PyArgument node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 306, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeArgument(PyArgument node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}

		/// <summary>
		/// Overriding only one of EnterNodeArgument and ExitNodeArgument leaves the other on the
		/// compound default. Any per-node setup added on entry in an override therefore needs its
		/// own matching teardown here.
		/// </summary>
		[DelegateRequest(0, 306, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeArgument(PyArgument node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}
		#endregion
		#region ArgExpr Actions

		/// <summary>
		/// PyArgExpr callbacks use key 307. No call goes from them to the PyArgument callbacks, so
		/// overriding VisitArgument does not change how these nodes are handled.
		/// </summary>
		[DelegateRequest(0, 307, VisitorRequest.Visit)]
		protected virtual void VisitArgExpr(PyArgExpr node, TContext ctx)
		{
			VisitCompound(node, ctx);
		}

		[DelegateRequest(0, 307, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenArgExpr(PyArgExpr node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 307, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenArgExpr(PyArgExpr node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 307, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeArgExpr(PyArgExpr node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(0, 307, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeArgExpr(PyArgExpr node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}
		#endregion
		#region Args Actions

		/// <summary>
		/// PyArgs callbacks use key 308. Each phase forwards to its Compound counterpart with the
		/// same node and context, and adds no work of its own.
		/// </summary>
		[DelegateRequest(0, 308, VisitorRequest.Visit)]
		protected virtual void VisitArgs(PyArgs node, TContext ctx)
		{
			VisitCompound(node, ctx);
		}

		[DelegateRequest(0, 308, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenArgs(PyArgs node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 308, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenArgs(PyArgs node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 308, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeArgs(PyArgs node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(0, 308, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeArgs(PyArgs node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}
		#endregion
		#region KwargOrDoubleStar Actions

		/// <summary>
		/// PyKwargOrDoubleStar callbacks use key 309. They reach the compound callbacks directly,
		/// not through the PyKwargs or PyArgs callbacks further on.
		/// </summary>
		[DelegateRequest(0, 309, VisitorRequest.Visit)]
		protected virtual void VisitKwargOrDoubleStar(PyKwargOrDoubleStar node, TContext ctx)
		{
			VisitCompound(node, ctx);
		}

		[DelegateRequest(0, 309, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenKwargOrDoubleStar(PyKwargOrDoubleStar node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 309, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenKwargOrDoubleStar(PyKwargOrDoubleStar node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 309, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeKwargOrDoubleStar(PyKwargOrDoubleStar node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(0, 309, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeKwargOrDoubleStar(PyKwargOrDoubleStar node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}
		#endregion
		#region KwargOrStar Actions

		/// <summary>
		/// PyKwargOrStar callbacks use key 310. They are kept separate from the double-star variant
		/// above, so either kind can be overridden without touching the other.
		/// </summary>
		[DelegateRequest(0, 310, VisitorRequest.Visit)]
		protected virtual void VisitKwargOrStar(PyKwargOrStar node, TContext ctx)
		{
			VisitCompound(node, ctx);
		}

		[DelegateRequest(0, 310, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenKwargOrStar(PyKwargOrStar node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 310, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenKwargOrStar(PyKwargOrStar node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 310, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeKwargOrStar(PyKwargOrStar node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(0, 310, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeKwargOrStar(PyKwargOrStar node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}
		#endregion
		#region Kwargs Actions

		/// <summary>
		/// PyKwargs callbacks use key 311. As with the other argument kinds, each phase is a single
		/// forward to Compound that a derived provider may replace phase by phase.
		/// </summary>
		[DelegateRequest(0, 311, VisitorRequest.Visit)]
		protected virtual void VisitKwargs(PyKwargs node, TContext ctx)
		{
			VisitCompound(node, ctx);
		}

		[DelegateRequest(0, 311, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenKwargs(PyKwargs node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 311, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenKwargs(PyKwargs node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 311, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeKwargs(PyKwargs node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(0, 311, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeKwargs(PyKwargs node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}
		#endregion
		#region DelTarget Actions

		/// <summary>
		/// This is the root of the deletion-target chain, under key 312. VisitDelTAtom and
		/// VisitDelTAtomTargets both reach this method through virtual calls. A derived override of
		/// it therefore also runs for those kinds, unless an override nearer the node stops the
		/// chain by not calling base.
		/// </summary>
		[DelegateRequest(0, 312, VisitorRequest.Visit)]
		protected virtual void VisitDelTarget(PyDelTarget node, TContext ctx)
		{
			// This is the only point in the chain that reaches VisitCompound, so compound handling
			// for every member of the deletion-target family passes through here.
			VisitCompound(node, ctx);
		}

		[DelegateRequest(0, 312, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDelTarget(PyDelTarget node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 312, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDelTarget(PyDelTarget node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 312, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDelTarget(PyDelTarget node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(0, 312, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDelTarget(PyDelTarget node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}
		#endregion
		#region DelTAtom Actions

		/// <summary>
		/// PyDelTAtom callbacks use key 313.
		/// </summary>
		[DelegateRequest(0, 313, VisitorRequest.Visit)]
		protected virtual void VisitDelTAtom(PyDelTAtom node, TContext ctx)
		{
			// This forwards to the DelTarget callback instead of the compound one, which requires
			// PyDelTAtom to convert to PyDelTarget. Because the call is virtual, a derived
			// VisitDelTarget runs for this kind too.
			VisitDelTarget(node, ctx);
		}

		[DelegateRequest(0, 313, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDelTAtom(PyDelTAtom node, TContext ctx)
		{
			BeforeChildrenDelTarget(node, ctx);
		}

		[DelegateRequest(0, 313, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDelTAtom(PyDelTAtom node, TContext ctx)
		{
			AfterChildrenDelTarget(node, ctx);
		}

		[DelegateRequest(0, 313, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDelTAtom(PyDelTAtom node, TContext ctx)
		{
			EnterNodeDelTarget(node, ctx);
		}

		[DelegateRequest(0, 313, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDelTAtom(PyDelTAtom node, TContext ctx)
		{
			ExitNodeDelTarget(node, ctx);
		}
		#endregion
		#region DelTAtomTargets Actions

		/// <summary>
		/// PyDelTAtomTargets callbacks use key 314.
		/// </summary>
		[DelegateRequest(0, 314, VisitorRequest.Visit)]
		protected virtual void VisitDelTAtomTargets(PyDelTAtomTargets node, TContext ctx)
		{
			// This node is two links from the compound default: VisitDelTAtomTargets, then
			// VisitDelTAtom, then VisitDelTarget, then VisitCompound. A derived provider can
			// intercept each link.
			VisitDelTAtom(node, ctx);
		}

		[DelegateRequest(0, 314, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDelTAtomTargets(PyDelTAtomTargets node, TContext ctx)
		{
			BeforeChildrenDelTAtom(node, ctx);
		}

		[DelegateRequest(0, 314, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDelTAtomTargets(PyDelTAtomTargets node, TContext ctx)
		{
			AfterChildrenDelTAtom(node, ctx);
		}

		[DelegateRequest(0, 314, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDelTAtomTargets(PyDelTAtomTargets node, TContext ctx)
		{
			EnterNodeDelTAtom(node, ctx);
		}

		[DelegateRequest(0, 314, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDelTAtomTargets(PyDelTAtomTargets node, TContext ctx)
		{
			// ExitNode follows the same three-link chain, so exit handling for these nodes matches
			// whatever ExitNodeDelTAtom or ExitNodeDelTarget does in the derived provider.
			ExitNodeDelTAtom(node, ctx);
		}
		#endregion
		#region SingleSubscriptAttributeTarget Actions

		/// <summary>
		/// PySingleSubscriptAttributeTarget callbacks use key 315. This kind sits outside the
		/// deletion-target chain and goes to the compound callbacks directly.
		/// </summary>
		[DelegateRequest(0, 315, VisitorRequest.Visit)]
		protected virtual void VisitSingleSubscriptAttributeTarget(PySingleSubscriptAttributeTarget node, TContext ctx)
		{
			// Overriding VisitDelTarget has no effect here, since no call links this kind to the
			// deletion-target callbacks.
			VisitCompound(node, ctx);
		}

		[DelegateRequest(0, 315, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSingleSubscriptAttributeTarget(PySingleSubscriptAttributeTarget node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 315, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSingleSubscriptAttributeTarget(PySingleSubscriptAttributeTarget node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 315, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSingleSubscriptAttributeTarget(PySingleSubscriptAttributeTarget node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(0, 315, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSingleSubscriptAttributeTarget(PySingleSubscriptAttributeTarget node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}
		#endregion
		#region SingleTarget Actions

		/// <summary>
		/// PySingleTarget callbacks use key 316. Each phase is a single forward to the matching
		/// Compound callback.
		/// </summary>
		[DelegateRequest(0, 316, VisitorRequest.Visit)]
		protected virtual void VisitSingleTarget(PySingleTarget node, TContext ctx)
		{
			VisitCompound(node, ctx);
		}

		[DelegateRequest(0, 316, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSingleTarget(PySingleTarget node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 316, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSingleTarget(PySingleTarget node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 316, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSingleTarget(PySingleTarget node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(0, 316, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSingleTarget(PySingleTarget node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}
		#endregion
		#region StarAtom Actions

		/// <summary>
		/// PyStarAtom callbacks use key 317. They forward straight to Compound, like the target
		/// kinds that follow.
		/// </summary>
		[DelegateRequest(0, 317, VisitorRequest.Visit)]
		protected virtual void VisitStarAtom(PyStarAtom node, TContext ctx)
		{
			VisitCompound(node, ctx);
		}

		[DelegateRequest(0, 317, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenStarAtom(PyStarAtom node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 317, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenStarAtom(PyStarAtom node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 317, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeStarAtom(PyStarAtom node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(0, 317, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeStarAtom(PyStarAtom node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}
		#endregion
		#region StarTarget Actions

		/// <summary>
		/// PyStarTarget callbacks use key 318. No call links them to the StarAtom or StarTargets
		/// callbacks, so each of these kinds is overridden independently.
		/// </summary>
		[DelegateRequest(0, 318, VisitorRequest.Visit)]
		protected virtual void VisitStarTarget(PyStarTarget node, TContext ctx)
		{
			VisitCompound(node, ctx);
		}

		[DelegateRequest(0, 318, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenStarTarget(PyStarTarget node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 318, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenStarTarget(PyStarTarget node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 318, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeStarTarget(PyStarTarget node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(0, 318, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeStarTarget(PyStarTarget node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}
		#endregion
		#region StarTargets Actions

		/// <summary>
		/// PyStarTargets callbacks use key 319, forwarding to the compound callbacks.
		/// </summary>
		[DelegateRequest(0, 319, VisitorRequest.Visit)]
		protected virtual void VisitStarTargets(PyStarTargets node, TContext ctx)
		{
			VisitCompound(node, ctx);
		}

		[DelegateRequest(0, 319, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenStarTargets(PyStarTargets node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 319, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenStarTargets(PyStarTargets node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 319, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeStarTargets(PyStarTargets node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(0, 319, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeStarTargets(PyStarTargets node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}
		#endregion
		#region StarTargetsTupleSeq Actions

		/// <summary>
		/// PyStarTargetsTupleSeq callbacks use key 320. Like the others, each phase is independent,
		/// and leaving one un-overridden keeps the compound default for that phase only.
		/// </summary>
		[DelegateRequest(0, 320, VisitorRequest.Visit)]
		protected virtual void VisitStarTargetsTupleSeq(PyStarTargetsTupleSeq node, TContext ctx)
		{
			VisitCompound(node, ctx);
		}

		[DelegateRequest(0, 320, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenStarTargetsTupleSeq(PyStarTargetsTupleSeq node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 320, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenStarTargetsTupleSeq(PyStarTargetsTupleSeq node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 320, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeStarTargetsTupleSeq(PyStarTargetsTupleSeq node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(0, 320, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeStarTargetsTupleSeq(PyStarTargetsTupleSeq node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}
		#endregion
		#region TargetWithStarAtom Actions

		/// <summary>
		/// PyTargetWithStarAtom callbacks use key 321, each forwarding to its Compound counterpart.
		/// </summary>
		[DelegateRequest(0, 321, VisitorRequest.Visit)]
		protected virtual void VisitTargetWithStarAtom(PyTargetWithStarAtom node, TContext ctx)
		{
			VisitCompound(node, ctx);
		}

		[DelegateRequest(0, 321, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenTargetWithStarAtom(PyTargetWithStarAtom node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 321, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenTargetWithStarAtom(PyTargetWithStarAtom node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 321, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeTargetWithStarAtom(PyTargetWithStarAtom node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(0, 321, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeTargetWithStarAtom(PyTargetWithStarAtom node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}
		#endregion
		#region TPrimarySuffix Actions

		/// <summary>
		/// PyTPrimarySuffix callbacks use key 322, each forwarding to its Compound counterpart.
		/// </summary>
		[DelegateRequest(0, 322, VisitorRequest.Visit)]
		protected virtual void VisitTPrimarySuffix(PyTPrimarySuffix node, TContext ctx)
		{
			VisitCompound(node, ctx);
		}

		[DelegateRequest(0, 322, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenTPrimarySuffix(PyTPrimarySuffix node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 322, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenTPrimarySuffix(PyTPrimarySuffix node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 322, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeTPrimarySuffix(PyTPrimarySuffix node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(0, 322, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeTPrimarySuffix(PyTPrimarySuffix node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}
		#endregion
		#region group Actions

		/// <summary>
		/// PyGroup callbacks use key 323; the region label is lower-case, but the method names
		/// follow the usual pattern.
		/// </summary>
		[DelegateRequest(0, 323, VisitorRequest.Visit)]
		protected virtual void VisitGroup(PyGroup node, TContext ctx)
		{
			VisitCompound(node, ctx);
		}

		[DelegateRequest(0, 323, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenGroup(PyGroup node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 323, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenGroup(PyGroup node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 323, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeGroup(PyGroup node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(0, 323, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeGroup(PyGroup node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}
		#endregion
		#region atom_elem Actions

		/// <summary>
		/// PyAtomElem callbacks use key 324; as with the group region, the lower-case label does
		/// not affect the method names.
		/// </summary>
		[DelegateRequest(0, 324, VisitorRequest.Visit)]
		protected virtual void VisitAtomElem(PyAtomElem node, TContext ctx)
		{
			VisitCompound(node, ctx);
		}

		[DelegateRequest(0, 324, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAtomElem(PyAtomElem node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 324, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAtomElem(PyAtomElem node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(0, 324, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAtomElem(PyAtomElem node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(0, 324, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAtomElem(PyAtomElem node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}
		#endregion
		#region DoubleStarKvpair Actions

		/// <summary>
		/// The Visit callback for PyDoubleStarKvpair uses key 325 and forwards to VisitCompound
		/// like the other compound kinds.
		/// </summary>
		[DelegateRequest(0, 325, VisitorRequest.Visit)]
		protected virtual void VisitDoubleStarKvpair(PyDoubleStarKvpair node, TContext ctx)
		{
			// An override can call base here to keep the compound behaviour and add its own work
			// before or after that call.
			VisitCompound(node, ctx);
		}
		#endregion
	}
}
