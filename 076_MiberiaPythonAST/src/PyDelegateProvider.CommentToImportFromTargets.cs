/*
 * Supplies overridable hook methods that a visitor can use on a Python syntax tree, one for each
 * pairing of node kind and visitor request: Visit, BeforeChildren, AfterChildren, EnterNode and
 * ExitNode. Each method carries a DelegateRequest attribute naming its node constant and its
 * request. The handlers for a specialised node kind do no work of their own. They pass the node to
 * the same request's handler for a more general kind, so the hooks form chains that end at the
 * empty Compound handlers or at the SmallStat handlers. A subclass that overrides a general
 * handler therefore sees every kind that chains into it, while the Comment handlers chain nowhere.
 */
namespace Miberia.Python.AST
{
	using Zenletia.Common.Visitor;
	using Zenletia.Common.Tools;
	using static Zenletia.Common.Tools.DelegateProviderBase;

	public abstract partial class PyDelegateProvider<TContext> : DelegateProviderBase<TContext>
	{
		/// <summary>
		/// The Comment handlers have empty bodies and do not forward to the Compound handlers, so a
		/// PyComment never reaches an override of VisitCompound or its siblings. To act on
		/// comments, override these five methods directly.
		/// </summary>
		[DelegateRequest(0, PyConstants._Comment, VisitorRequest.Visit)]
		protected virtual void VisitComment( PyComment node, TContext ctx )
		{
		}

		/// <summary>
		/// Each request kind has its own method for each node kind. Overriding only VisitComment
		/// still leaves the BeforeChildren, AfterChildren, EnterNode and ExitNode requests for
		/// comments doing nothing.
		/// </summary>
		[DelegateRequest(0, PyConstants._Comment, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenComment( PyComment node, TContext ctx )
		{
		}

		/// <summary>
		/// Like the other Comment hooks, this one is a leaf: nothing here calls it, and it calls
		/// nothing.
		/// </summary>
		[DelegateRequest(0, PyConstants._Comment, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenComment( PyComment node, TContext ctx )
		{
		}

		[DelegateRequest(0, PyConstants._Comment, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeComment( PyComment node, TContext ctx )
		{
		}

		/// <summary>
		/// The ExitNode request for comments also ends here without forwarding, which keeps comment
		/// handling separate from every Compound-based chain in this class.
		/// </summary>
		[DelegateRequest(0, PyConstants._Comment, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeComment( PyComment node, TContext ctx )
		{
		}

		/// <summary>
		/// The Compound handlers end most forwarding chains in this class. Slice, Slices,
		/// AnnotatedRhs, FuncTypeComment, ElifStat, Params, SlashCommaOrSlash, StarEtc,
		/// TypeComment, TypeCommentSuffix, Stat and ImportFromTargets call straight into them, and
		/// If, Try and With reach them through CompoundStat and Stat. Their empty bodies make a
		/// whole chain a no-op until a subclass overrides some link of it.
		/// </summary>
		[DelegateRequest(0, PyConstants._Compound, VisitorRequest.Visit)]
		protected virtual void VisitCompound( PyCompound node, TContext ctx )
		{
		}

		/// <summary>
		/// Overriding this one method catches the BeforeChildren request for every node kind
		/// chained to Compound. No forwarding handler in this class does any work before or after
		/// its call, so the override receives the same node object the specific hook was given.
		/// </summary>
		[DelegateRequest(0, PyConstants._Compound, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCompound( PyCompound node, TContext ctx )
		{
		}

		[DelegateRequest(0, PyConstants._Compound, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCompound( PyCompound node, TContext ctx )
		{
		}

		/// <summary>
		/// Example: an EnterNode request for a PyIf runs EnterNodeIf, then EnterNodeCompoundStat,
		/// then EnterNodeStat, and then this method. An override here therefore runs for an if
		/// statement after three forwarding calls, provided none of those three is overridden
		/// without calling base.
		/// </summary>
		[DelegateRequest(0, PyConstants._Compound, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCompound( PyCompound node, TContext ctx )
		{
		}

		/// <summary>
		/// ExitNode requests follow the same chains as EnterNode, so a subclass that pairs enter
		/// and exit work at the Compound level sees both ends for the same set of node kinds.
		/// </summary>
		[DelegateRequest(0, PyConstants._Compound, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCompound( PyCompound node, TContext ctx )
		{
		}

		[DelegateRequest(0, PyConstants._Slice, VisitorRequest.Visit)]
		protected virtual void VisitSlice( PySlice node, TContext ctx )
		{
			// Forwarding keeps a slice inside the Compound chain. An override of VisitSlice that
			// does not call base.VisitSlice stops the node from reaching any VisitCompound
			// override.
			VisitCompound( node, ctx );
		}

		[DelegateRequest(0, PyConstants._Slice, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSlice( PySlice node, TContext ctx )
		{
			// A PySlice is passed where a PyCompound is expected, so this call compiles only while
			// PySlice converts to PyCompound. The same holds for every forwarding call below and
			// its target's parameter type.
			BeforeChildrenCompound( node, ctx );
		}

		[DelegateRequest(0, PyConstants._Slice, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSlice( PySlice node, TContext ctx )
		{
			AfterChildrenCompound( node, ctx );
		}

		[DelegateRequest(0, PyConstants._Slice, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSlice( PySlice node, TContext ctx )
		{
			EnterNodeCompound( node, ctx );
		}

		[DelegateRequest(0, PyConstants._Slice, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSlice( PySlice node, TContext ctx )
		{
			ExitNodeCompound( node, ctx );
		}

		[DelegateRequest(0, PyConstants._Slices, VisitorRequest.Visit)]
		protected virtual void VisitSlices( PySlices node, TContext ctx )
		{
			// A Slices node goes directly to Compound with no intermediate layer, the same shape
			// as Slice.
			VisitCompound( node, ctx );
		}

		[DelegateRequest(0, PyConstants._Slices, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSlices( PySlices node, TContext ctx )
		{
			BeforeChildrenCompound( node, ctx );
		}

		[DelegateRequest(0, PyConstants._Slices, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSlices( PySlices node, TContext ctx )
		{
			AfterChildrenCompound( node, ctx );
		}

		[DelegateRequest(0, PyConstants._Slices, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSlices( PySlices node, TContext ctx )
		{
			EnterNodeCompound( node, ctx );
		}

		[DelegateRequest(0, PyConstants._Slices, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSlices( PySlices node, TContext ctx )
		{
			ExitNodeCompound( node, ctx );
		}

		[DelegateRequest(0, PyConstants._AnnotatedRhs, VisitorRequest.Visit)]
		protected virtual void VisitAnnotatedRhs( PyAnnotatedRhs node, TContext ctx )
		{
			// AnnotatedRhs forwards straight to Compound, so no Stat or CompoundStat override ever
			// sees it.
			VisitCompound( node, ctx );
		}

		[DelegateRequest(0, PyConstants._AnnotatedRhs, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAnnotatedRhs( PyAnnotatedRhs node, TContext ctx )
		{
			BeforeChildrenCompound( node, ctx );
		}

		[DelegateRequest(0, PyConstants._AnnotatedRhs, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAnnotatedRhs( PyAnnotatedRhs node, TContext ctx )
		{
			AfterChildrenCompound( node, ctx );
		}

		[DelegateRequest(0, PyConstants._AnnotatedRhs, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAnnotatedRhs( PyAnnotatedRhs node, TContext ctx )
		{
			EnterNodeCompound( node, ctx );
		}

		[DelegateRequest(0, PyConstants._AnnotatedRhs, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAnnotatedRhs( PyAnnotatedRhs node, TContext ctx )
		{
			ExitNodeCompound( node, ctx );
		}

		[DelegateRequest(0, PyConstants._FuncTypeComment, VisitorRequest.Visit)]
		protected virtual void VisitFuncTypeComment( PyFuncTypeComment node, TContext ctx )
		{
			// FuncTypeComment joins the Compound chain, unlike the Comment handlers. Despite the
			// similar names, a comment override does not see these nodes, and a Compound override
			// does.
			VisitCompound( node, ctx );
		}

		[DelegateRequest(0, PyConstants._FuncTypeComment, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenFuncTypeComment( PyFuncTypeComment node, TContext ctx )
		{
			BeforeChildrenCompound( node, ctx );
		}

		[DelegateRequest(0, PyConstants._FuncTypeComment, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenFuncTypeComment( PyFuncTypeComment node, TContext ctx )
		{
			AfterChildrenCompound( node, ctx );
		}

		[DelegateRequest(0, PyConstants._FuncTypeComment, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeFuncTypeComment( PyFuncTypeComment node, TContext ctx )
		{
			EnterNodeCompound( node, ctx );
		}

		[DelegateRequest(0, PyConstants._FuncTypeComment, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeFuncTypeComment( PyFuncTypeComment node, TContext ctx )
		{
			ExitNodeCompound( node, ctx );
		}

		[DelegateRequest(0, PyConstants._ElifStat, VisitorRequest.Visit)]
		protected virtual void VisitElifStat( PyElifStat node, TContext ctx )
		{
			// ElifStat forwards directly to Compound, not through CompoundStat or Stat. Overrides
			// at those two levels therefore see an If node but not its elif clauses.
			VisitCompound( node, ctx );
		}

		[DelegateRequest(0, PyConstants._ElifStat, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenElifStat( PyElifStat node, TContext ctx )
		{
			BeforeChildrenCompound( node, ctx );
		}

		[DelegateRequest(0, PyConstants._ElifStat, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenElifStat( PyElifStat node, TContext ctx )
		{
			AfterChildrenCompound( node, ctx );
		}

		[DelegateRequest(0, PyConstants._ElifStat, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeElifStat( PyElifStat node, TContext ctx )
		{
			EnterNodeCompound( node, ctx );
		}

		[DelegateRequest(0, PyConstants._ElifStat, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeElifStat( PyElifStat node, TContext ctx )
		{
			ExitNodeCompound( node, ctx );
		}

		[DelegateRequest(0, PyConstants._If, VisitorRequest.Visit)]
		protected virtual void VisitIf( PyIf node, TContext ctx )
		{
			// If forwards to CompoundStat rather than Compound, which adds two intermediate layers
			// where overrides of VisitCompoundStat or VisitStat also run before VisitCompound.
			VisitCompoundStat( node, ctx );
		}

		[DelegateRequest(0, PyConstants._If, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenIf( PyIf node, TContext ctx )
		{
			BeforeChildrenCompoundStat( node, ctx );
		}

		[DelegateRequest(0, PyConstants._If, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenIf( PyIf node, TContext ctx )
		{
			AfterChildrenCompoundStat( node, ctx );
		}

		[DelegateRequest(0, PyConstants._If, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeIf( PyIf node, TContext ctx )
		{
			EnterNodeCompoundStat( node, ctx );
		}

		[DelegateRequest(0, PyConstants._If, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeIf( PyIf node, TContext ctx )
		{
			ExitNodeCompoundStat( node, ctx );
		}

		[DelegateRequest(0, PyConstants._CompoundStat, VisitorRequest.Visit)]
		protected virtual void VisitCompoundStat( PyCompoundStat node, TContext ctx )
		{
			// CompoundStat adds one hop to Stat, so the full chain for If, Try and With is:
			// specific kind, then CompoundStat, then Stat, then Compound. Each layer can be
			// overridden to handle every kind beneath it.
			VisitStat( node, ctx );
		}

		[DelegateRequest(0, PyConstants._CompoundStat, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCompoundStat( PyCompoundStat node, TContext ctx )
		{
			// Overriding BeforeChildrenCompoundStat without calling base cuts off the Stat and
			// Compound BeforeChildren hooks for If, Try and With together.
			BeforeChildrenStat( node, ctx );
		}

		[DelegateRequest(0, PyConstants._CompoundStat, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCompoundStat( PyCompoundStat node, TContext ctx )
		{
			AfterChildrenStat( node, ctx );
		}

		[DelegateRequest(0, PyConstants._CompoundStat, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCompoundStat( PyCompoundStat node, TContext ctx )
		{
			EnterNodeStat( node, ctx );
		}

		[DelegateRequest(0, PyConstants._CompoundStat, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCompoundStat( PyCompoundStat node, TContext ctx )
		{
			ExitNodeStat( node, ctx );
		}

		[DelegateRequest(0, PyConstants._Try, VisitorRequest.Visit)]
		protected virtual void VisitTry( PyTry node, TContext ctx )
		{
			// Try shares the If path through CompoundStat, so one CompoundStat override handles
			// both statement kinds alike.
			VisitCompoundStat( node, ctx );
		}

		[DelegateRequest(0, PyConstants._Try, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenTry( PyTry node, TContext ctx )
		{
			BeforeChildrenCompoundStat( node, ctx );
		}

		[DelegateRequest(0, PyConstants._Try, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenTry( PyTry node, TContext ctx )
		{
			AfterChildrenCompoundStat( node, ctx );
		}

		[DelegateRequest(0, PyConstants._Try, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeTry( PyTry node, TContext ctx )
		{
			EnterNodeCompoundStat( node, ctx );
		}

		[DelegateRequest(0, PyConstants._Try, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeTry( PyTry node, TContext ctx )
		{
			ExitNodeCompoundStat( node, ctx );
		}

		[DelegateRequest(0, PyConstants._With, VisitorRequest.Visit)]
		protected virtual void VisitWith( PyWith node, TContext ctx )
		{
			// With also joins the CompoundStat chain, the third of the three kinds that route
			// through it.
			VisitCompoundStat( node, ctx );
		}

		[DelegateRequest(0, PyConstants._With, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenWith( PyWith node, TContext ctx )
		{
			BeforeChildrenCompoundStat( node, ctx );
		}

		[DelegateRequest(0, PyConstants._With, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenWith( PyWith node, TContext ctx )
		{
			AfterChildrenCompoundStat( node, ctx );
		}

		[DelegateRequest(0, PyConstants._With, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeWith( PyWith node, TContext ctx )
		{
			EnterNodeCompoundStat( node, ctx );
		}

		[DelegateRequest(0, PyConstants._With, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeWith( PyWith node, TContext ctx )
		{
			ExitNodeCompoundStat( node, ctx );
		}

		[DelegateRequest(0, PyConstants._Params, VisitorRequest.Visit)]
		protected virtual void VisitParams( PyParams node, TContext ctx )
		{
			// Params goes straight to Compound, like the other parameter-list pieces
			// SlashCommaOrSlash and StarEtc.
			VisitCompound( node, ctx );
		}

		[DelegateRequest(0, PyConstants._Params, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenParams( PyParams node, TContext ctx )
		{
			BeforeChildrenCompound( node, ctx );
		}

		[DelegateRequest(0, PyConstants._Params, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenParams( PyParams node, TContext ctx )
		{
			AfterChildrenCompound( node, ctx );
		}

		[DelegateRequest(0, PyConstants._Params, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeParams( PyParams node, TContext ctx )
		{
			EnterNodeCompound( node, ctx );
		}

		[DelegateRequest(0, PyConstants._Params, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeParams( PyParams node, TContext ctx )
		{
			ExitNodeCompound( node, ctx );
		}

		[DelegateRequest(0, PyConstants._SlashCommaOrSlash, VisitorRequest.Visit)]
		protected virtual void VisitSlashCommaOrSlash( PySlashCommaOrSlash node, TContext ctx )
		{
			// SlashCommaOrSlash forwards to Compound with no intermediate layer.
			VisitCompound( node, ctx );
		}

		[DelegateRequest(0, PyConstants._SlashCommaOrSlash, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSlashCommaOrSlash( PySlashCommaOrSlash node, TContext ctx )
		{
			BeforeChildrenCompound( node, ctx );
		}

		[DelegateRequest(0, PyConstants._SlashCommaOrSlash, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSlashCommaOrSlash( PySlashCommaOrSlash node, TContext ctx )
		{
			AfterChildrenCompound( node, ctx );
		}

		[DelegateRequest(0, PyConstants._SlashCommaOrSlash, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSlashCommaOrSlash( PySlashCommaOrSlash node, TContext ctx )
		{
			EnterNodeCompound( node, ctx );
		}

		[DelegateRequest(0, PyConstants._SlashCommaOrSlash, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSlashCommaOrSlash( PySlashCommaOrSlash node, TContext ctx )
		{
			ExitNodeCompound( node, ctx );
		}

		[DelegateRequest(0, PyConstants._StarEtc, VisitorRequest.Visit)]
		protected virtual void VisitStarEtc( PyStarEtc node, TContext ctx )
		{
			// StarEtc forwards to Compound, so a Compound override sees it alongside Params.
			VisitCompound( node, ctx );
		}

		[DelegateRequest(0, PyConstants._StarEtc, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenStarEtc( PyStarEtc node, TContext ctx )
		{
			BeforeChildrenCompound( node, ctx );
		}

		[DelegateRequest(0, PyConstants._StarEtc, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenStarEtc( PyStarEtc node, TContext ctx )
		{
			AfterChildrenCompound( node, ctx );
		}

		[DelegateRequest(0, PyConstants._StarEtc, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeStarEtc( PyStarEtc node, TContext ctx )
		{
			EnterNodeCompound( node, ctx );
		}

		[DelegateRequest(0, PyConstants._StarEtc, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeStarEtc( PyStarEtc node, TContext ctx )
		{
			ExitNodeCompound( node, ctx );
		}

		[DelegateRequest(0, PyConstants._TypeComment, VisitorRequest.Visit)]
		protected virtual void VisitTypeComment( PyTypeComment node, TContext ctx )
		{
			// TypeComment belongs to the Compound chain and not the Comment hooks, so
			// comment-specific overrides do not run for it.
			VisitCompound( node, ctx );
		}

		[DelegateRequest(0, PyConstants._TypeComment, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenTypeComment( PyTypeComment node, TContext ctx )
		{
			BeforeChildrenCompound( node, ctx );
		}

		[DelegateRequest(0, PyConstants._TypeComment, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenTypeComment( PyTypeComment node, TContext ctx )
		{
			AfterChildrenCompound( node, ctx );
		}

		[DelegateRequest(0, PyConstants._TypeComment, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeTypeComment( PyTypeComment node, TContext ctx )
		{
			EnterNodeCompound( node, ctx );
		}

		[DelegateRequest(0, PyConstants._TypeComment, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeTypeComment( PyTypeComment node, TContext ctx )
		{
			ExitNodeCompound( node, ctx );
		}

		[DelegateRequest(0, PyConstants._TypeCommentSuffix, VisitorRequest.Visit)]
		protected virtual void VisitTypeCommentSuffix( PyTypeCommentSuffix node, TContext ctx )
		{
			// TypeCommentSuffix is handled separately from TypeComment. Each forwards to Compound
			// on its own, and overriding VisitTypeComment does not affect suffix nodes.
			VisitCompound( node, ctx );
		}

		[DelegateRequest(0, PyConstants._TypeCommentSuffix, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenTypeCommentSuffix( PyTypeCommentSuffix node, TContext ctx )
		{
			BeforeChildrenCompound( node, ctx );
		}

		[DelegateRequest(0, PyConstants._TypeCommentSuffix, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenTypeCommentSuffix( PyTypeCommentSuffix node, TContext ctx )
		{
			AfterChildrenCompound( node, ctx );
		}

		[DelegateRequest(0, PyConstants._TypeCommentSuffix, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeTypeCommentSuffix( PyTypeCommentSuffix node, TContext ctx )
		{
			EnterNodeCompound( node, ctx );
		}

		[DelegateRequest(0, PyConstants._TypeCommentSuffix, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeTypeCommentSuffix( PyTypeCommentSuffix node, TContext ctx )
		{
			ExitNodeCompound( node, ctx );
		}

		[DelegateRequest(0, PyConstants._Stat, VisitorRequest.Visit)]
		protected virtual void VisitStat( PyStat node, TContext ctx )
		{
			// Stat sits between CompoundStat and Compound. Its overrides run for If, Try and With
			// after their CompoundStat hooks, and for Stat nodes visited directly.
			VisitCompound( node, ctx );
		}

		[DelegateRequest(0, PyConstants._Stat, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenStat( PyStat node, TContext ctx )
		{
			BeforeChildrenCompound( node, ctx );
		}

		[DelegateRequest(0, PyConstants._Stat, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenStat( PyStat node, TContext ctx )
		{
			AfterChildrenCompound( node, ctx );
		}

		[DelegateRequest(0, PyConstants._Stat, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeStat( PyStat node, TContext ctx )
		{
			EnterNodeCompound( node, ctx );
		}

		[DelegateRequest(0, PyConstants._Stat, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeStat( PyStat node, TContext ctx )
		{
			ExitNodeCompound( node, ctx );
		}

		[DelegateRequest(0, PyConstants._Assignment, VisitorRequest.Visit)]
		protected virtual void VisitAssignment( PyAssignment node, TContext ctx )
		{
			// Assignment leaves the Compound chain here and forwards to the SmallStat handlers
			// instead. A VisitCompound override sees assignments only if the SmallStat chain
			// reaches it.
			VisitSmallStat( node, ctx );
		}

		[DelegateRequest(0, PyConstants._Assignment, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAssignment( PyAssignment node, TContext ctx )
		{
			BeforeChildrenSmallStat( node, ctx );
		}

		[DelegateRequest(0, PyConstants._Assignment, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAssignment( PyAssignment node, TContext ctx )
		{
			AfterChildrenSmallStat( node, ctx );
		}

		[DelegateRequest(0, PyConstants._Assignment, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAssignment( PyAssignment node, TContext ctx )
		{
			EnterNodeSmallStat( node, ctx );
		}

		[DelegateRequest(0, PyConstants._Assignment, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAssignment( PyAssignment node, TContext ctx )
		{
			ExitNodeSmallStat( node, ctx );
		}

		[DelegateRequest(0, PyConstants._Import, VisitorRequest.Visit)]
		protected virtual void VisitImport( PyImport node, TContext ctx )
		{
			// Import also forwards to SmallStat and shares that branch with Assignment.
			VisitSmallStat( node, ctx );
		}

		[DelegateRequest(0, PyConstants._Import, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenImport( PyImport node, TContext ctx )
		{
			BeforeChildrenSmallStat( node, ctx );
		}

		[DelegateRequest(0, PyConstants._Import, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenImport( PyImport node, TContext ctx )
		{
			AfterChildrenSmallStat( node, ctx );
		}

		[DelegateRequest(0, PyConstants._Import, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeImport( PyImport node, TContext ctx )
		{
			EnterNodeSmallStat( node, ctx );
		}

		[DelegateRequest(0, PyConstants._Import, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeImport( PyImport node, TContext ctx )
		{
			ExitNodeSmallStat( node, ctx );
		}

		[DelegateRequest(0, PyConstants._ImportFrom, VisitorRequest.Visit)]
		protected virtual void VisitImportFrom( PyImportFrom node, TContext ctx )
		{
			// ImportFrom forwards to Import, so its chain is ImportFrom, then Import, then
			// SmallStat. An override of VisitImport also runs for from-imports unless
			// VisitImportFrom is overridden without calling base.
			VisitImport( node, ctx );
		}

		[DelegateRequest(0, PyConstants._ImportFrom, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenImportFrom( PyImportFrom node, TContext ctx )
		{
			BeforeChildrenImport( node, ctx );
		}

		[DelegateRequest(0, PyConstants._ImportFrom, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenImportFrom( PyImportFrom node, TContext ctx )
		{
			AfterChildrenImport( node, ctx );
		}

		[DelegateRequest(0, PyConstants._ImportFrom, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeImportFrom( PyImportFrom node, TContext ctx )
		{
			EnterNodeImport( node, ctx );
		}

		[DelegateRequest(0, PyConstants._ImportFrom, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeImportFrom( PyImportFrom node, TContext ctx )
		{
			// Keeping ExitNodeImportFrom routed through ExitNodeImport lets one Import-level
			// override handle the end of both plain and from-import statements.
			ExitNodeImport( node, ctx );
		}

		[DelegateRequest(0, PyConstants._ImportFromTargets, VisitorRequest.Visit)]
		protected virtual void VisitImportFromTargets( PyImportFromTargets node, TContext ctx )
		{
			// ImportFromTargets forwards to Compound, not to Import, so the target list inside a
			// from-import does not trigger Import or SmallStat hooks and only reaches Compound
			// overrides.
			VisitCompound( node, ctx );
		}
	}
}
