/*
 * Supplies typed adapters that let the generic visitor machinery reach per-node-type hook methods
 * on OraDelegateProvider<TContext>. Each nested class derives from AstDelegate for one
 * Miberia.Ora.Sql.Ast node type and holds a reference to an owning provider. It overrides some or
 * all of the base hooks Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode, and each
 * override calls the provider method named by the hook followed by the node type's name without
 * its Ora prefix. No adapter does work of its own: the node and the TContext value are handed
 * through unchanged, so all behaviour and any traversal state live in the provider's hooks and the
 * context object. The VisitorRequest given to each constructor goes straight to the AstDelegate
 * base.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using System;
using static Zenletia.Common.Tools.DelegateProviderBase;

#pragma warning disable CS8600, CS8602, CS8603, CS8604 // Nullable reference warnings in generated visitor code

namespace Miberia.Ora.Sql.Ast {
    public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
		private partial class PlRefCursorTypeDefinitionDelegate : AstDelegate<global::Miberia.Ora.Sql.Ast.OraPlRefCursorTypeDefinition,TContext>
		{
            /// <summary>
            /// For OraPlRefCursorTypeDefinition nodes, four hooks are forwarded: BeforeChildren,
            /// AfterChildren, EnterNode and ExitNode. Each goes to the owner method named by the
            /// hook plus PlRefCursorTypeDefinition. No Visit override is declared alongside them,
            /// so this class body redirects only these four.
            /// </summary>
            protected override void BeforeChildren(global::Miberia.Ora.Sql.Ast.OraPlRefCursorTypeDefinition node, TContext ctx) => owner.BeforeChildrenPlRefCursorTypeDefinition( node, ctx);

            protected override void AfterChildren(global::Miberia.Ora.Sql.Ast.OraPlRefCursorTypeDefinition node, TContext ctx) => owner.AfterChildrenPlRefCursorTypeDefinition( node, ctx);

            /// <summary>
            /// EnterNode and ExitNode go to separate owner hooks, so work placed in
            /// EnterNodePlRefCursorTypeDefinition is not repeated on exit unless the exit hook does
            /// it too.
            /// </summary>
            protected override void EnterNode(global::Miberia.Ora.Sql.Ast.OraPlRefCursorTypeDefinition node, TContext ctx) => owner.EnterNodePlRefCursorTypeDefinition( node, ctx);

            protected override void ExitNode(global::Miberia.Ora.Sql.Ast.OraPlRefCursorTypeDefinition node, TContext ctx) => owner.ExitNodePlRefCursorTypeDefinition( node, ctx);
		}

		/// <summary>
		/// Adapter for OraPlSubtypeDefinition nodes, and the full pattern that the adapters below
		/// repeat. It has a readonly owner reference and a constructor that passes the request to
		/// the base. Its five overrides each make exactly one call into the owner.
		/// </summary>
		private class PlSubtypeDefinitionDelegate : AstDelegate<global::Miberia.Ora.Sql.Ast.OraPlSubtypeDefinition,TContext>
		{
			/// <summary>
			/// C# nested classes get no implicit link to an instance of the enclosing class, so the
			/// provider is held explicitly. Because the adapter is nested, it can still call the
			/// provider's private and protected hooks through this field. The field is readonly and
			/// set only in the constructor, so every forwarded call from one adapter reaches the
			/// same provider.
			/// </summary>
			private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// The request goes to AstDelegate's constructor and the provider goes to the field.
            /// Nothing checks owner for null here. A null owner would surface as a
            /// NullReferenceException on the first forwarded hook, not at construction.
            /// </summary>
            public PlSubtypeDefinitionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            /// <summary>
            /// The node is already typed as OraPlSubtypeDefinition by the generic argument, so the
            /// owner's hook receives the concrete type and needs no cast. ctx is passed on
            /// untouched, which makes it the channel for any state the hook wants to carry through
            /// the traversal.
            /// </summary>
            protected override void Visit(global::Miberia.Ora.Sql.Ast.OraPlSubtypeDefinition node, TContext ctx) => owner.VisitPlSubtypeDefinition( node, ctx);

            /// <summary>
            /// BeforeChildren and AfterChildren, like EnterNode and ExitNode below, are pure
            /// pass-throughs. When and in which order they run is decided by the AstDelegate base
            /// and the visitor driving it, not by this class.
            /// </summary>
            protected override void BeforeChildren(global::Miberia.Ora.Sql.Ast.OraPlSubtypeDefinition node, TContext ctx) => owner.BeforeChildrenPlSubtypeDefinition( node, ctx);

            protected override void AfterChildren(global::Miberia.Ora.Sql.Ast.OraPlSubtypeDefinition node, TContext ctx) => owner.AfterChildrenPlSubtypeDefinition( node, ctx);

            protected override void EnterNode(global::Miberia.Ora.Sql.Ast.OraPlSubtypeDefinition node, TContext ctx) => owner.EnterNodePlSubtypeDefinition( node, ctx);

            protected override void ExitNode(global::Miberia.Ora.Sql.Ast.OraPlSubtypeDefinition node, TContext ctx) => owner.ExitNodePlSubtypeDefinition( node, ctx);
		}

		/// <summary>
		/// Same forwarding shape for OraPlPragmaAutonomousTransaction. Each of the five overrides
		/// calls the owner method named by the hook followed by PlPragmaAutonomousTransaction; for
		/// example, Visit becomes VisitPlPragmaAutonomousTransaction.
		/// </summary>
		private class PlPragmaAutonomousTransactionDelegate : AstDelegate<global::Miberia.Ora.Sql.Ast.OraPlPragmaAutonomousTransaction,TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

            public PlPragmaAutonomousTransactionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            /// <summary>
            /// One call, no branching. Whatever the owner's VisitPlPragmaAutonomousTransaction does
            /// is the entire effect of visiting such a node through this adapter.
            /// </summary>
            protected override void Visit(global::Miberia.Ora.Sql.Ast.OraPlPragmaAutonomousTransaction node, TContext ctx) => owner.VisitPlPragmaAutonomousTransaction( node, ctx);

            protected override void BeforeChildren(global::Miberia.Ora.Sql.Ast.OraPlPragmaAutonomousTransaction node, TContext ctx) => owner.BeforeChildrenPlPragmaAutonomousTransaction( node, ctx);

            protected override void AfterChildren(global::Miberia.Ora.Sql.Ast.OraPlPragmaAutonomousTransaction node, TContext ctx) => owner.AfterChildrenPlPragmaAutonomousTransaction( node, ctx);

            protected override void EnterNode(global::Miberia.Ora.Sql.Ast.OraPlPragmaAutonomousTransaction node, TContext ctx) => owner.EnterNodePlPragmaAutonomousTransaction( node, ctx);

            protected override void ExitNode(global::Miberia.Ora.Sql.Ast.OraPlPragmaAutonomousTransaction node, TContext ctx) => owner.ExitNodePlPragmaAutonomousTransaction( node, ctx);
		}

		/// <summary>
		/// Adapter for OraPlPragmaCoverage nodes. The link to the provider is a direct method call,
		/// not a runtime lookup by name. Renaming a provider hook such as EnterNodePlPragmaCoverage
		/// therefore means changing the matching call here, or the code no longer compiles.
		/// </summary>
		private class PlPragmaCoverageDelegate : AstDelegate<global::Miberia.Ora.Sql.Ast.OraPlPragmaCoverage,TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

            public PlPragmaCoverageDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            protected override void Visit(global::Miberia.Ora.Sql.Ast.OraPlPragmaCoverage node, TContext ctx) => owner.VisitPlPragmaCoverage( node, ctx);

            protected override void BeforeChildren(global::Miberia.Ora.Sql.Ast.OraPlPragmaCoverage node, TContext ctx) => owner.BeforeChildrenPlPragmaCoverage( node, ctx);

            protected override void AfterChildren(global::Miberia.Ora.Sql.Ast.OraPlPragmaCoverage node, TContext ctx) => owner.AfterChildrenPlPragmaCoverage( node, ctx);

            protected override void EnterNode(global::Miberia.Ora.Sql.Ast.OraPlPragmaCoverage node, TContext ctx) => owner.EnterNodePlPragmaCoverage( node, ctx);

            protected override void ExitNode(global::Miberia.Ora.Sql.Ast.OraPlPragmaCoverage node, TContext ctx) => owner.ExitNodePlPragmaCoverage( node, ctx);
		}

		/// <summary>
		/// Adapter for OraPlPragmaDeprecate nodes. Its five overrides map one-to-one onto the
		/// provider's five Deprecate hooks, passing the same node instance and context to each.
		/// </summary>
		private class PlPragmaDeprecateDelegate : AstDelegate<global::Miberia.Ora.Sql.Ast.OraPlPragmaDeprecate,TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

            public PlPragmaDeprecateDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            protected override void Visit(global::Miberia.Ora.Sql.Ast.OraPlPragmaDeprecate node, TContext ctx) => owner.VisitPlPragmaDeprecate( node, ctx);

            protected override void BeforeChildren(global::Miberia.Ora.Sql.Ast.OraPlPragmaDeprecate node, TContext ctx) => owner.BeforeChildrenPlPragmaDeprecate( node, ctx);

            protected override void AfterChildren(global::Miberia.Ora.Sql.Ast.OraPlPragmaDeprecate node, TContext ctx) => owner.AfterChildrenPlPragmaDeprecate( node, ctx);

            protected override void EnterNode(global::Miberia.Ora.Sql.Ast.OraPlPragmaDeprecate node, TContext ctx) => owner.EnterNodePlPragmaDeprecate( node, ctx);

            protected override void ExitNode(global::Miberia.Ora.Sql.Ast.OraPlPragmaDeprecate node, TContext ctx) => owner.ExitNodePlPragmaDeprecate( node, ctx);
		}

		/// <summary>
		/// Adapter for OraPlPragmaExceptionInit nodes. Like its siblings it adds no guard or try
		/// block, so any exception thrown by an owner hook propagates straight out of the
		/// overriding method to whatever in the base invoked it.
		/// </summary>
		private class PlPragmaExceptionInitDelegate : AstDelegate<global::Miberia.Ora.Sql.Ast.OraPlPragmaExceptionInit,TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

            public PlPragmaExceptionInitDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            /// <summary>
            /// The node argument is forwarded as received, so the owner hook sees the same
            /// OraPlPragmaExceptionInit instance and any change it makes to the node is visible to
            /// later hooks.
            /// </summary>
            protected override void Visit(global::Miberia.Ora.Sql.Ast.OraPlPragmaExceptionInit node, TContext ctx) => owner.VisitPlPragmaExceptionInit( node, ctx);

            protected override void BeforeChildren(global::Miberia.Ora.Sql.Ast.OraPlPragmaExceptionInit node, TContext ctx) => owner.BeforeChildrenPlPragmaExceptionInit( node, ctx);

            protected override void AfterChildren(global::Miberia.Ora.Sql.Ast.OraPlPragmaExceptionInit node, TContext ctx) => owner.AfterChildrenPlPragmaExceptionInit( node, ctx);

            protected override void EnterNode(global::Miberia.Ora.Sql.Ast.OraPlPragmaExceptionInit node, TContext ctx) => owner.EnterNodePlPragmaExceptionInit( node, ctx);

            protected override void ExitNode(global::Miberia.Ora.Sql.Ast.OraPlPragmaExceptionInit node, TContext ctx) => owner.ExitNodePlPragmaExceptionInit( node, ctx);
		}

		/// <summary>
		/// Adapter for OraPlPragmaInline nodes. It forwards Visit, BeforeChildren, AfterChildren,
		/// EnterNode and ExitNode to the owner's methods ending in PlPragmaInline, in the same
		/// one-line way.
		/// </summary>
		private class PlPragmaInlineDelegate : AstDelegate<global::Miberia.Ora.Sql.Ast.OraPlPragmaInline,TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

            public PlPragmaInlineDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            protected override void Visit(global::Miberia.Ora.Sql.Ast.OraPlPragmaInline node, TContext ctx) => owner.VisitPlPragmaInline( node, ctx);

            protected override void BeforeChildren(global::Miberia.Ora.Sql.Ast.OraPlPragmaInline node, TContext ctx) => owner.BeforeChildrenPlPragmaInline( node, ctx);

            protected override void AfterChildren(global::Miberia.Ora.Sql.Ast.OraPlPragmaInline node, TContext ctx) => owner.AfterChildrenPlPragmaInline( node, ctx);

            protected override void EnterNode(global::Miberia.Ora.Sql.Ast.OraPlPragmaInline node, TContext ctx) => owner.EnterNodePlPragmaInline( node, ctx);

            protected override void ExitNode(global::Miberia.Ora.Sql.Ast.OraPlPragmaInline node, TContext ctx) => owner.ExitNodePlPragmaInline( node, ctx);
		}

		/// <summary>
		/// Adapter for OraPlPragmaRestrictReferences nodes. It is separate from
		/// RestrictReferencePragmaModeDelegate further down, which handles the
		/// OraRestrictReferencePragmaMode node type and calls a different set of owner hooks.
		/// </summary>
		private class PlPragmaRestrictReferencesDelegate : AstDelegate<global::Miberia.Ora.Sql.Ast.OraPlPragmaRestrictReferences,TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

            public PlPragmaRestrictReferencesDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            protected override void Visit(global::Miberia.Ora.Sql.Ast.OraPlPragmaRestrictReferences node, TContext ctx) => owner.VisitPlPragmaRestrictReferences( node, ctx);

            protected override void BeforeChildren(global::Miberia.Ora.Sql.Ast.OraPlPragmaRestrictReferences node, TContext ctx) => owner.BeforeChildrenPlPragmaRestrictReferences( node, ctx);

            protected override void AfterChildren(global::Miberia.Ora.Sql.Ast.OraPlPragmaRestrictReferences node, TContext ctx) => owner.AfterChildrenPlPragmaRestrictReferences( node, ctx);

            protected override void EnterNode(global::Miberia.Ora.Sql.Ast.OraPlPragmaRestrictReferences node, TContext ctx) => owner.EnterNodePlPragmaRestrictReferences( node, ctx);

            protected override void ExitNode(global::Miberia.Ora.Sql.Ast.OraPlPragmaRestrictReferences node, TContext ctx) => owner.ExitNodePlPragmaRestrictReferences( node, ctx);
		}

		/// <summary>
		/// Adapter for OraPlPragmaSeriallyReusable nodes. The class is private, so code outside
		/// OraDelegateProvider cannot name or construct it.
		/// </summary>
		private class PlPragmaSeriallyReusableDelegate : AstDelegate<global::Miberia.Ora.Sql.Ast.OraPlPragmaSeriallyReusable,TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

            public PlPragmaSeriallyReusableDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            protected override void Visit(global::Miberia.Ora.Sql.Ast.OraPlPragmaSeriallyReusable node, TContext ctx) => owner.VisitPlPragmaSeriallyReusable( node, ctx);

            protected override void BeforeChildren(global::Miberia.Ora.Sql.Ast.OraPlPragmaSeriallyReusable node, TContext ctx) => owner.BeforeChildrenPlPragmaSeriallyReusable( node, ctx);

            protected override void AfterChildren(global::Miberia.Ora.Sql.Ast.OraPlPragmaSeriallyReusable node, TContext ctx) => owner.AfterChildrenPlPragmaSeriallyReusable( node, ctx);

            /// <summary>
            /// EnterNodePlPragmaSeriallyReusable receives the same ctx object as the other four
            /// hooks of this adapter. A value the owner stores in ctx here is therefore available
            /// to the later hooks for the same node.
            /// </summary>
            protected override void EnterNode(global::Miberia.Ora.Sql.Ast.OraPlPragmaSeriallyReusable node, TContext ctx) => owner.EnterNodePlPragmaSeriallyReusable( node, ctx);

            protected override void ExitNode(global::Miberia.Ora.Sql.Ast.OraPlPragmaSeriallyReusable node, TContext ctx) => owner.ExitNodePlPragmaSeriallyReusable( node, ctx);
		}

		/// <summary>
		/// Adapter for OraPlPragmaSuppressesWarning nodes, mapped by name. EnterNode calls
		/// EnterNodePlPragmaSuppressesWarning, ExitNode calls ExitNodePlPragmaSuppressesWarning,
		/// and the other three hooks follow the same pattern.
		/// </summary>
		private class PlPragmaSuppressesWarningDelegate : AstDelegate<global::Miberia.Ora.Sql.Ast.OraPlPragmaSuppressesWarning,TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

            public PlPragmaSuppressesWarningDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            protected override void Visit(global::Miberia.Ora.Sql.Ast.OraPlPragmaSuppressesWarning node, TContext ctx) => owner.VisitPlPragmaSuppressesWarning( node, ctx);

            protected override void BeforeChildren(global::Miberia.Ora.Sql.Ast.OraPlPragmaSuppressesWarning node, TContext ctx) => owner.BeforeChildrenPlPragmaSuppressesWarning( node, ctx);

            protected override void AfterChildren(global::Miberia.Ora.Sql.Ast.OraPlPragmaSuppressesWarning node, TContext ctx) => owner.AfterChildrenPlPragmaSuppressesWarning( node, ctx);

            protected override void EnterNode(global::Miberia.Ora.Sql.Ast.OraPlPragmaSuppressesWarning node, TContext ctx) => owner.EnterNodePlPragmaSuppressesWarning( node, ctx);

            protected override void ExitNode(global::Miberia.Ora.Sql.Ast.OraPlPragmaSuppressesWarning node, TContext ctx) => owner.ExitNodePlPragmaSuppressesWarning( node, ctx);
		}

		/// <summary>
		/// Adapter for OraPlPragmaUdf nodes. The suffix PlPragmaUdf appears as it stands in all
		/// five owner hook names.
		/// </summary>
		private class PlPragmaUdfDelegate : AstDelegate<global::Miberia.Ora.Sql.Ast.OraPlPragmaUdf,TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

            public PlPragmaUdfDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            protected override void Visit(global::Miberia.Ora.Sql.Ast.OraPlPragmaUdf node, TContext ctx) => owner.VisitPlPragmaUdf( node, ctx);

            protected override void BeforeChildren(global::Miberia.Ora.Sql.Ast.OraPlPragmaUdf node, TContext ctx) => owner.BeforeChildrenPlPragmaUdf( node, ctx);

            protected override void AfterChildren(global::Miberia.Ora.Sql.Ast.OraPlPragmaUdf node, TContext ctx) => owner.AfterChildrenPlPragmaUdf( node, ctx);

            protected override void EnterNode(global::Miberia.Ora.Sql.Ast.OraPlPragmaUdf node, TContext ctx) => owner.EnterNodePlPragmaUdf( node, ctx);

            protected override void ExitNode(global::Miberia.Ora.Sql.Ast.OraPlPragmaUdf node, TContext ctx) => owner.ExitNodePlPragmaUdf( node, ctx);
		}

		/// <summary>
		/// Adapter for OraRestrictReferencePragmaMode nodes. Unlike the adapters just before it,
		/// the hook suffix has no Pl, because in this file the suffix always equals the node type's
		/// name with only Ora removed. For example, OraRestrictReferencePragmaMode gives
		/// VisitRestrictReferencePragmaMode.
		/// </summary>
		private class RestrictReferencePragmaModeDelegate : AstDelegate<global::Miberia.Ora.Sql.Ast.OraRestrictReferencePragmaMode,TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

            public RestrictReferencePragmaModeDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            protected override void Visit(global::Miberia.Ora.Sql.Ast.OraRestrictReferencePragmaMode node, TContext ctx) => owner.VisitRestrictReferencePragmaMode( node, ctx);

            protected override void BeforeChildren(global::Miberia.Ora.Sql.Ast.OraRestrictReferencePragmaMode node, TContext ctx) => owner.BeforeChildrenRestrictReferencePragmaMode( node, ctx);

            protected override void AfterChildren(global::Miberia.Ora.Sql.Ast.OraRestrictReferencePragmaMode node, TContext ctx) => owner.AfterChildrenRestrictReferencePragmaMode( node, ctx);

            protected override void EnterNode(global::Miberia.Ora.Sql.Ast.OraRestrictReferencePragmaMode node, TContext ctx) => owner.EnterNodeRestrictReferencePragmaMode( node, ctx);

            protected override void ExitNode(global::Miberia.Ora.Sql.Ast.OraRestrictReferencePragmaMode node, TContext ctx) => owner.ExitNodeRestrictReferencePragmaMode( node, ctx);
		}

		/// <summary>
		/// Adapter for OraQueryOrCapacityHighOrLowStatement nodes. It forwards all five hooks to
		/// the owner methods ending in QueryOrCapacityHighOrLowStatement.
		/// </summary>
		private class QueryOrCapacityHighOrLowStatementDelegate : AstDelegate<global::Miberia.Ora.Sql.Ast.OraQueryOrCapacityHighOrLowStatement,TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

            public QueryOrCapacityHighOrLowStatementDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            protected override void Visit(global::Miberia.Ora.Sql.Ast.OraQueryOrCapacityHighOrLowStatement node, TContext ctx) => owner.VisitQueryOrCapacityHighOrLowStatement( node, ctx);

            protected override void BeforeChildren(global::Miberia.Ora.Sql.Ast.OraQueryOrCapacityHighOrLowStatement node, TContext ctx) => owner.BeforeChildrenQueryOrCapacityHighOrLowStatement( node, ctx);

            protected override void AfterChildren(global::Miberia.Ora.Sql.Ast.OraQueryOrCapacityHighOrLowStatement node, TContext ctx) => owner.AfterChildrenQueryOrCapacityHighOrLowStatement( node, ctx);

            protected override void EnterNode(global::Miberia.Ora.Sql.Ast.OraQueryOrCapacityHighOrLowStatement node, TContext ctx) => owner.EnterNodeQueryOrCapacityHighOrLowStatement( node, ctx);

            protected override void ExitNode(global::Miberia.Ora.Sql.Ast.OraQueryOrCapacityHighOrLowStatement node, TContext ctx) => owner.ExitNodeQueryOrCapacityHighOrLowStatement( node, ctx);
		}

		/// <summary>
		/// Adapter for OraReturningClause nodes. The typed node parameter means a node of another
		/// type can't reach these owner hooks through this class. Choosing the right adapter for a
		/// node is left to the visitor machinery.
		/// </summary>
		private class ReturningClauseDelegate : AstDelegate<global::Miberia.Ora.Sql.Ast.OraReturningClause,TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

            public ReturningClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            protected override void Visit(global::Miberia.Ora.Sql.Ast.OraReturningClause node, TContext ctx) => owner.VisitReturningClause( node, ctx);

            protected override void BeforeChildren(global::Miberia.Ora.Sql.Ast.OraReturningClause node, TContext ctx) => owner.BeforeChildrenReturningClause( node, ctx);

            protected override void AfterChildren(global::Miberia.Ora.Sql.Ast.OraReturningClause node, TContext ctx) => owner.AfterChildrenReturningClause( node, ctx);

            protected override void EnterNode(global::Miberia.Ora.Sql.Ast.OraReturningClause node, TContext ctx) => owner.EnterNodeReturningClause( node, ctx);

            protected override void ExitNode(global::Miberia.Ora.Sql.Ast.OraReturningClause node, TContext ctx) => owner.ExitNodeReturningClause( node, ctx);
		}

		/// <summary>
		/// Adapter for OraRowIdRange nodes. Each override is an expression-bodied void member, so
		/// it returns nothing and leaves the node as it is unless the owner hook changes it.
		/// </summary>
		private class RowIdRangeDelegate : AstDelegate<global::Miberia.Ora.Sql.Ast.OraRowIdRange,TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

            public RowIdRangeDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            protected override void Visit(global::Miberia.Ora.Sql.Ast.OraRowIdRange node, TContext ctx) => owner.VisitRowIdRange( node, ctx);

            /// <summary>
            /// BeforeChildrenRowIdRange and AfterChildrenRowIdRange are two distinct owner hooks.
            /// Work that must bracket the child nodes has to be split between them in the provider,
            /// not here.
            /// </summary>
            protected override void BeforeChildren(global::Miberia.Ora.Sql.Ast.OraRowIdRange node, TContext ctx) => owner.BeforeChildrenRowIdRange( node, ctx);

            protected override void AfterChildren(global::Miberia.Ora.Sql.Ast.OraRowIdRange node, TContext ctx) => owner.AfterChildrenRowIdRange( node, ctx);

            protected override void EnterNode(global::Miberia.Ora.Sql.Ast.OraRowIdRange node, TContext ctx) => owner.EnterNodeRowIdRange( node, ctx);

            protected override void ExitNode(global::Miberia.Ora.Sql.Ast.OraRowIdRange node, TContext ctx) => owner.ExitNodeRowIdRange( node, ctx);
		}

		/// <summary>
		/// Adapter for OraSampleClause nodes. Apart from the owner reference it holds no per-node
		/// data, so anything to be remembered between calls has to go into ctx or the provider.
		/// </summary>
		private class SampleClauseDelegate : AstDelegate<global::Miberia.Ora.Sql.Ast.OraSampleClause,TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

            public SampleClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            protected override void Visit(global::Miberia.Ora.Sql.Ast.OraSampleClause node, TContext ctx) => owner.VisitSampleClause( node, ctx);

            protected override void BeforeChildren(global::Miberia.Ora.Sql.Ast.OraSampleClause node, TContext ctx) => owner.BeforeChildrenSampleClause( node, ctx);

            protected override void AfterChildren(global::Miberia.Ora.Sql.Ast.OraSampleClause node, TContext ctx) => owner.AfterChildrenSampleClause( node, ctx);

            protected override void EnterNode(global::Miberia.Ora.Sql.Ast.OraSampleClause node, TContext ctx) => owner.EnterNodeSampleClause( node, ctx);

            protected override void ExitNode(global::Miberia.Ora.Sql.Ast.OraSampleClause node, TContext ctx) => owner.ExitNodeSampleClause( node, ctx);
		}

		/// <summary>
		/// Adapter for OraSavepointClauseOrForceString nodes. It forwards to the five owner hooks
		/// with the SavepointClauseOrForceString suffix.
		/// </summary>
		private class SavepointClauseOrForceStringDelegate : AstDelegate<global::Miberia.Ora.Sql.Ast.OraSavepointClauseOrForceString,TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

            public SavepointClauseOrForceStringDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            protected override void Visit(global::Miberia.Ora.Sql.Ast.OraSavepointClauseOrForceString node, TContext ctx) => owner.VisitSavepointClauseOrForceString( node, ctx);

            protected override void BeforeChildren(global::Miberia.Ora.Sql.Ast.OraSavepointClauseOrForceString node, TContext ctx) => owner.BeforeChildrenSavepointClauseOrForceString( node, ctx);

            protected override void AfterChildren(global::Miberia.Ora.Sql.Ast.OraSavepointClauseOrForceString node, TContext ctx) => owner.AfterChildrenSavepointClauseOrForceString( node, ctx);

            protected override void EnterNode(global::Miberia.Ora.Sql.Ast.OraSavepointClauseOrForceString node, TContext ctx) => owner.EnterNodeSavepointClauseOrForceString( node, ctx);

            protected override void ExitNode(global::Miberia.Ora.Sql.Ast.OraSavepointClauseOrForceString node, TContext ctx) => owner.ExitNodeSavepointClauseOrForceString( node, ctx);
		}

		/// <summary>
		/// Adapter for OraSeed nodes. It calls VisitSeed, BeforeChildrenSeed, AfterChildrenSeed,
		/// EnterNodeSeed and ExitNodeSeed on the owner.
		/// </summary>
		private class SeedDelegate : AstDelegate<global::Miberia.Ora.Sql.Ast.OraSeed,TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

            public SeedDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            protected override void Visit(global::Miberia.Ora.Sql.Ast.OraSeed node, TContext ctx) => owner.VisitSeed( node, ctx);

            protected override void BeforeChildren(global::Miberia.Ora.Sql.Ast.OraSeed node, TContext ctx) => owner.BeforeChildrenSeed( node, ctx);

            protected override void AfterChildren(global::Miberia.Ora.Sql.Ast.OraSeed node, TContext ctx) => owner.AfterChildrenSeed( node, ctx);

            protected override void EnterNode(global::Miberia.Ora.Sql.Ast.OraSeed node, TContext ctx) => owner.EnterNodeSeed( node, ctx);

            protected override void ExitNode(global::Miberia.Ora.Sql.Ast.OraSeed node, TContext ctx) => owner.ExitNodeSeed( node, ctx);
		}

		/// <summary>
		/// Adapter for OraCellAssignment nodes. OraCellAssignment and OraCellAssignmentElementExpr
		/// have separate adapters and separate owner hooks, so handling one in the provider does
		/// not cover the other.
		/// </summary>
		private class CellAssignmentDelegate : AstDelegate<global::Miberia.Ora.Sql.Ast.OraCellAssignment,TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

            public CellAssignmentDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            protected override void Visit(global::Miberia.Ora.Sql.Ast.OraCellAssignment node, TContext ctx) => owner.VisitCellAssignment( node, ctx);

            /// <summary>
            /// The call passes the OraCellAssignment node before its children are handled, as far
            /// as the base's hook name indicates. The adapter adds nothing to decide whether
            /// children are visited.
            /// </summary>
            protected override void BeforeChildren(global::Miberia.Ora.Sql.Ast.OraCellAssignment node, TContext ctx) => owner.BeforeChildrenCellAssignment( node, ctx);

            protected override void AfterChildren(global::Miberia.Ora.Sql.Ast.OraCellAssignment node, TContext ctx) => owner.AfterChildrenCellAssignment( node, ctx);

            protected override void EnterNode(global::Miberia.Ora.Sql.Ast.OraCellAssignment node, TContext ctx) => owner.EnterNodeCellAssignment( node, ctx);

            protected override void ExitNode(global::Miberia.Ora.Sql.Ast.OraCellAssignment node, TContext ctx) => owner.ExitNodeCellAssignment( node, ctx);
		}

		/// <summary>
		/// Adapter for OraCellAssignmentElementExpr nodes. It calls the owner hooks ending in
		/// CellAssignmentElementExpr.
		/// </summary>
		private class CellAssignmentElementExprDelegate : AstDelegate<global::Miberia.Ora.Sql.Ast.OraCellAssignmentElementExpr,TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

            public CellAssignmentElementExprDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            protected override void Visit(global::Miberia.Ora.Sql.Ast.OraCellAssignmentElementExpr node, TContext ctx) => owner.VisitCellAssignmentElementExpr( node, ctx);

            protected override void BeforeChildren(global::Miberia.Ora.Sql.Ast.OraCellAssignmentElementExpr node, TContext ctx) => owner.BeforeChildrenCellAssignmentElementExpr( node, ctx);

            protected override void AfterChildren(global::Miberia.Ora.Sql.Ast.OraCellAssignmentElementExpr node, TContext ctx) => owner.AfterChildrenCellAssignmentElementExpr( node, ctx);

            protected override void EnterNode(global::Miberia.Ora.Sql.Ast.OraCellAssignmentElementExpr node, TContext ctx) => owner.EnterNodeCellAssignmentElementExpr( node, ctx);

            protected override void ExitNode(global::Miberia.Ora.Sql.Ast.OraCellAssignmentElementExpr node, TContext ctx) => owner.ExitNodeCellAssignmentElementExpr( node, ctx);
		}

		/// <summary>
		/// Adapter for OraCellReferenceOptions nodes, with the same five one-line forwards to the
		/// owner's CellReferenceOptions hooks.
		/// </summary>
		private class CellReferenceOptionsDelegate : AstDelegate<global::Miberia.Ora.Sql.Ast.OraCellReferenceOptions,TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

            public CellReferenceOptionsDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            protected override void Visit(global::Miberia.Ora.Sql.Ast.OraCellReferenceOptions node, TContext ctx) => owner.VisitCellReferenceOptions( node, ctx);

            protected override void BeforeChildren(global::Miberia.Ora.Sql.Ast.OraCellReferenceOptions node, TContext ctx) => owner.BeforeChildrenCellReferenceOptions( node, ctx);

            protected override void AfterChildren(global::Miberia.Ora.Sql.Ast.OraCellReferenceOptions node, TContext ctx) => owner.AfterChildrenCellReferenceOptions( node, ctx);

            protected override void EnterNode(global::Miberia.Ora.Sql.Ast.OraCellReferenceOptions node, TContext ctx) => owner.EnterNodeCellReferenceOptions( node, ctx);

            protected override void ExitNode(global::Miberia.Ora.Sql.Ast.OraCellReferenceOptions node, TContext ctx) => owner.ExitNodeCellReferenceOptions( node, ctx);
		}

		/// <summary>
		/// Adapter for OraCellUniqueDimension nodes. The node reference is passed on as received,
		/// so the owner hook sees the same instance the base handed to this override.
		/// </summary>
		private class CellUniqueDimensionDelegate : AstDelegate<global::Miberia.Ora.Sql.Ast.OraCellUniqueDimension,TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

            public CellUniqueDimensionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            protected override void Visit(global::Miberia.Ora.Sql.Ast.OraCellUniqueDimension node, TContext ctx) => owner.VisitCellUniqueDimension( node, ctx);

            protected override void BeforeChildren(global::Miberia.Ora.Sql.Ast.OraCellUniqueDimension node, TContext ctx) => owner.BeforeChildrenCellUniqueDimension( node, ctx);

            protected override void AfterChildren(global::Miberia.Ora.Sql.Ast.OraCellUniqueDimension node, TContext ctx) => owner.AfterChildrenCellUniqueDimension( node, ctx);

            protected override void EnterNode(global::Miberia.Ora.Sql.Ast.OraCellUniqueDimension node, TContext ctx) => owner.EnterNodeCellUniqueDimension( node, ctx);

            protected override void ExitNode(global::Miberia.Ora.Sql.Ast.OraCellUniqueDimension node, TContext ctx) => owner.ExitNodeCellUniqueDimension( node, ctx);
		}

		/// <summary>
		/// Adapter for OraCellUniqueOption nodes. Its hooks are separate from those of
		/// OraCellUniqueDimension and OraCellUniqueSingle, which each have their own adapter next
		/// to it.
		/// </summary>
		private class CellUniqueOptionDelegate : AstDelegate<global::Miberia.Ora.Sql.Ast.OraCellUniqueOption,TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

            public CellUniqueOptionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            protected override void Visit(global::Miberia.Ora.Sql.Ast.OraCellUniqueOption node, TContext ctx) => owner.VisitCellUniqueOption( node, ctx);

            protected override void BeforeChildren(global::Miberia.Ora.Sql.Ast.OraCellUniqueOption node, TContext ctx) => owner.BeforeChildrenCellUniqueOption( node, ctx);

            protected override void AfterChildren(global::Miberia.Ora.Sql.Ast.OraCellUniqueOption node, TContext ctx) => owner.AfterChildrenCellUniqueOption( node, ctx);

            protected override void EnterNode(global::Miberia.Ora.Sql.Ast.OraCellUniqueOption node, TContext ctx) => owner.EnterNodeCellUniqueOption( node, ctx);

            protected override void ExitNode(global::Miberia.Ora.Sql.Ast.OraCellUniqueOption node, TContext ctx) => owner.ExitNodeCellUniqueOption( node, ctx);
		}

		/// <summary>
		/// Adapter for OraCellUniqueSingle nodes. Removing Ora from OraCellUniqueSingle gives
		/// CellUniqueSingle, so Visit calls VisitCellUniqueSingle and ExitNode calls
		/// ExitNodeCellUniqueSingle.
		/// </summary>
		private class CellUniqueSingleDelegate : AstDelegate<global::Miberia.Ora.Sql.Ast.OraCellUniqueSingle,TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

            public CellUniqueSingleDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            protected override void Visit(global::Miberia.Ora.Sql.Ast.OraCellUniqueSingle node, TContext ctx) => owner.VisitCellUniqueSingle( node, ctx);

            protected override void BeforeChildren(global::Miberia.Ora.Sql.Ast.OraCellUniqueSingle node, TContext ctx) => owner.BeforeChildrenCellUniqueSingle( node, ctx);

            protected override void AfterChildren(global::Miberia.Ora.Sql.Ast.OraCellUniqueSingle node, TContext ctx) => owner.AfterChildrenCellUniqueSingle( node, ctx);

            protected override void EnterNode(global::Miberia.Ora.Sql.Ast.OraCellUniqueSingle node, TContext ctx) => owner.EnterNodeCellUniqueSingle( node, ctx);

            protected override void ExitNode(global::Miberia.Ora.Sql.Ast.OraCellUniqueSingle node, TContext ctx) => owner.ExitNodeCellUniqueSingle( node, ctx);
		}

		/// <summary>
		/// Adapter for OraMainModel nodes. It forwards the five hooks to the owner's MainModel
		/// methods without inspecting the node.
		/// </summary>
		private class MainModelDelegate : AstDelegate<global::Miberia.Ora.Sql.Ast.OraMainModel,TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

            public MainModelDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            /// <summary>
            /// The owner's VisitMainModel receives the node typed as OraMainModel, so it can read
            /// that type's members directly without a cast.
            /// </summary>
            protected override void Visit(global::Miberia.Ora.Sql.Ast.OraMainModel node, TContext ctx) => owner.VisitMainModel( node, ctx);

            protected override void BeforeChildren(global::Miberia.Ora.Sql.Ast.OraMainModel node, TContext ctx) => owner.BeforeChildrenMainModel( node, ctx);

            protected override void AfterChildren(global::Miberia.Ora.Sql.Ast.OraMainModel node, TContext ctx) => owner.AfterChildrenMainModel( node, ctx);

            protected override void EnterNode(global::Miberia.Ora.Sql.Ast.OraMainModel node, TContext ctx) => owner.EnterNodeMainModel( node, ctx);

            protected override void ExitNode(global::Miberia.Ora.Sql.Ast.OraMainModel node, TContext ctx) => owner.ExitNodeMainModel( node, ctx);
		}

		/// <summary>
		/// Adapter for OraModelClause nodes. It is separate from MainModelDelegate and
		/// ModelColumnClausesDelegate, so each of these node types reaches only its own owner
		/// hooks.
		/// </summary>
		private class ModelClauseDelegate : AstDelegate<global::Miberia.Ora.Sql.Ast.OraModelClause,TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

            public ModelClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            /// <summary>
            /// The call forwards to VisitModelClause with the unchanged context. Results the
            /// provider produces for the clause have to be recorded through ctx or the provider
            /// itself, because this method returns void.
            /// </summary>
            protected override void Visit(global::Miberia.Ora.Sql.Ast.OraModelClause node, TContext ctx) => owner.VisitModelClause( node, ctx);

            protected override void BeforeChildren(global::Miberia.Ora.Sql.Ast.OraModelClause node, TContext ctx) => owner.BeforeChildrenModelClause( node, ctx);

            protected override void AfterChildren(global::Miberia.Ora.Sql.Ast.OraModelClause node, TContext ctx) => owner.AfterChildrenModelClause( node, ctx);

            protected override void EnterNode(global::Miberia.Ora.Sql.Ast.OraModelClause node, TContext ctx) => owner.EnterNodeModelClause( node, ctx);

            protected override void ExitNode(global::Miberia.Ora.Sql.Ast.OraModelClause node, TContext ctx) => owner.ExitNodeModelClause( node, ctx);
		}

		/// <summary>
		/// Adapter for OraModelColumnClauses nodes. It calls the owner hooks ending in
		/// ModelColumnClauses.
		/// </summary>
		private class ModelColumnClausesDelegate : AstDelegate<global::Miberia.Ora.Sql.Ast.OraModelColumnClauses,TContext>
		{
			private readonly OraDelegateProvider<TContext> owner;

            public ModelColumnClausesDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            /// <summary>
            /// Here, as in every adapter in this file, the owner method name is built from the hook
            /// name and the node type without Ora: Visit plus ModelColumnClauses gives
            /// VisitModelColumnClauses.
            /// </summary>
            protected override void Visit(global::Miberia.Ora.Sql.Ast.OraModelColumnClauses node, TContext ctx) => owner.VisitModelColumnClauses( node, ctx);

            protected override void BeforeChildren(global::Miberia.Ora.Sql.Ast.OraModelColumnClauses node, TContext ctx) => owner.BeforeChildrenModelColumnClauses( node, ctx);

            protected override void AfterChildren(global::Miberia.Ora.Sql.Ast.OraModelColumnClauses node, TContext ctx) => owner.AfterChildrenModelColumnClauses( node, ctx);

            protected override void EnterNode(global::Miberia.Ora.Sql.Ast.OraModelColumnClauses node, TContext ctx) => owner.EnterNodeModelColumnClauses( node, ctx);

            protected override void ExitNode(global::Miberia.Ora.Sql.Ast.OraModelColumnClauses node, TContext ctx) => owner.ExitNodeModelColumnClauses( node, ctx);
		}

		private partial class ModelIterateClauseDelegate : AstDelegate<global::Miberia.Ora.Sql.Ast.OraModelIterateClause,TContext>
		{
			/// <summary>
			/// Provider that receives the call from the Visit override below. As in the other
			/// adapters, it is fixed at construction.
			/// </summary>
			private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// The request goes to the AstDelegate base and the owner is stored without a null
            /// check, the same as in the adapters above.
            /// </summary>
            public ModelIterateClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;

            /// <summary>
            /// Only Visit is overridden in this class body, and it forwards to
            /// VisitModelIterateClause. No member declared here redirects BeforeChildren,
            /// AfterChildren, EnterNode or ExitNode for OraModelIterateClause nodes.
            /// </summary>
            protected override void Visit(global::Miberia.Ora.Sql.Ast.OraModelIterateClause node, TContext ctx) => owner.VisitModelIterateClause( node, ctx);
		}

    }
}
