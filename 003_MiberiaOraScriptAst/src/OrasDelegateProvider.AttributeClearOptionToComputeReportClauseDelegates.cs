/*
 * Routes tree-walk callbacks for a group of script node types back into the enclosing provider.
 * The nested delegates each derive from AstDelegate and are tied to one node type through its
 * generic argument. A delegate is built with the provider and a VisitorRequest; the request goes
 * straight to the base constructor, and the provider is kept in an owner field. When the visitor
 * machinery invokes one of the five hooks (Visit, BeforeChildren, AfterChildren, EnterNode,
 * ExitNode), the delegate calls the provider method whose name joins the hook name and the node
 * kind, passing the node and context through unchanged. The delegates keep no traversal state, so
 * anything a walk builds up lives in the context object or the provider.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.Ora.Script.Ast
{
	public abstract partial class OrasDelegateProvider<TContext> : global::Miberia.Ora.Sql.Ast.OraDelegateProvider<TContext>
	{
		private partial class AttributeClearOptionDelegate : AstDelegate<OrasAttributeClearOption, TContext>
		{
			/// <summary>
			/// Binds the delegate to one provider instance. The request is handed to the
			/// AstDelegate base unchanged, and this class does not keep its own copy.
			/// </summary>
			public AttributeClearOptionDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				// Set once here and then used by the five hook overrides below. A nested class can
				// reach the enclosing type's private and protected members, so the forwarding
				// targets need not be public.
				this.owner = owner;
			}
			/// <summary>
			/// The node arrives already typed as OrasAttributeClearOption, because the base class's
			/// generic argument fixes the parameter type. It is therefore forwarded to
			/// VisitAttributeClearOption without a cast, and ctx is the same object the caller
			/// passed in.
			/// </summary>
			protected override void Visit(OrasAttributeClearOption node, TContext ctx)
			{
				owner.VisitAttributeClearOption(node, ctx);
			}
			/// <summary>
			/// BeforeChildren and AfterChildren map one-to-one onto owner methods with the same
			/// prefixes. When these run relative to the node's children is decided by the base
			/// class and the visitor, not by this delegate.
			/// </summary>
			protected override void BeforeChildren(OrasAttributeClearOption node, TContext ctx)
			{
				owner.BeforeChildrenAttributeClearOption(node, ctx);
			}
			protected override void AfterChildren(OrasAttributeClearOption node, TContext ctx)
			{
				owner.AfterChildrenAttributeClearOption(node, ctx);
			}
			/// <summary>
			/// EnterNode and ExitNode follow the same pattern. This delegate adds no logic of its
			/// own between them, so any pairing of setup and teardown is up to the owner methods.
			/// </summary>
			protected override void EnterNode(OrasAttributeClearOption node, TContext ctx)
			{
				owner.EnterNodeAttributeClearOption(node, ctx);
			}
			protected override void ExitNode(OrasAttributeClearOption node, TContext ctx)
			{
				owner.ExitNodeAttributeClearOption(node, ctx);
			}
		}
		/// <summary>
		/// Forwards the five hooks for OrasAttributeFormatOption nodes to the provider methods
		/// ending in AttributeFormatOption, with node and ctx passed through untouched.
		/// </summary>
		private class AttributeFormatOptionDelegate : AstDelegate<OrasAttributeFormatOption, TContext>
		{
			/// <summary>
			/// Readonly, so it can be assigned only in the constructor and the delegate stays tied
			/// to one provider. The constructor does not check for null, so a null owner would only
			/// show up as a NullReferenceException on the first hook call.
			/// </summary>
			private readonly OrasDelegateProvider<TContext> owner;
			public AttributeFormatOptionDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			/// <summary>
			/// Example: visiting an OrasAttributeFormatOption node x with context c ends in
			/// owner.VisitAttributeFormatOption(x, c). This override does no other work before or
			/// after that call.
			/// </summary>
			protected override void Visit(OrasAttributeFormatOption node, TContext ctx)
			{
				owner.VisitAttributeFormatOption(node, ctx);
			}
			protected override void BeforeChildren(OrasAttributeFormatOption node, TContext ctx)
			{
				owner.BeforeChildrenAttributeFormatOption(node, ctx);
			}
			protected override void AfterChildren(OrasAttributeFormatOption node, TContext ctx)
			{
				owner.AfterChildrenAttributeFormatOption(node, ctx);
			}
			protected override void EnterNode(OrasAttributeFormatOption node, TContext ctx)
			{
				owner.EnterNodeAttributeFormatOption(node, ctx);
			}
			protected override void ExitNode(OrasAttributeFormatOption node, TContext ctx)
			{
				owner.ExitNodeAttributeFormatOption(node, ctx);
			}
		}
		/// <summary>
		/// Delegate for OrasAttributeLikeOption nodes. The node type and the five provider methods
		/// are linked only by these calls, so renaming either side means updating this class to
		/// match.
		/// </summary>
		private class AttributeLikeOptionDelegate : AstDelegate<OrasAttributeLikeOption, TContext>
		{
			private readonly OrasDelegateProvider<TContext> owner;
			/// <summary>
			/// The request goes to the base constructor. Whatever it controls is handled there, not
			/// in this delegate.
			/// </summary>
			public AttributeLikeOptionDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			/// <summary>
			/// The owner's return, if any, is dropped, because every hook here is void. Any result
			/// from the owner method has to travel through ctx or the provider's own state.
			/// </summary>
			protected override void Visit(OrasAttributeLikeOption node, TContext ctx)
			{
				owner.VisitAttributeLikeOption(node, ctx);
			}
			protected override void BeforeChildren(OrasAttributeLikeOption node, TContext ctx)
			{
				owner.BeforeChildrenAttributeLikeOption(node, ctx);
			}
			protected override void AfterChildren(OrasAttributeLikeOption node, TContext ctx)
			{
				owner.AfterChildrenAttributeLikeOption(node, ctx);
			}
			protected override void EnterNode(OrasAttributeLikeOption node, TContext ctx)
			{
				owner.EnterNodeAttributeLikeOption(node, ctx);
			}
			protected override void ExitNode(OrasAttributeLikeOption node, TContext ctx)
			{
				owner.ExitNodeAttributeLikeOption(node, ctx);
			}
		}
		/// <summary>
		/// Delegate for OrasAttributeOnOffOption nodes. Each hook goes to the provider method with
		/// the same prefix and the AttributeOnOffOption suffix.
		/// </summary>
		private class AttributeOnOffOptionDelegate : AstDelegate<OrasAttributeOnOffOption, TContext>
		{
			private readonly OrasDelegateProvider<TContext> owner;
			public AttributeOnOffOptionDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			/// <summary>
			/// Anything the owner method throws propagates straight out of this override, because
			/// the call is not wrapped in any handling here.
			/// </summary>
			protected override void Visit(OrasAttributeOnOffOption node, TContext ctx)
			{
				owner.VisitAttributeOnOffOption(node, ctx);
			}
			protected override void BeforeChildren(OrasAttributeOnOffOption node, TContext ctx)
			{
				owner.BeforeChildrenAttributeOnOffOption(node, ctx);
			}
			protected override void AfterChildren(OrasAttributeOnOffOption node, TContext ctx)
			{
				owner.AfterChildrenAttributeOnOffOption(node, ctx);
			}
			protected override void EnterNode(OrasAttributeOnOffOption node, TContext ctx)
			{
				owner.EnterNodeAttributeOnOffOption(node, ctx);
			}
			protected override void ExitNode(OrasAttributeOnOffOption node, TContext ctx)
			{
				owner.ExitNodeAttributeOnOffOption(node, ctx);
			}
		}
		/// <summary>
		/// Delegate for OrasDuplicatesAction nodes. Its node type ends in Action rather than Option
		/// or Clause, yet the forwarding matches the other delegates.
		/// </summary>
		private class DuplicatesActionDelegate : AstDelegate<OrasDuplicatesAction, TContext>
		{
			/// <summary>
			/// Held for the delegate's lifetime. The ctx argument is never stored, so one delegate
			/// can serve walks that pass different contexts.
			/// </summary>
			private readonly OrasDelegateProvider<TContext> owner;
			public DuplicatesActionDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			/// <summary>
			/// Example: for a duplicates-action node d and context c, Visit becomes
			/// owner.VisitDuplicatesAction(d, c).
			/// </summary>
			protected override void Visit(OrasDuplicatesAction node, TContext ctx)
			{
				owner.VisitDuplicatesAction(node, ctx);
			}
			protected override void BeforeChildren(OrasDuplicatesAction node, TContext ctx)
			{
				owner.BeforeChildrenDuplicatesAction(node, ctx);
			}
			protected override void AfterChildren(OrasDuplicatesAction node, TContext ctx)
			{
				owner.AfterChildrenDuplicatesAction(node, ctx);
			}
			protected override void EnterNode(OrasDuplicatesAction node, TContext ctx)
			{
				owner.EnterNodeDuplicatesAction(node, ctx);
			}
			protected override void ExitNode(OrasDuplicatesAction node, TContext ctx)
			{
				owner.ExitNodeDuplicatesAction(node, ctx);
			}
		}
		/// <summary>
		/// Delegate for OrasSkipAction nodes, with the same five forwarding overrides as its
		/// siblings.
		/// </summary>
		private class SkipActionDelegate : AstDelegate<OrasSkipAction, TContext>
		{
			private readonly OrasDelegateProvider<TContext> owner;
			public SkipActionDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			/// <summary>
			/// Example: for a skip-action node s and context c, the visitor's Visit call becomes
			/// owner.VisitSkipAction(s, c).
			/// </summary>
			protected override void Visit(OrasSkipAction node, TContext ctx)
			{
				owner.VisitSkipAction(node, ctx);
			}
			protected override void BeforeChildren(OrasSkipAction node, TContext ctx)
			{
				owner.BeforeChildrenSkipAction(node, ctx);
			}
			protected override void AfterChildren(OrasSkipAction node, TContext ctx)
			{
				owner.AfterChildrenSkipAction(node, ctx);
			}
			protected override void EnterNode(OrasSkipAction node, TContext ctx)
			{
				owner.EnterNodeSkipAction(node, ctx);
			}
			/// <summary>
			/// ExitNodeSkipAction receives the node and ctx that this override is given. The
			/// delegate does not check whether EnterNode ran earlier.
			/// </summary>
			protected override void ExitNode(OrasSkipAction node, TContext ctx)
			{
				owner.ExitNodeSkipAction(node, ctx);
			}
		}
		/// <summary>
		/// Delegate for OrasColumnAliasOption nodes. It begins the column option delegates, which
		/// mirror the attribute option ones above and add this alias variant.
		/// </summary>
		private class ColumnAliasOptionDelegate : AstDelegate<OrasColumnAliasOption, TContext>
		{
			private readonly OrasDelegateProvider<TContext> owner;
			public ColumnAliasOptionDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			/// <summary>
			/// Visit goes to VisitColumnAliasOption. The before/after and enter/exit hooks below
			/// reach their own owner methods, so one node kind can be handled at several points of
			/// a walk.
			/// </summary>
			protected override void Visit(OrasColumnAliasOption node, TContext ctx)
			{
				owner.VisitColumnAliasOption(node, ctx);
			}
			protected override void BeforeChildren(OrasColumnAliasOption node, TContext ctx)
			{
				owner.BeforeChildrenColumnAliasOption(node, ctx);
			}
			protected override void AfterChildren(OrasColumnAliasOption node, TContext ctx)
			{
				owner.AfterChildrenColumnAliasOption(node, ctx);
			}
			protected override void EnterNode(OrasColumnAliasOption node, TContext ctx)
			{
				owner.EnterNodeColumnAliasOption(node, ctx);
			}
			protected override void ExitNode(OrasColumnAliasOption node, TContext ctx)
			{
				owner.ExitNodeColumnAliasOption(node, ctx);
			}
		}
		/// <summary>
		/// Delegate for OrasColumnClearOption nodes. It reaches the ColumnClearOption provider
		/// methods, which are separate from the AttributeClearOption ones used by the first
		/// delegate here.
		/// </summary>
		private class ColumnClearOptionDelegate : AstDelegate<OrasColumnClearOption, TContext>
		{
			private readonly OrasDelegateProvider<TContext> owner;
			/// <summary>
			/// Same construction as the other delegates: the provider is kept in owner, and the
			/// request goes only to the base.
			/// </summary>
			public ColumnClearOptionDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(OrasColumnClearOption node, TContext ctx)
			{
				owner.VisitColumnClearOption(node, ctx);
			}
			protected override void BeforeChildren(OrasColumnClearOption node, TContext ctx)
			{
				owner.BeforeChildrenColumnClearOption(node, ctx);
			}
			protected override void AfterChildren(OrasColumnClearOption node, TContext ctx)
			{
				owner.AfterChildrenColumnClearOption(node, ctx);
			}
			protected override void EnterNode(OrasColumnClearOption node, TContext ctx)
			{
				owner.EnterNodeColumnClearOption(node, ctx);
			}
			protected override void ExitNode(OrasColumnClearOption node, TContext ctx)
			{
				owner.ExitNodeColumnClearOption(node, ctx);
			}
		}
		/// <summary>
		/// Delegate for OrasColumnFormatOption nodes, forwarding to the provider methods ending in
		/// ColumnFormatOption.
		/// </summary>
		private class ColumnFormatOptionDelegate : AstDelegate<OrasColumnFormatOption, TContext>
		{
			private readonly OrasDelegateProvider<TContext> owner;
			public ColumnFormatOptionDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(OrasColumnFormatOption node, TContext ctx)
			{
				owner.VisitColumnFormatOption(node, ctx);
			}
			protected override void BeforeChildren(OrasColumnFormatOption node, TContext ctx)
			{
				owner.BeforeChildrenColumnFormatOption(node, ctx);
			}
			protected override void AfterChildren(OrasColumnFormatOption node, TContext ctx)
			{
				owner.AfterChildrenColumnFormatOption(node, ctx);
			}
			/// <summary>
			/// Example: EnterNode on a column-format node f with context c runs
			/// owner.EnterNodeColumnFormatOption(f, c) and returns when that call returns.
			/// </summary>
			protected override void EnterNode(OrasColumnFormatOption node, TContext ctx)
			{
				owner.EnterNodeColumnFormatOption(node, ctx);
			}
			protected override void ExitNode(OrasColumnFormatOption node, TContext ctx)
			{
				owner.ExitNodeColumnFormatOption(node, ctx);
			}
		}
		/// <summary>
		/// Delegate for OrasColumnLikeOption nodes, forwarding to the ColumnLikeOption provider
		/// methods.
		/// </summary>
		private class ColumnLikeOptionDelegate : AstDelegate<OrasColumnLikeOption, TContext>
		{
			private readonly OrasDelegateProvider<TContext> owner;
			public ColumnLikeOptionDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(OrasColumnLikeOption node, TContext ctx)
			{
				owner.VisitColumnLikeOption(node, ctx);
			}
			protected override void BeforeChildren(OrasColumnLikeOption node, TContext ctx)
			{
				owner.BeforeChildrenColumnLikeOption(node, ctx);
			}
			protected override void AfterChildren(OrasColumnLikeOption node, TContext ctx)
			{
				owner.AfterChildrenColumnLikeOption(node, ctx);
			}
			protected override void EnterNode(OrasColumnLikeOption node, TContext ctx)
			{
				owner.EnterNodeColumnLikeOption(node, ctx);
			}
			protected override void ExitNode(OrasColumnLikeOption node, TContext ctx)
			{
				owner.ExitNodeColumnLikeOption(node, ctx);
			}
		}
		/// <summary>
		/// Delegate for OrasColumnOnOffOption nodes, the last of the column option delegates.
		/// </summary>
		private class ColumnOnOffOptionDelegate : AstDelegate<OrasColumnOnOffOption, TContext>
		{
			private readonly OrasDelegateProvider<TContext> owner;
			public ColumnOnOffOptionDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(OrasColumnOnOffOption node, TContext ctx)
			{
				owner.VisitColumnOnOffOption(node, ctx);
			}
			protected override void BeforeChildren(OrasColumnOnOffOption node, TContext ctx)
			{
				owner.BeforeChildrenColumnOnOffOption(node, ctx);
			}
			protected override void AfterChildren(OrasColumnOnOffOption node, TContext ctx)
			{
				owner.AfterChildrenColumnOnOffOption(node, ctx);
			}
			protected override void EnterNode(OrasColumnOnOffOption node, TContext ctx)
			{
				owner.EnterNodeColumnOnOffOption(node, ctx);
			}
			protected override void ExitNode(OrasColumnOnOffOption node, TContext ctx)
			{
				owner.ExitNodeColumnOnOffOption(node, ctx);
			}
		}
		/// <summary>
		/// Delegate for OrasEntmapClause nodes. From here through the WrappedTruncatedClause
		/// delegate, the node types are clauses, still handled with the same five-hook forwarding.
		/// </summary>
		private class EntmapClauseDelegate : AstDelegate<OrasEntmapClause, TContext>
		{
			private readonly OrasDelegateProvider<TContext> owner;
			/// <summary>
			/// The provider passed here must be the one whose EntmapClause methods should run. A
			/// delegate built with another provider would route these nodes there instead.
			/// </summary>
			public EntmapClauseDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(OrasEntmapClause node, TContext ctx)
			{
				owner.VisitEntmapClause(node, ctx);
			}
			protected override void BeforeChildren(OrasEntmapClause node, TContext ctx)
			{
				owner.BeforeChildrenEntmapClause(node, ctx);
			}
			protected override void AfterChildren(OrasEntmapClause node, TContext ctx)
			{
				owner.AfterChildrenEntmapClause(node, ctx);
			}
			protected override void EnterNode(OrasEntmapClause node, TContext ctx)
			{
				owner.EnterNodeEntmapClause(node, ctx);
			}
			protected override void ExitNode(OrasEntmapClause node, TContext ctx)
			{
				owner.ExitNodeEntmapClause(node, ctx);
			}
		}
		/// <summary>
		/// Delegate for OrasFoldAfterClause nodes. It and the FoldBeforeClause delegate below reach
		/// separate provider methods, so the two clause kinds can be told apart without inspecting
		/// the node.
		/// </summary>
		private class FoldAfterClauseDelegate : AstDelegate<OrasFoldAfterClause, TContext>
		{
			private readonly OrasDelegateProvider<TContext> owner;
			public FoldAfterClauseDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(OrasFoldAfterClause node, TContext ctx)
			{
				owner.VisitFoldAfterClause(node, ctx);
			}
			protected override void BeforeChildren(OrasFoldAfterClause node, TContext ctx)
			{
				owner.BeforeChildrenFoldAfterClause(node, ctx);
			}
			protected override void AfterChildren(OrasFoldAfterClause node, TContext ctx)
			{
				owner.AfterChildrenFoldAfterClause(node, ctx);
			}
			protected override void EnterNode(OrasFoldAfterClause node, TContext ctx)
			{
				owner.EnterNodeFoldAfterClause(node, ctx);
			}
			protected override void ExitNode(OrasFoldAfterClause node, TContext ctx)
			{
				owner.ExitNodeFoldAfterClause(node, ctx);
			}
		}
		/// <summary>
		/// Delegate for OrasFoldBeforeClause nodes, forwarding to the FoldBeforeClause provider
		/// methods.
		/// </summary>
		private class FoldBeforeClauseDelegate : AstDelegate<OrasFoldBeforeClause, TContext>
		{
			private readonly OrasDelegateProvider<TContext> owner;
			public FoldBeforeClauseDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(OrasFoldBeforeClause node, TContext ctx)
			{
				owner.VisitFoldBeforeClause(node, ctx);
			}
			protected override void BeforeChildren(OrasFoldBeforeClause node, TContext ctx)
			{
				owner.BeforeChildrenFoldBeforeClause(node, ctx);
			}
			protected override void AfterChildren(OrasFoldBeforeClause node, TContext ctx)
			{
				owner.AfterChildrenFoldBeforeClause(node, ctx);
			}
			protected override void EnterNode(OrasFoldBeforeClause node, TContext ctx)
			{
				owner.EnterNodeFoldBeforeClause(node, ctx);
			}
			protected override void ExitNode(OrasFoldBeforeClause node, TContext ctx)
			{
				owner.ExitNodeFoldBeforeClause(node, ctx);
			}
		}
		/// <summary>
		/// Delegate for OrasHeadingClause nodes.
		/// </summary>
		private class HeadingClauseDelegate : AstDelegate<OrasHeadingClause, TContext>
		{
			private readonly OrasDelegateProvider<TContext> owner;
			public HeadingClauseDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			/// <summary>
			/// Example: Visit on a heading-clause node h with context c runs
			/// owner.VisitHeadingClause(h, c) and does nothing else.
			/// </summary>
			protected override void Visit(OrasHeadingClause node, TContext ctx)
			{
				owner.VisitHeadingClause(node, ctx);
			}
			protected override void BeforeChildren(OrasHeadingClause node, TContext ctx)
			{
				owner.BeforeChildrenHeadingClause(node, ctx);
			}
			protected override void AfterChildren(OrasHeadingClause node, TContext ctx)
			{
				owner.AfterChildrenHeadingClause(node, ctx);
			}
			protected override void EnterNode(OrasHeadingClause node, TContext ctx)
			{
				owner.EnterNodeHeadingClause(node, ctx);
			}
			protected override void ExitNode(OrasHeadingClause node, TContext ctx)
			{
				owner.ExitNodeHeadingClause(node, ctx);
			}
		}
		/// <summary>
		/// Delegate for OrasJustifyClause nodes, forwarding to the JustifyClause provider methods.
		/// </summary>
		private class JustifyClauseDelegate : AstDelegate<OrasJustifyClause, TContext>
		{
			private readonly OrasDelegateProvider<TContext> owner;
			public JustifyClauseDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(OrasJustifyClause node, TContext ctx)
			{
				owner.VisitJustifyClause(node, ctx);
			}
			protected override void BeforeChildren(OrasJustifyClause node, TContext ctx)
			{
				owner.BeforeChildrenJustifyClause(node, ctx);
			}
			protected override void AfterChildren(OrasJustifyClause node, TContext ctx)
			{
				owner.AfterChildrenJustifyClause(node, ctx);
			}
			protected override void EnterNode(OrasJustifyClause node, TContext ctx)
			{
				owner.EnterNodeJustifyClause(node, ctx);
			}
			protected override void ExitNode(OrasJustifyClause node, TContext ctx)
			{
				owner.ExitNodeJustifyClause(node, ctx);
			}
		}
		/// <summary>
		/// Delegate for OrasNewLineClause nodes.
		/// </summary>
		private class NewLineClauseDelegate : AstDelegate<OrasNewLineClause, TContext>
		{
			private readonly OrasDelegateProvider<TContext> owner;
			public NewLineClauseDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(OrasNewLineClause node, TContext ctx)
			{
				owner.VisitNewLineClause(node, ctx);
			}
			protected override void BeforeChildren(OrasNewLineClause node, TContext ctx)
			{
				owner.BeforeChildrenNewLineClause(node, ctx);
			}
			protected override void AfterChildren(OrasNewLineClause node, TContext ctx)
			{
				owner.AfterChildrenNewLineClause(node, ctx);
			}
			protected override void EnterNode(OrasNewLineClause node, TContext ctx)
			{
				owner.EnterNodeNewLineClause(node, ctx);
			}
			protected override void ExitNode(OrasNewLineClause node, TContext ctx)
			{
				owner.ExitNodeNewLineClause(node, ctx);
			}
		}
		/// <summary>
		/// Delegate for OrasNewValueClause nodes. It pairs by name with the OldValueClause delegate
		/// further down, and each reaches its own provider methods.
		/// </summary>
		private class NewValueClauseDelegate : AstDelegate<OrasNewValueClause, TContext>
		{
			private readonly OrasDelegateProvider<TContext> owner;
			public NewValueClauseDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(OrasNewValueClause node, TContext ctx)
			{
				owner.VisitNewValueClause(node, ctx);
			}
			protected override void BeforeChildren(OrasNewValueClause node, TContext ctx)
			{
				owner.BeforeChildrenNewValueClause(node, ctx);
			}
			protected override void AfterChildren(OrasNewValueClause node, TContext ctx)
			{
				owner.AfterChildrenNewValueClause(node, ctx);
			}
			protected override void EnterNode(OrasNewValueClause node, TContext ctx)
			{
				owner.EnterNodeNewValueClause(node, ctx);
			}
			protected override void ExitNode(OrasNewValueClause node, TContext ctx)
			{
				owner.ExitNodeNewValueClause(node, ctx);
			}
		}
		/// <summary>
		/// Delegate for OrasNullClause nodes. The name refers to the node type; the delegate does
		/// nothing special when the node argument itself is null and passes it on as given.
		/// </summary>
		private class NullClauseDelegate : AstDelegate<OrasNullClause, TContext>
		{
			private readonly OrasDelegateProvider<TContext> owner;
			public NullClauseDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(OrasNullClause node, TContext ctx)
			{
				owner.VisitNullClause(node, ctx);
			}
			protected override void BeforeChildren(OrasNullClause node, TContext ctx)
			{
				owner.BeforeChildrenNullClause(node, ctx);
			}
			protected override void AfterChildren(OrasNullClause node, TContext ctx)
			{
				owner.AfterChildrenNullClause(node, ctx);
			}
			protected override void EnterNode(OrasNullClause node, TContext ctx)
			{
				owner.EnterNodeNullClause(node, ctx);
			}
			protected override void ExitNode(OrasNullClause node, TContext ctx)
			{
				owner.ExitNodeNullClause(node, ctx);
			}
		}
		/// <summary>
		/// Delegate for OrasOldValueClause nodes, forwarding to the OldValueClause provider
		/// methods.
		/// </summary>
		private class OldValueClauseDelegate : AstDelegate<OrasOldValueClause, TContext>
		{
			private readonly OrasDelegateProvider<TContext> owner;
			public OldValueClauseDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(OrasOldValueClause node, TContext ctx)
			{
				owner.VisitOldValueClause(node, ctx);
			}
			protected override void BeforeChildren(OrasOldValueClause node, TContext ctx)
			{
				owner.BeforeChildrenOldValueClause(node, ctx);
			}
			protected override void AfterChildren(OrasOldValueClause node, TContext ctx)
			{
				owner.AfterChildrenOldValueClause(node, ctx);
			}
			protected override void EnterNode(OrasOldValueClause node, TContext ctx)
			{
				owner.EnterNodeOldValueClause(node, ctx);
			}
			protected override void ExitNode(OrasOldValueClause node, TContext ctx)
			{
				owner.ExitNodeOldValueClause(node, ctx);
			}
		}
		/// <summary>
		/// Delegate for OrasPrintOptionClause nodes.
		/// </summary>
		private class PrintOptionClauseDelegate : AstDelegate<OrasPrintOptionClause, TContext>
		{
			private readonly OrasDelegateProvider<TContext> owner;
			public PrintOptionClauseDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(OrasPrintOptionClause node, TContext ctx)
			{
				owner.VisitPrintOptionClause(node, ctx);
			}
			protected override void BeforeChildren(OrasPrintOptionClause node, TContext ctx)
			{
				owner.BeforeChildrenPrintOptionClause(node, ctx);
			}
			protected override void AfterChildren(OrasPrintOptionClause node, TContext ctx)
			{
				owner.AfterChildrenPrintOptionClause(node, ctx);
			}
			protected override void EnterNode(OrasPrintOptionClause node, TContext ctx)
			{
				owner.EnterNodePrintOptionClause(node, ctx);
			}
			protected override void ExitNode(OrasPrintOptionClause node, TContext ctx)
			{
				owner.ExitNodePrintOptionClause(node, ctx);
			}
		}
		/// <summary>
		/// Delegate for OrasWrappedTruncatedClause nodes, the last of the plain clause delegates
		/// before the compute group.
		/// </summary>
		private class WrappedTruncatedClauseDelegate : AstDelegate<OrasWrappedTruncatedClause, TContext>
		{
			private readonly OrasDelegateProvider<TContext> owner;
			public WrappedTruncatedClauseDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(OrasWrappedTruncatedClause node, TContext ctx)
			{
				owner.VisitWrappedTruncatedClause(node, ctx);
			}
			protected override void BeforeChildren(OrasWrappedTruncatedClause node, TContext ctx)
			{
				owner.BeforeChildrenWrappedTruncatedClause(node, ctx);
			}
			protected override void AfterChildren(OrasWrappedTruncatedClause node, TContext ctx)
			{
				owner.AfterChildrenWrappedTruncatedClause(node, ctx);
			}
			protected override void EnterNode(OrasWrappedTruncatedClause node, TContext ctx)
			{
				owner.EnterNodeWrappedTruncatedClause(node, ctx);
			}
			protected override void ExitNode(OrasWrappedTruncatedClause node, TContext ctx)
			{
				owner.ExitNodeWrappedTruncatedClause(node, ctx);
			}
		}
		/// <summary>
		/// Delegate for OrasComputeFunctionOption nodes. It opens the compute group, whose
		/// delegates differ only in node type and provider method suffix.
		/// </summary>
		private class ComputeFunctionOptionDelegate : AstDelegate<OrasComputeFunctionOption, TContext>
		{
			private readonly OrasDelegateProvider<TContext> owner;
			public ComputeFunctionOptionDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(OrasComputeFunctionOption node, TContext ctx)
			{
				owner.VisitComputeFunctionOption(node, ctx);
			}
			protected override void BeforeChildren(OrasComputeFunctionOption node, TContext ctx)
			{
				owner.BeforeChildrenComputeFunctionOption(node, ctx);
			}
			protected override void AfterChildren(OrasComputeFunctionOption node, TContext ctx)
			{
				owner.AfterChildrenComputeFunctionOption(node, ctx);
			}
			protected override void EnterNode(OrasComputeFunctionOption node, TContext ctx)
			{
				owner.EnterNodeComputeFunctionOption(node, ctx);
			}
			protected override void ExitNode(OrasComputeFunctionOption node, TContext ctx)
			{
				owner.ExitNodeComputeFunctionOption(node, ctx);
			}
		}
		/// <summary>
		/// Delegate for OrasComputeLabelClause nodes, forwarding to the ComputeLabelClause provider
		/// methods.
		/// </summary>
		private class ComputeLabelClauseDelegate : AstDelegate<OrasComputeLabelClause, TContext>
		{
			private readonly OrasDelegateProvider<TContext> owner;
			public ComputeLabelClauseDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(OrasComputeLabelClause node, TContext ctx)
			{
				owner.VisitComputeLabelClause(node, ctx);
			}
			protected override void BeforeChildren(OrasComputeLabelClause node, TContext ctx)
			{
				owner.BeforeChildrenComputeLabelClause(node, ctx);
			}
			protected override void AfterChildren(OrasComputeLabelClause node, TContext ctx)
			{
				owner.AfterChildrenComputeLabelClause(node, ctx);
			}
			protected override void EnterNode(OrasComputeLabelClause node, TContext ctx)
			{
				owner.EnterNodeComputeLabelClause(node, ctx);
			}
			protected override void ExitNode(OrasComputeLabelClause node, TContext ctx)
			{
				owner.ExitNodeComputeLabelClause(node, ctx);
			}
		}
		/// <summary>
		/// Delegate for OrasComputeOfOption nodes.
		/// </summary>
		private class ComputeOfOptionDelegate : AstDelegate<OrasComputeOfOption, TContext>
		{
			private readonly OrasDelegateProvider<TContext> owner;
			public ComputeOfOptionDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(OrasComputeOfOption node, TContext ctx)
			{
				owner.VisitComputeOfOption(node, ctx);
			}
			protected override void BeforeChildren(OrasComputeOfOption node, TContext ctx)
			{
				owner.BeforeChildrenComputeOfOption(node, ctx);
			}
			protected override void AfterChildren(OrasComputeOfOption node, TContext ctx)
			{
				owner.AfterChildrenComputeOfOption(node, ctx);
			}
			protected override void EnterNode(OrasComputeOfOption node, TContext ctx)
			{
				owner.EnterNodeComputeOfOption(node, ctx);
			}
			protected override void ExitNode(OrasComputeOfOption node, TContext ctx)
			{
				owner.ExitNodeComputeOfOption(node, ctx);
			}
		}
		/// <summary>
		/// Delegate for OrasComputeOnOption nodes.
		/// </summary>
		private class ComputeOnOptionDelegate : AstDelegate<OrasComputeOnOption, TContext>
		{
			private readonly OrasDelegateProvider<TContext> owner;
			public ComputeOnOptionDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(OrasComputeOnOption node, TContext ctx)
			{
				owner.VisitComputeOnOption(node, ctx);
			}
			protected override void BeforeChildren(OrasComputeOnOption node, TContext ctx)
			{
				owner.BeforeChildrenComputeOnOption(node, ctx);
			}
			protected override void AfterChildren(OrasComputeOnOption node, TContext ctx)
			{
				owner.AfterChildrenComputeOnOption(node, ctx);
			}
			protected override void EnterNode(OrasComputeOnOption node, TContext ctx)
			{
				owner.EnterNodeComputeOnOption(node, ctx);
			}
			protected override void ExitNode(OrasComputeOnOption node, TContext ctx)
			{
				owner.ExitNodeComputeOnOption(node, ctx);
			}
		}
		/// <summary>
		/// Delegate for OrasComputeOption nodes. Its provider methods end in plain ComputeOption,
		/// so they are separate from the ComputeFunctionOption, ComputeOfOption and ComputeOnOption
		/// methods.
		/// </summary>
		private class ComputeOptionDelegate : AstDelegate<OrasComputeOption, TContext>
		{
			private readonly OrasDelegateProvider<TContext> owner;
			public ComputeOptionDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(OrasComputeOption node, TContext ctx)
			{
				owner.VisitComputeOption(node, ctx);
			}
			protected override void BeforeChildren(OrasComputeOption node, TContext ctx)
			{
				owner.BeforeChildrenComputeOption(node, ctx);
			}
			protected override void AfterChildren(OrasComputeOption node, TContext ctx)
			{
				owner.AfterChildrenComputeOption(node, ctx);
			}
			protected override void EnterNode(OrasComputeOption node, TContext ctx)
			{
				owner.EnterNodeComputeOption(node, ctx);
			}
			protected override void ExitNode(OrasComputeOption node, TContext ctx)
			{
				owner.ExitNodeComputeOption(node, ctx);
			}
		}
		/// <summary>
		/// Delegate for OrasComputeReportClause nodes, forwarding the five hooks like the delegates
		/// above.
		/// </summary>
		private class ComputeReportClauseDelegate : AstDelegate<OrasComputeReportClause, TContext>
		{
			private readonly OrasDelegateProvider<TContext> owner;
			public ComputeReportClauseDelegate(OrasDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			/// <summary>
			/// Example: Visit on a compute-report node r with context c becomes
			/// owner.VisitComputeReportClause(r, c).
			/// </summary>
			protected override void Visit(OrasComputeReportClause node, TContext ctx)
			{
				owner.VisitComputeReportClause(node, ctx);
			}
			protected override void BeforeChildren(OrasComputeReportClause node, TContext ctx)
			{
				owner.BeforeChildrenComputeReportClause(node, ctx);
			}
			protected override void AfterChildren(OrasComputeReportClause node, TContext ctx)
			{
				owner.AfterChildrenComputeReportClause(node, ctx);
			}
			protected override void EnterNode(OrasComputeReportClause node, TContext ctx)
			{
				owner.EnterNodeComputeReportClause(node, ctx);
			}
			protected override void ExitNode(OrasComputeReportClause node, TContext ctx)
			{
				owner.ExitNodeComputeReportClause(node, ctx);
			}
		}
		private partial class AcceptDelegate : AstDelegate<OrasAccept, TContext>
		{
			/// <summary>
			/// Readonly provider reference for the OrasAccept delegate. It is typed to the
			/// enclosing provider, so calls through it can reach that provider's members, including
			/// non-public ones.
			/// </summary>
			private readonly OrasDelegateProvider<TContext> owner;
		}
	}
}
