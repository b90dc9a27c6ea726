/*
 * Routes tree-walk callbacks for Vt SQL node types to the enclosing provider. Each nested class
 * derives from AstDelegate for one node type and overrides hooks (Visit, BeforeChildren,
 * AfterChildren, EnterNode, ExitNode) to call the provider method named after that hook and node
 * kind, passing the node and the context value along. A delegate is built from the provider and a
 * VisitorRequest, which goes to the AstDelegate base constructor; the provider is kept in a
 * readonly field, so the only state shared with it is that reference plus the ctx given on each
 * call. When and in what order the hooks fire is decided by AstDelegate and whatever drives it,
 * not by this code. For four node kinds (create external table start, as-subquery clause, create
 * table start, date) the node is first cast to the matching Sql type, which makes each call bind
 * to the provider overload taking that Sql type.
 */
#pragma warning disable
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
namespace Miberia.Vt.Sql.Ast
{
	public abstract partial class VtDelegateProvider<TContext> : SqlDelegateProvider<TContext>
	{
		private partial class AsCopyFromSourceDelegate : AstDelegate<VtAsCopyFromSource, TContext>
		{
			/// <summary>
			/// Only the entry and exit hooks are overridden in this class as written here, so
			/// Visit, BeforeChildren and AfterChildren keep whatever AstDelegate does for them; the
			/// node is passed without a cast, so the owner overload taking VtAsCopyFromSource is
			/// the one bound.
			/// </summary>
			protected override void EnterNode(VtAsCopyFromSource node, TContext ctx)
			{
				owner.EnterNodeAsCopyFromSource(node, ctx);
			}
			/// <summary>
			/// Mirrors EnterNode with the same node and ctx, so any state the owner opened in ctx
			/// on entry can be closed against the same context object on exit.
			/// </summary>
			protected override void ExitNode(VtAsCopyFromSource node, TContext ctx)
			{
				owner.ExitNodeAsCopyFromSource(node, ctx);
			}
		}
		/// <summary>
		/// Every hook here casts the VtCreateExternalTableStart node to SqlCreateExternalTableStart
		/// before forwarding, so overload resolution picks the owner method whose parameter is the
		/// Sql type rather than one declared for the Vt type.
		/// </summary>
		private class CreateExternalTableStartDelegate : AstDelegate<VtCreateExternalTableStart, TContext>
		{
			/// <summary>
			/// Provider that receives every forwarded call; being readonly, it is fixed at
			/// construction and a delegate instance never switches to another provider.
			/// </summary>
			private readonly VtDelegateProvider<TContext> owner;
			/// <summary>
			/// The request is handed to the AstDelegate base and owner is stored without a null
			/// check, so a null owner only shows up as a NullReferenceException the first time any
			/// hook runs.
			/// </summary>
			public CreateExternalTableStartDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			/// <summary>
			/// For a node n, this becomes
			/// owner.VisitCreateExternalTableStart((SqlCreateExternalTableStart)n, ctx); only the
			/// static type at the call site changes, ctx is passed through untouched.
			/// </summary>
			protected override void Visit(VtCreateExternalTableStart node, TContext ctx)
			{
				owner.VisitCreateExternalTableStart((SqlCreateExternalTableStart)node, ctx);
			}
			/// <summary>
			/// Paired with AfterChildren below: both receive the same cast node and ctx, so
			/// anything the owner records in ctx before the children can be read back after them.
			/// </summary>
			protected override void BeforeChildren(VtCreateExternalTableStart node, TContext ctx)
			{
				owner.BeforeChildrenCreateExternalTableStart((SqlCreateExternalTableStart)node, ctx);
			}
			protected override void AfterChildren(VtCreateExternalTableStart node, TContext ctx)
			{
				owner.AfterChildrenCreateExternalTableStart((SqlCreateExternalTableStart)node, ctx);
			}
			protected override void EnterNode(VtCreateExternalTableStart node, TContext ctx)
			{
				owner.EnterNodeCreateExternalTableStart((SqlCreateExternalTableStart)node, ctx);
			}
			protected override void ExitNode(VtCreateExternalTableStart node, TContext ctx)
			{
				owner.ExitNodeCreateExternalTableStart((SqlCreateExternalTableStart)node, ctx);
			}
		}
		/// <summary>
		/// Forwards VtFromSourceOn nodes without any cast, so the owner overloads bound here are
		/// the ones accepting the Vt type (or a type it converts to implicitly).
		/// </summary>
		private class FromSourceOnDelegate : AstDelegate<VtFromSourceOn, TContext>
		{
			/// <summary>
			/// Same role as in every delegate here: the single provider all five hooks call into,
			/// assigned once.
			/// </summary>
			private readonly VtDelegateProvider<TContext> owner;
			public FromSourceOnDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			/// <summary>
			/// Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode each map one-to-one
			/// onto an owner method with the matching prefix; renaming one side requires renaming
			/// the other.
			/// </summary>
			protected override void Visit(VtFromSourceOn node, TContext ctx)
			{
				owner.VisitFromSourceOn(node, ctx);
			}
			protected override void BeforeChildren(VtFromSourceOn node, TContext ctx)
			{
				owner.BeforeChildrenFromSourceOn(node, ctx);
			}
			protected override void AfterChildren(VtFromSourceOn node, TContext ctx)
			{
				owner.AfterChildrenFromSourceOn(node, ctx);
			}
			protected override void EnterNode(VtFromSourceOn node, TContext ctx)
			{
				owner.EnterNodeFromSourceOn(node, ctx);
			}
			protected override void ExitNode(VtFromSourceOn node, TContext ctx)
			{
				owner.ExitNodeFromSourceOn(node, ctx);
			}
		}
		/// <summary>
		/// Casts each VtAsSubqueryClause node to SqlAsSubqueryClause before calling the owner, so
		/// the handlers bound are those written against the Sql clause type.
		/// </summary>
		private class AsSubqueryClauseDelegate : AstDelegate<VtAsSubqueryClause, TContext>
		{
			private readonly VtDelegateProvider<TContext> owner;
			public AsSubqueryClauseDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			/// <summary>
			/// Example: Visit(n, ctx) turns into
			/// owner.VisitAsSubqueryClause((SqlAsSubqueryClause)n, ctx); removing the cast changes
			/// which owner overload the call binds to.
			/// </summary>
			protected override void Visit(VtAsSubqueryClause node, TContext ctx)
			{
				owner.VisitAsSubqueryClause((SqlAsSubqueryClause)node, ctx);
			}
			protected override void BeforeChildren(VtAsSubqueryClause node, TContext ctx)
			{
				owner.BeforeChildrenAsSubqueryClause((SqlAsSubqueryClause)node, ctx);
			}
			protected override void AfterChildren(VtAsSubqueryClause node, TContext ctx)
			{
				owner.AfterChildrenAsSubqueryClause((SqlAsSubqueryClause)node, ctx);
			}
			protected override void EnterNode(VtAsSubqueryClause node, TContext ctx)
			{
				owner.EnterNodeAsSubqueryClause((SqlAsSubqueryClause)node, ctx);
			}
			protected override void ExitNode(VtAsSubqueryClause node, TContext ctx)
			{
				owner.ExitNodeAsSubqueryClause((SqlAsSubqueryClause)node, ctx);
			}
		}
		/// <summary>
		/// Plain pass-through for VtLikeTableSource nodes: the node reaches the owner with its Vt
		/// static type and ctx unchanged.
		/// </summary>
		private class LikeTableSourceDelegate : AstDelegate<VtLikeTableSource, TContext>
		{
			private readonly VtDelegateProvider<TContext> owner;
			public LikeTableSourceDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(VtLikeTableSource node, TContext ctx)
			{
				owner.VisitLikeTableSource(node, ctx);
			}
			protected override void BeforeChildren(VtLikeTableSource node, TContext ctx)
			{
				owner.BeforeChildrenLikeTableSource(node, ctx);
			}
			protected override void AfterChildren(VtLikeTableSource node, TContext ctx)
			{
				owner.AfterChildrenLikeTableSource(node, ctx);
			}
			/// <summary>
			/// Enter and exit are forwarded separately from the visit and child hooks, so an owner
			/// can react at any of the five points without this class holding any state of its own.
			/// </summary>
			protected override void EnterNode(VtLikeTableSource node, TContext ctx)
			{
				owner.EnterNodeLikeTableSource(node, ctx);
			}
			protected override void ExitNode(VtLikeTableSource node, TContext ctx)
			{
				owner.ExitNodeLikeTableSource(node, ctx);
			}
		}
		/// <summary>
		/// Pass-through for VtNoProjection nodes; the delegate keeps no data beyond owner, so one
		/// instance can serve any number of such nodes.
		/// </summary>
		private class NoProjectionDelegate : AstDelegate<VtNoProjection, TContext>
		{
			private readonly VtDelegateProvider<TContext> owner;
			public NoProjectionDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(VtNoProjection node, TContext ctx)
			{
				owner.VisitNoProjection(node, ctx);
			}
			protected override void BeforeChildren(VtNoProjection node, TContext ctx)
			{
				owner.BeforeChildrenNoProjection(node, ctx);
			}
			protected override void AfterChildren(VtNoProjection node, TContext ctx)
			{
				owner.AfterChildrenNoProjection(node, ctx);
			}
			protected override void EnterNode(VtNoProjection node, TContext ctx)
			{
				owner.EnterNodeNoProjection(node, ctx);
			}
			protected override void ExitNode(VtNoProjection node, TContext ctx)
			{
				owner.ExitNodeNoProjection(node, ctx);
			}
		}
		/// <summary>
		/// Pass-through for VtColumnNameDefinition nodes, each hook calling the owner method of the
		/// same hook name with no cast.
		/// </summary>
		private class ColumnNameDefinitionDelegate : AstDelegate<VtColumnNameDefinition, TContext>
		{
			private readonly VtDelegateProvider<TContext> owner;
			public ColumnNameDefinitionDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			/// <summary>
			/// Whatever the owner's VisitColumnNameDefinition does with ctx is the whole effect of
			/// this call; the delegate adds no checks or side effects of its own.
			/// </summary>
			protected override void Visit(VtColumnNameDefinition node, TContext ctx)
			{
				owner.VisitColumnNameDefinition(node, ctx);
			}
			protected override void BeforeChildren(VtColumnNameDefinition node, TContext ctx)
			{
				owner.BeforeChildrenColumnNameDefinition(node, ctx);
			}
			protected override void AfterChildren(VtColumnNameDefinition node, TContext ctx)
			{
				owner.AfterChildrenColumnNameDefinition(node, ctx);
			}
			protected override void EnterNode(VtColumnNameDefinition node, TContext ctx)
			{
				owner.EnterNodeColumnNameDefinition(node, ctx);
			}
			protected override void ExitNode(VtColumnNameDefinition node, TContext ctx)
			{
				owner.ExitNodeColumnNameDefinition(node, ctx);
			}
		}
		/// <summary>
		/// Casts each VtCreateTableStart node to SqlCreateTableStart, so, like the external-table
		/// delegate, it binds to the owner overloads written for the Sql create-table start.
		/// </summary>
		private class CreateTableStartDelegate : AstDelegate<VtCreateTableStart, TContext>
		{
			private readonly VtDelegateProvider<TContext> owner;
			public CreateTableStartDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			/// <summary>
			/// The cast is repeated in every hook rather than done once, so each hook binds
			/// independently to its own Sql-typed owner method.
			/// </summary>
			protected override void Visit(VtCreateTableStart node, TContext ctx)
			{
				owner.VisitCreateTableStart((SqlCreateTableStart)node, ctx);
			}
			protected override void BeforeChildren(VtCreateTableStart node, TContext ctx)
			{
				owner.BeforeChildrenCreateTableStart((SqlCreateTableStart)node, ctx);
			}
			protected override void AfterChildren(VtCreateTableStart node, TContext ctx)
			{
				owner.AfterChildrenCreateTableStart((SqlCreateTableStart)node, ctx);
			}
			protected override void EnterNode(VtCreateTableStart node, TContext ctx)
			{
				owner.EnterNodeCreateTableStart((SqlCreateTableStart)node, ctx);
			}
			protected override void ExitNode(VtCreateTableStart node, TContext ctx)
			{
				owner.ExitNodeCreateTableStart((SqlCreateTableStart)node, ctx);
			}
		}
		/// <summary>
		/// Pass-through for VtCursorBoundDeclare nodes; the bound and unbound cursor declares have
		/// separate delegates and separate owner methods.
		/// </summary>
		private class CursorBoundDeclareDelegate : AstDelegate<VtCursorBoundDeclare, TContext>
		{
			private readonly VtDelegateProvider<TContext> owner;
			public CursorBoundDeclareDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(VtCursorBoundDeclare node, TContext ctx)
			{
				owner.VisitCursorBoundDeclare(node, ctx);
			}
			protected override void BeforeChildren(VtCursorBoundDeclare node, TContext ctx)
			{
				owner.BeforeChildrenCursorBoundDeclare(node, ctx);
			}
			protected override void AfterChildren(VtCursorBoundDeclare node, TContext ctx)
			{
				owner.AfterChildrenCursorBoundDeclare(node, ctx);
			}
			protected override void EnterNode(VtCursorBoundDeclare node, TContext ctx)
			{
				owner.EnterNodeCursorBoundDeclare(node, ctx);
			}
			protected override void ExitNode(VtCursorBoundDeclare node, TContext ctx)
			{
				owner.ExitNodeCursorBoundDeclare(node, ctx);
			}
		}
		/// <summary>
		/// Pass-through for VtCursorBoundOpenStatement nodes, kept apart from the unbound open
		/// statement so the owner can handle each form by its own methods.
		/// </summary>
		private class CursorBoundOpenStatementDelegate : AstDelegate<VtCursorBoundOpenStatement, TContext>
		{
			private readonly VtDelegateProvider<TContext> owner;
			public CursorBoundOpenStatementDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(VtCursorBoundOpenStatement node, TContext ctx)
			{
				owner.VisitCursorBoundOpenStatement(node, ctx);
			}
			protected override void BeforeChildren(VtCursorBoundOpenStatement node, TContext ctx)
			{
				owner.BeforeChildrenCursorBoundOpenStatement(node, ctx);
			}
			protected override void AfterChildren(VtCursorBoundOpenStatement node, TContext ctx)
			{
				owner.AfterChildrenCursorBoundOpenStatement(node, ctx);
			}
			protected override void EnterNode(VtCursorBoundOpenStatement node, TContext ctx)
			{
				owner.EnterNodeCursorBoundOpenStatement(node, ctx);
			}
			protected override void ExitNode(VtCursorBoundOpenStatement node, TContext ctx)
			{
				owner.ExitNodeCursorBoundOpenStatement(node, ctx);
			}
		}
		/// <summary>
		/// Pass-through for VtCursorFetchStatement nodes with node and ctx forwarded unchanged in
		/// every hook.
		/// </summary>
		private class CursorFetchStatementDelegate : AstDelegate<VtCursorFetchStatement, TContext>
		{
			private readonly VtDelegateProvider<TContext> owner;
			public CursorFetchStatementDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(VtCursorFetchStatement node, TContext ctx)
			{
				owner.VisitCursorFetchStatement(node, ctx);
			}
			protected override void BeforeChildren(VtCursorFetchStatement node, TContext ctx)
			{
				owner.BeforeChildrenCursorFetchStatement(node, ctx);
			}
			protected override void AfterChildren(VtCursorFetchStatement node, TContext ctx)
			{
				owner.AfterChildrenCursorFetchStatement(node, ctx);
			}
			protected override void EnterNode(VtCursorFetchStatement node, TContext ctx)
			{
				owner.EnterNodeCursorFetchStatement(node, ctx);
			}
			protected override void ExitNode(VtCursorFetchStatement node, TContext ctx)
			{
				owner.ExitNodeCursorFetchStatement(node, ctx);
			}
		}
		/// <summary>
		/// Pass-through for VtCursorUnboundDeclare nodes; counterpart of the bound declare delegate
		/// above, calling the Unbound-named owner methods.
		/// </summary>
		private class CursorUnboundDeclareDelegate : AstDelegate<VtCursorUnboundDeclare, TContext>
		{
			private readonly VtDelegateProvider<TContext> owner;
			public CursorUnboundDeclareDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(VtCursorUnboundDeclare node, TContext ctx)
			{
				owner.VisitCursorUnboundDeclare(node, ctx);
			}
			protected override void BeforeChildren(VtCursorUnboundDeclare node, TContext ctx)
			{
				owner.BeforeChildrenCursorUnboundDeclare(node, ctx);
			}
			protected override void AfterChildren(VtCursorUnboundDeclare node, TContext ctx)
			{
				owner.AfterChildrenCursorUnboundDeclare(node, ctx);
			}
			protected override void EnterNode(VtCursorUnboundDeclare node, TContext ctx)
			{
				owner.EnterNodeCursorUnboundDeclare(node, ctx);
			}
			protected override void ExitNode(VtCursorUnboundDeclare node, TContext ctx)
			{
				owner.ExitNodeCursorUnboundDeclare(node, ctx);
			}
		}
		/// <summary>
		/// Pass-through for VtCursorUnboundOpenStatement nodes; counterpart of the bound open
		/// statement delegate, calling the Unbound-named owner methods.
		/// </summary>
		private class CursorUnboundOpenStatementDelegate : AstDelegate<VtCursorUnboundOpenStatement, TContext>
		{
			private readonly VtDelegateProvider<TContext> owner;
			public CursorUnboundOpenStatementDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(VtCursorUnboundOpenStatement node, TContext ctx)
			{
				owner.VisitCursorUnboundOpenStatement(node, ctx);
			}
			protected override void BeforeChildren(VtCursorUnboundOpenStatement node, TContext ctx)
			{
				owner.BeforeChildrenCursorUnboundOpenStatement(node, ctx);
			}
			protected override void AfterChildren(VtCursorUnboundOpenStatement node, TContext ctx)
			{
				owner.AfterChildrenCursorUnboundOpenStatement(node, ctx);
			}
			protected override void EnterNode(VtCursorUnboundOpenStatement node, TContext ctx)
			{
				owner.EnterNodeCursorUnboundOpenStatement(node, ctx);
			}
			protected override void ExitNode(VtCursorUnboundOpenStatement node, TContext ctx)
			{
				owner.ExitNodeCursorUnboundOpenStatement(node, ctx);
			}
		}
		/// <summary>
		/// Pass-through for VtArrayType nodes; the generic argument of AstDelegate ties this
		/// delegate to that one node type.
		/// </summary>
		private class ArrayTypeDelegate : AstDelegate<VtArrayType, TContext>
		{
			private readonly VtDelegateProvider<TContext> owner;
			public ArrayTypeDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			/// <summary>
			/// No cast here, so the owner's VisitArrayType must accept VtArrayType (or a type it
			/// converts to implicitly) for this to bind.
			/// </summary>
			protected override void Visit(VtArrayType node, TContext ctx)
			{
				owner.VisitArrayType(node, ctx);
			}
			protected override void BeforeChildren(VtArrayType node, TContext ctx)
			{
				owner.BeforeChildrenArrayType(node, ctx);
			}
			protected override void AfterChildren(VtArrayType node, TContext ctx)
			{
				owner.AfterChildrenArrayType(node, ctx);
			}
			protected override void EnterNode(VtArrayType node, TContext ctx)
			{
				owner.EnterNodeArrayType(node, ctx);
			}
			protected override void ExitNode(VtArrayType node, TContext ctx)
			{
				owner.ExitNodeArrayType(node, ctx);
			}
		}
		/// <summary>
		/// Pass-through for VtCanonicalFloatVarcharType nodes, forwarding each of the five hooks
		/// with no conversion.
		/// </summary>
		private class CanonicalFloatVarcharTypeDelegate : AstDelegate<VtCanonicalFloatVarcharType, TContext>
		{
			private readonly VtDelegateProvider<TContext> owner;
			public CanonicalFloatVarcharTypeDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(VtCanonicalFloatVarcharType node, TContext ctx)
			{
				owner.VisitCanonicalFloatVarcharType(node, ctx);
			}
			protected override void BeforeChildren(VtCanonicalFloatVarcharType node, TContext ctx)
			{
				owner.BeforeChildrenCanonicalFloatVarcharType(node, ctx);
			}
			protected override void AfterChildren(VtCanonicalFloatVarcharType node, TContext ctx)
			{
				owner.AfterChildrenCanonicalFloatVarcharType(node, ctx);
			}
			protected override void EnterNode(VtCanonicalFloatVarcharType node, TContext ctx)
			{
				owner.EnterNodeCanonicalFloatVarcharType(node, ctx);
			}
			protected override void ExitNode(VtCanonicalFloatVarcharType node, TContext ctx)
			{
				owner.ExitNodeCanonicalFloatVarcharType(node, ctx);
			}
		}
		/// <summary>
		/// Pass-through for VtComplexTypeDefinition nodes; BeforeChildren and AfterChildren give
		/// the owner a point on each side of the children, with the same ctx throughout.
		/// </summary>
		private class ComplexTypeDefinitionDelegate : AstDelegate<VtComplexTypeDefinition, TContext>
		{
			private readonly VtDelegateProvider<TContext> owner;
			public ComplexTypeDefinitionDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(VtComplexTypeDefinition node, TContext ctx)
			{
				owner.VisitComplexTypeDefinition(node, ctx);
			}
			protected override void BeforeChildren(VtComplexTypeDefinition node, TContext ctx)
			{
				owner.BeforeChildrenComplexTypeDefinition(node, ctx);
			}
			protected override void AfterChildren(VtComplexTypeDefinition node, TContext ctx)
			{
				owner.AfterChildrenComplexTypeDefinition(node, ctx);
			}
			protected override void EnterNode(VtComplexTypeDefinition node, TContext ctx)
			{
				owner.EnterNodeComplexTypeDefinition(node, ctx);
			}
			protected override void ExitNode(VtComplexTypeDefinition node, TContext ctx)
			{
				owner.ExitNodeComplexTypeDefinition(node, ctx);
			}
		}
		/// <summary>
		/// Casts each VtDate node to SqlDate, the one type node among these delegates that is
		/// handed to the owner under its Sql type.
		/// </summary>
		private class DateDelegate : AstDelegate<VtDate, TContext>
		{
			private readonly VtDelegateProvider<TContext> owner;
			public DateDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			/// <summary>
			/// Example: Visit(d, ctx) for a VtDate d calls owner.VisitDate((SqlDate)d, ctx), so the
			/// owner overload bound is the one declared for SqlDate.
			/// </summary>
			protected override void Visit(VtDate node, TContext ctx)
			{
				owner.VisitDate((SqlDate)node, ctx);
			}
			protected override void BeforeChildren(VtDate node, TContext ctx)
			{
				owner.BeforeChildrenDate((SqlDate)node, ctx);
			}
			protected override void AfterChildren(VtDate node, TContext ctx)
			{
				owner.AfterChildrenDate((SqlDate)node, ctx);
			}
			protected override void EnterNode(VtDate node, TContext ctx)
			{
				owner.EnterNodeDate((SqlDate)node, ctx);
			}
			protected override void ExitNode(VtDate node, TContext ctx)
			{
				owner.ExitNodeDate((SqlDate)node, ctx);
			}
		}
		/// <summary>
		/// Pass-through for VtLongVarbinaryType nodes, no cast and no state beyond owner.
		/// </summary>
		private class LongVarbinaryTypeDelegate : AstDelegate<VtLongVarbinaryType, TContext>
		{
			private readonly VtDelegateProvider<TContext> owner;
			public LongVarbinaryTypeDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(VtLongVarbinaryType node, TContext ctx)
			{
				owner.VisitLongVarbinaryType(node, ctx);
			}
			protected override void BeforeChildren(VtLongVarbinaryType node, TContext ctx)
			{
				owner.BeforeChildrenLongVarbinaryType(node, ctx);
			}
			protected override void AfterChildren(VtLongVarbinaryType node, TContext ctx)
			{
				owner.AfterChildrenLongVarbinaryType(node, ctx);
			}
			protected override void EnterNode(VtLongVarbinaryType node, TContext ctx)
			{
				owner.EnterNodeLongVarbinaryType(node, ctx);
			}
			protected override void ExitNode(VtLongVarbinaryType node, TContext ctx)
			{
				owner.ExitNodeLongVarbinaryType(node, ctx);
			}
		}
		/// <summary>
		/// Pass-through for VtLongVarcharType nodes, with separate owner methods from the long
		/// varbinary type even though both delegates are built the same way.
		/// </summary>
		private class LongVarcharTypeDelegate : AstDelegate<VtLongVarcharType, TContext>
		{
			private readonly VtDelegateProvider<TContext> owner;
			public LongVarcharTypeDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(VtLongVarcharType node, TContext ctx)
			{
				owner.VisitLongVarcharType(node, ctx);
			}
			protected override void BeforeChildren(VtLongVarcharType node, TContext ctx)
			{
				owner.BeforeChildrenLongVarcharType(node, ctx);
			}
			protected override void AfterChildren(VtLongVarcharType node, TContext ctx)
			{
				owner.AfterChildrenLongVarcharType(node, ctx);
			}
			protected override void EnterNode(VtLongVarcharType node, TContext ctx)
			{
				owner.EnterNodeLongVarcharType(node, ctx);
			}
			protected override void ExitNode(VtLongVarcharType node, TContext ctx)
			{
				owner.ExitNodeLongVarcharType(node, ctx);
			}
		}
		/// <summary>
		/// Pass-through for VtMapType nodes; each hook forwards the node and ctx unchanged.
		/// </summary>
		private class MapTypeDelegate : AstDelegate<VtMapType, TContext>
		{
			private readonly VtDelegateProvider<TContext> owner;
			public MapTypeDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(VtMapType node, TContext ctx)
			{
				owner.VisitMapType(node, ctx);
			}
			protected override void BeforeChildren(VtMapType node, TContext ctx)
			{
				owner.BeforeChildrenMapType(node, ctx);
			}
			protected override void AfterChildren(VtMapType node, TContext ctx)
			{
				owner.AfterChildrenMapType(node, ctx);
			}
			protected override void EnterNode(VtMapType node, TContext ctx)
			{
				owner.EnterNodeMapType(node, ctx);
			}
			protected override void ExitNode(VtMapType node, TContext ctx)
			{
				owner.ExitNodeMapType(node, ctx);
			}
		}
		/// <summary>
		/// Pass-through for VtRefCursorType nodes into the RefCursorType-named owner methods.
		/// </summary>
		private class RefCursorTypeDelegate : AstDelegate<VtRefCursorType, TContext>
		{
			private readonly VtDelegateProvider<TContext> owner;
			public RefCursorTypeDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(VtRefCursorType node, TContext ctx)
			{
				owner.VisitRefCursorType(node, ctx);
			}
			protected override void BeforeChildren(VtRefCursorType node, TContext ctx)
			{
				owner.BeforeChildrenRefCursorType(node, ctx);
			}
			protected override void AfterChildren(VtRefCursorType node, TContext ctx)
			{
				owner.AfterChildrenRefCursorType(node, ctx);
			}
			protected override void EnterNode(VtRefCursorType node, TContext ctx)
			{
				owner.EnterNodeRefCursorType(node, ctx);
			}
			protected override void ExitNode(VtRefCursorType node, TContext ctx)
			{
				owner.ExitNodeRefCursorType(node, ctx);
			}
		}
		/// <summary>
		/// Pass-through for VtRowType nodes; hooks map one-to-one onto the owner's RowType methods.
		/// </summary>
		private class RowTypeDelegate : AstDelegate<VtRowType, TContext>
		{
			private readonly VtDelegateProvider<TContext> owner;
			public RowTypeDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(VtRowType node, TContext ctx)
			{
				owner.VisitRowType(node, ctx);
			}
			protected override void BeforeChildren(VtRowType node, TContext ctx)
			{
				owner.BeforeChildrenRowType(node, ctx);
			}
			protected override void AfterChildren(VtRowType node, TContext ctx)
			{
				owner.AfterChildrenRowType(node, ctx);
			}
			protected override void EnterNode(VtRowType node, TContext ctx)
			{
				owner.EnterNodeRowType(node, ctx);
			}
			protected override void ExitNode(VtRowType node, TContext ctx)
			{
				owner.ExitNodeRowType(node, ctx);
			}
		}
		/// <summary>
		/// Pass-through for VtSetType nodes into the SetType-named owner methods.
		/// </summary>
		private class SetTypeDelegate : AstDelegate<VtSetType, TContext>
		{
			private readonly VtDelegateProvider<TContext> owner;
			public SetTypeDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(VtSetType node, TContext ctx)
			{
				owner.VisitSetType(node, ctx);
			}
			protected override void BeforeChildren(VtSetType node, TContext ctx)
			{
				owner.BeforeChildrenSetType(node, ctx);
			}
			protected override void AfterChildren(VtSetType node, TContext ctx)
			{
				owner.AfterChildrenSetType(node, ctx);
			}
			protected override void EnterNode(VtSetType node, TContext ctx)
			{
				owner.EnterNodeSetType(node, ctx);
			}
			protected override void ExitNode(VtSetType node, TContext ctx)
			{
				owner.ExitNodeSetType(node, ctx);
			}
		}
		/// <summary>
		/// Pass-through for VtSmallDateTime nodes; unlike the date delegate, no Sql cast is
		/// applied, so the Vt-typed owner methods are bound.
		/// </summary>
		private class SmallDateTimeDelegate : AstDelegate<VtSmallDateTime, TContext>
		{
			private readonly VtDelegateProvider<TContext> owner;
			public SmallDateTimeDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(VtSmallDateTime node, TContext ctx)
			{
				owner.VisitSmallDateTime(node, ctx);
			}
			protected override void BeforeChildren(VtSmallDateTime node, TContext ctx)
			{
				owner.BeforeChildrenSmallDateTime(node, ctx);
			}
			protected override void AfterChildren(VtSmallDateTime node, TContext ctx)
			{
				owner.AfterChildrenSmallDateTime(node, ctx);
			}
			protected override void EnterNode(VtSmallDateTime node, TContext ctx)
			{
				owner.EnterNodeSmallDateTime(node, ctx);
			}
			protected override void ExitNode(VtSmallDateTime node, TContext ctx)
			{
				owner.ExitNodeSmallDateTime(node, ctx);
			}
		}
		/// <summary>
		/// Pass-through for VtTimezone nodes with node and ctx forwarded as-is.
		/// </summary>
		private class TimezoneDelegate : AstDelegate<VtTimezone, TContext>
		{
			private readonly VtDelegateProvider<TContext> owner;
			public TimezoneDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(VtTimezone node, TContext ctx)
			{
				owner.VisitTimezone(node, ctx);
			}
			protected override void BeforeChildren(VtTimezone node, TContext ctx)
			{
				owner.BeforeChildrenTimezone(node, ctx);
			}
			protected override void AfterChildren(VtTimezone node, TContext ctx)
			{
				owner.AfterChildrenTimezone(node, ctx);
			}
			protected override void EnterNode(VtTimezone node, TContext ctx)
			{
				owner.EnterNodeTimezone(node, ctx);
			}
			protected override void ExitNode(VtTimezone node, TContext ctx)
			{
				owner.ExitNodeTimezone(node, ctx);
			}
		}
		/// <summary>
		/// Pass-through for VtActivePartitionCountExpr nodes, the one expression node among these
		/// type and statement delegates, following the same five-hook forwarding.
		/// </summary>
		private class ActivePartitionCountExprDelegate : AstDelegate<VtActivePartitionCountExpr, TContext>
		{
			private readonly VtDelegateProvider<TContext> owner;
			public ActivePartitionCountExprDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(VtActivePartitionCountExpr node, TContext ctx)
			{
				owner.VisitActivePartitionCountExpr(node, ctx);
			}
			protected override void BeforeChildren(VtActivePartitionCountExpr node, TContext ctx)
			{
				owner.BeforeChildrenActivePartitionCountExpr(node, ctx);
			}
			protected override void AfterChildren(VtActivePartitionCountExpr node, TContext ctx)
			{
				owner.AfterChildrenActivePartitionCountExpr(node, ctx);
			}
			protected override void EnterNode(VtActivePartitionCountExpr node, TContext ctx)
			{
				owner.EnterNodeActivePartitionCountExpr(node, ctx);
			}
			/// <summary>
			/// Exit is the last hook forwarded for this node type; as elsewhere, ctx is passed on
			/// so the owner can finish work started on entry.
			/// </summary>
			protected override void ExitNode(VtActivePartitionCountExpr node, TContext ctx)
			{
				owner.ExitNodeActivePartitionCountExpr(node, ctx);
			}
		}
		private partial class ExplicitSafeCastDelegate : AstDelegate<VtExplicitSafeCast, TContext>
		{
			/// <summary>
			/// Provider that receives the forwarded visit for VtExplicitSafeCast nodes; readonly
			/// like the other delegates' owner fields.
			/// </summary>
			private readonly VtDelegateProvider<TContext> owner;
			/// <summary>
			/// Stores owner after passing the request to the AstDelegate base, with no null check.
			/// </summary>
			public ExplicitSafeCastDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			/// <summary>
			/// Only Visit is overridden in this class as written, with no cast, so BeforeChildren,
			/// AfterChildren, EnterNode and ExitNode keep AstDelegate's behaviour for these nodes.
			/// </summary>
			protected override void Visit(VtExplicitSafeCast node, TContext ctx)
			{
				owner.VisitExplicitSafeCast(node, ctx);
			}
		}
	}
}
