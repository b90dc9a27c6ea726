/*
 * Routes traversal hooks for many kinds of Python syntax node, from atoms and operators to
 * comparisons and dictionary entries, back to one PyDelegateProvider. Each nested class binds one
 * node type to the generic AstDelegate base and keeps the provider that created it. The
 * VisitorRequest is handed to the base constructor. When the base class invokes a hook override,
 * the class calls the owner method whose name joins the hook name with the node kind, passing the
 * typed node and the context unchanged. The hook bodies keep no state of their own, so anything
 * gathered during a walk must live in the provider or in the TContext value.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using global::System;
using global::System.Collections;
using global::System.Collections.Generic;
using global::System.Linq;
using global::System.Text;

namespace Miberia.Python.AST
{
#pragma warning disable
	public	abstract	partial	class	PyDelegateProvider<TContext>	:	DelegateProviderBase<TContext>	{
	#region	Class	AtomEllipsisDelegate
	private partial class AtomEllipsisDelegate : global::Zenletia.Common.Tools.AstDelegate<PyAtomEllipsis, TContext> {
		/// <summary>
		/// Passes the PyAtomEllipsis node and context to BeforeChildrenAtomEllipsis without
		/// inspecting either, so all handling of an ellipsis atom, including any null check,
		/// belongs in the provider.
		/// </summary>
		protected override void BeforeChildren(PyAtomEllipsis node, TContext ctx) {
			this.owner.BeforeChildrenAtomEllipsis(node,	ctx);
		}
		/// <summary>
		/// The base class, not this method, decides when the after-children hook runs relative to
		/// the other hooks; this override only chooses which provider method receives it.
		/// </summary>
		protected override void AfterChildren(PyAtomEllipsis node, TContext ctx) {
			this.owner.AfterChildrenAtomEllipsis(node,	ctx);
		}
		/// <summary>
		/// If the provider's EnterNodeAtomEllipsis method is renamed or its signature changes, this
		/// call fails to compile, which keeps the pairing between hook and handler checked.
		/// </summary>
		protected override void EnterNode(PyAtomEllipsis node, TContext ctx) {
			this.owner.EnterNodeAtomEllipsis(node,	ctx);
		}
		/// <summary>
		/// This is the last of the four hooks routed here for PyAtomEllipsis, and it forwards node
		/// and ctx unchanged like the others.
		/// </summary>
		protected override void ExitNode(PyAtomEllipsis node, TContext ctx) {
			this.owner.ExitNodeAtomEllipsis(node,	ctx);
		}
	
	}
	#endregion
	#region	Class	AtomGenExpDelegate
	/// <summary>
	/// Binding PyAtomGenExp as the generic argument means the base class hands each hook an already
	/// typed node, so the provider's handlers need no casts. Adding a hook override here requires a
	/// matching provider method named after the hook plus AtomGenExp.
	/// </summary>
	private class AtomGenExpDelegate : global::Zenletia.Common.Tools.AstDelegate<PyAtomGenExp, TContext> {
		/// <summary>
		/// Holds the provider that built this delegate. Because the field is readonly and assigned
		/// once in the constructor, every hook for the delegate's lifetime routes to the same
		/// provider instance.
		/// </summary>
		private readonly PyDelegateProvider<TContext> owner;
		/// <summary>
		/// C# runs the base constructor with the request before this body executes, so owner is
		/// still unset while the base constructor runs.
		/// </summary>
		public AtomGenExpDelegate(PyDelegateProvider<TContext> owner,  VisitorRequest request)  : base(request)  {
			this.owner = owner;
		}
		/// <summary>
		/// Visit forwards to VisitAtomGenExp. The provider method receives the same ctx reference
		/// or value that the base passed in.
		/// </summary>
		protected override void Visit(PyAtomGenExp node, TContext ctx) {
			this.owner.VisitAtomGenExp(node,	ctx);
		}
		protected override void BeforeChildren(PyAtomGenExp node, TContext ctx) {
			this.owner.BeforeChildrenAtomGenExp(node,	ctx);
		}
		protected override void AfterChildren(PyAtomGenExp node, TContext ctx) {
			this.owner.AfterChildrenAtomGenExp(node,	ctx);
		}
		protected override void EnterNode(PyAtomGenExp node, TContext ctx) {
			this.owner.EnterNodeAtomGenExp(node,	ctx);
		}
		protected override void ExitNode(PyAtomGenExp node, TContext ctx) {
			this.owner.ExitNodeAtomGenExp(node,	ctx);
		}
	
	}
	#endregion
	#region	Class	AtomGroupDelegate
	/// <summary>
	/// AtomGroupDelegate follows the same shape as its neighbours: one node type, one owner, and
	/// five hooks that each make a single call and return nothing.
	/// </summary>
	private class AtomGroupDelegate : global::Zenletia.Common.Tools.AstDelegate<PyAtomGroup, TContext> {
		private readonly PyDelegateProvider<TContext> owner;
		/// <summary>
		/// Neither argument is checked. A null owner would surface only as a NullReferenceException
		/// when the first hook fires, not at construction.
		/// </summary>
		public AtomGroupDelegate(PyDelegateProvider<TContext> owner,  VisitorRequest request)  : base(request)  {
			this.owner = owner;
		}
		/// <summary>
		/// This hook routes PyAtomGroup visits to VisitAtomGroup; there is no branching, so every
		/// group node reaches the same handler.
		/// </summary>
		protected override void Visit(PyAtomGroup node, TContext ctx) {
			this.owner.VisitAtomGroup(node,	ctx);
		}
		protected override void BeforeChildren(PyAtomGroup node, TContext ctx) {
			this.owner.BeforeChildrenAtomGroup(node,	ctx);
		}
		protected override void AfterChildren(PyAtomGroup node, TContext ctx) {
			this.owner.AfterChildrenAtomGroup(node,	ctx);
		}
		protected override void EnterNode(PyAtomGroup node, TContext ctx) {
			this.owner.EnterNodeAtomGroup(node,	ctx);
		}
		protected override void ExitNode(PyAtomGroup node, TContext ctx) {
			this.owner.ExitNodeAtomGroup(node,	ctx);
		}
	
	}
	#endregion
	#region	Class	AtomLiteralDelegate
	/// <summary>
	/// PyAtomLiteral gets its own delegate, separate from LiteralDelegate further down. The two
	/// route to differently named provider methods, so a handler written for one node type is not
	/// reached through the other.
	/// </summary>
	private class AtomLiteralDelegate : global::Zenletia.Common.Tools.AstDelegate<PyAtomLiteral, TContext> {
		private readonly PyDelegateProvider<TContext> owner;
		public AtomLiteralDelegate(PyDelegateProvider<TContext> owner,  VisitorRequest request)  : base(request)  {
			this.owner = owner;
		}
		/// <summary>
		/// Every hook returns void, so the provider cannot signal a result back through this
		/// delegate; any outcome must be recorded in the provider or in ctx.
		/// </summary>
		protected override void Visit(PyAtomLiteral node, TContext ctx) {
			this.owner.VisitAtomLiteral(node,	ctx);
		}
		protected override void BeforeChildren(PyAtomLiteral node, TContext ctx) {
			this.owner.BeforeChildrenAtomLiteral(node,	ctx);
		}
		protected override void AfterChildren(PyAtomLiteral node, TContext ctx) {
			this.owner.AfterChildrenAtomLiteral(node,	ctx);
		}
		/// <summary>
		/// Forwards the enter hook for PyAtomLiteral to EnterNodeAtomLiteral.
		/// </summary>
		protected override void EnterNode(PyAtomLiteral node, TContext ctx) {
			this.owner.EnterNodeAtomLiteral(node,	ctx);
		}
		protected override void ExitNode(PyAtomLiteral node, TContext ctx) {
			this.owner.ExitNodeAtomLiteral(node,	ctx);
		}
	
	}
	#endregion
	#region	Class	AtomNameDelegate
	/// <summary>
	/// Routes hooks for PyAtomName nodes. Because the class is nested inside PyDelegateProvider, it
	/// may call the provider's private or protected handlers as well as public ones.
	/// </summary>
	private class AtomNameDelegate : global::Zenletia.Common.Tools.AstDelegate<PyAtomName, TContext> {
		private readonly PyDelegateProvider<TContext> owner;
		public AtomNameDelegate(PyDelegateProvider<TContext> owner,  VisitorRequest request)  : base(request)  {
			this.owner = owner;
		}
		/// <summary>
		/// Visit passes the name node to VisitAtomName; the delegate itself never reads the node's
		/// contents.
		/// </summary>
		protected override void Visit(PyAtomName node, TContext ctx) {
			this.owner.VisitAtomName(node,	ctx);
		}
		protected override void BeforeChildren(PyAtomName node, TContext ctx) {
			this.owner.BeforeChildrenAtomName(node,	ctx);
		}
		protected override void AfterChildren(PyAtomName node, TContext ctx) {
			this.owner.AfterChildrenAtomName(node,	ctx);
		}
		protected override void EnterNode(PyAtomName node, TContext ctx) {
			this.owner.EnterNodeAtomName(node,	ctx);
		}
		protected override void ExitNode(PyAtomName node, TContext ctx) {
			this.owner.ExitNodeAtomName(node,	ctx);
		}
	
	}
	#endregion
	#region	Class	AtomStringsDelegate
	/// <summary>
	/// Routes hooks for PyAtomStrings to handlers whose names end in AtomStrings. These are
	/// distinct from the LiteralString handlers used by LiteralStringDelegate.
	/// </summary>
	private class AtomStringsDelegate : global::Zenletia.Common.Tools.AstDelegate<PyAtomStrings, TContext> {
		private readonly PyDelegateProvider<TContext> owner;
		public AtomStringsDelegate(PyDelegateProvider<TContext> owner,  VisitorRequest request)  : base(request)  {
			this.owner = owner;
		}
		protected override void Visit(PyAtomStrings node, TContext ctx) {
			// Forwards the typed node unchanged, so the provider sees the exact PyAtomStrings
			// instance that the base class dispatched.
			this.owner.VisitAtomStrings(node,	ctx);
		}
		protected override void BeforeChildren(PyAtomStrings node, TContext ctx) {
			this.owner.BeforeChildrenAtomStrings(node,	ctx);
		}
		protected override void AfterChildren(PyAtomStrings node, TContext ctx) {
			this.owner.AfterChildrenAtomStrings(node,	ctx);
		}
		protected override void EnterNode(PyAtomStrings node, TContext ctx) {
			this.owner.EnterNodeAtomStrings(node,	ctx);
		}
		protected override void ExitNode(PyAtomStrings node, TContext ctx) {
			this.owner.ExitNodeAtomStrings(node,	ctx);
		}
	
	}
	#endregion
	#region	Class	AssignOperatorDelegate
	/// <summary>
	/// PyAssignOperator is routed by its own delegate. This code calls only the
	/// AssignOperator-named handlers for it, never those of any concrete operator node.
	/// </summary>
	private class AssignOperatorDelegate : global::Zenletia.Common.Tools.AstDelegate<PyAssignOperator, TContext> {
		private readonly PyDelegateProvider<TContext> owner;
		public AssignOperatorDelegate(PyDelegateProvider<TContext> owner,  VisitorRequest request)  : base(request)  {
			this.owner = owner;
		}
		/// <summary>
		/// VisitAssignOperator receives the node and the context in the same argument order used by
		/// every hook in this group.
		/// </summary>
		protected override void Visit(PyAssignOperator node, TContext ctx) {
			this.owner.VisitAssignOperator(node,	ctx);
		}
		protected override void BeforeChildren(PyAssignOperator node, TContext ctx) {
			this.owner.BeforeChildrenAssignOperator(node,	ctx);
		}
		protected override void AfterChildren(PyAssignOperator node, TContext ctx) {
			this.owner.AfterChildrenAssignOperator(node,	ctx);
		}
		protected override void EnterNode(PyAssignOperator node, TContext ctx) {
			this.owner.EnterNodeAssignOperator(node,	ctx);
		}
		protected override void ExitNode(PyAssignOperator node, TContext ctx) {
			this.owner.ExitNodeAssignOperator(node,	ctx);
		}
	
	}
	#endregion
	#region	Class	CompareOperatorDelegate
	/// <summary>
	/// Routes PyCompareOperator hooks. The concrete comparison nodes further down (Eq, GreaterThan,
	/// In and others) each have their own delegate and call only their own handlers.
	/// </summary>
	private class CompareOperatorDelegate : global::Zenletia.Common.Tools.AstDelegate<PyCompareOperator, TContext> {
		private readonly PyDelegateProvider<TContext> owner;
		public CompareOperatorDelegate(PyDelegateProvider<TContext> owner,  VisitorRequest request)  : base(request)  {
			this.owner = owner;
		}
		protected override void Visit(PyCompareOperator node, TContext ctx) {
			this.owner.VisitCompareOperator(node,	ctx);
		}
		/// <summary>
		/// Before-children forwarding for comparison operator nodes; the call order across hooks is
		/// set by the base class.
		/// </summary>
		protected override void BeforeChildren(PyCompareOperator node, TContext ctx) {
			this.owner.BeforeChildrenCompareOperator(node,	ctx);
		}
		protected override void AfterChildren(PyCompareOperator node, TContext ctx) {
			this.owner.AfterChildrenCompareOperator(node,	ctx);
		}
		protected override void EnterNode(PyCompareOperator node, TContext ctx) {
			this.owner.EnterNodeCompareOperator(node,	ctx);
		}
		protected override void ExitNode(PyCompareOperator node, TContext ctx) {
			this.owner.ExitNodeCompareOperator(node,	ctx);
		}
	
	}
	#endregion
	#region	Class	DotOrEllipsisPunctuatorDelegate
	/// <summary>
	/// Routes hooks for PyDotOrEllipsisPunctuator, a node type kept apart from PyAtomEllipsis,
	/// which has its own delegate at the top.
	/// </summary>
	private class DotOrEllipsisPunctuatorDelegate : global::Zenletia.Common.Tools.AstDelegate<PyDotOrEllipsisPunctuator, TContext> {
		private readonly PyDelegateProvider<TContext> owner;
		public DotOrEllipsisPunctuatorDelegate(PyDelegateProvider<TContext> owner,  VisitorRequest request)  : base(request)  {
			this.owner = owner;
		}
		/// <summary>
		/// Calls VisitDotOrEllipsisPunctuator with the typed punctuator node.
		/// </summary>
		protected override void Visit(PyDotOrEllipsisPunctuator node, TContext ctx) {
			this.owner.VisitDotOrEllipsisPunctuator(node,	ctx);
		}
		protected override void BeforeChildren(PyDotOrEllipsisPunctuator node, TContext ctx) {
			this.owner.BeforeChildrenDotOrEllipsisPunctuator(node,	ctx);
		}
		protected override void AfterChildren(PyDotOrEllipsisPunctuator node, TContext ctx) {
			this.owner.AfterChildrenDotOrEllipsisPunctuator(node,	ctx);
		}
		protected override void EnterNode(PyDotOrEllipsisPunctuator node, TContext ctx) {
			this.owner.EnterNodeDotOrEllipsisPunctuator(node,	ctx);
		}
		protected override void ExitNode(PyDotOrEllipsisPunctuator node, TContext ctx) {
			this.owner.ExitNodeDotOrEllipsisPunctuator(node,	ctx);
		}
	
	}
	#endregion
	#region	Class	FactorOperatorDelegate
	/// <summary>
	/// Routes PyFactorOperator hooks to the FactorOperator-named provider methods, with one call
	/// per hook.
	/// </summary>
	private class FactorOperatorDelegate : global::Zenletia.Common.Tools.AstDelegate<PyFactorOperator, TContext> {
		private readonly PyDelegateProvider<TContext> owner;
		public FactorOperatorDelegate(PyDelegateProvider<TContext> owner,  VisitorRequest request)  : base(request)  {
			this.owner = owner;
		}
		/// <summary>
		/// Forwards the visit hook for factor operator nodes without filtering.
		/// </summary>
		protected override void Visit(PyFactorOperator node, TContext ctx) {
			this.owner.VisitFactorOperator(node,	ctx);
		}
		protected override void BeforeChildren(PyFactorOperator node, TContext ctx) {
			this.owner.BeforeChildrenFactorOperator(node,	ctx);
		}
		protected override void AfterChildren(PyFactorOperator node, TContext ctx) {
			this.owner.AfterChildrenFactorOperator(node,	ctx);
		}
		protected override void EnterNode(PyFactorOperator node, TContext ctx) {
			this.owner.EnterNodeFactorOperator(node,	ctx);
		}
		protected override void ExitNode(PyFactorOperator node, TContext ctx) {
			this.owner.ExitNodeFactorOperator(node,	ctx);
		}
	
	}
	#endregion
	#region	Class	LiteralDelegate
	/// <summary>
	/// LiteralDelegate serves PyLiteral nodes; PyAtomLiteral and PyLiteralString are routed by
	/// their own classes, so each type needs its own set of five handlers.
	/// </summary>
	private class LiteralDelegate : global::Zenletia.Common.Tools.AstDelegate<PyLiteral, TContext> {
		private readonly PyDelegateProvider<TContext> owner;
		public LiteralDelegate(PyDelegateProvider<TContext> owner,  VisitorRequest request)  : base(request)  {
			this.owner = owner;
		}
		/// <summary>
		/// VisitLiteral receives every PyLiteral the base dispatches to this delegate.
		/// </summary>
		protected override void Visit(PyLiteral node, TContext ctx) {
			this.owner.VisitLiteral(node,	ctx);
		}
		protected override void BeforeChildren(PyLiteral node, TContext ctx) {
			this.owner.BeforeChildrenLiteral(node,	ctx);
		}
		protected override void AfterChildren(PyLiteral node, TContext ctx) {
			this.owner.AfterChildrenLiteral(node,	ctx);
		}
		protected override void EnterNode(PyLiteral node, TContext ctx) {
			this.owner.EnterNodeLiteral(node,	ctx);
		}
		protected override void ExitNode(PyLiteral node, TContext ctx) {
			this.owner.ExitNodeLiteral(node,	ctx);
		}
	
	}
	#endregion
	#region	Class	LiteralStringDelegate
	/// <summary>
	/// Routes PyLiteralString hooks. The request given to the constructor goes to the base class,
	/// which uses it in code outside this class.
	/// </summary>
	private class LiteralStringDelegate : global::Zenletia.Common.Tools.AstDelegate<PyLiteralString, TContext> {
		private readonly PyDelegateProvider<TContext> owner;
		public LiteralStringDelegate(PyDelegateProvider<TContext> owner,  VisitorRequest request)  : base(request)  {
			this.owner = owner;
		}
		protected override void Visit(PyLiteralString node, TContext ctx) {
			// Forwards the visit of a literal string node to VisitLiteralString.
			this.owner.VisitLiteralString(node,	ctx);
		}
		protected override void BeforeChildren(PyLiteralString node, TContext ctx) {
			this.owner.BeforeChildrenLiteralString(node,	ctx);
		}
		protected override void AfterChildren(PyLiteralString node, TContext ctx) {
			this.owner.AfterChildrenLiteralString(node,	ctx);
		}
		protected override void EnterNode(PyLiteralString node, TContext ctx) {
			this.owner.EnterNodeLiteralString(node,	ctx);
		}
		protected override void ExitNode(PyLiteralString node, TContext ctx) {
			this.owner.ExitNodeLiteralString(node,	ctx);
		}
	
	}
	#endregion
	#region	Class	ShiftOperatorDelegate
	/// <summary>
	/// Routes PyShiftOperator hooks. Like the other operator delegates, it adds no fields beyond
	/// owner.
	/// </summary>
	private class ShiftOperatorDelegate : global::Zenletia.Common.Tools.AstDelegate<PyShiftOperator, TContext> {
		private readonly PyDelegateProvider<TContext> owner;
		public ShiftOperatorDelegate(PyDelegateProvider<TContext> owner,  VisitorRequest request)  : base(request)  {
			this.owner = owner;
		}
		/// <summary>
		/// Visit forwarding for shift operator nodes.
		/// </summary>
		protected override void Visit(PyShiftOperator node, TContext ctx) {
			this.owner.VisitShiftOperator(node,	ctx);
		}
		protected override void BeforeChildren(PyShiftOperator node, TContext ctx) {
			this.owner.BeforeChildrenShiftOperator(node,	ctx);
		}
		protected override void AfterChildren(PyShiftOperator node, TContext ctx) {
			this.owner.AfterChildrenShiftOperator(node,	ctx);
		}
		protected override void EnterNode(PyShiftOperator node, TContext ctx) {
			this.owner.EnterNodeShiftOperator(node,	ctx);
		}
		protected override void ExitNode(PyShiftOperator node, TContext ctx) {
			this.owner.ExitNodeShiftOperator(node,	ctx);
		}
	
	}
	#endregion
	#region	Class	SumOperatorDelegate
	/// <summary>
	/// Routes PySumOperator hooks to the SumOperator-named handlers; a concrete node such as PyAdd
	/// goes through AddDelegate instead.
	/// </summary>
	private class SumOperatorDelegate : global::Zenletia.Common.Tools.AstDelegate<PySumOperator, TContext> {
		private readonly PyDelegateProvider<TContext> owner;
		public SumOperatorDelegate(PyDelegateProvider<TContext> owner,  VisitorRequest request)  : base(request)  {
			this.owner = owner;
		}
		/// <summary>
		/// Passes the sum operator node and ctx to VisitSumOperator.
		/// </summary>
		protected override void Visit(PySumOperator node, TContext ctx) {
			this.owner.VisitSumOperator(node,	ctx);
		}
		protected override void BeforeChildren(PySumOperator node, TContext ctx) {
			this.owner.BeforeChildrenSumOperator(node,	ctx);
		}
		protected override void AfterChildren(PySumOperator node, TContext ctx) {
			this.owner.AfterChildrenSumOperator(node,	ctx);
		}
		protected override void EnterNode(PySumOperator node, TContext ctx) {
			this.owner.EnterNodeSumOperator(node,	ctx);
		}
		protected override void ExitNode(PySumOperator node, TContext ctx) {
			this.owner.ExitNodeSumOperator(node,	ctx);
		}
	
	}
	#endregion
	#region	Class	TermOperatorDelegate
	/// <summary>
	/// Routes PyTermOperator hooks, following the same five-hook forwarding pattern.
	/// </summary>
	private class TermOperatorDelegate : global::Zenletia.Common.Tools.AstDelegate<PyTermOperator, TContext> {
		private readonly PyDelegateProvider<TContext> owner;
		public TermOperatorDelegate(PyDelegateProvider<TContext> owner,  VisitorRequest request)  : base(request)  {
			this.owner = owner;
		}
		/// <summary>
		/// Visit forwarding for term operator nodes; this method has no conditions, so every node
		/// of this type reaches VisitTermOperator.
		/// </summary>
		protected override void Visit(PyTermOperator node, TContext ctx) {
			this.owner.VisitTermOperator(node,	ctx);
		}
		protected override void BeforeChildren(PyTermOperator node, TContext ctx) {
			this.owner.BeforeChildrenTermOperator(node,	ctx);
		}
		protected override void AfterChildren(PyTermOperator node, TContext ctx) {
			this.owner.AfterChildrenTermOperator(node,	ctx);
		}
		protected override void EnterNode(PyTermOperator node, TContext ctx) {
			this.owner.EnterNodeTermOperator(node,	ctx);
		}
		protected override void ExitNode(PyTermOperator node, TContext ctx) {
			this.owner.ExitNodeTermOperator(node,	ctx);
		}
	
	}
	#endregion
	#region	Class	DictDelegate
	/// <summary>
	/// Routes hooks for PyDict nodes. The entry node types below (Kvpair and the DoubleStarKvpair
	/// variants) each have their own delegate, so dictionary handling is spread across several
	/// provider handler sets.
	/// </summary>
	private class DictDelegate : global::Zenletia.Common.Tools.AstDelegate<PyDict, TContext> {
		private readonly PyDelegateProvider<TContext> owner;
		public DictDelegate(PyDelegateProvider<TContext> owner,  VisitorRequest request)  : base(request)  {
			this.owner = owner;
		}
		/// <summary>
		/// VisitDict receives the whole dictionary node. Reaching its entries depends on the base
		/// class walking children, not on this method.
		/// </summary>
		protected override void Visit(PyDict node, TContext ctx) {
			this.owner.VisitDict(node,	ctx);
		}
		protected override void BeforeChildren(PyDict node, TContext ctx) {
			this.owner.BeforeChildrenDict(node,	ctx);
		}
		protected override void AfterChildren(PyDict node, TContext ctx) {
			this.owner.AfterChildrenDict(node,	ctx);
		}
		protected override void EnterNode(PyDict node, TContext ctx) {
			this.owner.EnterNodeDict(node,	ctx);
		}
		protected override void ExitNode(PyDict node, TContext ctx) {
			this.owner.ExitNodeDict(node,	ctx);
		}
	
	}
	#endregion
	#region	Class	DoubleStarKvpairDoubleDelegate
	/// <summary>
	/// Routes PyDoubleStarKvpairDouble hooks. It is separate from the Pair and plural Kvpairs
	/// delegates that follow, and each calls only its own handlers.
	/// </summary>
	private class DoubleStarKvpairDoubleDelegate : global::Zenletia.Common.Tools.AstDelegate<PyDoubleStarKvpairDouble, TContext> {
		private readonly PyDelegateProvider<TContext> owner;
		public DoubleStarKvpairDoubleDelegate(PyDelegateProvider<TContext> owner,  VisitorRequest request)  : base(request)  {
			this.owner = owner;
		}
		/// <summary>
		/// Forwards the visit to VisitDoubleStarKvpairDouble.
		/// </summary>
		protected override void Visit(PyDoubleStarKvpairDouble node, TContext ctx) {
			this.owner.VisitDoubleStarKvpairDouble(node,	ctx);
		}
		protected override void BeforeChildren(PyDoubleStarKvpairDouble node, TContext ctx) {
			this.owner.BeforeChildrenDoubleStarKvpairDouble(node,	ctx);
		}
		protected override void AfterChildren(PyDoubleStarKvpairDouble node, TContext ctx) {
			this.owner.AfterChildrenDoubleStarKvpairDouble(node,	ctx);
		}
		protected override void EnterNode(PyDoubleStarKvpairDouble node, TContext ctx) {
			this.owner.EnterNodeDoubleStarKvpairDouble(node,	ctx);
		}
		protected override void ExitNode(PyDoubleStarKvpairDouble node, TContext ctx) {
			this.owner.ExitNodeDoubleStarKvpairDouble(node,	ctx);
		}
	
	}
	#endregion
	#region	Class	DoubleStarKvpairPairDelegate
	/// <summary>
	/// Routes PyDoubleStarKvpairPair hooks to handlers ending in DoubleStarKvpairPair.
	/// </summary>
	private class DoubleStarKvpairPairDelegate : global::Zenletia.Common.Tools.AstDelegate<PyDoubleStarKvpairPair, TContext> {
		private readonly PyDelegateProvider<TContext> owner;
		public DoubleStarKvpairPairDelegate(PyDelegateProvider<TContext> owner,  VisitorRequest request)  : base(request)  {
			this.owner = owner;
		}
		/// <summary>
		/// Visit forwarding for the Pair variant; node and ctx pass through unchanged.
		/// </summary>
		protected override void Visit(PyDoubleStarKvpairPair node, TContext ctx) {
			this.owner.VisitDoubleStarKvpairPair(node,	ctx);
		}
		protected override void BeforeChildren(PyDoubleStarKvpairPair node, TContext ctx) {
			this.owner.BeforeChildrenDoubleStarKvpairPair(node,	ctx);
		}
		protected override void AfterChildren(PyDoubleStarKvpairPair node, TContext ctx) {
			this.owner.AfterChildrenDoubleStarKvpairPair(node,	ctx);
		}
		protected override void EnterNode(PyDoubleStarKvpairPair node, TContext ctx) {
			this.owner.EnterNodeDoubleStarKvpairPair(node,	ctx);
		}
		protected override void ExitNode(PyDoubleStarKvpairPair node, TContext ctx) {
			this.owner.ExitNodeDoubleStarKvpairPair(node,	ctx);
		}
	
	}
	#endregion
	#region	Class	DoubleStarKvpairsDelegate
	/// <summary>
	/// Routes PyDoubleStarKvpairs hooks, the plural node type, to its own handler set.
	/// </summary>
	private class DoubleStarKvpairsDelegate : global::Zenletia.Common.Tools.AstDelegate<PyDoubleStarKvpairs, TContext> {
		private readonly PyDelegateProvider<TContext> owner;
		public DoubleStarKvpairsDelegate(PyDelegateProvider<TContext> owner,  VisitorRequest request)  : base(request)  {
			this.owner = owner;
		}
		/// <summary>
		/// Calls VisitDoubleStarKvpairs once per dispatched node.
		/// </summary>
		protected override void Visit(PyDoubleStarKvpairs node, TContext ctx) {
			this.owner.VisitDoubleStarKvpairs(node,	ctx);
		}
		protected override void BeforeChildren(PyDoubleStarKvpairs node, TContext ctx) {
			this.owner.BeforeChildrenDoubleStarKvpairs(node,	ctx);
		}
		protected override void AfterChildren(PyDoubleStarKvpairs node, TContext ctx) {
			this.owner.AfterChildrenDoubleStarKvpairs(node,	ctx);
		}
		protected override void EnterNode(PyDoubleStarKvpairs node, TContext ctx) {
			this.owner.EnterNodeDoubleStarKvpairs(node,	ctx);
		}
		protected override void ExitNode(PyDoubleStarKvpairs node, TContext ctx) {
			this.owner.ExitNodeDoubleStarKvpairs(node,	ctx);
		}
	
	}
	#endregion
	#region	Class	KvpairDelegate
	/// <summary>
	/// Routes PyKvpair hooks. This type is distinct from the DoubleStarKvpair types above and is
	/// not routed to their handlers.
	/// </summary>
	private class KvpairDelegate : global::Zenletia.Common.Tools.AstDelegate<PyKvpair, TContext> {
		private readonly PyDelegateProvider<TContext> owner;
		public KvpairDelegate(PyDelegateProvider<TContext> owner,  VisitorRequest request)  : base(request)  {
			this.owner = owner;
		}
		/// <summary>
		/// Forwards the key-value pair node to VisitKvpair.
		/// </summary>
		protected override void Visit(PyKvpair node, TContext ctx) {
			this.owner.VisitKvpair(node,	ctx);
		}
		protected override void BeforeChildren(PyKvpair node, TContext ctx) {
			this.owner.BeforeChildrenKvpair(node,	ctx);
		}
		protected override void AfterChildren(PyKvpair node, TContext ctx) {
			this.owner.AfterChildrenKvpair(node,	ctx);
		}
		protected override void EnterNode(PyKvpair node, TContext ctx) {
			this.owner.EnterNodeKvpair(node,	ctx);
		}
		protected override void ExitNode(PyKvpair node, TContext ctx) {
			this.owner.ExitNodeKvpair(node,	ctx);
		}
	
	}
	#endregion
	#region	Class	AddDelegate
	/// <summary>
	/// Routes PyAdd hooks. This is the first of the concrete operator and comparison delegates,
	/// which all share this shape.
	/// </summary>
	private class AddDelegate : global::Zenletia.Common.Tools.AstDelegate<PyAdd, TContext> {
		private readonly PyDelegateProvider<TContext> owner;
		public AddDelegate(PyDelegateProvider<TContext> owner,  VisitorRequest request)  : base(request)  {
			this.owner = owner;
		}
		/// <summary>
		/// VisitAdd receives the typed PyAdd node; nothing here evaluates or inspects its operands.
		/// </summary>
		protected override void Visit(PyAdd node, TContext ctx) {
			this.owner.VisitAdd(node,	ctx);
		}
		protected override void BeforeChildren(PyAdd node, TContext ctx) {
			this.owner.BeforeChildrenAdd(node,	ctx);
		}
		protected override void AfterChildren(PyAdd node, TContext ctx) {
			this.owner.AfterChildrenAdd(node,	ctx);
		}
		protected override void EnterNode(PyAdd node, TContext ctx) {
			this.owner.EnterNodeAdd(node,	ctx);
		}
		protected override void ExitNode(PyAdd node, TContext ctx) {
			this.owner.ExitNodeAdd(node,	ctx);
		}
	
	}
	#endregion
	#region	Class	BinAndDelegate
	/// <summary>
	/// Routes PyBinAnd hooks to the BinAnd-named provider methods.
	/// </summary>
	private class BinAndDelegate : global::Zenletia.Common.Tools.AstDelegate<PyBinAnd, TContext> {
		private readonly PyDelegateProvider<TContext> owner;
		public BinAndDelegate(PyDelegateProvider<TContext> owner,  VisitorRequest request)  : base(request)  {
			this.owner = owner;
		}
		/// <summary>
		/// Visit forwarding for PyBinAnd nodes.
		/// </summary>
		protected override void Visit(PyBinAnd node, TContext ctx) {
			this.owner.VisitBinAnd(node,	ctx);
		}
		protected override void BeforeChildren(PyBinAnd node, TContext ctx) {
			this.owner.BeforeChildrenBinAnd(node,	ctx);
		}
		protected override void AfterChildren(PyBinAnd node, TContext ctx) {
			this.owner.AfterChildrenBinAnd(node,	ctx);
		}
		protected override void EnterNode(PyBinAnd node, TContext ctx) {
			this.owner.EnterNodeBinAnd(node,	ctx);
		}
		protected override void ExitNode(PyBinAnd node, TContext ctx) {
			this.owner.ExitNodeBinAnd(node,	ctx);
		}
	
	}
	#endregion
	#region	Class	BinOrDelegate
	/// <summary>
	/// Routes PyBinOr hooks to the BinOr-named provider methods.
	/// </summary>
	private class BinOrDelegate : global::Zenletia.Common.Tools.AstDelegate<PyBinOr, TContext> {
		private readonly PyDelegateProvider<TContext> owner;
		public BinOrDelegate(PyDelegateProvider<TContext> owner,  VisitorRequest request)  : base(request)  {
			this.owner = owner;
		}
		/// <summary>
		/// Visit forwarding for PyBinOr nodes.
		/// </summary>
		protected override void Visit(PyBinOr node, TContext ctx) {
			this.owner.VisitBinOr(node,	ctx);
		}
		protected override void BeforeChildren(PyBinOr node, TContext ctx) {
			this.owner.BeforeChildrenBinOr(node,	ctx);
		}
		protected override void AfterChildren(PyBinOr node, TContext ctx) {
			this.owner.AfterChildrenBinOr(node,	ctx);
		}
		protected override void EnterNode(PyBinOr node, TContext ctx) {
			this.owner.EnterNodeBinOr(node,	ctx);
		}
		protected override void ExitNode(PyBinOr node, TContext ctx) {
			this.owner.ExitNodeBinOr(node,	ctx);
		}
	
	}
	#endregion
	#region	Class	DistinctDelegate
	/// <summary>
	/// Routes PyDistinct hooks to handlers ending in Distinct.
	/// </summary>
	private class DistinctDelegate : global::Zenletia.Common.Tools.AstDelegate<PyDistinct, TContext> {
		private readonly PyDelegateProvider<TContext> owner;
		public DistinctDelegate(PyDelegateProvider<TContext> owner,  VisitorRequest request)  : base(request)  {
			this.owner = owner;
		}
		/// <summary>
		/// Passes the node to VisitDistinct unchanged.
		/// </summary>
		protected override void Visit(PyDistinct node, TContext ctx) {
			this.owner.VisitDistinct(node,	ctx);
		}
		protected override void BeforeChildren(PyDistinct node, TContext ctx) {
			this.owner.BeforeChildrenDistinct(node,	ctx);
		}
		protected override void AfterChildren(PyDistinct node, TContext ctx) {
			this.owner.AfterChildrenDistinct(node,	ctx);
		}
		protected override void EnterNode(PyDistinct node, TContext ctx) {
			this.owner.EnterNodeDistinct(node,	ctx);
		}
		protected override void ExitNode(PyDistinct node, TContext ctx) {
			this.owner.ExitNodeDistinct(node,	ctx);
		}
	
	}
	#endregion
	#region	Class	DivisionDelegate
	/// <summary>
	/// Routes PyDivision hooks. PyFloorDivision has its own delegate, so the two node types reach
	/// different handlers.
	/// </summary>
	private class DivisionDelegate : global::Zenletia.Common.Tools.AstDelegate<PyDivision, TContext> {
		private readonly PyDelegateProvider<TContext> owner;
		public DivisionDelegate(PyDelegateProvider<TContext> owner,  VisitorRequest request)  : base(request)  {
			this.owner = owner;
		}
		/// <summary>
		/// Forwards the visit to VisitDivision.
		/// </summary>
		protected override void Visit(PyDivision node, TContext ctx) {
			this.owner.VisitDivision(node,	ctx);
		}
		protected override void BeforeChildren(PyDivision node, TContext ctx) {
			this.owner.BeforeChildrenDivision(node,	ctx);
		}
		protected override void AfterChildren(PyDivision node, TContext ctx) {
			this.owner.AfterChildrenDivision(node,	ctx);
		}
		protected override void EnterNode(PyDivision node, TContext ctx) {
			this.owner.EnterNodeDivision(node,	ctx);
		}
		protected override void ExitNode(PyDivision node, TContext ctx) {
			this.owner.ExitNodeDivision(node,	ctx);
		}
	
	}
	#endregion
	#region	Class	EqDelegate
	/// <summary>
	/// EqDelegate calls only the Eq-named handlers. Any shared comparison logic must be invoked
	/// from those handlers by the provider.
	/// </summary>
	private class EqDelegate : global::Zenletia.Common.Tools.AstDelegate<PyEq, TContext> {
		private readonly PyDelegateProvider<TContext> owner;
		public EqDelegate(PyDelegateProvider<TContext> owner,  VisitorRequest request)  : base(request)  {
			this.owner = owner;
		}
		/// <summary>
		/// Visit forwarding for PyEq nodes.
		/// </summary>
		protected override void Visit(PyEq node, TContext ctx) {
			this.owner.VisitEq(node,	ctx);
		}
		protected override void BeforeChildren(PyEq node, TContext ctx) {
			this.owner.BeforeChildrenEq(node,	ctx);
		}
		protected override void AfterChildren(PyEq node, TContext ctx) {
			this.owner.AfterChildrenEq(node,	ctx);
		}
		protected override void EnterNode(PyEq node, TContext ctx) {
			this.owner.EnterNodeEq(node,	ctx);
		}
		protected override void ExitNode(PyEq node, TContext ctx) {
			this.owner.ExitNodeEq(node,	ctx);
		}
	
	}
	#endregion
	#region	Class	FloorDivisionDelegate
	/// <summary>
	/// Routes PyFloorDivision hooks, separately from DivisionDelegate.
	/// </summary>
	private class FloorDivisionDelegate : global::Zenletia.Common.Tools.AstDelegate<PyFloorDivision, TContext> {
		private readonly PyDelegateProvider<TContext> owner;
		public FloorDivisionDelegate(PyDelegateProvider<TContext> owner,  VisitorRequest request)  : base(request)  {
			this.owner = owner;
		}
		/// <summary>
		/// Forwards the visit to VisitFloorDivision.
		/// </summary>
		protected override void Visit(PyFloorDivision node, TContext ctx) {
			this.owner.VisitFloorDivision(node,	ctx);
		}
		protected override void BeforeChildren(PyFloorDivision node, TContext ctx) {
			this.owner.BeforeChildrenFloorDivision(node,	ctx);
		}
		protected override void AfterChildren(PyFloorDivision node, TContext ctx) {
			this.owner.AfterChildrenFloorDivision(node,	ctx);
		}
		protected override void EnterNode(PyFloorDivision node, TContext ctx) {
			this.owner.EnterNodeFloorDivision(node,	ctx);
		}
		protected override void ExitNode(PyFloorDivision node, TContext ctx) {
			this.owner.ExitNodeFloorDivision(node,	ctx);
		}
	
	}
	#endregion
	#region	Class	GreaterThanDelegate
	/// <summary>
	/// Routes PyGreaterThan hooks. The or-equal form has its own delegate next, so each is handled
	/// on its own.
	/// </summary>
	private class GreaterThanDelegate : global::Zenletia.Common.Tools.AstDelegate<PyGreaterThan, TContext> {
		private readonly PyDelegateProvider<TContext> owner;
		public GreaterThanDelegate(PyDelegateProvider<TContext> owner,  VisitorRequest request)  : base(request)  {
			this.owner = owner;
		}
		/// <summary>
		/// Visit forwarding for PyGreaterThan nodes.
		/// </summary>
		protected override void Visit(PyGreaterThan node, TContext ctx) {
			this.owner.VisitGreaterThan(node,	ctx);
		}
		protected override void BeforeChildren(PyGreaterThan node, TContext ctx) {
			this.owner.BeforeChildrenGreaterThan(node,	ctx);
		}
		protected override void AfterChildren(PyGreaterThan node, TContext ctx) {
			this.owner.AfterChildrenGreaterThan(node,	ctx);
		}
		protected override void EnterNode(PyGreaterThan node, TContext ctx) {
			this.owner.EnterNodeGreaterThan(node,	ctx);
		}
		protected override void ExitNode(PyGreaterThan node, TContext ctx) {
			this.owner.ExitNodeGreaterThan(node,	ctx);
		}
	
	}
	#endregion
	#region	Class	GreaterThanOrEqualDelegate
	/// <summary>
	/// Routes PyGreaterThanOrEqual hooks to their own handler set.
	/// </summary>
	private class GreaterThanOrEqualDelegate : global::Zenletia.Common.Tools.AstDelegate<PyGreaterThanOrEqual, TContext> {
		private readonly PyDelegateProvider<TContext> owner;
		public GreaterThanOrEqualDelegate(PyDelegateProvider<TContext> owner,  VisitorRequest request)  : base(request)  {
			this.owner = owner;
		}
		/// <summary>
		/// Forwards the visit to VisitGreaterThanOrEqual.
		/// </summary>
		protected override void Visit(PyGreaterThanOrEqual node, TContext ctx) {
			this.owner.VisitGreaterThanOrEqual(node,	ctx);
		}
		protected override void BeforeChildren(PyGreaterThanOrEqual node, TContext ctx) {
			this.owner.BeforeChildrenGreaterThanOrEqual(node,	ctx);
		}
		protected override void AfterChildren(PyGreaterThanOrEqual node, TContext ctx) {
			this.owner.AfterChildrenGreaterThanOrEqual(node,	ctx);
		}
		protected override void EnterNode(PyGreaterThanOrEqual node, TContext ctx) {
			this.owner.EnterNodeGreaterThanOrEqual(node,	ctx);
		}
		protected override void ExitNode(PyGreaterThanOrEqual node, TContext ctx) {
			this.owner.ExitNodeGreaterThanOrEqual(node,	ctx);
		}
	
	}
	#endregion
	#region	Class	InDelegate
	/// <summary>
	/// Routes PyIn hooks to handlers ending in In.
	/// </summary>
	private class InDelegate : global::Zenletia.Common.Tools.AstDelegate<PyIn, TContext> {
		private readonly PyDelegateProvider<TContext> owner;
		public InDelegate(PyDelegateProvider<TContext> owner,  VisitorRequest request)  : base(request)  {
			this.owner = owner;
		}
		/// <summary>
		/// Visit forwarding for PyIn nodes; ctx is passed as received.
		/// </summary>
		protected override void Visit(PyIn node, TContext ctx) {
			this.owner.VisitIn(node,	ctx);
		}
		protected override void BeforeChildren(PyIn node, TContext ctx) {
			this.owner.BeforeChildrenIn(node,	ctx);
		}
		protected override void AfterChildren(PyIn node, TContext ctx) {
			this.owner.AfterChildrenIn(node,	ctx);
		}
		protected override void EnterNode(PyIn node, TContext ctx) {
			this.owner.EnterNodeIn(node,	ctx);
		}
		protected override void ExitNode(PyIn node, TContext ctx) {
			this.owner.ExitNodeIn(node,	ctx);
		}
	
	}
	#endregion
	#region	Class	IsDelegate
	private partial class IsDelegate : global::Zenletia.Common.Tools.AstDelegate<PyIs, TContext> {
		/// <summary>
		/// As in the other delegates, the provider reference is readonly and fixed for the
		/// delegate's lifetime.
		/// </summary>
		private readonly PyDelegateProvider<TContext> owner;
		/// <summary>
		/// The request goes to the base constructor before owner is assigned, following the same
		/// order as every delegate in this group.
		/// </summary>
		public IsDelegate(PyDelegateProvider<TContext> owner,  VisitorRequest request)  : base(request)  {
			this.owner = owner;
		}
	
	}
	#endregion
	}
#pragma warning restore
}
