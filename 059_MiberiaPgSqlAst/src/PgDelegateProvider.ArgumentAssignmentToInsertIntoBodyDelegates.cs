/*
 * Connects each PostgreSQL AST node type in this group to the visitor framework. Every nested
 * class derives from AstDelegate for one node type and stores the PgDelegateProvider that created
 * it. Each traversal hook it overrides becomes a call to the owner's method named after that hook
 * and node kind. The node and the TContext value pass through unchanged, so any per-walk state
 * lives in ctx or the owner, never in a delegate. Some delegates first cast the node to its ANSI
 * SQL counterpart, so the call binds to the handler that takes the Sql type.
 */
using Zenletia.Common.Tools;
using static Zenletia.Common.Tools.DelegateProviderBase;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Collections.Immutable;

namespace Miberia.Pg.Sql.Ast
{
    public abstract partial class PgDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
		/// <summary>
		/// Routes PgArgumentAssignment nodes to the owner's ArgumentAssignment hook methods. Its
		/// only state is the owner reference, so everything it does comes from those methods.
		/// </summary>
		class ArgumentAssignmentDelegate : AstDelegate<PgArgumentAssignment, TContext>
		{
			/// <summary>
			/// The provider that receives every forwarded call. It is readonly, so a delegate stays
			/// tied to one owner for its lifetime. Because the class is nested in
			/// PgDelegateProvider&lt;TContext&gt;, it may call the owner's members whatever their
			/// accessibility.
			/// </summary>
			private readonly PgDelegateProvider<TContext> owner;
			/// <summary>
			/// The request goes to the AstDelegate base unchanged and only owner is kept here.
			/// Owner is not checked for null, so a null owner would surface as a
			/// NullReferenceException on the first hook call, not at construction.
			/// </summary>
			public ArgumentAssignmentDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(PgArgumentAssignment node, TContext ctx)
			{
				// Passes the same node and ctx straight through, so a change
				// VisitArgumentAssignment makes to ctx is seen by whatever runs after it in the
				// walk.
				owner.VisitArgumentAssignment(node, ctx);
			}
			protected override void BeforeChildren(PgArgumentAssignment node, TContext ctx)
			{
				owner.BeforeChildrenArgumentAssignment(node, ctx);
			}
			protected override void AfterChildren(PgArgumentAssignment node, TContext ctx)
			{
				owner.AfterChildrenArgumentAssignment(node, ctx);
			}
			/// <summary>
			/// The naming rule is hook name plus node kind without its Pg prefix. For example,
			/// EnterNode on a PgArgumentAssignment becomes EnterNodeArgumentAssignment, and
			/// renaming either side breaks the pairing at compile time.
			/// </summary>
			protected override void EnterNode(PgArgumentAssignment node, TContext ctx)
			{
				owner.EnterNodeArgumentAssignment(node, ctx);
			}
			protected override void ExitNode(PgArgumentAssignment node, TContext ctx)
			{
				owner.ExitNodeArgumentAssignment(node, ctx);
			}
		}
		/// <summary>
		/// Same forwarding shape for PgAssignmentExpression. The node keeps its Pg type when handed
		/// to the owner, so the AssignmentExpression handlers see the PostgreSQL-specific node
		/// directly.
		/// </summary>
		class AssignmentExpressionDelegate : AstDelegate<PgAssignmentExpression, TContext>
		{
			private readonly PgDelegateProvider<TContext> owner;
			/// <summary>
			/// Like every constructor here, it stores the owner and leaves the request entirely to
			/// the base class.
			/// </summary>
			public AssignmentExpressionDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(PgAssignmentExpression node, TContext ctx)
			{
				owner.VisitAssignmentExpression(node, ctx);
			}
			protected override void BeforeChildren(PgAssignmentExpression node, TContext ctx)
			{
				owner.BeforeChildrenAssignmentExpression(node, ctx);
			}
			protected override void AfterChildren(PgAssignmentExpression node, TContext ctx)
			{
				owner.AfterChildrenAssignmentExpression(node, ctx);
			}
			protected override void EnterNode(PgAssignmentExpression node, TContext ctx)
			{
				owner.EnterNodeAssignmentExpression(node, ctx);
			}
			protected override void ExitNode(PgAssignmentExpression node, TContext ctx)
			{
				owner.ExitNodeAssignmentExpression(node, ctx);
			}
		}
		/// <summary>
		/// Forwards the five hooks of PgAssignStat nodes to the owner's AssignStat methods, with no
		/// cast and no extra logic between hook and handler.
		/// </summary>
		class AssignStatDelegate : AstDelegate<PgAssignStat, TContext>
		{
			private readonly PgDelegateProvider<TContext> owner;
			public AssignStatDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			/// <summary>
			/// The delegate adds no filtering. Each time the base calls Visit for a PgAssignStat,
			/// VisitAssignStat runs exactly once with the same arguments.
			/// </summary>
			protected override void Visit(PgAssignStat node, TContext ctx)
			{
				owner.VisitAssignStat(node, ctx);
			}
			protected override void BeforeChildren(PgAssignStat node, TContext ctx)
			{
				owner.BeforeChildrenAssignStat(node, ctx);
			}
			protected override void AfterChildren(PgAssignStat node, TContext ctx)
			{
				owner.AfterChildrenAssignStat(node, ctx);
			}
			protected override void EnterNode(PgAssignStat node, TContext ctx)
			{
				owner.EnterNodeAssignStat(node, ctx);
			}
			protected override void ExitNode(PgAssignStat node, TContext ctx)
			{
				owner.ExitNodeAssignStat(node, ctx);
			}
		}
		/// <summary>
		/// Forwards hooks for PgColumnCompression nodes to the owner's ColumnCompression methods,
		/// passing the node with its Pg type.
		/// </summary>
		class ColumnCompressionDelegate : AstDelegate<PgColumnCompression, TContext>
		{
			private readonly PgDelegateProvider<TContext> owner;
			public ColumnCompressionDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(PgColumnCompression node, TContext ctx)
			{
				owner.VisitColumnCompression(node, ctx);
			}
			protected override void BeforeChildren(PgColumnCompression node, TContext ctx)
			{
				owner.BeforeChildrenColumnCompression(node, ctx);
			}
			protected override void AfterChildren(PgColumnCompression node, TContext ctx)
			{
				owner.AfterChildrenColumnCompression(node, ctx);
			}
			protected override void EnterNode(PgColumnCompression node, TContext ctx)
			{
				owner.EnterNodeColumnCompression(node, ctx);
			}
			protected override void ExitNode(PgColumnCompression node, TContext ctx)
			{
				owner.ExitNodeColumnCompression(node, ctx);
			}
		}
		/// <summary>
		/// Forwards hooks for PgColumnStorage nodes to the owner's ColumnStorage methods. It pairs
		/// with the compression delegate above, and each node kind has its own delegate instance
		/// type.
		/// </summary>
		class ColumnStorageDelegate : AstDelegate<PgColumnStorage, TContext>
		{
			private readonly PgDelegateProvider<TContext> owner;
			public ColumnStorageDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(PgColumnStorage node, TContext ctx)
			{
				owner.VisitColumnStorage(node, ctx);
			}
			protected override void BeforeChildren(PgColumnStorage node, TContext ctx)
			{
				owner.BeforeChildrenColumnStorage(node, ctx);
			}
			protected override void AfterChildren(PgColumnStorage node, TContext ctx)
			{
				owner.AfterChildrenColumnStorage(node, ctx);
			}
			protected override void EnterNode(PgColumnStorage node, TContext ctx)
			{
				owner.EnterNodeColumnStorage(node, ctx);
			}
			protected override void ExitNode(PgColumnStorage node, TContext ctx)
			{
				owner.ExitNodeColumnStorage(node, ctx);
			}
		}
		/// <summary>
		/// Unlike the delegates above, each hook here casts PgCommonTableExpression to
		/// SqlCommonTableExpression before calling the owner. The call therefore binds to the
		/// CommonTableExpression handler declared for the ANSI SQL node type.
		/// </summary>
		class CommonTableExpressionDelegate : AstDelegate<PgCommonTableExpression, TContext>
		{
			private readonly PgDelegateProvider<TContext> owner;
			public CommonTableExpressionDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(PgCommonTableExpression node, TContext ctx)
			{
				// The explicit cast fixes the static argument type used for overload resolution.
				// Removing it could make the call bind to a different overload if one taking
				// PgCommonTableExpression exists, or fail to compile if none does.
				owner.VisitCommonTableExpression((SqlCommonTableExpression)node, ctx);
			}
			protected override void BeforeChildren(PgCommonTableExpression node, TContext ctx)
			{
				owner.BeforeChildrenCommonTableExpression((SqlCommonTableExpression)node, ctx);
			}
			protected override void AfterChildren(PgCommonTableExpression node, TContext ctx)
			{
				owner.AfterChildrenCommonTableExpression((SqlCommonTableExpression)node, ctx);
			}
			protected override void EnterNode(PgCommonTableExpression node, TContext ctx)
			{
				// Enter and exit use the same cast as Visit, so all five hooks for this node reach
				// handlers of one signature family.
				owner.EnterNodeCommonTableExpression((SqlCommonTableExpression)node, ctx);
			}
			protected override void ExitNode(PgCommonTableExpression node, TContext ctx)
			{
				owner.ExitNodeCommonTableExpression((SqlCommonTableExpression)node, ctx);
			}
		}
		/// <summary>
		/// Forwards hooks for PgCompoundAssignmentOperator nodes to the owner's
		/// CompoundAssignmentOperator methods without a cast.
		/// </summary>
		class CompoundAssignmentOperatorDelegate : AstDelegate<PgCompoundAssignmentOperator, TContext>
		{
			private readonly PgDelegateProvider<TContext> owner;
			public CompoundAssignmentOperatorDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(PgCompoundAssignmentOperator node, TContext ctx)
			{
				owner.VisitCompoundAssignmentOperator(node, ctx);
			}
			protected override void BeforeChildren(PgCompoundAssignmentOperator node, TContext ctx)
			{
				owner.BeforeChildrenCompoundAssignmentOperator(node, ctx);
			}
			protected override void AfterChildren(PgCompoundAssignmentOperator node, TContext ctx)
			{
				owner.AfterChildrenCompoundAssignmentOperator(node, ctx);
			}
			protected override void EnterNode(PgCompoundAssignmentOperator node, TContext ctx)
			{
				owner.EnterNodeCompoundAssignmentOperator(node, ctx);
			}
			protected override void ExitNode(PgCompoundAssignmentOperator node, TContext ctx)
			{
				owner.ExitNodeCompoundAssignmentOperator(node, ctx);
			}
		}
		/// <summary>
		/// Forwards hooks for PgConfigurationParameterClause nodes to the owner's
		/// ConfigurationParameterClause methods, passing the Pg-typed node.
		/// </summary>
		class ConfigurationParameterClauseDelegate : AstDelegate<PgConfigurationParameterClause, TContext>
		{
			private readonly PgDelegateProvider<TContext> owner;
			public ConfigurationParameterClauseDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(PgConfigurationParameterClause node, TContext ctx)
			{
				owner.VisitConfigurationParameterClause(node, ctx);
			}
			protected override void BeforeChildren(PgConfigurationParameterClause node, TContext ctx)
			{
				owner.BeforeChildrenConfigurationParameterClause(node, ctx);
			}
			protected override void AfterChildren(PgConfigurationParameterClause node, TContext ctx)
			{
				owner.AfterChildrenConfigurationParameterClause(node, ctx);
			}
			protected override void EnterNode(PgConfigurationParameterClause node, TContext ctx)
			{
				owner.EnterNodeConfigurationParameterClause(node, ctx);
			}
			protected override void ExitNode(PgConfigurationParameterClause node, TContext ctx)
			{
				owner.ExitNodeConfigurationParameterClause(node, ctx);
			}
		}
		/// <summary>
		/// Forwards hooks for PgConflictAction nodes to the owner's ConflictAction methods. It is
		/// kept separate from the conflict target delegate, so handlers can treat the two parts of
		/// a conflict clause apart.
		/// </summary>
		class ConflictActionDelegate : AstDelegate<PgConflictAction, TContext>
		{
			private readonly PgDelegateProvider<TContext> owner;
			public ConflictActionDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(PgConflictAction node, TContext ctx)
			{
				owner.VisitConflictAction(node, ctx);
			}
			protected override void BeforeChildren(PgConflictAction node, TContext ctx)
			{
				owner.BeforeChildrenConflictAction(node, ctx);
			}
			protected override void AfterChildren(PgConflictAction node, TContext ctx)
			{
				owner.AfterChildrenConflictAction(node, ctx);
			}
			protected override void EnterNode(PgConflictAction node, TContext ctx)
			{
				owner.EnterNodeConflictAction(node, ctx);
			}
			protected override void ExitNode(PgConflictAction node, TContext ctx)
			{
				owner.ExitNodeConflictAction(node, ctx);
			}
		}
		/// <summary>
		/// Forwards hooks for PgConflictTarget nodes to the owner's ConflictTarget methods,
		/// unchanged.
		/// </summary>
		class ConflictTargetDelegate : AstDelegate<PgConflictTarget, TContext>
		{
			private readonly PgDelegateProvider<TContext> owner;
			public ConflictTargetDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(PgConflictTarget node, TContext ctx)
			{
				owner.VisitConflictTarget(node, ctx);
			}
			protected override void BeforeChildren(PgConflictTarget node, TContext ctx)
			{
				owner.BeforeChildrenConflictTarget(node, ctx);
			}
			protected override void AfterChildren(PgConflictTarget node, TContext ctx)
			{
				owner.AfterChildrenConflictTarget(node, ctx);
			}
			protected override void EnterNode(PgConflictTarget node, TContext ctx)
			{
				owner.EnterNodeConflictTarget(node, ctx);
			}
			protected override void ExitNode(PgConflictTarget node, TContext ctx)
			{
				owner.ExitNodeConflictTarget(node, ctx);
			}
		}
		/// <summary>
		/// Casts each PgCreateDatabase node to SqlCreateDatabase before forwarding. The owner's
		/// CreateDatabase handlers are those that take the ANSI SQL node type.
		/// </summary>
		class CreateDatabaseDelegate : AstDelegate<PgCreateDatabase, TContext>
		{
			private readonly PgDelegateProvider<TContext> owner;
			public CreateDatabaseDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(PgCreateDatabase node, TContext ctx)
			{
				// As with the common table expression delegate, the cast selects the
				// SqlCreateDatabase overload of VisitCreateDatabase. Ctx is forwarded untouched.
				owner.VisitCreateDatabase((SqlCreateDatabase)node, ctx);
			}
			protected override void BeforeChildren(PgCreateDatabase node, TContext ctx)
			{
				owner.BeforeChildrenCreateDatabase((SqlCreateDatabase)node, ctx);
			}
			protected override void AfterChildren(PgCreateDatabase node, TContext ctx)
			{
				owner.AfterChildrenCreateDatabase((SqlCreateDatabase)node, ctx);
			}
			protected override void EnterNode(PgCreateDatabase node, TContext ctx)
			{
				owner.EnterNodeCreateDatabase((SqlCreateDatabase)node, ctx);
			}
			protected override void ExitNode(PgCreateDatabase node, TContext ctx)
			{
				owner.ExitNodeCreateDatabase((SqlCreateDatabase)node, ctx);
			}
		}
		/// <summary>
		/// Forwards hooks for PgDelete nodes to the owner's Delete methods with the node still
		/// typed as PgDelete. This sets it apart from the Drop delegates below, which cast.
		/// </summary>
		class DeleteDelegate : AstDelegate<PgDelete, TContext>
		{
			private readonly PgDelegateProvider<TContext> owner;
			public DeleteDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(PgDelete node, TContext ctx)
			{
				owner.VisitDelete(node, ctx);
			}
			protected override void BeforeChildren(PgDelete node, TContext ctx)
			{
				owner.BeforeChildrenDelete(node, ctx);
			}
			protected override void AfterChildren(PgDelete node, TContext ctx)
			{
				owner.AfterChildrenDelete(node, ctx);
			}
			protected override void EnterNode(PgDelete node, TContext ctx)
			{
				owner.EnterNodeDelete(node, ctx);
			}
			protected override void ExitNode(PgDelete node, TContext ctx)
			{
				owner.ExitNodeDelete(node, ctx);
			}
		}
		/// <summary>
		/// Forwards hooks for PgDoStatement nodes to the owner's DoStatement methods without a
		/// cast.
		/// </summary>
		class DoStatementDelegate : AstDelegate<PgDoStatement, TContext>
		{
			private readonly PgDelegateProvider<TContext> owner;
			public DoStatementDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(PgDoStatement node, TContext ctx)
			{
				owner.VisitDoStatement(node, ctx);
			}
			protected override void BeforeChildren(PgDoStatement node, TContext ctx)
			{
				owner.BeforeChildrenDoStatement(node, ctx);
			}
			protected override void AfterChildren(PgDoStatement node, TContext ctx)
			{
				owner.AfterChildrenDoStatement(node, ctx);
			}
			protected override void EnterNode(PgDoStatement node, TContext ctx)
			{
				owner.EnterNodeDoStatement(node, ctx);
			}
			protected override void ExitNode(PgDoStatement node, TContext ctx)
			{
				owner.ExitNodeDoStatement(node, ctx);
			}
		}
		/// <summary>
		/// Casts each PgDropFunction to SqlDropFunction before every hook call, so the DropFunction
		/// handlers that receive it are those written against the ANSI SQL type.
		/// </summary>
		class DropFunctionDelegate : AstDelegate<PgDropFunction, TContext>
		{
			private readonly PgDelegateProvider<TContext> owner;
			public DropFunctionDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(PgDropFunction node, TContext ctx)
			{
				// All five hooks in this class use the same cast. Changing one alone would split a
				// single node's calls across two handler signatures.
				owner.VisitDropFunction((SqlDropFunction)node, ctx);
			}
			protected override void BeforeChildren(PgDropFunction node, TContext ctx)
			{
				owner.BeforeChildrenDropFunction((SqlDropFunction)node, ctx);
			}
			protected override void AfterChildren(PgDropFunction node, TContext ctx)
			{
				owner.AfterChildrenDropFunction((SqlDropFunction)node, ctx);
			}
			protected override void EnterNode(PgDropFunction node, TContext ctx)
			{
				owner.EnterNodeDropFunction((SqlDropFunction)node, ctx);
			}
			protected override void ExitNode(PgDropFunction node, TContext ctx)
			{
				owner.ExitNodeDropFunction((SqlDropFunction)node, ctx);
			}
		}
		/// <summary>
		/// Casts each PgDropIndex to SqlDropIndex before forwarding, so the owner's DropIndex
		/// handlers for the ANSI SQL type run.
		/// </summary>
		class DropIndexDelegate : AstDelegate<PgDropIndex, TContext>
		{
			private readonly PgDelegateProvider<TContext> owner;
			public DropIndexDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(PgDropIndex node, TContext ctx)
			{
				owner.VisitDropIndex((SqlDropIndex)node, ctx);
			}
			protected override void BeforeChildren(PgDropIndex node, TContext ctx)
			{
				owner.BeforeChildrenDropIndex((SqlDropIndex)node, ctx);
			}
			protected override void AfterChildren(PgDropIndex node, TContext ctx)
			{
				owner.AfterChildrenDropIndex((SqlDropIndex)node, ctx);
			}
			protected override void EnterNode(PgDropIndex node, TContext ctx)
			{
				owner.EnterNodeDropIndex((SqlDropIndex)node, ctx);
			}
			protected override void ExitNode(PgDropIndex node, TContext ctx)
			{
				owner.ExitNodeDropIndex((SqlDropIndex)node, ctx);
			}
		}
		/// <summary>
		/// Casts each PgDropProcedure to SqlDropProcedure before forwarding, so DropProcedure calls
		/// follow the same route as DropFunction above.
		/// </summary>
		class DropProcedureDelegate : AstDelegate<PgDropProcedure, TContext>
		{
			private readonly PgDelegateProvider<TContext> owner;
			public DropProcedureDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(PgDropProcedure node, TContext ctx)
			{
				owner.VisitDropProcedure((SqlDropProcedure)node, ctx);
			}
			protected override void BeforeChildren(PgDropProcedure node, TContext ctx)
			{
				owner.BeforeChildrenDropProcedure((SqlDropProcedure)node, ctx);
			}
			protected override void AfterChildren(PgDropProcedure node, TContext ctx)
			{
				owner.AfterChildrenDropProcedure((SqlDropProcedure)node, ctx);
			}
			protected override void EnterNode(PgDropProcedure node, TContext ctx)
			{
				owner.EnterNodeDropProcedure((SqlDropProcedure)node, ctx);
			}
			protected override void ExitNode(PgDropProcedure node, TContext ctx)
			{
				owner.ExitNodeDropProcedure((SqlDropProcedure)node, ctx);
			}
		}
		/// <summary>
		/// Casts each PgExprByQuery to SqlExprByQuery before forwarding to the owner's ExprByQuery
		/// methods.
		/// </summary>
		class ExprByQueryDelegate : AstDelegate<PgExprByQuery, TContext>
		{
			private readonly PgDelegateProvider<TContext> owner;
			public ExprByQueryDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(PgExprByQuery node, TContext ctx)
			{
				// The cast decides which VisitExprByQuery overload runs. The receiving handler
				// sees the node through the SqlExprByQuery type only.
				owner.VisitExprByQuery((SqlExprByQuery)node, ctx);
			}
			protected override void BeforeChildren(PgExprByQuery node, TContext ctx)
			{
				owner.BeforeChildrenExprByQuery((SqlExprByQuery)node, ctx);
			}
			protected override void AfterChildren(PgExprByQuery node, TContext ctx)
			{
				owner.AfterChildrenExprByQuery((SqlExprByQuery)node, ctx);
			}
			protected override void EnterNode(PgExprByQuery node, TContext ctx)
			{
				owner.EnterNodeExprByQuery((SqlExprByQuery)node, ctx);
			}
			protected override void ExitNode(PgExprByQuery node, TContext ctx)
			{
				owner.ExitNodeExprByQuery((SqlExprByQuery)node, ctx);
			}
		}
		/// <summary>
		/// Forwards hooks for PgForLockingClause nodes to the owner's ForLockingClause methods with
		/// the Pg-typed node.
		/// </summary>
		class ForLockingClauseDelegate : AstDelegate<PgForLockingClause, TContext>
		{
			private readonly PgDelegateProvider<TContext> owner;
			public ForLockingClauseDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(PgForLockingClause node, TContext ctx)
			{
				owner.VisitForLockingClause(node, ctx);
			}
			protected override void BeforeChildren(PgForLockingClause node, TContext ctx)
			{
				owner.BeforeChildrenForLockingClause(node, ctx);
			}
			protected override void AfterChildren(PgForLockingClause node, TContext ctx)
			{
				owner.AfterChildrenForLockingClause(node, ctx);
			}
			protected override void EnterNode(PgForLockingClause node, TContext ctx)
			{
				owner.EnterNodeForLockingClause(node, ctx);
			}
			protected override void ExitNode(PgForLockingClause node, TContext ctx)
			{
				owner.ExitNodeForLockingClause(node, ctx);
			}
		}
		/// <summary>
		/// Forwards hooks for PgForQueryOrExecute nodes to the owner's ForQueryOrExecute methods
		/// without a cast.
		/// </summary>
		class ForQueryOrExecuteDelegate : AstDelegate<PgForQueryOrExecute, TContext>
		{
			private readonly PgDelegateProvider<TContext> owner;
			public ForQueryOrExecuteDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(PgForQueryOrExecute node, TContext ctx)
			{
				owner.VisitForQueryOrExecute(node, ctx);
			}
			protected override void BeforeChildren(PgForQueryOrExecute node, TContext ctx)
			{
				owner.BeforeChildrenForQueryOrExecute(node, ctx);
			}
			protected override void AfterChildren(PgForQueryOrExecute node, TContext ctx)
			{
				owner.AfterChildrenForQueryOrExecute(node, ctx);
			}
			protected override void EnterNode(PgForQueryOrExecute node, TContext ctx)
			{
				owner.EnterNodeForQueryOrExecute(node, ctx);
			}
			protected override void ExitNode(PgForQueryOrExecute node, TContext ctx)
			{
				owner.ExitNodeForQueryOrExecute(node, ctx);
			}
		}
		/// <summary>
		/// Casts each PgForRangeBody to SqlForRangeBody before forwarding. Unlike the two
		/// neighbouring For delegates, which pass the Pg type, it reaches the handlers for the ANSI
		/// SQL node type.
		/// </summary>
		class ForRangeBodyDelegate : AstDelegate<PgForRangeBody, TContext>
		{
			private readonly PgDelegateProvider<TContext> owner;
			public ForRangeBodyDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(PgForRangeBody node, TContext ctx)
			{
				// The cast binds the call to the VisitForRangeBody overload taking
				// SqlForRangeBody. The same rule holds for the four hooks below.
				owner.VisitForRangeBody((SqlForRangeBody)node, ctx);
			}
			protected override void BeforeChildren(PgForRangeBody node, TContext ctx)
			{
				owner.BeforeChildrenForRangeBody((SqlForRangeBody)node, ctx);
			}
			protected override void AfterChildren(PgForRangeBody node, TContext ctx)
			{
				owner.AfterChildrenForRangeBody((SqlForRangeBody)node, ctx);
			}
			protected override void EnterNode(PgForRangeBody node, TContext ctx)
			{
				owner.EnterNodeForRangeBody((SqlForRangeBody)node, ctx);
			}
			protected override void ExitNode(PgForRangeBody node, TContext ctx)
			{
				owner.ExitNodeForRangeBody((SqlForRangeBody)node, ctx);
			}
		}
		/// <summary>
		/// Forwards hooks for PgForTypeClause nodes to the owner's ForTypeClause methods, node
		/// unchanged.
		/// </summary>
		class ForTypeClauseDelegate : AstDelegate<PgForTypeClause, TContext>
		{
			private readonly PgDelegateProvider<TContext> owner;
			public ForTypeClauseDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(PgForTypeClause node, TContext ctx)
			{
				owner.VisitForTypeClause(node, ctx);
			}
			protected override void BeforeChildren(PgForTypeClause node, TContext ctx)
			{
				owner.BeforeChildrenForTypeClause(node, ctx);
			}
			protected override void AfterChildren(PgForTypeClause node, TContext ctx)
			{
				owner.AfterChildrenForTypeClause(node, ctx);
			}
			protected override void EnterNode(PgForTypeClause node, TContext ctx)
			{
				owner.EnterNodeForTypeClause(node, ctx);
			}
			protected override void ExitNode(PgForTypeClause node, TContext ctx)
			{
				owner.ExitNodeForTypeClause(node, ctx);
			}
		}
		/// <summary>
		/// Forwards hooks for PgFromCurrentClause nodes to the owner's FromCurrentClause methods
		/// without a cast.
		/// </summary>
		class FromCurrentClauseDelegate : AstDelegate<PgFromCurrentClause, TContext>
		{
			private readonly PgDelegateProvider<TContext> owner;
			public FromCurrentClauseDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(PgFromCurrentClause node, TContext ctx)
			{
				owner.VisitFromCurrentClause(node, ctx);
			}
			protected override void BeforeChildren(PgFromCurrentClause node, TContext ctx)
			{
				owner.BeforeChildrenFromCurrentClause(node, ctx);
			}
			protected override void AfterChildren(PgFromCurrentClause node, TContext ctx)
			{
				owner.AfterChildrenFromCurrentClause(node, ctx);
			}
			protected override void EnterNode(PgFromCurrentClause node, TContext ctx)
			{
				owner.EnterNodeFromCurrentClause(node, ctx);
			}
			protected override void ExitNode(PgFromCurrentClause node, TContext ctx)
			{
				owner.ExitNodeFromCurrentClause(node, ctx);
			}
		}
		/// <summary>
		/// Forwards hooks for PgIndexExpressionName nodes to the owner's IndexExpressionName
		/// methods, passing the Pg-typed node.
		/// </summary>
		class IndexExpressionNameDelegate : AstDelegate<PgIndexExpressionName, TContext>
		{
			private readonly PgDelegateProvider<TContext> owner;
			public IndexExpressionNameDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(PgIndexExpressionName node, TContext ctx)
			{
				owner.VisitIndexExpressionName(node, ctx);
			}
			protected override void BeforeChildren(PgIndexExpressionName node, TContext ctx)
			{
				owner.BeforeChildrenIndexExpressionName(node, ctx);
			}
			protected override void AfterChildren(PgIndexExpressionName node, TContext ctx)
			{
				owner.AfterChildrenIndexExpressionName(node, ctx);
			}
			protected override void EnterNode(PgIndexExpressionName node, TContext ctx)
			{
				owner.EnterNodeIndexExpressionName(node, ctx);
			}
			protected override void ExitNode(PgIndexExpressionName node, TContext ctx)
			{
				owner.ExitNodeIndexExpressionName(node, ctx);
			}
		}
		partial class InsertIntoBodyDelegate : AstDelegate<PgInsertIntoBody, TContext>
		{
			/// <summary>
			/// Holds the provider whose InsertIntoBody methods receive the calls below. Like the
			/// other owner fields, it is set once in the constructor.
			/// </summary>
			private readonly PgDelegateProvider<TContext> owner;
			public InsertIntoBodyDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			/// <summary>
			/// Overrides Visit, BeforeChildren, AfterChildren and EnterNode, each casting to
			/// SqlInsertIntoBody. The owner's InsertIntoBody handlers therefore receive the node
			/// through its ANSI SQL type.
			/// </summary>
			protected override void Visit(PgInsertIntoBody node, TContext ctx)
			{
				// The cast binds to the VisitInsertIntoBody overload taking SqlInsertIntoBody, the
				// same route the other casting delegates use.
				owner.VisitInsertIntoBody((SqlInsertIntoBody)node, ctx);
			}
			protected override void BeforeChildren(PgInsertIntoBody node, TContext ctx)
			{
				owner.BeforeChildrenInsertIntoBody((SqlInsertIntoBody)node, ctx);
			}
			protected override void AfterChildren(PgInsertIntoBody node, TContext ctx)
			{
				owner.AfterChildrenInsertIntoBody((SqlInsertIntoBody)node, ctx);
			}
			protected override void EnterNode(PgInsertIntoBody node, TContext ctx)
			{
				// EnterNode forwards with the same cast as Visit, keeping this node's handler
				// calls on one signature family.
				owner.EnterNodeInsertIntoBody((SqlInsertIntoBody)node, ctx);
			}
		}
    }
}
