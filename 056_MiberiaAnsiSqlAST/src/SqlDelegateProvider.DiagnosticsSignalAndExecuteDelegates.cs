/*
 * Nested adapter classes connect each SQL syntax-tree node type covered here to the provider's own
 * hook methods for that type. Each adapter derives from AstDelegate for exactly one node type and
 * keeps the provider instance it was built with. It passes the VisitorRequest straight to its base
 * constructor. When the framework invokes a hook on an adapter, the adapter forwards the same node
 * and context to the provider method whose name joins the hook name to the node type name without
 * its Sql prefix. The adapters hold no logic of their own. All of them are private, so only the
 * provider can create them, and every one uses the provider's TContext type argument.
 */
namespace Miberia.AnsiSql.AST
{
	using Zenletia.Common.Tools;
	using Zenletia.Common.Visitor;

	public abstract partial class SqlDelegateProvider<TContext> : DelegateProviderBase<TContext>
	{
		/// <summary>
		/// Forwards the hooks for SqlConditionSqlState nodes to the owner's
		/// ConditionSqlState-suffixed methods. To change how these nodes are handled, change those
		/// owner methods rather than this class, which adds no behaviour of its own.
		/// </summary>
		private class ConditionSqlStateDelegate : AstDelegate<SqlConditionSqlState, TContext>
		{
			/// <summary>
			/// Provider instance that receives every forwarded call. It is readonly and assigned
			/// only in the constructor, so an adapter stays bound to one provider for its whole
			/// life. Any state that provider keeps is shared by every adapter built with it.
			/// </summary>
			private readonly SqlDelegateProvider<TContext> owner;
			/// <summary>
			/// Stores the provider and hands the request to the AstDelegate base without reading
			/// it. There is no null check on owner, so a null owner would surface as a
			/// NullReferenceException only when the first hook is forwarded, not at construction.
			/// </summary>
			public ConditionSqlStateDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Each override is an expression-bodied pass-through: node and ctx reach the owner as
			/// the same references. Because every hook returns void, nothing the owner computes
			/// comes back through the adapter, so results have to travel in ctx or in provider
			/// state.
			/// </summary>
			protected override void Visit(SqlConditionSqlState node, TContext ctx) =>
				owner.VisitConditionSqlState(node, ctx);
			/// <summary>
			/// BeforeChildren and AfterChildren go to two distinct owner methods, so the owner can
			/// act on both sides of a node's children. Which children exist and when they are
			/// walked is decided outside this adapter.
			/// </summary>
			protected override void BeforeChildren(SqlConditionSqlState node, TContext ctx) =>
				owner.BeforeChildrenConditionSqlState(node, ctx);
			protected override void AfterChildren(SqlConditionSqlState node, TContext ctx) =>
				owner.AfterChildrenConditionSqlState(node, ctx);
			/// <summary>
			/// EnterNode and ExitNode are forwarded separately from the child-related hooks, which
			/// gives the owner five distinct entry points for this node type through a single
			/// adapter.
			/// </summary>
			protected override void EnterNode(SqlConditionSqlState node, TContext ctx) =>
				owner.EnterNodeConditionSqlState(node, ctx);
			protected override void ExitNode(SqlConditionSqlState node, TContext ctx) =>
				owner.ExitNodeConditionSqlState(node, ctx);
		}

		/// <summary>
		/// Same pass-through for SqlDiagnosticsExceptionKeyword. Worked example of the naming rule:
		/// a Visit call on this adapter becomes owner.VisitDiagnosticsExceptionKeyword, and an
		/// ExitNode call becomes owner.ExitNodeDiagnosticsExceptionKeyword, each with the unchanged
		/// node and ctx.
		/// </summary>
		private class DiagnosticsExceptionKeywordDelegate : AstDelegate<SqlDiagnosticsExceptionKeyword, TContext>
		{
			/// <summary>
			/// Readonly so that a forwarded call can never be redirected to another provider after
			/// construction.
			/// </summary>
			private readonly SqlDelegateProvider<TContext> owner;
			public DiagnosticsExceptionKeywordDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(SqlDiagnosticsExceptionKeyword node, TContext ctx) =>
				owner.VisitDiagnosticsExceptionKeyword(node, ctx);
			protected override void BeforeChildren(SqlDiagnosticsExceptionKeyword node, TContext ctx) =>
				owner.BeforeChildrenDiagnosticsExceptionKeyword(node, ctx);
			protected override void AfterChildren(SqlDiagnosticsExceptionKeyword node, TContext ctx) =>
				owner.AfterChildrenDiagnosticsExceptionKeyword(node, ctx);
			protected override void EnterNode(SqlDiagnosticsExceptionKeyword node, TContext ctx) =>
				owner.EnterNodeDiagnosticsExceptionKeyword(node, ctx);
			protected override void ExitNode(SqlDiagnosticsExceptionKeyword node, TContext ctx) =>
				owner.ExitNodeDiagnosticsExceptionKeyword(node, ctx);
		}

		/// <summary>
		/// Adapter for SqlGetDiagnosticsException. It is separate from the
		/// DiagnosticsExceptionKeyword adapter above, so the two node types reach separate owner
		/// methods even though their names overlap.
		/// </summary>
		private class GetDiagnosticsExceptionDelegate : AstDelegate<SqlGetDiagnosticsException, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
			public GetDiagnosticsExceptionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// The adapter catches nothing, so an exception thrown by the owner method propagates
			/// out of this override unchanged to whatever invoked the hook.
			/// </summary>
			protected override void Visit(SqlGetDiagnosticsException node, TContext ctx) =>
				owner.VisitGetDiagnosticsException(node, ctx);
			protected override void BeforeChildren(SqlGetDiagnosticsException node, TContext ctx) =>
				owner.BeforeChildrenGetDiagnosticsException(node, ctx);
			protected override void AfterChildren(SqlGetDiagnosticsException node, TContext ctx) =>
				owner.AfterChildrenGetDiagnosticsException(node, ctx);
			protected override void EnterNode(SqlGetDiagnosticsException node, TContext ctx) =>
				owner.EnterNodeGetDiagnosticsException(node, ctx);
			protected override void ExitNode(SqlGetDiagnosticsException node, TContext ctx) =>
				owner.ExitNodeGetDiagnosticsException(node, ctx);
		}

		/// <summary>
		/// Adapter for SqlGetDiagnosticsStatement nodes. The generic argument fixes the node
		/// parameter type of every override, so pointing a hook at an owner method for a different
		/// node type would not compile. That keeps each adapter tied to one node type.
		/// </summary>
		private class GetDiagnosticsStatementDelegate : AstDelegate<SqlGetDiagnosticsStatement, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
			public GetDiagnosticsStatementDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Visit goes to VisitGetDiagnosticsStatement. Naming the wrong owner family here would
			/// still compile only if the parameter types matched, so renames must keep the
			/// hook-plus-type pattern intact.
			/// </summary>
			protected override void Visit(SqlGetDiagnosticsStatement node, TContext ctx) =>
				owner.VisitGetDiagnosticsStatement(node, ctx);
			protected override void BeforeChildren(SqlGetDiagnosticsStatement node, TContext ctx) =>
				owner.BeforeChildrenGetDiagnosticsStatement(node, ctx);
			protected override void AfterChildren(SqlGetDiagnosticsStatement node, TContext ctx) =>
				owner.AfterChildrenGetDiagnosticsStatement(node, ctx);
			protected override void EnterNode(SqlGetDiagnosticsStatement node, TContext ctx) =>
				owner.EnterNodeGetDiagnosticsStatement(node, ctx);
			protected override void ExitNode(SqlGetDiagnosticsStatement node, TContext ctx) =>
				owner.ExitNodeGetDiagnosticsStatement(node, ctx);
		}

		/// <summary>
		/// Adapter for SqlInformationItem. SqlSignalConditionInformationItem further down has its
		/// own adapter and its own owner method family, so the two are forwarded independently of
		/// each other.
		/// </summary>
		private class InformationItemDelegate : AstDelegate<SqlInformationItem, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
			public InformationItemDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// The node argument is typed as SqlInformationItem, so the owner method receives it
			/// without any cast.
			/// </summary>
			protected override void Visit(SqlInformationItem node, TContext ctx) =>
				owner.VisitInformationItem(node, ctx);
			protected override void BeforeChildren(SqlInformationItem node, TContext ctx) =>
				owner.BeforeChildrenInformationItem(node, ctx);
			protected override void AfterChildren(SqlInformationItem node, TContext ctx) =>
				owner.AfterChildrenInformationItem(node, ctx);
			protected override void EnterNode(SqlInformationItem node, TContext ctx) =>
				owner.EnterNodeInformationItem(node, ctx);
			protected override void ExitNode(SqlInformationItem node, TContext ctx) =>
				owner.ExitNodeInformationItem(node, ctx);
		}

		/// <summary>
		/// Adapter for SqlResignal, forwarding to the owner's Resignal-suffixed methods. It is
		/// independent of the Signal adapter that follows, so edits to one leave the other's
		/// routing untouched.
		/// </summary>
		private class ResignalDelegate : AstDelegate<SqlResignal, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
			public ResignalDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Trace: Visit(resignalNode, ctx) on this adapter runs
			/// owner.VisitResignal(resignalNode, ctx) and returns as soon as that call returns.
			/// </summary>
			protected override void Visit(SqlResignal node, TContext ctx) =>
				owner.VisitResignal(node, ctx);
			protected override void BeforeChildren(SqlResignal node, TContext ctx) =>
				owner.BeforeChildrenResignal(node, ctx);
			protected override void AfterChildren(SqlResignal node, TContext ctx) =>
				owner.AfterChildrenResignal(node, ctx);
			protected override void EnterNode(SqlResignal node, TContext ctx) =>
				owner.EnterNodeResignal(node, ctx);
			protected override void ExitNode(SqlResignal node, TContext ctx) =>
				owner.ExitNodeResignal(node, ctx);
		}

		/// <summary>
		/// Routes SqlSignal hooks to VisitSignal, BeforeChildrenSignal, AfterChildrenSignal,
		/// EnterNodeSignal and ExitNodeSignal on the owner.
		/// </summary>
		private class SignalDelegate : AstDelegate<SqlSignal, TContext>
		{
			/// <summary>
			/// Same provider reference pattern as the other adapters. The provider that builds this
			/// adapter is the one whose Signal methods run.
			/// </summary>
			private readonly SqlDelegateProvider<TContext> owner;
			public SignalDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(SqlSignal node, TContext ctx) =>
				owner.VisitSignal(node, ctx);
			protected override void BeforeChildren(SqlSignal node, TContext ctx) =>
				owner.BeforeChildrenSignal(node, ctx);
			protected override void AfterChildren(SqlSignal node, TContext ctx) =>
				owner.AfterChildrenSignal(node, ctx);
			protected override void EnterNode(SqlSignal node, TContext ctx) =>
				owner.EnterNodeSignal(node, ctx);
			protected override void ExitNode(SqlSignal node, TContext ctx) =>
				owner.ExitNodeSignal(node, ctx);
		}

		/// <summary>
		/// Adapter for SqlSignalConditionInformationItem. Its owner methods carry the full
		/// SignalConditionInformationItem suffix, which distinguishes them from the InformationItem
		/// family above.
		/// </summary>
		private class SignalConditionInformationItemDelegate : AstDelegate<SqlSignalConditionInformationItem, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
			public SignalConditionInformationItemDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Forwarding is one call deep: this override adds no work before or after the owner
			/// method.
			/// </summary>
			protected override void Visit(SqlSignalConditionInformationItem node, TContext ctx) =>
				owner.VisitSignalConditionInformationItem(node, ctx);
			protected override void BeforeChildren(SqlSignalConditionInformationItem node, TContext ctx) =>
				owner.BeforeChildrenSignalConditionInformationItem(node, ctx);
			protected override void AfterChildren(SqlSignalConditionInformationItem node, TContext ctx) =>
				owner.AfterChildrenSignalConditionInformationItem(node, ctx);
			protected override void EnterNode(SqlSignalConditionInformationItem node, TContext ctx) =>
				owner.EnterNodeSignalConditionInformationItem(node, ctx);
			protected override void ExitNode(SqlSignalConditionInformationItem node, TContext ctx) =>
				owner.ExitNodeSignalConditionInformationItem(node, ctx);
		}

		/// <summary>
		/// Adapter for SqlSignalSet nodes, with the same five forwarded hooks as its neighbours.
		/// </summary>
		private class SignalSetDelegate : AstDelegate<SqlSignalSet, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
			public SignalSetDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// SignalSet nodes reach VisitSignalSet, not VisitSignal, because each node type has
			/// its own adapter.
			/// </summary>
			protected override void Visit(SqlSignalSet node, TContext ctx) =>
				owner.VisitSignalSet(node, ctx);
			protected override void BeforeChildren(SqlSignalSet node, TContext ctx) =>
				owner.BeforeChildrenSignalSet(node, ctx);
			protected override void AfterChildren(SqlSignalSet node, TContext ctx) =>
				owner.AfterChildrenSignalSet(node, ctx);
			protected override void EnterNode(SqlSignalSet node, TContext ctx) =>
				owner.EnterNodeSignalSet(node, ctx);
			protected override void ExitNode(SqlSignalSet node, TContext ctx) =>
				owner.ExitNodeSignalSet(node, ctx);
		}

		/// <summary>
		/// Adapter for SqlDeallocatePrepared. Like the others, it is built from the provider and a
		/// request, and the request is consumed only by the AstDelegate base.
		/// </summary>
		private class DeallocatePreparedDelegate : AstDelegate<SqlDeallocatePrepared, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
			/// <summary>
			/// The constructor is public, but the class is private, so in practice only members of
			/// SqlDelegateProvider can call it.
			/// </summary>
			public DeallocatePreparedDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(SqlDeallocatePrepared node, TContext ctx) =>
				owner.VisitDeallocatePrepared(node, ctx);
			protected override void BeforeChildren(SqlDeallocatePrepared node, TContext ctx) =>
				owner.BeforeChildrenDeallocatePrepared(node, ctx);
			protected override void AfterChildren(SqlDeallocatePrepared node, TContext ctx) =>
				owner.AfterChildrenDeallocatePrepared(node, ctx);
			protected override void EnterNode(SqlDeallocatePrepared node, TContext ctx) =>
				owner.EnterNodeDeallocatePrepared(node, ctx);
			protected override void ExitNode(SqlDeallocatePrepared node, TContext ctx) =>
				owner.ExitNodeDeallocatePrepared(node, ctx);
		}

		/// <summary>
		/// Adapter for SqlPrepareStatement, routing to the owner's PrepareStatement-suffixed hook
		/// methods.
		/// </summary>
		private class PrepareStatementDelegate : AstDelegate<SqlPrepareStatement, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
			public PrepareStatementDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// The same ctx instance handed to this hook is handed to the owner, so anything the
			/// owner records in ctx here stays visible to later hooks that receive the same context
			/// object.
			/// </summary>
			protected override void Visit(SqlPrepareStatement node, TContext ctx) =>
				owner.VisitPrepareStatement(node, ctx);
			protected override void BeforeChildren(SqlPrepareStatement node, TContext ctx) =>
				owner.BeforeChildrenPrepareStatement(node, ctx);
			protected override void AfterChildren(SqlPrepareStatement node, TContext ctx) =>
				owner.AfterChildrenPrepareStatement(node, ctx);
			protected override void EnterNode(SqlPrepareStatement node, TContext ctx) =>
				owner.EnterNodePrepareStatement(node, ctx);
			protected override void ExitNode(SqlPrepareStatement node, TContext ctx) =>
				owner.ExitNodePrepareStatement(node, ctx);
		}

		/// <summary>
		/// Adapter for SqlDynamicSqlBlockExpr nodes, forwarding to the DynamicSqlBlockExpr owner
		/// methods.
		/// </summary>
		private class DynamicSqlBlockExprDelegate : AstDelegate<SqlDynamicSqlBlockExpr, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
			public DynamicSqlBlockExprDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(SqlDynamicSqlBlockExpr node, TContext ctx) =>
				owner.VisitDynamicSqlBlockExpr(node, ctx);
			protected override void BeforeChildren(SqlDynamicSqlBlockExpr node, TContext ctx) =>
				owner.BeforeChildrenDynamicSqlBlockExpr(node, ctx);
			protected override void AfterChildren(SqlDynamicSqlBlockExpr node, TContext ctx) =>
				owner.AfterChildrenDynamicSqlBlockExpr(node, ctx);
			protected override void EnterNode(SqlDynamicSqlBlockExpr node, TContext ctx) =>
				owner.EnterNodeDynamicSqlBlockExpr(node, ctx);
			protected override void ExitNode(SqlDynamicSqlBlockExpr node, TContext ctx) =>
				owner.ExitNodeDynamicSqlBlockExpr(node, ctx);
		}

		/// <summary>
		/// First of five adapters for the dynamic variable-reference node types:
		/// SqlDynamicSqlVarRef and its Expr, Factor, Name and Type forms. Each form has its own
		/// owner method family, so renaming one node type touches only its adapter and its owner
		/// methods.
		/// </summary>
		private class DynamicSqlVarRefDelegate : AstDelegate<SqlDynamicSqlVarRef, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
			public DynamicSqlVarRefDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Plain SqlDynamicSqlVarRef nodes go to VisitDynamicSqlVarRef. The Expr, Factor, Name
			/// and Type forms below use their own suffixed methods.
			/// </summary>
			protected override void Visit(SqlDynamicSqlVarRef node, TContext ctx) =>
				owner.VisitDynamicSqlVarRef(node, ctx);
			protected override void BeforeChildren(SqlDynamicSqlVarRef node, TContext ctx) =>
				owner.BeforeChildrenDynamicSqlVarRef(node, ctx);
			protected override void AfterChildren(SqlDynamicSqlVarRef node, TContext ctx) =>
				owner.AfterChildrenDynamicSqlVarRef(node, ctx);
			protected override void EnterNode(SqlDynamicSqlVarRef node, TContext ctx) =>
				owner.EnterNodeDynamicSqlVarRef(node, ctx);
			protected override void ExitNode(SqlDynamicSqlVarRef node, TContext ctx) =>
				owner.ExitNodeDynamicSqlVarRef(node, ctx);
		}

		/// <summary>
		/// Adapter for SqlDynamicSqlVarRefExpr.
		/// </summary>
		private class DynamicSqlVarRefExprDelegate : AstDelegate<SqlDynamicSqlVarRefExpr, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
			public DynamicSqlVarRefExprDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(SqlDynamicSqlVarRefExpr node, TContext ctx) =>
				owner.VisitDynamicSqlVarRefExpr(node, ctx);
			protected override void BeforeChildren(SqlDynamicSqlVarRefExpr node, TContext ctx) =>
				owner.BeforeChildrenDynamicSqlVarRefExpr(node, ctx);
			protected override void AfterChildren(SqlDynamicSqlVarRefExpr node, TContext ctx) =>
				owner.AfterChildrenDynamicSqlVarRefExpr(node, ctx);
			protected override void EnterNode(SqlDynamicSqlVarRefExpr node, TContext ctx) =>
				owner.EnterNodeDynamicSqlVarRefExpr(node, ctx);
			protected override void ExitNode(SqlDynamicSqlVarRefExpr node, TContext ctx) =>
				owner.ExitNodeDynamicSqlVarRefExpr(node, ctx);
		}

		/// <summary>
		/// Adapter for SqlDynamicSqlVarRefFactor.
		/// </summary>
		private class DynamicSqlVarRefFactorDelegate : AstDelegate<SqlDynamicSqlVarRefFactor, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
			public DynamicSqlVarRefFactorDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(SqlDynamicSqlVarRefFactor node, TContext ctx) =>
				owner.VisitDynamicSqlVarRefFactor(node, ctx);
			protected override void BeforeChildren(SqlDynamicSqlVarRefFactor node, TContext ctx) =>
				owner.BeforeChildrenDynamicSqlVarRefFactor(node, ctx);
			protected override void AfterChildren(SqlDynamicSqlVarRefFactor node, TContext ctx) =>
				owner.AfterChildrenDynamicSqlVarRefFactor(node, ctx);
			protected override void EnterNode(SqlDynamicSqlVarRefFactor node, TContext ctx) =>
				owner.EnterNodeDynamicSqlVarRefFactor(node, ctx);
			protected override void ExitNode(SqlDynamicSqlVarRefFactor node, TContext ctx) =>
				owner.ExitNodeDynamicSqlVarRefFactor(node, ctx);
		}

		/// <summary>
		/// Adapter for SqlDynamicSqlVarRefName.
		/// </summary>
		private class DynamicSqlVarRefNameDelegate : AstDelegate<SqlDynamicSqlVarRefName, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
			public DynamicSqlVarRefNameDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(SqlDynamicSqlVarRefName node, TContext ctx) =>
				owner.VisitDynamicSqlVarRefName(node, ctx);
			protected override void BeforeChildren(SqlDynamicSqlVarRefName node, TContext ctx) =>
				owner.BeforeChildrenDynamicSqlVarRefName(node, ctx);
			protected override void AfterChildren(SqlDynamicSqlVarRefName node, TContext ctx) =>
				owner.AfterChildrenDynamicSqlVarRefName(node, ctx);
			protected override void EnterNode(SqlDynamicSqlVarRefName node, TContext ctx) =>
				owner.EnterNodeDynamicSqlVarRefName(node, ctx);
			protected override void ExitNode(SqlDynamicSqlVarRefName node, TContext ctx) =>
				owner.ExitNodeDynamicSqlVarRefName(node, ctx);
		}

		/// <summary>
		/// Adapter for SqlDynamicSqlVarRefType, the last of the dynamic variable-reference forms.
		/// </summary>
		private class DynamicSqlVarRefTypeDelegate : AstDelegate<SqlDynamicSqlVarRefType, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
			public DynamicSqlVarRefTypeDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Trace: Visit on a SqlDynamicSqlVarRefType node calls owner.VisitDynamicSqlVarRefType
			/// with that node and ctx, and nothing else.
			/// </summary>
			protected override void Visit(SqlDynamicSqlVarRefType node, TContext ctx) =>
				owner.VisitDynamicSqlVarRefType(node, ctx);
			protected override void BeforeChildren(SqlDynamicSqlVarRefType node, TContext ctx) =>
				owner.BeforeChildrenDynamicSqlVarRefType(node, ctx);
			protected override void AfterChildren(SqlDynamicSqlVarRefType node, TContext ctx) =>
				owner.AfterChildrenDynamicSqlVarRefType(node, ctx);
			protected override void EnterNode(SqlDynamicSqlVarRefType node, TContext ctx) =>
				owner.EnterNodeDynamicSqlVarRefType(node, ctx);
			protected override void ExitNode(SqlDynamicSqlVarRefType node, TContext ctx) =>
				owner.ExitNodeDynamicSqlVarRefType(node, ctx);
		}

		/// <summary>
		/// Adapter for SqlExecute. The ExecuteBody, ExecuteImmediate and ExecuteStart node types
		/// that follow each have separate adapters, so handling for SqlExecute does not run for
		/// them through this class.
		/// </summary>
		private class ExecuteDelegate : AstDelegate<SqlExecute, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
			public ExecuteDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Forwards to VisitExecute only. Hooks for the body parts arrive through their own
			/// adapters.
			/// </summary>
			protected override void Visit(SqlExecute node, TContext ctx) =>
				owner.VisitExecute(node, ctx);
			protected override void BeforeChildren(SqlExecute node, TContext ctx) =>
				owner.BeforeChildrenExecute(node, ctx);
			protected override void AfterChildren(SqlExecute node, TContext ctx) =>
				owner.AfterChildrenExecute(node, ctx);
			protected override void EnterNode(SqlExecute node, TContext ctx) =>
				owner.EnterNodeExecute(node, ctx);
			protected override void ExitNode(SqlExecute node, TContext ctx) =>
				owner.ExitNodeExecute(node, ctx);
		}

		/// <summary>
		/// First of six adapters for the execute-body node types: ArgumentList, Descriptor, Expr,
		/// Into, Name and Using. Each one forwards to the owner methods carrying its own suffix.
		/// </summary>
		private class ExecuteBodyArgumentListDelegate : AstDelegate<SqlExecuteBodyArgumentList, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
			public ExecuteBodyArgumentListDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Trace: Visit on a SqlExecuteBodyArgumentList node calls
			/// owner.VisitExecuteBodyArgumentList(node, ctx).
			/// </summary>
			protected override void Visit(SqlExecuteBodyArgumentList node, TContext ctx) =>
				owner.VisitExecuteBodyArgumentList(node, ctx);
			protected override void BeforeChildren(SqlExecuteBodyArgumentList node, TContext ctx) =>
				owner.BeforeChildrenExecuteBodyArgumentList(node, ctx);
			protected override void AfterChildren(SqlExecuteBodyArgumentList node, TContext ctx) =>
				owner.AfterChildrenExecuteBodyArgumentList(node, ctx);
			protected override void EnterNode(SqlExecuteBodyArgumentList node, TContext ctx) =>
				owner.EnterNodeExecuteBodyArgumentList(node, ctx);
			protected override void ExitNode(SqlExecuteBodyArgumentList node, TContext ctx) =>
				owner.ExitNodeExecuteBodyArgumentList(node, ctx);
		}

		/// <summary>
		/// Adapter for SqlExecuteBodyDescriptor.
		/// </summary>
		private class ExecuteBodyDescriptorDelegate : AstDelegate<SqlExecuteBodyDescriptor, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
			public ExecuteBodyDescriptorDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(SqlExecuteBodyDescriptor node, TContext ctx) =>
				owner.VisitExecuteBodyDescriptor(node, ctx);
			protected override void BeforeChildren(SqlExecuteBodyDescriptor node, TContext ctx) =>
				owner.BeforeChildrenExecuteBodyDescriptor(node, ctx);
			protected override void AfterChildren(SqlExecuteBodyDescriptor node, TContext ctx) =>
				owner.AfterChildrenExecuteBodyDescriptor(node, ctx);
			protected override void EnterNode(SqlExecuteBodyDescriptor node, TContext ctx) =>
				owner.EnterNodeExecuteBodyDescriptor(node, ctx);
			protected override void ExitNode(SqlExecuteBodyDescriptor node, TContext ctx) =>
				owner.ExitNodeExecuteBodyDescriptor(node, ctx);
		}

		/// <summary>
		/// Adapter for SqlExecuteBodyExpr.
		/// </summary>
		private class ExecuteBodyExprDelegate : AstDelegate<SqlExecuteBodyExpr, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
			public ExecuteBodyExprDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(SqlExecuteBodyExpr node, TContext ctx) =>
				owner.VisitExecuteBodyExpr(node, ctx);
			protected override void BeforeChildren(SqlExecuteBodyExpr node, TContext ctx) =>
				owner.BeforeChildrenExecuteBodyExpr(node, ctx);
			protected override void AfterChildren(SqlExecuteBodyExpr node, TContext ctx) =>
				owner.AfterChildrenExecuteBodyExpr(node, ctx);
			protected override void EnterNode(SqlExecuteBodyExpr node, TContext ctx) =>
				owner.EnterNodeExecuteBodyExpr(node, ctx);
			protected override void ExitNode(SqlExecuteBodyExpr node, TContext ctx) =>
				owner.ExitNodeExecuteBodyExpr(node, ctx);
		}

		/// <summary>
		/// Adapter for SqlExecuteBodyInto.
		/// </summary>
		private class ExecuteBodyIntoDelegate : AstDelegate<SqlExecuteBodyInto, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
			public ExecuteBodyIntoDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(SqlExecuteBodyInto node, TContext ctx) =>
				owner.VisitExecuteBodyInto(node, ctx);
			protected override void BeforeChildren(SqlExecuteBodyInto node, TContext ctx) =>
				owner.BeforeChildrenExecuteBodyInto(node, ctx);
			protected override void AfterChildren(SqlExecuteBodyInto node, TContext ctx) =>
				owner.AfterChildrenExecuteBodyInto(node, ctx);
			protected override void EnterNode(SqlExecuteBodyInto node, TContext ctx) =>
				owner.EnterNodeExecuteBodyInto(node, ctx);
			protected override void ExitNode(SqlExecuteBodyInto node, TContext ctx) =>
				owner.ExitNodeExecuteBodyInto(node, ctx);
		}

		/// <summary>
		/// Adapter for SqlExecuteBodyName.
		/// </summary>
		private class ExecuteBodyNameDelegate : AstDelegate<SqlExecuteBodyName, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
			public ExecuteBodyNameDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(SqlExecuteBodyName node, TContext ctx) =>
				owner.VisitExecuteBodyName(node, ctx);
			protected override void BeforeChildren(SqlExecuteBodyName node, TContext ctx) =>
				owner.BeforeChildrenExecuteBodyName(node, ctx);
			protected override void AfterChildren(SqlExecuteBodyName node, TContext ctx) =>
				owner.AfterChildrenExecuteBodyName(node, ctx);
			protected override void EnterNode(SqlExecuteBodyName node, TContext ctx) =>
				owner.EnterNodeExecuteBodyName(node, ctx);
			protected override void ExitNode(SqlExecuteBodyName node, TContext ctx) =>
				owner.ExitNodeExecuteBodyName(node, ctx);
		}

		/// <summary>
		/// Adapter for SqlExecuteBodyUsing, the last of the execute-body adapters.
		/// </summary>
		private class ExecuteBodyUsingDelegate : AstDelegate<SqlExecuteBodyUsing, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
			public ExecuteBodyUsingDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(SqlExecuteBodyUsing node, TContext ctx) =>
				owner.VisitExecuteBodyUsing(node, ctx);
			protected override void BeforeChildren(SqlExecuteBodyUsing node, TContext ctx) =>
				owner.BeforeChildrenExecuteBodyUsing(node, ctx);
			protected override void AfterChildren(SqlExecuteBodyUsing node, TContext ctx) =>
				owner.AfterChildrenExecuteBodyUsing(node, ctx);
			protected override void EnterNode(SqlExecuteBodyUsing node, TContext ctx) =>
				owner.EnterNodeExecuteBodyUsing(node, ctx);
			protected override void ExitNode(SqlExecuteBodyUsing node, TContext ctx) =>
				owner.ExitNodeExecuteBodyUsing(node, ctx);
		}

		/// <summary>
		/// Adapter for SqlExecuteImmediate nodes.
		/// </summary>
		private class ExecuteImmediateDelegate : AstDelegate<SqlExecuteImmediate, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
			public ExecuteImmediateDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Trace: Visit(node, ctx) becomes owner.VisitExecuteImmediate(node, ctx) with the same
			/// node reference, so the owner may compare or store that reference directly.
			/// </summary>
			protected override void Visit(SqlExecuteImmediate node, TContext ctx) =>
				owner.VisitExecuteImmediate(node, ctx);
			protected override void BeforeChildren(SqlExecuteImmediate node, TContext ctx) =>
				owner.BeforeChildrenExecuteImmediate(node, ctx);
			protected override void AfterChildren(SqlExecuteImmediate node, TContext ctx) =>
				owner.AfterChildrenExecuteImmediate(node, ctx);
			protected override void EnterNode(SqlExecuteImmediate node, TContext ctx) =>
				owner.EnterNodeExecuteImmediate(node, ctx);
			protected override void ExitNode(SqlExecuteImmediate node, TContext ctx) =>
				owner.ExitNodeExecuteImmediate(node, ctx);
		}

		/// <summary>
		/// Adapter for SqlExecuteStart nodes, routing to the owner's ExecuteStart-suffixed methods.
		/// </summary>
		private class ExecuteStartDelegate : AstDelegate<SqlExecuteStart, TContext>
		{
			private readonly SqlDelegateProvider<TContext> owner;
			public ExecuteStartDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Hooks here return void, as in every adapter above, so ExecuteStart handling reports
			/// results only through ctx or provider state.
			/// </summary>
			protected override void Visit(SqlExecuteStart node, TContext ctx) =>
				owner.VisitExecuteStart(node, ctx);
			protected override void BeforeChildren(SqlExecuteStart node, TContext ctx) =>
				owner.BeforeChildrenExecuteStart(node, ctx);
			protected override void AfterChildren(SqlExecuteStart node, TContext ctx) =>
				owner.AfterChildrenExecuteStart(node, ctx);
			protected override void EnterNode(SqlExecuteStart node, TContext ctx) =>
				owner.EnterNodeExecuteStart(node, ctx);
			protected override void ExitNode(SqlExecuteStart node, TContext ctx) =>
				owner.ExitNodeExecuteStart(node, ctx);
		}

		private partial class ExplicitRowValueConstructorListDelegate : AstDelegate<SqlExplicitRowValueConstructorList, TContext>
		{
			/// <summary>
			/// Provider reference for the adapter of SqlExplicitRowValueConstructorList nodes. The
			/// overrides that follow forward Visit, BeforeChildren and AfterChildren to the owner
			/// methods with the matching hook name.
			/// </summary>
			private readonly SqlDelegateProvider<TContext> owner;
			public ExplicitRowValueConstructorListDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Forwards to VisitExplicitRowValueConstructorList with the unchanged node and ctx.
			/// </summary>
			protected override void Visit(SqlExplicitRowValueConstructorList node, TContext ctx) =>
				owner.VisitExplicitRowValueConstructorList(node, ctx);
			/// <summary>
			/// BeforeChildren and AfterChildren go to separate owner methods, so work can be split
			/// around the list's children.
			/// </summary>
			protected override void BeforeChildren(SqlExplicitRowValueConstructorList node, TContext ctx) =>
				owner.BeforeChildrenExplicitRowValueConstructorList(node, ctx);
			protected override void AfterChildren(SqlExplicitRowValueConstructorList node, TContext ctx) =>
				owner.AfterChildrenExplicitRowValueConstructorList(node, ctx);
		}
	}
}
