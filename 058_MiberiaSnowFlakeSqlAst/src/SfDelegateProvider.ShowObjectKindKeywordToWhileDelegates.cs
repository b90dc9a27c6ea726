using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.SnowFlake.Sql.Ast
{
    /// <summary>
    /// Provides delegates for the SnowFlake domain objects.
    /// </summary>
    public abstract partial class SfDelegateProvider<TContext>: SqlDelegateProvider<TContext>
    {
		/// <summary>
		/// Filters objects by kind.
		/// </summary>
		private partial class ShowObjectKindKeywordDelegate : global::Zenletia.Common.Tools.AstDelegate<SfShowObjectKindKeyword, TContext>
		{
			/// <summary>
			/// This method is called on an AstDelegate when the AstVisitor
			/// enters the associated node.
			/// </summary>
			/// <param name="node">The Ast node to visit.</param>
			/// <param name="ctx">The visitation context.</param>
			protected override void EnterNode(SfShowObjectKindKeyword node, TContext ctx)
			{
				// Each hook forwards to an owner method whose name joins the hook name and the
				// node name. A subclass overrides that owner method to react, so this delegate
				// keeps no state of its own.
				this.owner.EnterNodeShowObjectKindKeyword(node, ctx);
			}
			/// <summary>
			/// This method is called on an AstDelegate when the AstVisitor
			/// exits the associated node.
			/// </summary>
			/// <param name="node">The Ast node to visit.</param>
			/// <param name="ctx">The visitation context.</param>
			protected override void ExitNode(SfShowObjectKindKeyword node, TContext ctx)
			{
				// Exit mirrors enter for the same node and context. Any state that the enter
				// handler pushes onto the context should be popped by the exit handler, so each
				// entry stays paired with its exit.
				this.owner.ExitNodeShowObjectKindKeyword(node, ctx);
			}
		} //) ShowObjectKindKeywordDelegate

		/// <summary>
		/// Shows the primary key for a table or view.
		/// </summary>
		private class ShowPrimaryKeysStatementDelegate : global::Zenletia.Common.Tools.AstDelegate<SfShowPrimaryKeysStatement, TContext>
		{
			/// <summary>
			/// The owner is fixed at construction and never reassigned. Every hook of this delegate
			/// therefore reaches the same provider instance, which is the one that created the
			/// delegate.
			/// </summary>
			private readonly SfDelegateProvider<TContext> owner;
			/// <summary>
			/// Constructs the delegate.
			/// </summary>
			/// <param name="owner">The delegate owner.</param>
			/// <param name="request">The visitor request.</param>
			public ShowPrimaryKeysStatementDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				// Only the owner is stored here; the request goes to the base class. A null owner
				// is not rejected at this point and would only fail when the first hook runs.
				this.owner = owner;
			}
			/// <summary>
			/// This method is called on an AstDelegate when the AstVisitor
			/// visits the associated node. It will be called after a call to
			/// the BeforeChildren method, and during a call to the 
			/// Accept method on an AST node.
			/// </summary>
			/// <param name="node">The Ast node to visit.</param>
			/// <param name="ctx">The visitation context.</param>
			protected override void Visit(SfShowPrimaryKeysStatement node, TContext ctx)
			{
				// Visit runs after BeforeChildren has returned and during Accept. A handler that
				// needs the children's results should use AfterChildren instead, because those
				// results are not ready here.
				this.owner.VisitShowPrimaryKeysStatement(node, ctx);
			}
			/// <summary>
			/// This method is called on an AstDelegate before a call to the
			/// Accept method on any child node is made. Visit will be called
			/// after this method returns.
			/// </summary>
			/// <param name="node">The Ast node to visit.</param>
			/// <param name="ctx">The visitation context.</param>
			protected override void BeforeChildren(SfShowPrimaryKeysStatement node, TContext ctx)
			{
				// This runs before any child's Accept. It is the only hook in which a handler can
				// prepare context state that the children of a show-primary-keys node will then
				// read.
				this.owner.BeforeChildrenShowPrimaryKeysStatement(node, ctx);
			}
			/// <summary>
			/// This method is called on an AstDelegate after results are
			/// determined from the Accept methods of all child nodes. It
			/// provides a wrap-up/cleanup point, and will only be called
			/// when the Accept method of the associated node is being called.
			/// </summary>
			/// <param name="node">The Ast node to visit.</param>
			/// <param name="ctx">The visitation context.</param>
			protected override void AfterChildren(SfShowPrimaryKeysStatement node, TContext ctx)
			{
				// This is the wrap-up point after all children have returned their results. It
				// runs only while this node's own Accept is executing, and not when the node is
				// merely entered or exited.
				this.owner.AfterChildrenShowPrimaryKeysStatement(node, ctx);
			}
			/// <summary>
			/// This method is called on an AstDelegate when the AstVisitor
			/// enters the associated node.
			/// </summary>
			/// <param name="node">The Ast node to visit.</param>
			/// <param name="ctx">The visitation context.</param>
			protected override void EnterNode(SfShowPrimaryKeysStatement node, TContext ctx)
			{
				// Enter and exit carry the same node and context as the traversal hooks. They are
				// the pair to use for scope-like bookkeeping around the whole node.
				this.owner.EnterNodeShowPrimaryKeysStatement(node, ctx);
			}
			/// <summary>
			/// This method is called on an AstDelegate when the AstVisitor
			/// exits the associated node.
			/// </summary>
			/// <param name="node">The Ast node to visit.</param>
			/// <param name="ctx">The visitation context.</param>
			protected override void ExitNode(SfShowPrimaryKeysStatement node, TContext ctx)
			{
				// This closes the scope that the matching enter handler opened. Keep the two
				// handlers symmetric so that nested statements do not leave stale context behind.
				this.owner.ExitNodeShowPrimaryKeysStatement(node, ctx);
			}
		} //) ShowPrimaryKeysStatementDelegate

		/// <summary>
		/// Gets information about objects in the current environment, including account, organization, and replication.
		/// </summary>
		private class ShowStatementDelegate : global::Zenletia.Common.Tools.AstDelegate<SfShowStatement, TContext>
		{
			/// <summary>
			/// The owner is read-only and shared by all five hooks. Replacing the provider means
			/// building a new delegate rather than changing this one.
			/// </summary>
			private readonly SfDelegateProvider<TContext> owner;
			/// <summary>
			/// Constructs the delegate.
			/// </summary>
			/// <param name="owner">The delegate owner.</param>
			/// <param name="request">The visitor request.</param>
			public ShowStatementDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				// The base constructor receives the visitor request before the owner is set. The
				// base constructor therefore cannot rely on the owner's handlers.
				this.owner = owner;
			}
			/// <summary>
			/// This method is called on an AstDelegate when the AstVisitor
			/// visits the associated node. It will be called after a call to
			/// the BeforeChildren method, and during a call to the 
			/// Accept method on an AST node.
			/// </summary>
			/// <param name="node">The Ast node to visit.</param>
			/// <param name="ctx">The visitation context.</param>
			protected override void Visit(SfShowStatement node, TContext ctx)
			{
				// The node name in each owner method must match the node type exactly. This
				// delegate only ever sees show-statement nodes, because the generic argument fixes
				// the type.
				this.owner.VisitShowStatement(node, ctx);
			}
			/// <summary>
			/// This method is called on an AstDelegate before a call to the
			/// Accept method on any child node is made. Visit will be called
			/// after this method returns.
			/// </summary>
			/// <param name="node">The Ast node to visit.</param>
			/// <param name="ctx">The visitation context.</param>
			protected override void BeforeChildren(SfShowStatement node, TContext ctx)
			{
				// Any context change made here is visible to all child nodes of the show
				// statement, because the children are accepted only after this handler returns.
				this.owner.BeforeChildrenShowStatement(node, ctx);
			}
			/// <summary>
			/// This method is called on an AstDelegate after results are
			/// determined from the Accept methods of all child nodes. It
			/// provides a wrap-up/cleanup point, and will only be called
			/// when the Accept method of the associated node is being called.
			/// </summary>
			/// <param name="node">The Ast node to visit.</param>
			/// <param name="ctx">The visitation context.</param>
			protected override void AfterChildren(SfShowStatement node, TContext ctx)
			{
				// The children have been processed by the time this runs. Rewriting of the show
				// statement that depends on its parts belongs here.
				this.owner.AfterChildrenShowStatement(node, ctx);
			}
			/// <summary>
			/// This method is called on an AstDelegate when the AstVisitor
			/// enters the associated node.
			/// </summary>
			/// <param name="node">The Ast node to visit.</param>
			/// <param name="ctx">The visitation context.</param>
			protected override void EnterNode(SfShowStatement node, TContext ctx)
			{
				// Forwards the entry event unchanged. No filtering is done in this delegate; the
				// owner decides whether to act.
				this.owner.EnterNodeShowStatement(node, ctx);
			}
			/// <summary>
			/// This method is called on an AstDelegate when the AstVisitor
			/// exits the associated node.
			/// </summary>
			/// <param name="node">The Ast node to visit.</param>
			/// <param name="ctx">The visitation context.</param>
			protected override void ExitNode(SfShowStatement node, TContext ctx)
			{
				// Forwards the exit event unchanged. It should be paired with the entry handler
				// above.
				this.owner.ExitNodeShowStatement(node, ctx);
			}
		} //) ShowStatementDelegate

		/// <summary>
		/// Very important delegate, it is invoked by SPECIFIC LANGUAGE;.
		/// </summary>
		private class SpecificLanguagueDelegate : global::Zenletia.Common.Tools.AstDelegate<SfSpecificLanguague, TContext>
		{
			/// <summary>
			/// The type keeps its spelling, with "Languague", throughout. The owner handler names
			/// repeat that spelling, so renaming one side alone breaks the override match.
			/// </summary>
			private readonly SfDelegateProvider<TContext> owner;
			/// <summary>
			/// Constructs the delegate.
			/// </summary>
			/// <param name="owner">The delegate owner.</param>
			/// <param name="request">The visitor request.</param>
			public SpecificLanguagueDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				// The owner is captured once. The delegate forwards every event for the
				// specific-language node to this provider.
				this.owner = owner;
			}
			/// <summary>
			/// This method is called on an AstDelegate when the AstVisitor
			/// visits the associated node. It will be called after a call to
			/// the BeforeChildren method, and during a call to the 
			/// Accept method on an AST node.
			/// </summary>
			/// <param name="node">The Ast node to visit.</param>
			/// <param name="ctx">The visitation context.</param>
			protected override void Visit(SfSpecificLanguague node, TContext ctx)
			{
				// Forwards to VisitSpecificLanguague, which keeps the same spelling as the type.
				// This call runs after BeforeChildren.
				this.owner.VisitSpecificLanguague(node, ctx);
			}
			/// <summary>
			/// This method is called on an AstDelegate before a call to the
			/// Accept method on any child node is made. Visit will be called
			/// after this method returns.
			/// </summary>
			/// <param name="node">The Ast node to visit.</param>
			/// <param name="ctx">The visitation context.</param>
			protected override void BeforeChildren(SfSpecificLanguague node, TContext ctx)
			{
				// Runs before the children of the specific-language node are accepted.
				this.owner.BeforeChildrenSpecificLanguague(node, ctx);
			}
			/// <summary>
			/// This method is called on an AstDelegate after results are
			/// determined from the Accept methods of all child nodes. It
			/// provides a wrap-up/cleanup point, and will only be called
			/// when the Accept method of the associated node is being called.
			/// </summary>
			/// <param name="node">The Ast node to visit.</param>
			/// <param name="ctx">The visitation context.</param>
			protected override void AfterChildren(SfSpecificLanguague node, TContext ctx)
			{
				// Runs after the children have produced their results, and only during this node's
				// Accept.
				this.owner.AfterChildrenSpecificLanguague(node, ctx);
			}
			/// <summary>
			/// This method is called on an AstDelegate when the AstVisitor
			/// enters the associated node.
			/// </summary>
			/// <param name="node">The Ast node to visit.</param>
			/// <param name="ctx">The visitation context.</param>
			protected override void EnterNode(SfSpecificLanguague node, TContext ctx)
			{
				// Entry event for the specific-language node. It is paired with the exit handler
				// below.
				this.owner.EnterNodeSpecificLanguague(node, ctx);
			}
			/// <summary>
			/// This method is called on an AstDelegate when the AstVisitor
			/// exits the associated node.
			/// </summary>
			/// <param name="node">The Ast node to visit.</param>
			/// <param name="ctx">The visitation context.</param>
			protected override void ExitNode(SfSpecificLanguague node, TContext ctx)
			{
				// Exit event for the specific-language node. Its state handling should mirror the
				// entry handler.
				this.owner.ExitNodeSpecificLanguague(node, ctx);
			}
		} //) SpecificLanguagueDelegate

		/// <summary>
		/// Basic statements for the T-SQL language.
		/// </summary>
		private class StatDelegate : global::Zenletia.Common.Tools.AstDelegate<SfStat, TContext>
		{
			/// <summary>
			/// This delegate handles the generic statement node, so every statement of that node
			/// type passes through these hooks. Heavy work in the owner handlers affects the whole
			/// traversal.
			/// </summary>
			private readonly SfDelegateProvider<TContext> owner;
			/// <summary>
			/// Constructs the delegate.
			/// </summary>
			/// <param name="owner">The delegate owner.</param>
			/// <param name="request">The visitor request.</param>
			public StatDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				// The owner is stored for use by all of the statement hooks.
				this.owner = owner;
			}
			/// <summary>
			/// This method is called on an AstDelegate when the AstVisitor
			/// visits the associated node. It will be called after a call to
			/// the BeforeChildren method, and during a call to the 
			/// Accept method on an AST node.
			/// </summary>
			/// <param name="node">The Ast node to visit.</param>
			/// <param name="ctx">The visitation context.</param>
			protected override void Visit(SfStat node, TContext ctx)
			{
				// Visit for statement nodes runs between BeforeChildren and AfterChildren.
				this.owner.VisitStat(node, ctx);
			}
			/// <summary>
			/// This method is called on an AstDelegate before a call to the
			/// Accept method on any child node is made. Visit will be called
			/// after this method returns.
			/// </summary>
			/// <param name="node">The Ast node to visit.</param>
			/// <param name="ctx">The visitation context.</param>
			protected override void BeforeChildren(SfStat node, TContext ctx)
			{
				// Prepare any per-statement context here, before the nested parts of the statement
				// are accepted.
				this.owner.BeforeChildrenStat(node, ctx);
			}
			/// <summary>
			/// This method is called on an AstDelegate after results are
			/// determined from the Accept methods of all child nodes. It
			/// provides a wrap-up/cleanup point, and will only be called
			/// when the Accept method of the associated node is being called.
			/// </summary>
			/// <param name="node">The Ast node to visit.</param>
			/// <param name="ctx">The visitation context.</param>
			protected override void AfterChildren(SfStat node, TContext ctx)
			{
				// Statement-level results from the children are available here.
				this.owner.AfterChildrenStat(node, ctx);
			}
			/// <summary>
			/// This method is called on an AstDelegate when the AstVisitor
			/// enters the associated node.
			/// </summary>
			/// <param name="node">The Ast node to visit.</param>
			/// <param name="ctx">The visitation context.</param>
			protected override void EnterNode(SfStat node, TContext ctx)
			{
				// Entry event for each statement node.
				this.owner.EnterNodeStat(node, ctx);
			}
			/// <summary>
			/// This method is called on an AstDelegate when the AstVisitor
			/// exits the associated node.
			/// </summary>
			/// <param name="node">The Ast node to visit.</param>
			/// <param name="ctx">The visitation context.</param>
			protected override void ExitNode(SfStat node, TContext ctx)
			{
				// Exit event for each statement node. It should undo whatever the entry handler
				// set up.
				this.owner.ExitNodeStat(node, ctx);
			}
		} //) StatDelegate

		/// <summary>
		/// Tiered lake options.
		/// </summary>
		private class StorageKindKeywordDelegate : global::Zenletia.Common.Tools.AstDelegate<SfStorageKindKeyword, TContext>
		{
			/// <summary>
			/// The owner is stored for the storage-kind keyword hooks. This delegate declares its
			/// own owner field, which the show-object-kind keyword delegate does not.
			/// </summary>
			private readonly SfDelegateProvider<TContext> owner;
			/// <summary>
			/// Constructs the delegate.
			/// </summary>
			/// <param name="owner">The delegate owner.</param>
			/// <param name="request">The visitor request.</param>
			public StorageKindKeywordDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				// The owner is assigned once and stays the same for the life of the delegate.
				this.owner = owner;
			}
			/// <summary>
			/// This method is called on an AstDelegate when the AstVisitor
			/// visits the associated node. It will be called after a call to
			/// the BeforeChildren method, and during a call to the 
			/// Accept method on an AST node.
			/// </summary>
			/// <param name="node">The Ast node to visit.</param>
			/// <param name="ctx">The visitation context.</param>
			protected override void Visit(SfStorageKindKeyword node, TContext ctx)
			{
				// A keyword node still receives the full set of five hooks, even if it has no
				// children.
				this.owner.VisitStorageKindKeyword(node, ctx);
			}
			/// <summary>
			/// This method is called on an AstDelegate before a call to the
			/// Accept method on any child node is made. Visit will be called
			/// after this method returns.
			/// </summary>
			/// <param name="node">The Ast node to visit.</param>
			/// <param name="ctx">The visitation context.</param>
			protected override void BeforeChildren(SfStorageKindKeyword node, TContext ctx)
			{
				// Runs before any children of the storage-kind keyword node are accepted.
				this.owner.BeforeChildrenStorageKindKeyword(node, ctx);
			}
			/// <summary>
			/// This method is called on an AstDelegate after results are
			/// determined from the Accept methods of all child nodes. It
			/// provides a wrap-up/cleanup point, and will only be called
			/// when the Accept method of the associated node is being called.
			/// </summary>
			/// <param name="node">The Ast node to visit.</param>
			/// <param name="ctx">The visitation context.</param>
			protected override void AfterChildren(SfStorageKindKeyword node, TContext ctx)
			{
				// Runs after child results are in, and only during this node's Accept.
				this.owner.AfterChildrenStorageKindKeyword(node, ctx);
			}
			/// <summary>
			/// This method is called on an AstDelegate when the AstVisitor
			/// enters the associated node.
			/// </summary>
			/// <param name="node">The Ast node to visit.</param>
			/// <param name="ctx">The visitation context.</param>
			protected override void EnterNode(SfStorageKindKeyword node, TContext ctx)
			{
				// Entry event for the storage-kind keyword node.
				this.owner.EnterNodeStorageKindKeyword(node, ctx);
			}
			/// <summary>
			/// This method is called on an AstDelegate when the AstVisitor
			/// exits the associated node.
			/// </summary>
			/// <param name="node">The Ast node to visit.</param>
			/// <param name="ctx">The visitation context.</param>
			protected override void ExitNode(SfStorageKindKeyword node, TContext ctx)
			{
				// Exit event for the storage-kind keyword node, paired with the entry handler.
				this.owner.ExitNodeStorageKindKeyword(node, ctx);
			}
		} //) StorageKindKeywordDelegate

		/// <summary>
		/// SnowFlake System Function Calls like SYSTEM$GET_AWS_SNS_IAM_POLICY()
		/// </summary>
		private class SystemFunctionCallDelegate : global::Zenletia.Common.Tools.AstDelegate<SfSystemFunctionCall, TContext>
		{
			/// <summary>
			/// The owner receives every event for system function call nodes.
			/// </summary>
			private readonly SfDelegateProvider<TContext> owner;
			/// <summary>
			/// Constructs the delegate.
			/// </summary>
			/// <param name="owner">The delegate owner.</param>
			/// <param name="request">The visitor request.</param>
			public SystemFunctionCallDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				// The owner is stored once, at construction.
				this.owner = owner;
			}
			/// <summary>
			/// This method is called on an AstDelegate when the AstVisitor
			/// visits the associated node. It will be called after a call to
			/// the BeforeChildren method, and during a call to the 
			/// Accept method on an AST node.
			/// </summary>
			/// <param name="node">The Ast node to visit.</param>
			/// <param name="ctx">The visitation context.</param>
			protected override void Visit(SfSystemFunctionCall node, TContext ctx)
			{
				// Visit runs after the argument children have been prepared by BeforeChildren.
				this.owner.VisitSystemFunctionCall(node, ctx);
			}
            /// <summary>
            /// This method is called on an AstDelegate before a call to the
            /// Accept method on any child node is made. Visit will be called
            /// after this method returns.
            /// </summary>
            /// <param name="node">The Ast node to visit.</param>
            /// <param name="ctx">The visitation context.</param>
            protected override void BeforeChildren(SfSystemFunctionCall node, TContext ctx)
			{
				// Runs before the call's child nodes are accepted.
				this.owner.BeforeChildrenSystemFunctionCall(node, ctx);
			}
			/// <summary>
			/// This method is called on an AstDelegate after results are
			/// determined from the Accept methods of all child nodes. It
			/// provides a wrap-up/cleanup point, and will only be called
			/// when the Accept method of the associated node is being called.
			/// </summary>
			/// <param name="node">The Ast node to visit.</param>
			/// <param name="ctx">The visitation context.</param>
			protected override void AfterChildren(SfSystemFunctionCall node, TContext ctx)
			{
				// The call's children have been processed when this runs.
				this.owner.AfterChildrenSystemFunctionCall(node, ctx);
			}
			/// <summary>
			/// This method is called on an AstDelegate when the AstVisitor
			/// enters the associated node.
			/// </summary>
			/// <param name="node">The Ast node to visit.</param>
			/// <param name="ctx">The visitation context.</param>
			protected override void EnterNode(SfSystemFunctionCall node, TContext ctx)
			{
				// Entry event for a system function call.
				this.owner.EnterNodeSystemFunctionCall(node, ctx);
			}
			/// <summary>
			/// This method is called on an AstDelegate when the AstVisitor
			/// exits the associated node.
			/// </summary>
			/// <param name="node">The Ast node to visit.</param>
			/// <param name="ctx">The visitation context.</param>
			protected override void ExitNode(SfSystemFunctionCall node, TContext ctx)
			{
				// Exit event for a system function call, paired with the entry handler.
				this.owner.ExitNodeSystemFunctionCall(node, ctx);
			}
		} //) SystemFunctionCallDelegate

		/// <summary>
		/// TableScope.
		/// </summary>
		private class TableScopeDelegate : global::Zenletia.Common.Tools.AstDelegate<SfTableScope, TContext>
		{
			/// <summary>
			/// The owner receives the table-scope events.
			/// </summary>
			private readonly SfDelegateProvider<TContext> owner;
			/// <summary>
			/// Constructs the delegate.
			/// </summary>
			/// <param name="owner">The delegate owner.</param>
			/// <param name="request">The visitor request.</param>
			public TableScopeDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				// The owner is stored once, at construction.
				this.owner = owner;
			}
			/// <summary>
			/// This method is called on an AstDelegate when the AstVisitor
			/// visits the associated node. It will be called after a call to
			/// the BeforeChildren method, and during a call to the 
			/// Accept method on an AST node.
			/// </summary>
			/// <param name="node">The Ast node to visit.</param>
			/// <param name="ctx">The visitation context.</param>
			protected override void Visit(SfTableScope node, TContext ctx)
			{
				// Forwards the Visit event for a table-scope node.
				this.owner.VisitTableScope(node, ctx);
			}
			/// <summary>
			/// This method is called on an AstDelegate before a call to the
			/// Accept method on any child node is made. Visit will be called
			/// after this method returns.
			/// </summary>
			/// <param name="node">The Ast node to visit.</param>
			/// <param name="ctx">The visitation context.</param>
			protected override void BeforeChildren(SfTableScope node, TContext ctx)
			{
				// Runs before the children of the table-scope node are accepted.
				this.owner.BeforeChildrenTableScope(node, ctx);
			}
			/// <summary>
			/// This method is called on an AstDelegate after results are
			/// determined from the Accept methods of all child nodes. It
			/// provides a wrap-up/cleanup point, and will only be called
			/// when the Accept method of the associated node is being called.
			/// </summary>
			/// <param name="node">The Ast node to visit.</param>
			/// <param name="ctx">The visitation context.</param>
			protected override void AfterChildren(SfTableScope node, TContext ctx)
			{
				// Runs after the children have returned their results.
				this.owner.AfterChildrenTableScope(node, ctx);
			}
			/// <summary>
			/// This method is called on an AstDelegate when the AstVisitor
			/// enters the associated node.
			/// </summary>
			/// <param name="node">The Ast node to visit.</param>
			/// <param name="ctx">The visitation context.</param>
			protected override void EnterNode(SfTableScope node, TContext ctx)
			{
				// Entry event for the table-scope node.
				this.owner.EnterNodeTableScope(node, ctx);
			}
			/// <summary>
			/// This method is called on an AstDelegate when the AstVisitor
			/// exits the associated node.
			/// </summary>
			/// <param name="node">The Ast node to visit.</param>
			/// <param name="ctx">The visitation context.</param>
			protected override void ExitNode(SfTableScope node, TContext ctx)
			{
				// Exit event for the table-scope node.
				this.owner.ExitNodeTableScope(node, ctx);
			}
		} //) TableScopeDelegate

		/// <summary>
		/// Handles an unpivoting of two sets of columns.
		/// </summary>
		private class UnpivotDelegate : global::Zenletia.Common.Tools.AstDelegate<SfUnpivot, TContext>
		{
			/// <summary>
			/// The owner receives the unpivot events.
			/// </summary>
			private readonly SfDelegateProvider<TContext> owner;
			/// <summary>
			/// Constructs the delegate.
			/// </summary>
			/// <param name="owner">The delegate owner.</param>
			/// <param name="request">The visitor request.</param>
			public UnpivotDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				// The owner is stored once, at construction.
				this.owner = owner;
			}
			/// <summary>
			/// This method is called on an AstDelegate when the AstVisitor
			/// visits the associated node. It will be called after a call to
			/// the BeforeChildren method, and during a call to the 
			/// Accept method on an AST node.
			/// </summary>
			/// <param name="node">The Ast node to visit.</param>
			/// <param name="ctx">The visitation context.</param>
			protected override void Visit(SfUnpivot node, TContext ctx)
			{
				// Forwards the Visit event for an unpivot node.
				this.owner.VisitUnpivot(node, ctx);
			}
			/// <summary>
			/// This method is called on an AstDelegate before a call to the
			/// Accept method on any child node is made. Visit will be called
			/// after this method returns.
			/// </summary>
			/// <param name="node">The Ast node to visit.</param>
			/// <param name="ctx">The visitation context.</param>
			protected override void BeforeChildren(SfUnpivot node, TContext ctx)
			{
				// Column lists inside the unpivot are accepted only after this handler returns.
				this.owner.BeforeChildrenUnpivot(node, ctx);
			}
			/// <summary>
			/// This method is called on an AstDelegate after results are
			/// determined from the Accept methods of all child nodes. It
			/// provides a wrap-up/cleanup point, and will only be called
			/// when the Accept method of the associated node is being called.
			/// </summary>
			/// <param name="node">The Ast node to visit.</param>
			/// <param name="ctx">The visitation context.</param>
			protected override void AfterChildren(SfUnpivot node, TContext ctx)
			{
				// The unpivot's children are complete when this runs.
				this.owner.AfterChildrenUnpivot(node, ctx);
			}
			/// <summary>
			/// This method is called on an AstDelegate when the AstVisitor
			/// enters the associated node.
			/// </summary>
			/// <param name="node">The Ast node to visit.</param>
			/// <param name="ctx">The visitation context.</param>
			protected override void EnterNode(SfUnpivot node, TContext ctx)
			{
				// Entry event for the unpivot node.
				this.owner.EnterNodeUnpivot(node, ctx);
			}
			/// <summary>
			/// This method is called on an AstDelegate when the AstVisitor
			/// exits the associated node.
			/// </summary>
			/// <param name="node">The Ast node to visit.</param>
			/// <param name="ctx">The visitation context.</param>
			protected override void ExitNode(SfUnpivot node, TContext ctx)
			{
				// Exit event for the unpivot node.
				this.owner.ExitNodeUnpivot(node, ctx);
			}
		} //) UnpivotDelegate

		/// <summary>
		/// A use statement.
		/// </summary>
		private class UseStatementDelegate : global::Zenletia.Common.Tools.AstDelegate<SfUseStatement, TContext>
		{
			/// <summary>
			/// The owner receives the use-statement events.
			/// </summary>
			private readonly SfDelegateProvider<TContext> owner;
			/// <summary>
			/// Constructs the delegate.
			/// </summary>
			/// <param name="owner">The delegate owner.</param>
			/// <param name="request">The visitor request.</param>
			public UseStatementDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				// The owner is stored once, at construction.
				this.owner = owner;
			}
			/// <summary>
			/// This method is called on an AstDelegate when the AstVisitor
			/// visits the associated node. It will be called after a call to
			/// the BeforeChildren method, and during a call to the 
			/// Accept method on an AST node.
			/// </summary>
			/// <param name="node">The Ast node to visit.</param>
			/// <param name="ctx">The visitation context.</param>
			protected override void Visit(SfUseStatement node, TContext ctx)
			{
				// Forwards the Visit event for a use statement.
				this.owner.VisitUseStatement(node, ctx);
			}
			/// <summary>
			/// This method is called on an AstDelegate before a call to the
			/// Accept method on any child node is made. Visit will be called
			/// after this method returns.
			/// </summary>
			/// <param name="node">The Ast node to visit.</param>
			/// <param name="ctx">The visitation context.</param>
			protected override void BeforeChildren(SfUseStatement node, TContext ctx)
			{
				// Runs before the children of the use statement are accepted.
				this.owner.BeforeChildrenUseStatement(node, ctx);
			}
			/// <summary>
			/// This method is called on an AstDelegate after results are
			/// determined from the Accept methods of all child nodes. It
			/// provides a wrap-up/cleanup point, and will only be called
			/// when the Accept method of the associated node is being called.
			/// </summary>
			/// <param name="node">The Ast node to visit.</param>
			/// <param name="ctx">The visitation context.</param>
			protected override void AfterChildren(SfUseStatement node, TContext ctx)
			{
				// Runs after the children of the use statement have returned results.
				this.owner.AfterChildrenUseStatement(node, ctx);
			}
			/// <summary>
			/// This method is called on an AstDelegate when the AstVisitor
			/// enters the associated node.
			/// </summary>
			/// <param name="node">The Ast node to visit.</param>
			/// <param name="ctx">The visitation context.</param>
			protected override void EnterNode(SfUseStatement node, TContext ctx)
			{
				// Entry event for the use statement.
				this.owner.EnterNodeUseStatement(node, ctx);
			}
			/// <summary>
			/// This method is called on an AstDelegate when the AstVisitor
			/// exits the associated node.
			/// </summary>
			/// <param name="node">The Ast node to visit.</param>
			/// <param name="ctx">The visitation context.</param>
			protected override void ExitNode(SfUseStatement node, TContext ctx)
			{
				// Exit event for the use statement.
				this.owner.ExitNodeUseStatement(node, ctx);
			}
		} //) UseStatementDelegate

		/// <summary>
		/// Provides the using options.
		/// </summary>
		private class UsingDelegate : global::Zenletia.Common.Tools.AstDelegate<SfUsing, TContext>
		{
			/// <summary>
			/// The owner receives the using-node events.
			/// </summary>
			private readonly SfDelegateProvider<TContext> owner;
			/// <summary>
			/// Constructs the delegate.
			/// </summary>
			/// <param name="owner">The delegate owner.</param>
			/// <param name="request">The visitor request.</param>
			public UsingDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				// The owner is stored once, at construction.
				this.owner = owner;
			}
			/// <summary>
			/// This method is called on an AstDelegate when the AstVisitor
			/// visits the associated node. It will be called after a call to
			/// the BeforeChildren method, and during a call to the 
			/// Accept method on an AST node.
			/// </summary>
			/// <param name="node">The Ast node to visit.</param>
			/// <param name="ctx">The visitation context.</param>
			protected override void Visit(SfUsing node, TContext ctx)
			{
				// Forwards the Visit event for a using node.
				this.owner.VisitUsing(node, ctx);
			}
			/// <summary>
			/// This method is called on an AstDelegate before a call to the
			/// Accept method on any child node is made. Visit will be called
			/// after this method returns.
			/// </summary>
			/// <param name="node">The Ast node to visit.</param>
			/// <param name="ctx">The visitation context.</param>
			protected override void BeforeChildren(SfUsing node, TContext ctx)
			{
				// Runs before the children of the using node are accepted.
				this.owner.BeforeChildrenUsing(node, ctx);
			}
			/// <summary>
			/// This method is called on an AstDelegate after results are
			/// determined from the Accept methods of all child nodes. It
			/// provides a wrap-up/cleanup point, and will only be called
			/// when the Accept method of the associated node is being called.
			/// </summary>
			/// <param name="node">The Ast node to visit.</param>
			/// <param name="ctx">The visitation context.</param>
			protected override void AfterChildren(SfUsing node, TContext ctx)
			{
				// Runs after the children of the using node have returned results.
				this.owner.AfterChildrenUsing(node, ctx);
			}
			/// <summary>
			/// This method is called on an AstDelegate when the AstVisitor
			/// enters the associated node.
			/// </summary>
			/// <param name="node">The Ast node to visit.</param>
			/// <param name="ctx">The visitation context.</param>
			protected override void EnterNode(SfUsing node, TContext ctx)
			{
				// Entry event for the using node.
				this.owner.EnterNodeUsing(node, ctx);
			}
			/// <summary>
			/// This method is called on an AstDelegate when the AstVisitor
			/// exits the associated node.
			/// </summary>
			/// <param name="node">The Ast node to visit.</param>
			/// <param name="ctx">The visitation context.</param>
			protected override void ExitNode(SfUsing node, TContext ctx)
			{
				// Exit event for the using node.
				this.owner.ExitNodeUsing(node, ctx);
			}
		} //) UsingDelegate

		/// <summary>
		/// It is alternative to "Using(" source"),"".
		/// </summary>
		private class UsingTemplateTableSourceDelegate : global::Zenletia.Common.Tools.AstDelegate<SfUsingTemplateTableSource, TContext>
		{
			/// <summary>
			/// The owner receives the template-table-source events.
			/// </summary>
			private readonly SfDelegateProvider<TContext> owner;
			/// <summary>
			/// Constructs the delegate.
			/// </summary>
			/// <param name="owner">The delegate owner.</param>
			/// <param name="request">The visitor request.</param>
			public UsingTemplateTableSourceDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				// The owner is stored once, at construction.
				this.owner = owner;
			}
			/// <summary>
			/// This method is called on an AstDelegate when the AstVisitor
			/// visits the associated node. It will be called after a call to
			/// the BeforeChildren method, and during a call to the 
			/// Accept method on an AST node.
			/// </summary>
			/// <param name="node">The Ast node to visit.</param>
			/// <param name="ctx">The visitation context.</param>
			protected override void Visit(SfUsingTemplateTableSource node, TContext ctx)
			{
				// Forwards the Visit event for a using-template table source.
				this.owner.VisitUsingTemplateTableSource(node, ctx);
			}
			/// <summary>
			/// This method is called on an AstDelegate before a call to the
			/// Accept method on any child node is made. Visit will be called
			/// after this method returns.
			/// </summary>
			/// <param name="node">The Ast node to visit.</param>
			/// <param name="ctx">The visitation context.</param>
			protected override void BeforeChildren(SfUsingTemplateTableSource node, TContext ctx)
			{
				// Runs before the children of the template table source are accepted.
				this.owner.BeforeChildrenUsingTemplateTableSource(node, ctx);
			}
			/// <summary>
			/// This method is called on an AstDelegate after results are
			/// determined from the Accept methods of all child nodes. It
			/// provides a wrap-up/cleanup point, and will only be called
			/// when the Accept method of the associated node is being called.
			/// </summary>
			/// <param name="node">The Ast node to visit.</param>
			/// <param name="ctx">The visitation context.</param>
			protected override void AfterChildren(SfUsingTemplateTableSource node, TContext ctx)
			{
				// Runs after the children of the template table source have returned results.
				this.owner.AfterChildrenUsingTemplateTableSource(node, ctx);
			}
			/// <summary>
			/// This method is called on an AstDelegate when the AstVisitor
			/// enters the associated node.
			/// </summary>
			/// <param name="node">The Ast node to visit.</param>
			/// <param name="ctx">The visitation context.</param>
			protected override void EnterNode(SfUsingTemplateTableSource node, TContext ctx)
			{
				// Entry event for the template table source.
				this.owner.EnterNodeUsingTemplateTableSource(node, ctx);
			}
			/// <summary>
			/// This method is called on an AstDelegate when the AstVisitor
			/// exits the associated node.
			/// </summary>
			/// <param name="node">The Ast node to visit.</param>
			/// <param name="ctx">The visitation context.</param>
			protected override void ExitNode(SfUsingTemplateTableSource node, TContext ctx)
			{
				// Exit event for the template table source.
				this.owner.ExitNodeUsingTemplateTableSource(node, ctx);
			}
		} //) UsingTemplateTableSourceDelegate

		/// <summary>
		/// VariableDeclarationSpecification.
		/// </summary>
		private class VariableDeclarationSpecificationDelegate : global::Zenletia.Common.Tools.AstDelegate<SfVariableDeclarationSpecification, TContext>
		{
			/// <summary>
			/// The owner receives the variable-declaration events.
			/// </summary>
			private readonly SfDelegateProvider<TContext> owner;
			/// <summary>
			/// Constructs the delegate.
			/// </summary>
			/// <param name="owner">The delegate owner.</param>
			/// <param name="request">The visitor request.</param>
			public VariableDeclarationSpecificationDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				// The owner is stored once, at construction.
				this.owner = owner;
			}
			/// <summary>
			/// This method is called on an AstDelegate when the AstVisitor
			/// visits the associated node. It will be called after a call to
			/// the BeforeChildren method, and during a call to the 
			/// Accept method on an AST node.
			/// </summary>
			/// <param name="node">The Ast node to visit.</param>
			/// <param name="ctx">The visitation context.</param>
			protected override void Visit(SfVariableDeclarationSpecification node, TContext ctx)
			{
				// Forwards the Visit event for a variable declaration specification.
				this.owner.VisitVariableDeclarationSpecification(node, ctx);
			}
			/// <summary>
			/// This method is called on an AstDelegate before a call to the
			/// Accept method on any child node is made. Visit will be called
			/// after this method returns.
			/// </summary>
			/// <param name="node">The Ast node to visit.</param>
			/// <param name="ctx">The visitation context.</param>
			protected override void BeforeChildren(SfVariableDeclarationSpecification node, TContext ctx)
			{
				// Runs before the parts of the declaration are accepted.
				this.owner.BeforeChildrenVariableDeclarationSpecification(node, ctx);
			}
			/// <summary>
			/// This method is called on an AstDelegate after results are
			/// determined from the Accept methods of all child nodes. It
			/// provides a wrap-up/cleanup point, and will only be called
			/// when the Accept method of the associated node is being called.
			/// </summary>
			/// <param name="node">The Ast node to visit.</param>
			/// <param name="ctx">The visitation context.</param>
			protected override void AfterChildren(SfVariableDeclarationSpecification node, TContext ctx)
			{
				// Runs after the parts of the declaration have returned results.
				this.owner.AfterChildrenVariableDeclarationSpecification(node, ctx);
			}
			/// <summary>
			/// This method is called on an AstDelegate when the AstVisitor
			/// enters the associated node.
			/// </summary>
			/// <param name="node">The Ast node to visit.</param>
			/// <param name="ctx">The visitation context.</param>
			protected override void EnterNode(SfVariableDeclarationSpecification node, TContext ctx)
			{
				// Entry event for the variable declaration specification.
				this.owner.EnterNodeVariableDeclarationSpecification(node, ctx);
			}
			/// <summary>
			/// This method is called on an AstDelegate when the AstVisitor
			/// exits the associated node.
			/// </summary>
			/// <param name="node">The Ast node to visit.</param>
			/// <param name="ctx">The visitation context.</param>
			protected override void ExitNode(SfVariableDeclarationSpecification node, TContext ctx)
			{
				// Exit event for the variable declaration specification.
				this.owner.ExitNodeVariableDeclarationSpecification(node, ctx);
			}
		} //) VariableDeclarationSpecificationDelegate

		/// <summary>
		/// Stores matches from a pattern within a core string.
		/// </summary>
		private class WhenIntoStatementDelegate : global::Zenletia.Common.Tools.AstDelegate<SfWhenIntoStatement, TContext>
		{
			/// <summary>
			/// The owner receives the when-into events.
			/// </summary>
			private readonly SfDelegateProvider<TContext> owner;
			/// <summary>
			/// Constructs the delegate.
			/// </summary>
			/// <param name="owner">The delegate owner.</param>
			/// <param name="request">The visitor request.</param>
			public WhenIntoStatementDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				// The owner is stored once, at construction.
				this.owner = owner;
			}
			/// <summary>
			/// This method is called on an AstDelegate when the AstVisitor
			/// visits the associated node. It will be called after a call to
			/// the BeforeChildren method, and during a call to the 
			/// Accept method on an AST node.
			/// </summary>
			/// <param name="node">The Ast node to visit.</param>
			/// <param name="ctx">The visitation context.</param>
			protected override void Visit(SfWhenIntoStatement node, TContext ctx)
			{
				// Forwards the Visit event for a when-into statement.
				this.owner.VisitWhenIntoStatement(node, ctx);
			}
			/// <summary>
			/// This method is called on an AstDelegate before a call to the
			/// Accept method on any child node is made. Visit will be called
			/// after this method returns.
			/// </summary>
			/// <param name="node">The Ast node to visit.</param>
			/// <param name="ctx">The visitation context.</param>
			protected override void BeforeChildren(SfWhenIntoStatement node, TContext ctx)
			{
				// Runs before the children of the when-into statement are accepted.
				this.owner.BeforeChildrenWhenIntoStatement(node, ctx);
			}
			/// <summary>
			/// This method is called on an AstDelegate after results are
			/// determined from the Accept methods of all child nodes. It
			/// provides a wrap-up/cleanup point, and will only be called
			/// when the Accept method of the associated node is being called.
			/// </summary>
			/// <param name="node">The Ast node to visit.</param>
			/// <param name="ctx">The visitation context.</param>
			protected override void AfterChildren(SfWhenIntoStatement node, TContext ctx)
			{
				// Runs after the children of the when-into statement have returned results.
				this.owner.AfterChildrenWhenIntoStatement(node, ctx);
			}
			/// <summary>
			/// This method is called on an AstDelegate when the AstVisitor
			/// enters the associated node.
			/// </summary>
			/// <param name="node">The Ast node to visit.</param>
			/// <param name="ctx">The visitation context.</param>
			protected override void EnterNode(SfWhenIntoStatement node, TContext ctx)
			{
				// Entry event for the when-into statement.
				this.owner.EnterNodeWhenIntoStatement(node, ctx);
			}
			/// <summary>
			/// This method is called on an AstDelegate when the AstVisitor
			/// exits the associated node.
			/// </summary>
			/// <param name="node">The Ast node to visit.</param>
			/// <param name="ctx">The visitation context.</param>
			protected override void ExitNode(SfWhenIntoStatement node, TContext ctx)
			{
				// Exit event for the when-into statement.
				this.owner.ExitNodeWhenIntoStatement(node, ctx);
			}
		} //) WhenIntoStatementDelegate

		/// <summary>
		/// Represents the wWhile statement.
		/// </summary>
		private class WhileDelegate : global::Zenletia.Common.Tools.AstDelegate<SfWhile, TContext>
		{
			/// <summary>
			/// The owner receives the while-loop events.
			/// </summary>
			private readonly SfDelegateProvider<TContext> owner;
			/// <summary>
			/// Constructs the delegate.
			/// </summary>
			/// <param name="owner">The delegate owner.</param>
			/// <param name="request">The visitor request.</param>
			public WhileDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				// The owner is stored once, at construction.
				this.owner = owner;
			}
			/// <summary>
			/// This method is called on an AstDelegate when the AstVisitor
			/// visits the associated node. It will be called after a call to
			/// the BeforeChildren method, and during a call to the 
			/// Accept method on an AST node.
			/// </summary>
			/// <param name="node">The Ast node to visit.</param>
			/// <param name="ctx">The visitation context.</param>
			protected override void Visit(SfWhile node, TContext ctx)
			{
				// Forwards the Visit event for a while loop.
				this.owner.VisitWhile(node, ctx);
			}
			/// <summary>
			/// This method is called on an AstDelegate before a call to the
			/// Accept method on any child node is made. Visit will be called
			/// after this method returns.
			/// </summary>
			/// <param name="node">The Ast node to visit.</param>
			/// <param name="ctx">The visitation context.</param>
			protected override void BeforeChildren(SfWhile node, TContext ctx)
			{
				// Runs before the loop condition and the loop body are accepted.
				this.owner.BeforeChildrenWhile(node, ctx);
			}
			/// <summary>
			/// This method is called on an AstDelegate after results are
			/// determined from the Accept methods of all child nodes. It
			/// provides a wrap-up/cleanup point, and will only be called
			/// when the Accept method of the associated node is being called.
			/// </summary>
			/// <param name="node">The Ast node to visit.</param>
			/// <param name="ctx">The visitation context.</param>
			protected override void AfterChildren(SfWhile node, TContext ctx)
			{
				// The condition and the body have been processed when this runs.
				this.owner.AfterChildrenWhile(node, ctx);
			}
			/// <summary>
			/// This method is called on an AstDelegate when the AstVisitor
			/// enters the associated node.
			/// </summary>
			/// <param name="node">The Ast node to visit.</param>
			/// <param name="ctx">The visitation context.</param>
			protected override void EnterNode(SfWhile node, TContext ctx)
			{
				// Entry event for the while loop.
				this.owner.EnterNodeWhile(node, ctx);
			}
			/// <summary>
			/// This method is called on an AstDelegate when the AstVisitor
			/// exits the associated node.
			/// </summary>
			/// <param name="node">The Ast node to visit.</param>
			/// <param name="ctx">The visitation context.</param>
			protected override void ExitNode(SfWhile node, TContext ctx)
			{
				// Exit event for the while loop.
				this.owner.ExitNodeWhile(node, ctx);
			}
		} //) WhileDelegate

	} //) SfDelegateProvider
} //) Miberia.SnowFlake.Sql.Ast
