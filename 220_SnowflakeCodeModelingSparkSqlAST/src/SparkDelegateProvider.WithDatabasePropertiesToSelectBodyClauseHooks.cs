/*
 * Routes visitor events for a group of Spark SQL syntax nodes to the handlers of the more general
 * node kinds they are built on, so each Spark node gets its base kind's default handling unless a
 * subclass overrides the hook. Each method carries a DelegateRequest attribute that pairs a
 * node-type number with one VisitorRequest event, and all hooks for one node type share the same
 * two numbers. Most node types here get Visit, BeforeChildren, AfterChildren, EnterNode and
 * ExitNode hooks, and each hook only passes the node and the caller's context on. No state is kept
 * in these methods; whatever a handler needs travels in the TContext argument.
 */
using Zenletia.Common.AST;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
	public abstract partial class SparkDelegateProvider<TContext> : SqlDelegateProvider<TContext>
	{

		/// <summary>
		/// ExitNode hook for SparkWithDatabaseProperties, tagged with type number 34. Because it is
		/// virtual, a subclass can replace it, and calling the base version from an override keeps
		/// the compound-node fallback below.
		/// </summary>
		[DelegateRequest(1, 34, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeWithDatabaseProperties(SparkWithDatabaseProperties node, TContext ctx)
		{
			// The node is handled on exit exactly like any other compound node, so a change to
			// ExitNodeCompound also changes what happens here.
			ExitNodeCompound(node, ctx);
			return;
		}
		
		/// <summary>
		/// The CreateDatabaseSchema hooks, all tagged 35, send the node to the
		/// DataDefinitionLanguage handlers, so a database or schema creation node is processed as a
		/// generic data definition node. To change only this node's handling, override these hooks
		/// rather than the shared DataDefinitionLanguage handlers.
		/// </summary>
		[DelegateRequest(1, 35, VisitorRequest.Visit)]
		protected virtual void VisitCreateDatabaseSchema(SparkCreateDatabaseSchema node, TContext ctx)
		{
			// The argument needs no cast: SparkCreateDatabaseSchema converts implicitly to the
			// handler's parameter type, and the handler name differs from this method's, so the
			// call cannot bind back to this hook.
			VisitDataDefinitionLanguage(node, ctx);
			return;
		}
		
		/// <summary>
		/// BeforeChildren for the same node type and number, again deferring to the data definition
		/// handler so that both stages stay consistent.
		/// </summary>
		[DelegateRequest(1, 35, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCreateDatabaseSchema(SparkCreateDatabaseSchema node, TContext ctx)
		{
			BeforeChildrenDataDefinitionLanguage(node, ctx);
			return;
		}
		
		[DelegateRequest(1, 35, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCreateDatabaseSchema(SparkCreateDatabaseSchema node, TContext ctx)
		{
			AfterChildrenDataDefinitionLanguage(node, ctx);
			return;
		}
		
		[DelegateRequest(1, 35, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCreateDatabaseSchema(SparkCreateDatabaseSchema node, TContext ctx)
		{
			EnterNodeDataDefinitionLanguage(node, ctx);
			return;
		}
		
		[DelegateRequest(1, 35, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCreateDatabaseSchema(SparkCreateDatabaseSchema node, TContext ctx)
		{
			ExitNodeDataDefinitionLanguage(node, ctx);
			return;
		}
		
		/// <summary>
		/// TableCloneClause hooks, tagged 36, fall back to the compound-node handlers; at this
		/// level a clone clause gets no handling of its own.
		/// </summary>
		[DelegateRequest(1, 36, VisitorRequest.Visit)]
		protected virtual void VisitTableCloneClause(SparkTableCloneClause node, TContext ctx)
		{
			VisitCompound(node, ctx);
			return;
		}
		
		[DelegateRequest(1, 36, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenTableCloneClause(SparkTableCloneClause node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
			return;
		}
		
		[DelegateRequest(1, 36, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenTableCloneClause(SparkTableCloneClause node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
			return;
		}
		
		[DelegateRequest(1, 36, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeTableCloneClause(SparkTableCloneClause node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
			return;
		}
		
		[DelegateRequest(1, 36, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeTableCloneClause(SparkTableCloneClause node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
			return;
		}
		
		/// <summary>
		/// Location hooks, tagged 37, treat the node as a plain compound node in every stage listed
		/// here.
		/// </summary>
		[DelegateRequest(1, 37, VisitorRequest.Visit)]
		protected virtual void VisitLocation(SparkLocation node, TContext ctx)
		{
			VisitCompound(node, ctx);
			return;
		}
		
		[DelegateRequest(1, 37, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenLocation(SparkLocation node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
			return;
		}
		
		[DelegateRequest(1, 37, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenLocation(SparkLocation node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
			return;
		}
		
		[DelegateRequest(1, 37, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeLocation(SparkLocation node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
			return;
		}
		
		[DelegateRequest(1, 37, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeLocation(SparkLocation node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
			return;
		}
		
		/// <summary>
		/// TableContentsSourceOption hooks, tagged 38, forward to the compound-node handlers with
		/// the node and context unchanged.
		/// </summary>
		[DelegateRequest(1, 38, VisitorRequest.Visit)]
		protected virtual void VisitTableContentsSourceOption(SparkTableContentsSourceOption node, TContext ctx)
		{
			VisitCompound(node, ctx);
			return;
		}
		
		[DelegateRequest(1, 38, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenTableContentsSourceOption(SparkTableContentsSourceOption node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
			return;
		}
		
		[DelegateRequest(1, 38, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenTableContentsSourceOption(SparkTableContentsSourceOption node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
			return;
		}
		
		[DelegateRequest(1, 38, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeTableContentsSourceOption(SparkTableContentsSourceOption node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
			return;
		}
		
		[DelegateRequest(1, 38, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeTableContentsSourceOption(SparkTableContentsSourceOption node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
			return;
		}
		
		/// <summary>
		/// DataSourceOptions hooks, tagged 39, forward to the compound-node handlers; override them
		/// here to give the options list its own handling without touching other compound nodes.
		/// </summary>
		[DelegateRequest(1, 39, VisitorRequest.Visit)]
		protected virtual void VisitDataSourceOptions(SparkDataSourceOptions node, TContext ctx)
		{
			VisitCompound(node, ctx);
			return;
		}
		
		[DelegateRequest(1, 39, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDataSourceOptions(SparkDataSourceOptions node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
			return;
		}
		
		[DelegateRequest(1, 39, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDataSourceOptions(SparkDataSourceOptions node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
			return;
		}
		
		[DelegateRequest(1, 39, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDataSourceOptions(SparkDataSourceOptions node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
			return;
		}
		
		[DelegateRequest(1, 39, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDataSourceOptions(SparkDataSourceOptions node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
			return;
		}
		
		/// <summary>
		/// DescribeTable hooks, tagged 40, process the node as a general SQL statement through the
		/// Stat handlers.
		/// </summary>
		[DelegateRequest(1, 40, VisitorRequest.Visit)]
		protected virtual void VisitDescribeTable(SparkDescribeTable node, TContext ctx)
		{
			// The (SqlStat) cast makes the compiler bind the Stat overload that takes SqlStat,
			// whatever other Stat overloads exist; the same cast is repeated in each DescribeTable
			// hook below.
			VisitStat((SqlStat)node, ctx);
			return;
		}
		
		[DelegateRequest(1, 40, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDescribeTable(SparkDescribeTable node, TContext ctx)
		{
			BeforeChildrenStat((SqlStat)node, ctx);
			return;
		}
		
		[DelegateRequest(1, 40, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDescribeTable(SparkDescribeTable node, TContext ctx)
		{
			AfterChildrenStat((SqlStat)node, ctx);
			return;
		}
		
		[DelegateRequest(1, 40, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDescribeTable(SparkDescribeTable node, TContext ctx)
		{
			EnterNodeStat((SqlStat)node, ctx);
			return;
		}
		
		[DelegateRequest(1, 40, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDescribeTable(SparkDescribeTable node, TContext ctx)
		{
			ExitNodeStat((SqlStat)node, ctx);
			return;
		}
		
		/// <summary>
		/// FromOrInKeyword hooks carry type number 98, which breaks the run of numbers around it,
		/// so a tag cannot be inferred from a method's position in this file. The node is handled
		/// as an ordinary keyword.
		/// </summary>
		[DelegateRequest(1, 98, VisitorRequest.Visit)]
		protected virtual void VisitFromOrInKeyword(SparkFromOrInKeyword node, TContext ctx)
		{
			VisitKeyword(node, ctx);
			return;
		}
		
		[DelegateRequest(1, 98, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenFromOrInKeyword(SparkFromOrInKeyword node, TContext ctx)
		{
			BeforeChildrenKeyword(node, ctx);
			return;
		}
		
		[DelegateRequest(1, 98, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenFromOrInKeyword(SparkFromOrInKeyword node, TContext ctx)
		{
			AfterChildrenKeyword(node, ctx);
			return;
		}
		
		[DelegateRequest(1, 98, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeFromOrInKeyword(SparkFromOrInKeyword node, TContext ctx)
		{
			EnterNodeKeyword(node, ctx);
			return;
		}
		
		[DelegateRequest(1, 98, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeFromOrInKeyword(SparkFromOrInKeyword node, TContext ctx)
		{
			ExitNodeKeyword(node, ctx);
			return;
		}
		
		/// <summary>
		/// BinaryArgumentExpr hooks, tagged 41, route to the ArgumentBase handlers, so this node is
		/// treated as a function argument rather than as a general expression.
		/// </summary>
		[DelegateRequest(1, 41, VisitorRequest.Visit)]
		protected virtual void VisitBinaryArgumentExpr(SparkBinaryArgumentExpr node, TContext ctx)
		{
			VisitArgumentBase(node, ctx);
			return;
		}
		
		[DelegateRequest(1, 41, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenBinaryArgumentExpr(SparkBinaryArgumentExpr node, TContext ctx)
		{
			BeforeChildrenArgumentBase(node, ctx);
			return;
		}
		
		[DelegateRequest(1, 41, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenBinaryArgumentExpr(SparkBinaryArgumentExpr node, TContext ctx)
		{
			AfterChildrenArgumentBase(node, ctx);
			return;
		}
		
		[DelegateRequest(1, 41, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeBinaryArgumentExpr(SparkBinaryArgumentExpr node, TContext ctx)
		{
			EnterNodeArgumentBase(node, ctx);
			return;
		}
		
		[DelegateRequest(1, 41, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeBinaryArgumentExpr(SparkBinaryArgumentExpr node, TContext ctx)
		{
			ExitNodeArgumentBase(node, ctx);
			return;
		}
		
		/// <summary>
		/// BinaryExpr hooks, tagged 42, route to the general Expr handlers; any expression-wide
		/// behaviour defined there applies to this node too.
		/// </summary>
		[DelegateRequest(1, 42, VisitorRequest.Visit)]
		protected virtual void VisitBinaryExpr(SparkBinaryExpr node, TContext ctx)
		{
			VisitExpr(node, ctx);
			return;
		}
		
		[DelegateRequest(1, 42, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenBinaryExpr(SparkBinaryExpr node, TContext ctx)
		{
			BeforeChildrenExpr(node, ctx);
			return;
		}
		
		[DelegateRequest(1, 42, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenBinaryExpr(SparkBinaryExpr node, TContext ctx)
		{
			AfterChildrenExpr(node, ctx);
			return;
		}
		
		[DelegateRequest(1, 42, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeBinaryExpr(SparkBinaryExpr node, TContext ctx)
		{
			EnterNodeExpr(node, ctx);
			return;
		}
		
		[DelegateRequest(1, 42, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeBinaryExpr(SparkBinaryExpr node, TContext ctx)
		{
			ExitNodeExpr(node, ctx);
			return;
		}
		
		/// <summary>
		/// LateralTableFactor hooks, tagged 43, reuse the TableFactor handlers, so a lateral source
		/// is handled like any other table reference in a FROM clause.
		/// </summary>
		[DelegateRequest(1, 43, VisitorRequest.Visit)]
		protected virtual void VisitLateralTableFactor(SparkLateralTableFactor node, TContext ctx)
		{
			VisitTableFactor(node, ctx);
			return;
		}
		
		[DelegateRequest(1, 43, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenLateralTableFactor(SparkLateralTableFactor node, TContext ctx)
		{
			BeforeChildrenTableFactor(node, ctx);
			return;
		}
		
		[DelegateRequest(1, 43, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenLateralTableFactor(SparkLateralTableFactor node, TContext ctx)
		{
			AfterChildrenTableFactor(node, ctx);
			return;
		}
		
		[DelegateRequest(1, 43, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeLateralTableFactor(SparkLateralTableFactor node, TContext ctx)
		{
			EnterNodeTableFactor(node, ctx);
			return;
		}
		
		[DelegateRequest(1, 43, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeLateralTableFactor(SparkLateralTableFactor node, TContext ctx)
		{
			ExitNodeTableFactor(node, ctx);
			return;
		}
		
		/// <summary>
		/// InsertIntoBody hooks, tagged 44, pass the node to the base SQL handlers of the same
		/// name.
		/// </summary>
		[DelegateRequest(1, 44, VisitorRequest.Visit)]
		protected virtual void VisitInsertIntoBody(SparkInsertIntoBody node, TContext ctx)
		{
			// Without the (SqlInsertIntoBody) cast the call would bind to this very method,
			// because its SparkInsertIntoBody parameter is the better match and methods declared
			// in the derived class win over base ones, so the hook would recurse until the stack
			// overflows. The cast sends the call to the overload that takes the base type.
			VisitInsertIntoBody((SqlInsertIntoBody)node, ctx);
			return;
		}
		
		[DelegateRequest(1, 44, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenInsertIntoBody(SparkInsertIntoBody node, TContext ctx)
		{
			// Same cast for the same reason; every InsertIntoBody hook here depends on it.
			BeforeChildrenInsertIntoBody((SqlInsertIntoBody)node, ctx);
			return;
		}
		
		[DelegateRequest(1, 44, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenInsertIntoBody(SparkInsertIntoBody node, TContext ctx)
		{
			AfterChildrenInsertIntoBody((SqlInsertIntoBody)node, ctx);
			return;
		}
		
		[DelegateRequest(1, 44, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeInsertIntoBody(SparkInsertIntoBody node, TContext ctx)
		{
			EnterNodeInsertIntoBody((SqlInsertIntoBody)node, ctx);
			return;
		}
		
		[DelegateRequest(1, 44, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeInsertIntoBody(SparkInsertIntoBody node, TContext ctx)
		{
			ExitNodeInsertIntoBody((SqlInsertIntoBody)node, ctx);
			return;
		}
		
		/// <summary>
		/// InsertStatementBody hooks, tagged 45, follow the InsertIntoBody pattern: the same
		/// handler name, reached through an explicit cast to the base node type.
		/// </summary>
		[DelegateRequest(1, 45, VisitorRequest.Visit)]
		protected virtual void VisitInsertStatementBody(SparkInsertStatementBody node, TContext ctx)
		{
			// The (SqlInsertStatementBody) cast keeps this call from binding to itself and
			// recursing without end.
			VisitInsertStatementBody((SqlInsertStatementBody)node, ctx);
			return;
		}
		
		[DelegateRequest(1, 45, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenInsertStatementBody(SparkInsertStatementBody node, TContext ctx)
		{
			BeforeChildrenInsertStatementBody((SqlInsertStatementBody)node, ctx);
			return;
		}
		
		[DelegateRequest(1, 45, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenInsertStatementBody(SparkInsertStatementBody node, TContext ctx)
		{
			AfterChildrenInsertStatementBody((SqlInsertStatementBody)node, ctx);
			return;
		}
		
		[DelegateRequest(1, 45, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeInsertStatementBody(SparkInsertStatementBody node, TContext ctx)
		{
			EnterNodeInsertStatementBody((SqlInsertStatementBody)node, ctx);
			return;
		}
		
		[DelegateRequest(1, 45, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeInsertStatementBody(SparkInsertStatementBody node, TContext ctx)
		{
			ExitNodeInsertStatementBody((SqlInsertStatementBody)node, ctx);
			return;
		}
		
		/// <summary>
		/// MergeInsertSpecification hooks, tagged 46, use the MergeQuerySpecification handlers
		/// rather than a same-named base handler, so no cast is needed to avoid self-recursion.
		/// </summary>
		[DelegateRequest(1, 46, VisitorRequest.Visit)]
		protected virtual void VisitMergeInsertSpecification(SparkMergeInsertSpecification node, TContext ctx)
		{
			VisitMergeQuerySpecification(node, ctx);
			return;
		}
		
		[DelegateRequest(1, 46, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenMergeInsertSpecification(SparkMergeInsertSpecification node, TContext ctx)
		{
			BeforeChildrenMergeQuerySpecification(node, ctx);
			return;
		}
		
		[DelegateRequest(1, 46, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenMergeInsertSpecification(SparkMergeInsertSpecification node, TContext ctx)
		{
			AfterChildrenMergeQuerySpecification(node, ctx);
			return;
		}
		
		[DelegateRequest(1, 46, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeMergeInsertSpecification(SparkMergeInsertSpecification node, TContext ctx)
		{
			EnterNodeMergeQuerySpecification(node, ctx);
			return;
		}
		
		[DelegateRequest(1, 46, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeMergeInsertSpecification(SparkMergeInsertSpecification node, TContext ctx)
		{
			ExitNodeMergeQuerySpecification(node, ctx);
			return;
		}
		
		/// <summary>
		/// MergeUpdateSpecification hooks, tagged 47, forward to the base handlers of the same
		/// name.
		/// </summary>
		[DelegateRequest(1, 47, VisitorRequest.Visit)]
		protected virtual void VisitMergeUpdateSpecification(SparkMergeUpdateSpecification node, TContext ctx)
		{
			// The (SqlMergeUpdateSpecification) cast is what stops this call from resolving to
			// this method again; keep it in each hook of this group.
			VisitMergeUpdateSpecification((SqlMergeUpdateSpecification)node, ctx);
			return;
		}
		
		[DelegateRequest(1, 47, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenMergeUpdateSpecification(SparkMergeUpdateSpecification node, TContext ctx)
		{
			BeforeChildrenMergeUpdateSpecification((SqlMergeUpdateSpecification)node, ctx);
			return;
		}
		
		[DelegateRequest(1, 47, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenMergeUpdateSpecification(SparkMergeUpdateSpecification node, TContext ctx)
		{
			AfterChildrenMergeUpdateSpecification((SqlMergeUpdateSpecification)node, ctx);
			return;
		}
		
		[DelegateRequest(1, 47, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeMergeUpdateSpecification(SparkMergeUpdateSpecification node, TContext ctx)
		{
			EnterNodeMergeUpdateSpecification((SqlMergeUpdateSpecification)node, ctx);
			return;
		}
		
		[DelegateRequest(1, 47, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeMergeUpdateSpecification(SparkMergeUpdateSpecification node, TContext ctx)
		{
			ExitNodeMergeUpdateSpecification((SqlMergeUpdateSpecification)node, ctx);
			return;
		}
		
		/// <summary>
		/// IntegerDivision hooks, tagged 48, use the CalculationOperationBase handlers, so integer
		/// division is processed like the other arithmetic operators routed there.
		/// </summary>
		[DelegateRequest(1, 48, VisitorRequest.Visit)]
		protected virtual void VisitIntegerDivision(SparkIntegerDivision node, TContext ctx)
		{
			VisitCalculationOperationBase(node, ctx);
			return;
		}
		
		[DelegateRequest(1, 48, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenIntegerDivision(SparkIntegerDivision node, TContext ctx)
		{
			BeforeChildrenCalculationOperationBase(node, ctx);
			return;
		}
		
		[DelegateRequest(1, 48, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenIntegerDivision(SparkIntegerDivision node, TContext ctx)
		{
			AfterChildrenCalculationOperationBase(node, ctx);
			return;
		}
		
		[DelegateRequest(1, 48, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeIntegerDivision(SparkIntegerDivision node, TContext ctx)
		{
			EnterNodeCalculationOperationBase(node, ctx);
			return;
		}
		
		[DelegateRequest(1, 48, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeIntegerDivision(SparkIntegerDivision node, TContext ctx)
		{
			ExitNodeCalculationOperationBase(node, ctx);
			return;
		}
		
		/// <summary>
		/// Pivot hooks, tagged 49, treat the node as a select body clause, the same route as the
		/// other clauses of a query body.
		/// </summary>
		[DelegateRequest(1, 49, VisitorRequest.Visit)]
		protected virtual void VisitPivot(SparkPivot node, TContext ctx)
		{
			VisitSelectBodyClause(node, ctx);
			return;
		}
		
		/// <summary>
		/// BeforeChildren for Pivot keeps the select-clause handling; overriding only one stage
		/// changes that stage and leaves the others as they are.
		/// </summary>
		[DelegateRequest(1, 49, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPivot(SparkPivot node, TContext ctx)
		{
			BeforeChildrenSelectBodyClause(node, ctx);
			return;
		}
		
		/// <summary>
		/// AfterChildren for Pivot, forwarding to the select body clause handler with the same
		/// context it was given.
		/// </summary>
		[DelegateRequest(1, 49, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPivot(SparkPivot node, TContext ctx)
		{
			AfterChildrenSelectBodyClause(node, ctx);
			return;
		}
	}
}
