/*
 * Routes visitor callbacks for each Dsx node kind handled here to overridable hooks, so a subclass
 * can handle one node kind, or a whole family of kinds, by overriding one method. For each of the
 * five phases, a concrete kind's hook forwards to a shared hook of the same phase. Identifiers,
 * keywords, literals and punctuators fall through to the Atom hooks. The eleven top-level kinds
 * (jobs, scripts, headers and the like) fall through to TopLevelElement and then Compound, and
 * comments, properties, records, sub-records, terminator blocks and units fall through to Compound
 * directly. The Atom and Compound hooks do nothing, and CreateDelegate builds one small nested
 * adapter per kind that holds the provider and calls back into its virtual hooks, which is how
 * subclass overrides are reached.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Dsx.AST;

/// <summary>
/// Excludes the class from code-coverage measurement and tags it, through
/// DelegateProviderRootAttribute, with the Dsx extent and the DsxAtom type code. The class is
/// abstract and generic over TContext. Every hook passes the context it received unchanged to the
/// hook it forwards to, so any state a subclass keeps in TContext is shared along a whole
/// forwarding chain.
/// </summary>
[ExcludeFromCodeCoverage, Zenletia.Common.Tools.DelegateProviderBase.DelegateProviderRootAttribute(LanguageExtent.Dsx, TypeCode.DsxAtom)]
public abstract class DsxDelegateProvider<TContext> :  Zenletia.Common.Tools.DelegateProviderBase<TContext>
{
    /// <summary>
    /// The default constructor binds the provider to the shared DsxLanguageServices.Instance
    /// through the base constructor, so a subclass working on plain Dsx trees needs to pass
    /// nothing.
    /// </summary>
    protected DsxDelegateProvider() : base(DsxLanguageServices.Instance) { }

    /// <summary>
    /// Use this overload when a different LanguageServices object is needed; it goes straight to
    /// the base class. Whatever is passed, CreateDelegate below still builds adapters only for
    /// LanguageExtent.Dsx.
    /// </summary>
    protected DsxDelegateProvider(Zenletia.Common.AST.LanguageServices language) : base(language) { }

	#region Ident
	/// <summary>
	/// Each of the five Ident hooks carries the Dsx extent, the DsxIdent type code and one
	/// VisitorRequest value, and by default forwards to the Atom hook of the same phase. Example: a
	/// subclass that overrides only VisitAtom still sees DsxIdent nodes, because VisitIdent calls
	/// VisitAtom with the same node and context.
	/// </summary>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxIdent, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitIdent(DsxIdent node, TContext ctx)
	{
		// The DsxIdent node is passed on as a DsxAtom. An override of VisitIdent that does not
		// call base.VisitIdent therefore also stops any VisitAtom override from running for
		// identifiers.
		VisitAtom(node, ctx); 
	}

	/// <summary>
	/// Forwarding keeps the phase, so BeforeChildrenIdent only ever reaches BeforeChildrenAtom and
	/// never a hook of another phase.
	/// </summary>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxIdent, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenIdent(DsxIdent node, TContext ctx)
	{
		BeforeChildrenAtom(node, ctx); 
	}

	/// <summary>
	/// This hook ends in the empty AfterChildrenAtom unless a subclass overrides either method
	/// along the way.
	/// </summary>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxIdent, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenIdent(DsxIdent node, TContext ctx)
	{
		AfterChildrenAtom(node, ctx); 
	}

	/// <summary>
	/// Nothing in this class links EnterNodeIdent to ExitNodeIdent. A subclass that pushes state
	/// into ctx on enter and pops it on exit has to override both hooks itself.
	/// </summary>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxIdent, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeIdent(DsxIdent node, TContext ctx)
	{
		EnterNodeAtom(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxIdent, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeIdent(DsxIdent node, TContext ctx)
	{
		ExitNodeAtom(node, ctx); 
	}

	/// <summary>
	/// Adapts the generic AstDelegate shape to this provider's Ident hooks. It stores the owning
	/// provider and turns each of the five phase callbacks into a call on the matching owner
	/// method. Because those methods are virtual, the most derived override is what runs.
	/// </summary>
	private class IdentDelegate : Zenletia.Common.Tools.AstDelegate<DsxIdent, TContext>
	{
		/// <summary>
		/// This is the provider that built the adapter in CreateDelegate. It is readonly and set
		/// once in the constructor, so the adapter always calls back into that same provider
		/// instance.
		/// </summary>
		private readonly DsxDelegateProvider<TContext> owner;
		/// <summary>
		/// The request given by CreateDelegate is handed to the AstDelegate base constructor. This
		/// class does not read it, and all five overrides below exist whatever its value.
		/// </summary>
		public IdentDelegate(DsxDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) { this.owner = owner; }

		/// <summary>
		/// Each override is a one-line forward with no null check on node or ctx, so whatever the
		/// caller supplies reaches the owner's hook unchanged.
		/// </summary>
		protected override void Visit(DsxIdent node, TContext ctx) => owner.VisitIdent(node, ctx);
		protected override void BeforeChildren(DsxIdent node, TContext ctx) => owner.BeforeChildrenIdent(node, ctx);
		protected override void AfterChildren(DsxIdent node, TContext ctx) => owner.AfterChildrenIdent(node, ctx);
		protected override void EnterNode(DsxIdent node, TContext ctx) => owner.EnterNodeIdent(node, ctx);
		protected override void ExitNode(DsxIdent node, TContext ctx) => owner.ExitNodeIdent(node, ctx);
	}
	#endregion

	#region Keyword
	/// <summary>
	/// The Keyword hooks mirror the Ident ones: every phase forwards to the Atom hook of the same
	/// phase. Trace: EnterNodeKeyword(k, c) calls EnterNodeAtom(k, c), which is empty here, so with
	/// no overrides entering a keyword node has no effect.
	/// </summary>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxKeyword, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitKeyword(DsxKeyword node, TContext ctx)
	{
		// Overriding VisitKeyword lets a subclass treat keywords apart from identifiers. Both
		// kinds still meet in VisitAtom when base is called.
		VisitAtom(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxKeyword, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenKeyword(DsxKeyword node, TContext ctx)
	{
		BeforeChildrenAtom(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxKeyword, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenKeyword(DsxKeyword node, TContext ctx)
	{
		AfterChildrenAtom(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxKeyword, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeKeyword(DsxKeyword node, TContext ctx)
	{
		EnterNodeAtom(node, ctx); 
	}

	/// <summary>
	/// ExitNodeKeyword is the last Keyword hook; like the others it only passes the node down to
	/// the Atom layer.
	/// </summary>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxKeyword, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeKeyword(DsxKeyword node, TContext ctx)
	{
		ExitNodeAtom(node, ctx); 
	}

	/// <summary>
	/// Same adapter shape as IdentDelegate, typed for DsxKeyword. CreateDelegate creates a new
	/// instance for TypeCode.DsxKeyword on each call, with its own owner reference and request.
	/// </summary>
	private class KeywordDelegate : Zenletia.Common.Tools.AstDelegate<DsxKeyword, TContext>
	{
		private readonly DsxDelegateProvider<TContext> owner;
		public KeywordDelegate(DsxDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) { this.owner = owner; }

		/// <summary>
		/// The node is already typed as DsxKeyword here, so the owner hook receives it without any
		/// cast in this class.
		/// </summary>
		protected override void Visit(DsxKeyword node, TContext ctx) => owner.VisitKeyword(node, ctx);
		protected override void BeforeChildren(DsxKeyword node, TContext ctx) => owner.BeforeChildrenKeyword(node, ctx);
		protected override void AfterChildren(DsxKeyword node, TContext ctx) => owner.AfterChildrenKeyword(node, ctx);
		protected override void EnterNode(DsxKeyword node, TContext ctx) => owner.EnterNodeKeyword(node, ctx);
		protected override void ExitNode(DsxKeyword node, TContext ctx) => owner.ExitNodeKeyword(node, ctx);
	}
	#endregion

	#region Literal
	/// <summary>
	/// The Literal hooks forward to the Atom hooks. Atom is the shared fallback for all four leaf
	/// kinds (identifiers, keywords, literals, punctuators), so changing an Atom hook in a subclass
	/// changes the default handling of all four at once.
	/// </summary>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxLiteral, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitLiteral(DsxLiteral node, TContext ctx)
	{
		// Call base here from an override if literal-specific work should be added to, not
		// replace, the Atom handling.
		VisitAtom(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxLiteral, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenLiteral(DsxLiteral node, TContext ctx)
	{
		BeforeChildrenAtom(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxLiteral, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenLiteral(DsxLiteral node, TContext ctx)
	{
		AfterChildrenAtom(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxLiteral, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeLiteral(DsxLiteral node, TContext ctx)
	{
		EnterNodeAtom(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxLiteral, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeLiteral(DsxLiteral node, TContext ctx)
	{
		ExitNodeAtom(node, ctx); 
	}

	/// <summary>
	/// This adapter binds DsxLiteral callbacks to the Literal hooks above. Apart from the node type
	/// and the methods it targets, it matches the other adapters exactly.
	/// </summary>
	private class LiteralDelegate : Zenletia.Common.Tools.AstDelegate<DsxLiteral, TContext>
	{
		private readonly DsxDelegateProvider<TContext> owner;
		public LiteralDelegate(DsxDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) { this.owner = owner; }

		protected override void Visit(DsxLiteral node, TContext ctx) => owner.VisitLiteral(node, ctx);
		protected override void BeforeChildren(DsxLiteral node, TContext ctx) => owner.BeforeChildrenLiteral(node, ctx);
		protected override void AfterChildren(DsxLiteral node, TContext ctx) => owner.AfterChildrenLiteral(node, ctx);
		protected override void EnterNode(DsxLiteral node, TContext ctx) => owner.EnterNodeLiteral(node, ctx);
		protected override void ExitNode(DsxLiteral node, TContext ctx) => owner.ExitNodeLiteral(node, ctx);
	}
	#endregion

	#region Punctuator
	/// <summary>
	/// Punctuator hooks complete the Atom family. This is the last kind that forwards to Atom;
	/// every later kind ends in Compound instead.
	/// </summary>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxPunctuator, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitPunctuator(DsxPunctuator node, TContext ctx)
	{
		// Trace: VisitPunctuator(p, c) calls VisitAtom(p, c), and with no override that returns
		// immediately.
		VisitAtom(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxPunctuator, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenPunctuator(DsxPunctuator node, TContext ctx)
	{
		BeforeChildrenAtom(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxPunctuator, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenPunctuator(DsxPunctuator node, TContext ctx)
	{
		AfterChildrenAtom(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxPunctuator, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodePunctuator(DsxPunctuator node, TContext ctx)
	{
		EnterNodeAtom(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxPunctuator, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodePunctuator(DsxPunctuator node, TContext ctx)
	{
		ExitNodeAtom(node, ctx); 
	}

	/// <summary>
	/// This adapter is created by CreateDelegate for TypeCode.DsxPunctuator and routes all five
	/// phases to the Punctuator hooks.
	/// </summary>
	private class PunctuatorDelegate : Zenletia.Common.Tools.AstDelegate<DsxPunctuator, TContext>
	{
		private readonly DsxDelegateProvider<TContext> owner;
		public PunctuatorDelegate(DsxDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) { this.owner = owner; }

		protected override void Visit(DsxPunctuator node, TContext ctx) => owner.VisitPunctuator(node, ctx);
		protected override void BeforeChildren(DsxPunctuator node, TContext ctx) => owner.BeforeChildrenPunctuator(node, ctx);
		protected override void AfterChildren(DsxPunctuator node, TContext ctx) => owner.AfterChildrenPunctuator(node, ctx);
		protected override void EnterNode(DsxPunctuator node, TContext ctx) => owner.EnterNodePunctuator(node, ctx);
		protected override void ExitNode(DsxPunctuator node, TContext ctx) => owner.ExitNodePunctuator(node, ctx);
	}
	#endregion

	#region BpBinary
	/// <summary>
	/// BpBinary hooks forward to TopLevelElement rather than straight to Compound, which gives them
	/// a two-step chain. Example: VisitBpBinary(n, c) calls VisitTopLevelElement(n, c), which calls
	/// VisitCompound(n, c), which is empty. Overriding VisitTopLevelElement therefore catches
	/// BpBinary together with the ten other top-level kinds.
	/// </summary>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxBpBinary, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitBpBinary(DsxBpBinary node, TContext ctx)
	{
		// Passing the node as DsxTopLevelElement means an override of VisitBpBinary that skips
		// base hides BpBinary nodes from both the TopLevelElement and the Compound overrides.
		VisitTopLevelElement(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxBpBinary, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenBpBinary(DsxBpBinary node, TContext ctx)
	{
		BeforeChildrenTopLevelElement(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxBpBinary, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenBpBinary(DsxBpBinary node, TContext ctx)
	{
		AfterChildrenTopLevelElement(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxBpBinary, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeBpBinary(DsxBpBinary node, TContext ctx)
	{
		EnterNodeTopLevelElement(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxBpBinary, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeBpBinary(DsxBpBinary node, TContext ctx)
	{
		ExitNodeTopLevelElement(node, ctx); 
	}

	/// <summary>
	/// This adapter is typed for DsxBpBinary. Its overrides call only BpBinary hooks, and the
	/// further steps to TopLevelElement and Compound come from those hooks, not from the adapter.
	/// </summary>
	private class BpBinaryDelegate : Zenletia.Common.Tools.AstDelegate<DsxBpBinary, TContext>
	{
		private readonly DsxDelegateProvider<TContext> owner;
		public BpBinaryDelegate(DsxDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) { this.owner = owner; }

		protected override void Visit(DsxBpBinary node, TContext ctx) => owner.VisitBpBinary(node, ctx);
		protected override void BeforeChildren(DsxBpBinary node, TContext ctx) => owner.BeforeChildrenBpBinary(node, ctx);
		protected override void AfterChildren(DsxBpBinary node, TContext ctx) => owner.AfterChildrenBpBinary(node, ctx);
		protected override void EnterNode(DsxBpBinary node, TContext ctx) => owner.EnterNodeBpBinary(node, ctx);
		protected override void ExitNode(DsxBpBinary node, TContext ctx) => owner.ExitNodeBpBinary(node, ctx);
	}
	#endregion

	#region BpSource
	/// <summary>
	/// BpSource follows the same two-step chain as BpBinary, through TopLevelElement and then
	/// Compound, for each phase.
	/// </summary>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxBpSource, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitBpSource(DsxBpSource node, TContext ctx)
	{
		VisitTopLevelElement(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxBpSource, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenBpSource(DsxBpSource node, TContext ctx)
	{
		BeforeChildrenTopLevelElement(node, ctx); 
	}

	/// <summary>
	/// Trace: AfterChildrenBpSource(s, c) reaches AfterChildrenTopLevelElement(s, c) and then
	/// AfterChildrenCompound(s, c).
	/// </summary>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxBpSource, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenBpSource(DsxBpSource node, TContext ctx)
	{
		AfterChildrenTopLevelElement(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxBpSource, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeBpSource(DsxBpSource node, TContext ctx)
	{
		EnterNodeTopLevelElement(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxBpSource, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeBpSource(DsxBpSource node, TContext ctx)
	{
		ExitNodeTopLevelElement(node, ctx); 
	}

	/// <summary>
	/// Routes DsxBpSource callbacks to the BpSource hooks. CreateDelegate pairs it with
	/// TypeCode.DsxBpSource.
	/// </summary>
	private class BpSourceDelegate : Zenletia.Common.Tools.AstDelegate<DsxBpSource, TContext>
	{
		private readonly DsxDelegateProvider<TContext> owner;
		public BpSourceDelegate(DsxDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) { this.owner = owner; }

		protected override void Visit(DsxBpSource node, TContext ctx) => owner.VisitBpSource(node, ctx);
		protected override void BeforeChildren(DsxBpSource node, TContext ctx) => owner.BeforeChildrenBpSource(node, ctx);
		protected override void AfterChildren(DsxBpSource node, TContext ctx) => owner.AfterChildrenBpSource(node, ctx);
		protected override void EnterNode(DsxBpSource node, TContext ctx) => owner.EnterNodeBpSource(node, ctx);
		protected override void ExitNode(DsxBpSource node, TContext ctx) => owner.ExitNodeBpSource(node, ctx);
	}
	#endregion

	#region Comment
	/// <summary>
	/// Comment hooks skip TopLevelElement and forward straight to Compound. An override of a
	/// TopLevelElement hook never sees DsxComment nodes; an override of a Compound hook does.
	/// </summary>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxComment, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitComment(DsxComment node, TContext ctx)
	{
		// One call deep: VisitComment(n, c) goes directly to VisitCompound(n, c).
		VisitCompound(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxComment, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenComment(DsxComment node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxComment, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenComment(DsxComment node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxComment, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeComment(DsxComment node, TContext ctx)
	{
		EnterNodeCompound(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxComment, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeComment(DsxComment node, TContext ctx)
	{
		ExitNodeCompound(node, ctx); 
	}

	/// <summary>
	/// Adapter for DsxComment. Its calls end in the Compound hooks after one forward, not two.
	/// </summary>
	private class CommentDelegate : Zenletia.Common.Tools.AstDelegate<DsxComment, TContext>
	{
		private readonly DsxDelegateProvider<TContext> owner;
		public CommentDelegate(DsxDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) { this.owner = owner; }

		protected override void Visit(DsxComment node, TContext ctx) => owner.VisitComment(node, ctx);
		protected override void BeforeChildren(DsxComment node, TContext ctx) => owner.BeforeChildrenComment(node, ctx);
		protected override void AfterChildren(DsxComment node, TContext ctx) => owner.AfterChildrenComment(node, ctx);
		protected override void EnterNode(DsxComment node, TContext ctx) => owner.EnterNodeComment(node, ctx);
		protected override void ExitNode(DsxComment node, TContext ctx) => owner.ExitNodeComment(node, ctx);
	}
	#endregion

	#region ExecJob
	/// <summary>
	/// ExecJob is one of the eleven kinds routed through TopLevelElement. Its five hooks each call
	/// the TopLevelElement hook of the same phase.
	/// </summary>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxExecJob, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitExecJob(DsxExecJob node, TContext ctx)
	{
		VisitTopLevelElement(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxExecJob, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenExecJob(DsxExecJob node, TContext ctx)
	{
		BeforeChildrenTopLevelElement(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxExecJob, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenExecJob(DsxExecJob node, TContext ctx)
	{
		AfterChildrenTopLevelElement(node, ctx); 
	}

	/// <summary>
	/// Example: to act on every top-level element on entry but skip ExecJob, override
	/// EnterNodeExecJob without calling base and put the shared work in EnterNodeTopLevelElement.
	/// </summary>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxExecJob, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeExecJob(DsxExecJob node, TContext ctx)
	{
		EnterNodeTopLevelElement(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxExecJob, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeExecJob(DsxExecJob node, TContext ctx)
	{
		ExitNodeTopLevelElement(node, ctx); 
	}

	/// <summary>
	/// Binds DsxExecJob callbacks to the ExecJob hooks; created for TypeCode.DsxExecJob.
	/// </summary>
	private class ExecJobDelegate : Zenletia.Common.Tools.AstDelegate<DsxExecJob, TContext>
	{
		private readonly DsxDelegateProvider<TContext> owner;
		public ExecJobDelegate(DsxDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) { this.owner = owner; }

		protected override void Visit(DsxExecJob node, TContext ctx) => owner.VisitExecJob(node, ctx);
		protected override void BeforeChildren(DsxExecJob node, TContext ctx) => owner.BeforeChildrenExecJob(node, ctx);
		protected override void AfterChildren(DsxExecJob node, TContext ctx) => owner.AfterChildrenExecJob(node, ctx);
		protected override void EnterNode(DsxExecJob node, TContext ctx) => owner.EnterNodeExecJob(node, ctx);
		protected override void ExitNode(DsxExecJob node, TContext ctx) => owner.ExitNodeExecJob(node, ctx);
	}
	#endregion

	#region Header
	/// <summary>
	/// Header hooks share the top-level chain. Overriding only a Header hook leaves the
	/// TopLevelElement and Compound defaults running for other kinds.
	/// </summary>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxHeader, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitHeader(DsxHeader node, TContext ctx)
	{
		VisitTopLevelElement(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxHeader, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenHeader(DsxHeader node, TContext ctx)
	{
		BeforeChildrenTopLevelElement(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxHeader, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenHeader(DsxHeader node, TContext ctx)
	{
		AfterChildrenTopLevelElement(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxHeader, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeHeader(DsxHeader node, TContext ctx)
	{
		EnterNodeTopLevelElement(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxHeader, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeHeader(DsxHeader node, TContext ctx)
	{
		ExitNodeTopLevelElement(node, ctx); 
	}

	/// <summary>
	/// Adapter for DsxHeader nodes. Like every adapter here, it keeps no state besides the owner
	/// reference.
	/// </summary>
	private class HeaderDelegate : Zenletia.Common.Tools.AstDelegate<DsxHeader, TContext>
	{
		private readonly DsxDelegateProvider<TContext> owner;
		public HeaderDelegate(DsxDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) { this.owner = owner; }

		protected override void Visit(DsxHeader node, TContext ctx) => owner.VisitHeader(node, ctx);
		protected override void BeforeChildren(DsxHeader node, TContext ctx) => owner.BeforeChildrenHeader(node, ctx);
		protected override void AfterChildren(DsxHeader node, TContext ctx) => owner.AfterChildrenHeader(node, ctx);
		protected override void EnterNode(DsxHeader node, TContext ctx) => owner.EnterNodeHeader(node, ctx);
		protected override void ExitNode(DsxHeader node, TContext ctx) => owner.ExitNodeHeader(node, ctx);
	}
	#endregion

	#region Job
	/// <summary>
	/// Job hooks go through TopLevelElement to Compound. Trace for the enter phase: EnterNodeJob(j,
	/// c), then EnterNodeTopLevelElement(j, c), then EnterNodeCompound(j, c).
	/// </summary>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxJob, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitJob(DsxJob node, TContext ctx)
	{
		VisitTopLevelElement(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxJob, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenJob(DsxJob node, TContext ctx)
	{
		BeforeChildrenTopLevelElement(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxJob, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenJob(DsxJob node, TContext ctx)
	{
		AfterChildrenTopLevelElement(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxJob, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeJob(DsxJob node, TContext ctx)
	{
		EnterNodeTopLevelElement(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxJob, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeJob(DsxJob node, TContext ctx)
	{
		ExitNodeTopLevelElement(node, ctx); 
	}

	/// <summary>
	/// Routes DsxJob callbacks to the Job hooks; CreateDelegate returns it for TypeCode.DsxJob.
	/// </summary>
	private class JobDelegate : Zenletia.Common.Tools.AstDelegate<DsxJob, TContext>
	{
		private readonly DsxDelegateProvider<TContext> owner;
		public JobDelegate(DsxDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) { this.owner = owner; }

		protected override void Visit(DsxJob node, TContext ctx) => owner.VisitJob(node, ctx);
		protected override void BeforeChildren(DsxJob node, TContext ctx) => owner.BeforeChildrenJob(node, ctx);
		protected override void AfterChildren(DsxJob node, TContext ctx) => owner.AfterChildrenJob(node, ctx);
		protected override void EnterNode(DsxJob node, TContext ctx) => owner.EnterNodeJob(node, ctx);
		protected override void ExitNode(DsxJob node, TContext ctx) => owner.ExitNodeJob(node, ctx);
	}
	#endregion

	#region ParameterSets
	/// <summary>
	/// ParameterSets hooks belong to the top-level family and forward each phase to
	/// TopLevelElement.
	/// </summary>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxParameterSets, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitParameterSets(DsxParameterSets node, TContext ctx)
	{
		VisitTopLevelElement(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxParameterSets, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenParameterSets(DsxParameterSets node, TContext ctx)
	{
		BeforeChildrenTopLevelElement(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxParameterSets, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenParameterSets(DsxParameterSets node, TContext ctx)
	{
		AfterChildrenTopLevelElement(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxParameterSets, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeParameterSets(DsxParameterSets node, TContext ctx)
	{
		EnterNodeTopLevelElement(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxParameterSets, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeParameterSets(DsxParameterSets node, TContext ctx)
	{
		ExitNodeTopLevelElement(node, ctx); 
	}

	/// <summary>
	/// Adapter pairing DsxParameterSets with its five hooks.
	/// </summary>
	private class ParameterSetsDelegate : Zenletia.Common.Tools.AstDelegate<DsxParameterSets, TContext>
	{
		private readonly DsxDelegateProvider<TContext> owner;
		public ParameterSetsDelegate(DsxDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) { this.owner = owner; }

		protected override void Visit(DsxParameterSets node, TContext ctx) => owner.VisitParameterSets(node, ctx);
		protected override void BeforeChildren(DsxParameterSets node, TContext ctx) => owner.BeforeChildrenParameterSets(node, ctx);
		protected override void AfterChildren(DsxParameterSets node, TContext ctx) => owner.AfterChildrenParameterSets(node, ctx);
		protected override void EnterNode(DsxParameterSets node, TContext ctx) => owner.EnterNodeParameterSets(node, ctx);
		protected override void ExitNode(DsxParameterSets node, TContext ctx) => owner.ExitNodeParameterSets(node, ctx);
	}
	#endregion

	#region Property
	/// <summary>
	/// Property hooks go directly to Compound, like Comment, Record, SubRecord, TerminatorBlock and
	/// Unit. A TopLevelElement override therefore does not see properties.
	/// </summary>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxProperty, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitProperty(DsxProperty node, TContext ctx)
	{
		// A subclass that handles DsxProperty specially can skip base here so that its
		// VisitCompound override is not also applied to properties.
		VisitCompound(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxProperty, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenProperty(DsxProperty node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxProperty, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenProperty(DsxProperty node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxProperty, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeProperty(DsxProperty node, TContext ctx)
	{
		EnterNodeCompound(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxProperty, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeProperty(DsxProperty node, TContext ctx)
	{
		ExitNodeCompound(node, ctx); 
	}

	/// <summary>
	/// Adapter for DsxProperty. Its five forwards end in the Compound hooks after one step.
	/// </summary>
	private class PropertyDelegate : Zenletia.Common.Tools.AstDelegate<DsxProperty, TContext>
	{
		private readonly DsxDelegateProvider<TContext> owner;
		public PropertyDelegate(DsxDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) { this.owner = owner; }

		protected override void Visit(DsxProperty node, TContext ctx) => owner.VisitProperty(node, ctx);
		protected override void BeforeChildren(DsxProperty node, TContext ctx) => owner.BeforeChildrenProperty(node, ctx);
		protected override void AfterChildren(DsxProperty node, TContext ctx) => owner.AfterChildrenProperty(node, ctx);
		protected override void EnterNode(DsxProperty node, TContext ctx) => owner.EnterNodeProperty(node, ctx);
		protected override void ExitNode(DsxProperty node, TContext ctx) => owner.ExitNodeProperty(node, ctx);
	}
	#endregion

	#region Record
	/// <summary>
	/// Record hooks forward straight to Compound for every phase.
	/// </summary>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxRecord, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitRecord(DsxRecord node, TContext ctx)
	{
		VisitCompound(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxRecord, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenRecord(DsxRecord node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx); 
	}

	/// <summary>
	/// Trace: AfterChildrenRecord(r, c) calls AfterChildrenCompound(r, c) and nothing else.
	/// </summary>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxRecord, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenRecord(DsxRecord node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxRecord, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeRecord(DsxRecord node, TContext ctx)
	{
		EnterNodeCompound(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxRecord, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeRecord(DsxRecord node, TContext ctx)
	{
		ExitNodeCompound(node, ctx); 
	}

	/// <summary>
	/// Routes DsxRecord callbacks to the Record hooks; created for TypeCode.DsxRecord.
	/// </summary>
	private class RecordDelegate : Zenletia.Common.Tools.AstDelegate<DsxRecord, TContext>
	{
		private readonly DsxDelegateProvider<TContext> owner;
		public RecordDelegate(DsxDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) { this.owner = owner; }

		protected override void Visit(DsxRecord node, TContext ctx) => owner.VisitRecord(node, ctx);
		protected override void BeforeChildren(DsxRecord node, TContext ctx) => owner.BeforeChildrenRecord(node, ctx);
		protected override void AfterChildren(DsxRecord node, TContext ctx) => owner.AfterChildrenRecord(node, ctx);
		protected override void EnterNode(DsxRecord node, TContext ctx) => owner.EnterNodeRecord(node, ctx);
		protected override void ExitNode(DsxRecord node, TContext ctx) => owner.ExitNodeRecord(node, ctx);
	}
	#endregion

	#region Routines
	/// <summary>
	/// Routines hooks join the top-level chain: TopLevelElement first, then Compound.
	/// </summary>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxRoutines, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitRoutines(DsxRoutines node, TContext ctx)
	{
		VisitTopLevelElement(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxRoutines, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenRoutines(DsxRoutines node, TContext ctx)
	{
		BeforeChildrenTopLevelElement(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxRoutines, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenRoutines(DsxRoutines node, TContext ctx)
	{
		AfterChildrenTopLevelElement(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxRoutines, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeRoutines(DsxRoutines node, TContext ctx)
	{
		EnterNodeTopLevelElement(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxRoutines, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeRoutines(DsxRoutines node, TContext ctx)
	{
		ExitNodeTopLevelElement(node, ctx); 
	}

	/// <summary>
	/// Adapter for DsxRoutines nodes, created fresh by each CreateDelegate call for that type code.
	/// </summary>
	private class RoutinesDelegate : Zenletia.Common.Tools.AstDelegate<DsxRoutines, TContext>
	{
		private readonly DsxDelegateProvider<TContext> owner;
		public RoutinesDelegate(DsxDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) { this.owner = owner; }

		protected override void Visit(DsxRoutines node, TContext ctx) => owner.VisitRoutines(node, ctx);
		protected override void BeforeChildren(DsxRoutines node, TContext ctx) => owner.BeforeChildrenRoutines(node, ctx);
		protected override void AfterChildren(DsxRoutines node, TContext ctx) => owner.AfterChildrenRoutines(node, ctx);
		protected override void EnterNode(DsxRoutines node, TContext ctx) => owner.EnterNodeRoutines(node, ctx);
		protected override void ExitNode(DsxRoutines node, TContext ctx) => owner.ExitNodeRoutines(node, ctx);
	}
	#endregion

	#region Script
	/// <summary>
	/// Script hooks forward through TopLevelElement, so scripts are handled by the same broad
	/// overrides as jobs and headers unless a Script hook is overridden.
	/// </summary>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxScript, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitScript(DsxScript node, TContext ctx)
	{
		VisitTopLevelElement(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxScript, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenScript(DsxScript node, TContext ctx)
	{
		BeforeChildrenTopLevelElement(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxScript, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenScript(DsxScript node, TContext ctx)
	{
		AfterChildrenTopLevelElement(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxScript, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeScript(DsxScript node, TContext ctx)
	{
		EnterNodeTopLevelElement(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxScript, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeScript(DsxScript node, TContext ctx)
	{
		ExitNodeTopLevelElement(node, ctx); 
	}

	/// <summary>
	/// Binds DsxScript callbacks to the Script hooks.
	/// </summary>
	private class ScriptDelegate : Zenletia.Common.Tools.AstDelegate<DsxScript, TContext>
	{
		private readonly DsxDelegateProvider<TContext> owner;
		public ScriptDelegate(DsxDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) { this.owner = owner; }

		protected override void Visit(DsxScript node, TContext ctx) => owner.VisitScript(node, ctx);
		protected override void BeforeChildren(DsxScript node, TContext ctx) => owner.BeforeChildrenScript(node, ctx);
		protected override void AfterChildren(DsxScript node, TContext ctx) => owner.AfterChildrenScript(node, ctx);
		protected override void EnterNode(DsxScript node, TContext ctx) => owner.EnterNodeScript(node, ctx);
		protected override void ExitNode(DsxScript node, TContext ctx) => owner.ExitNodeScript(node, ctx);
	}
	#endregion

	#region SharedContainer
	/// <summary>
	/// SharedContainer hooks use the top-level chain like the other container-level kinds.
	/// </summary>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxSharedContainer, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitSharedContainer(DsxSharedContainer node, TContext ctx)
	{
		VisitTopLevelElement(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxSharedContainer, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenSharedContainer(DsxSharedContainer node, TContext ctx)
	{
		BeforeChildrenTopLevelElement(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxSharedContainer, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenSharedContainer(DsxSharedContainer node, TContext ctx)
	{
		AfterChildrenTopLevelElement(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxSharedContainer, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeSharedContainer(DsxSharedContainer node, TContext ctx)
	{
		EnterNodeTopLevelElement(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxSharedContainer, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeSharedContainer(DsxSharedContainer node, TContext ctx)
	{
		ExitNodeTopLevelElement(node, ctx); 
	}

	/// <summary>
	/// Adapter for DsxSharedContainer; CreateDelegate pairs it with TypeCode.DsxSharedContainer.
	/// </summary>
	private class SharedContainerDelegate : Zenletia.Common.Tools.AstDelegate<DsxSharedContainer, TContext>
	{
		private readonly DsxDelegateProvider<TContext> owner;
		public SharedContainerDelegate(DsxDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) { this.owner = owner; }

		protected override void Visit(DsxSharedContainer node, TContext ctx) => owner.VisitSharedContainer(node, ctx);
		protected override void BeforeChildren(DsxSharedContainer node, TContext ctx) => owner.BeforeChildrenSharedContainer(node, ctx);
		protected override void AfterChildren(DsxSharedContainer node, TContext ctx) => owner.AfterChildrenSharedContainer(node, ctx);
		protected override void EnterNode(DsxSharedContainer node, TContext ctx) => owner.EnterNodeSharedContainer(node, ctx);
		protected override void ExitNode(DsxSharedContainer node, TContext ctx) => owner.ExitNodeSharedContainer(node, ctx);
	}
	#endregion

	#region StageTypes
	/// <summary>
	/// StageTypes hooks forward to TopLevelElement for each of the five phases.
	/// </summary>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxStageTypes, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitStageTypes(DsxStageTypes node, TContext ctx)
	{
		VisitTopLevelElement(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxStageTypes, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenStageTypes(DsxStageTypes node, TContext ctx)
	{
		BeforeChildrenTopLevelElement(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxStageTypes, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenStageTypes(DsxStageTypes node, TContext ctx)
	{
		AfterChildrenTopLevelElement(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxStageTypes, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeStageTypes(DsxStageTypes node, TContext ctx)
	{
		EnterNodeTopLevelElement(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxStageTypes, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeStageTypes(DsxStageTypes node, TContext ctx)
	{
		ExitNodeTopLevelElement(node, ctx); 
	}

	/// <summary>
	/// Routes DsxStageTypes callbacks to the StageTypes hooks.
	/// </summary>
	private class StageTypesDelegate : Zenletia.Common.Tools.AstDelegate<DsxStageTypes, TContext>
	{
		private readonly DsxDelegateProvider<TContext> owner;
		public StageTypesDelegate(DsxDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) { this.owner = owner; }

		protected override void Visit(DsxStageTypes node, TContext ctx) => owner.VisitStageTypes(node, ctx);
		protected override void BeforeChildren(DsxStageTypes node, TContext ctx) => owner.BeforeChildrenStageTypes(node, ctx);
		protected override void AfterChildren(DsxStageTypes node, TContext ctx) => owner.AfterChildrenStageTypes(node, ctx);
		protected override void EnterNode(DsxStageTypes node, TContext ctx) => owner.EnterNodeStageTypes(node, ctx);
		protected override void ExitNode(DsxStageTypes node, TContext ctx) => owner.ExitNodeStageTypes(node, ctx);
	}
	#endregion

	#region SubRecord
	/// <summary>
	/// SubRecord hooks go straight to Compound, the same as Record. Overriding a Record hook does
	/// not cover sub-records, because neither forwards to the other.
	/// </summary>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxSubRecord, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitSubRecord(DsxSubRecord node, TContext ctx)
	{
		// Example: to handle records and sub-records alike, put the shared work in VisitCompound
		// or override both VisitRecord and VisitSubRecord.
		VisitCompound(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxSubRecord, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenSubRecord(DsxSubRecord node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxSubRecord, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenSubRecord(DsxSubRecord node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxSubRecord, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeSubRecord(DsxSubRecord node, TContext ctx)
	{
		EnterNodeCompound(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxSubRecord, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeSubRecord(DsxSubRecord node, TContext ctx)
	{
		ExitNodeCompound(node, ctx); 
	}

	/// <summary>
	/// Adapter for DsxSubRecord, returned for TypeCode.DsxSubRecord.
	/// </summary>
	private class SubRecordDelegate : Zenletia.Common.Tools.AstDelegate<DsxSubRecord, TContext>
	{
		private readonly DsxDelegateProvider<TContext> owner;
		public SubRecordDelegate(DsxDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) { this.owner = owner; }

		protected override void Visit(DsxSubRecord node, TContext ctx) => owner.VisitSubRecord(node, ctx);
		protected override void BeforeChildren(DsxSubRecord node, TContext ctx) => owner.BeforeChildrenSubRecord(node, ctx);
		protected override void AfterChildren(DsxSubRecord node, TContext ctx) => owner.AfterChildrenSubRecord(node, ctx);
		protected override void EnterNode(DsxSubRecord node, TContext ctx) => owner.EnterNodeSubRecord(node, ctx);
		protected override void ExitNode(DsxSubRecord node, TContext ctx) => owner.ExitNodeSubRecord(node, ctx);
	}
	#endregion

	#region TableDefs
	/// <summary>
	/// TableDefs hooks are the last top-level kind in this class. They forward to TopLevelElement
	/// and then to Compound.
	/// </summary>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxTableDefs, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitTableDefs(DsxTableDefs node, TContext ctx)
	{
		VisitTopLevelElement(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxTableDefs, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenTableDefs(DsxTableDefs node, TContext ctx)
	{
		BeforeChildrenTopLevelElement(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxTableDefs, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenTableDefs(DsxTableDefs node, TContext ctx)
	{
		AfterChildrenTopLevelElement(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxTableDefs, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeTableDefs(DsxTableDefs node, TContext ctx)
	{
		EnterNodeTopLevelElement(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxTableDefs, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeTableDefs(DsxTableDefs node, TContext ctx)
	{
		ExitNodeTopLevelElement(node, ctx); 
	}

	/// <summary>
	/// Binds DsxTableDefs callbacks to the TableDefs hooks.
	/// </summary>
	private class TableDefsDelegate : Zenletia.Common.Tools.AstDelegate<DsxTableDefs, TContext>
	{
		private readonly DsxDelegateProvider<TContext> owner;
		public TableDefsDelegate(DsxDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) { this.owner = owner; }

		protected override void Visit(DsxTableDefs node, TContext ctx) => owner.VisitTableDefs(node, ctx);
		protected override void BeforeChildren(DsxTableDefs node, TContext ctx) => owner.BeforeChildrenTableDefs(node, ctx);
		protected override void AfterChildren(DsxTableDefs node, TContext ctx) => owner.AfterChildrenTableDefs(node, ctx);
		protected override void EnterNode(DsxTableDefs node, TContext ctx) => owner.EnterNodeTableDefs(node, ctx);
		protected override void ExitNode(DsxTableDefs node, TContext ctx) => owner.ExitNodeTableDefs(node, ctx);
	}
	#endregion

	#region TerminatorBlock
	/// <summary>
	/// TerminatorBlock hooks forward directly to Compound, outside the top-level chain.
	/// </summary>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxTerminatorBlock, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitTerminatorBlock(DsxTerminatorBlock node, TContext ctx)
	{
		VisitCompound(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxTerminatorBlock, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenTerminatorBlock(DsxTerminatorBlock node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxTerminatorBlock, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenTerminatorBlock(DsxTerminatorBlock node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxTerminatorBlock, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeTerminatorBlock(DsxTerminatorBlock node, TContext ctx)
	{
		EnterNodeCompound(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxTerminatorBlock, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeTerminatorBlock(DsxTerminatorBlock node, TContext ctx)
	{
		ExitNodeCompound(node, ctx); 
	}

	/// <summary>
	/// Adapter for DsxTerminatorBlock; its overrides end in Compound after one forward.
	/// </summary>
	private class TerminatorBlockDelegate : Zenletia.Common.Tools.AstDelegate<DsxTerminatorBlock, TContext>
	{
		private readonly DsxDelegateProvider<TContext> owner;
		public TerminatorBlockDelegate(DsxDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) { this.owner = owner; }

		protected override void Visit(DsxTerminatorBlock node, TContext ctx) => owner.VisitTerminatorBlock(node, ctx);
		protected override void BeforeChildren(DsxTerminatorBlock node, TContext ctx) => owner.BeforeChildrenTerminatorBlock(node, ctx);
		protected override void AfterChildren(DsxTerminatorBlock node, TContext ctx) => owner.AfterChildrenTerminatorBlock(node, ctx);
		protected override void EnterNode(DsxTerminatorBlock node, TContext ctx) => owner.EnterNodeTerminatorBlock(node, ctx);
		protected override void ExitNode(DsxTerminatorBlock node, TContext ctx) => owner.ExitNodeTerminatorBlock(node, ctx);
	}
	#endregion

	#region Unit
	/// <summary>
	/// Unit hooks forward directly to Compound for every phase.
	/// </summary>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxUnit, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitUnit(DsxUnit node, TContext ctx)
	{
		// Trace: VisitUnit(u, c) calls VisitCompound(u, c), which is empty unless overridden.
		VisitCompound(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxUnit, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenUnit(DsxUnit node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxUnit, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenUnit(DsxUnit node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxUnit, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeUnit(DsxUnit node, TContext ctx)
	{
		EnterNodeCompound(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxUnit, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeUnit(DsxUnit node, TContext ctx)
	{
		ExitNodeCompound(node, ctx); 
	}

	/// <summary>
	/// Adapter for DsxUnit, the last of the 21 adapters that CreateDelegate can return.
	/// </summary>
	private class UnitDelegate : Zenletia.Common.Tools.AstDelegate<DsxUnit, TContext>
	{
		private readonly DsxDelegateProvider<TContext> owner;
		public UnitDelegate(DsxDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request) { this.owner = owner; }

		protected override void Visit(DsxUnit node, TContext ctx) => owner.VisitUnit(node, ctx);
		protected override void BeforeChildren(DsxUnit node, TContext ctx) => owner.BeforeChildrenUnit(node, ctx);
		protected override void AfterChildren(DsxUnit node, TContext ctx) => owner.AfterChildrenUnit(node, ctx);
		protected override void EnterNode(DsxUnit node, TContext ctx) => owner.EnterNodeUnit(node, ctx);
		protected override void ExitNode(DsxUnit node, TContext ctx) => owner.ExitNodeUnit(node, ctx);
	}
	#endregion

	#region Atom
	/// <summary>
	/// Atom hooks end the chain for the four leaf kinds and have empty bodies, so a call that
	/// reaches them returns without touching node or ctx. They take DsxAtom, and the forwarding
	/// calls above pass DsxIdent, DsxKeyword, DsxLiteral and DsxPunctuator to them.
	/// </summary>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxAtom, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitAtom(DsxAtom node, TContext ctx)
	{
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxAtom, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenAtom(DsxAtom node, TContext ctx)
	{
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxAtom, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenAtom(DsxAtom node, TContext ctx)
	{
	}

	/// <summary>
	/// Nothing here forwards from Atom to Compound, so no single hook in this class sees both leaf
	/// and non-leaf nodes.
	/// </summary>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxAtom, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeAtom(DsxAtom node, TContext ctx)
	{
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxAtom, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeAtom(DsxAtom node, TContext ctx)
	{
	}
	#endregion

	#region Compound
	/// <summary>
	/// Compound hooks are the final, empty step for seventeen node kinds: six forward here directly
	/// and eleven arrive through TopLevelElement. Overriding one of them is the broadest per-phase
	/// hook this class offers for non-leaf nodes.
	/// </summary>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxCompound, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitCompound(DsxCompound node, TContext ctx)
	{
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxCompound, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenCompound(DsxCompound node, TContext ctx)
	{
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxCompound, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenCompound(DsxCompound node, TContext ctx)
	{
	}

	/// <summary>
	/// An override here runs for every one of those seventeen kinds on entry, unless a more
	/// specific override in the chain does not call base.
	/// </summary>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxCompound, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeCompound(DsxCompound node, TContext ctx)
	{
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxCompound, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeCompound(DsxCompound node, TContext ctx)
	{
	}
	#endregion

	#region TopLevelElement
	/// <summary>
	/// TopLevelElement is the middle layer of the top-level chain: each hook forwards to the
	/// Compound hook of the same phase. Override it to handle the eleven top-level kinds together
	/// while leaving the six direct Compound kinds alone, and call base when Compound handling is
	/// still wanted.
	/// </summary>
	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxTopLevelElement, Zenletia.Common.Visitor.VisitorRequest.Visit)]
	protected virtual void VisitTopLevelElement(DsxTopLevelElement node, TContext ctx)
	{
		// The node is passed on as DsxCompound; context and phase are unchanged.
		VisitCompound(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxTopLevelElement, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenTopLevelElement(DsxTopLevelElement node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxTopLevelElement, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenTopLevelElement(DsxTopLevelElement node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxTopLevelElement, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
	protected virtual void EnterNodeTopLevelElement(DsxTopLevelElement node, TContext ctx)
	{
		EnterNodeCompound(node, ctx); 
	}

	[Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(LanguageExtent.Dsx, TypeCode.DsxTopLevelElement, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
	protected virtual void ExitNodeTopLevelElement(DsxTopLevelElement node, TContext ctx)
	{
		ExitNodeCompound(node, ctx); 
	}
	#endregion

	/// <summary>
	/// Builds the adapter for an extent, an AST type code and a request. For LanguageExtent.Dsx it
	/// returns a new adapter bound to this provider for each of the 21 concrete kinds; nothing is
	/// cached here. Example: (Dsx, DsxJob, EnterNode) yields a JobDelegate whose EnterNode calls
	/// EnterNodeJob, then EnterNodeTopLevelElement, then EnterNodeCompound.
	/// </summary>
	protected override Zenletia.Common.Tools.IAstDelegate<TContext> CreateDelegate(int languageExtent, int astType, Zenletia.Common.Visitor.VisitorRequest request)
	{
		// Any extent other than Dsx skips the switch entirely and falls through to the throw
		// below.
		if (languageExtent == LanguageExtent.Dsx)
		{
			// There is no case for DsxAtom, DsxCompound or DsxTopLevelElement. For those codes, as
			// for any code not listed, the switch ends without returning and the method throws;
			// those hooks are reached only by forwarding from a concrete kind.
			switch(astType)
			{
				// The leaf kinds come first; these four adapters end in the Atom hooks.
				case TypeCode.DsxIdent: return new IdentDelegate(this, request);
				case TypeCode.DsxKeyword: return new KeywordDelegate(this, request);
				case TypeCode.DsxLiteral: return new LiteralDelegate(this, request);
				case TypeCode.DsxPunctuator: return new PunctuatorDelegate(this, request);
				// The BpBinary and BpSource adapters reach the Compound hooks through
				// TopLevelElement.
				case TypeCode.DsxBpBinary: return new BpBinaryDelegate(this, request);
				case TypeCode.DsxBpSource: return new BpSourceDelegate(this, request);
				// Comment goes straight to the Compound hooks, unlike ExecJob, Header and Job on
				// the next lines, which pass through TopLevelElement.
				case TypeCode.DsxComment: return new CommentDelegate(this, request);
				case TypeCode.DsxExecJob: return new ExecJobDelegate(this, request);
				case TypeCode.DsxHeader: return new HeaderDelegate(this, request);
				case TypeCode.DsxJob: return new JobDelegate(this, request);
				case TypeCode.DsxParameterSets: return new ParameterSetsDelegate(this, request);
				// Property and Record adapters forward one step, to Compound.
				case TypeCode.DsxProperty: return new PropertyDelegate(this, request);
				case TypeCode.DsxRecord: return new RecordDelegate(this, request);
				case TypeCode.DsxRoutines: return new RoutinesDelegate(this, request);
				case TypeCode.DsxScript: return new ScriptDelegate(this, request);
				case TypeCode.DsxSharedContainer: return new SharedContainerDelegate(this, request);
				case TypeCode.DsxStageTypes: return new StageTypesDelegate(this, request);
				case TypeCode.DsxSubRecord: return new SubRecordDelegate(this, request);
				case TypeCode.DsxTableDefs: return new TableDefsDelegate(this, request);
				case TypeCode.DsxTerminatorBlock: return new TerminatorBlockDelegate(this, request);
				case TypeCode.DsxUnit: return new UnitDelegate(this, request);
			}
		}
		// Reached for a non-Dsx extent or for a type code without a case. The exception has no
		// message, so callers see only its type.
		throw new InvalidOperationException();
	}
}
