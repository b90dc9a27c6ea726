/*
 * Forwards visitor callbacks for Spark syntax-tree nodes to handlers the SQL base provider already
 * has, so a Spark tree can be walked through the SQL hooks. Each node type gets protected virtual
 * methods, one per visitor phase, each tagged with a DelegateRequest attribute that holds two
 * numbers and a VisitorRequest phase; the numbers are the same for every hook of one node type.
 * Most hooks pass the node to a broader category handler (statement, expression, compound or
 * position identifier) through an ordinary virtual call. The parameter-declaration, name and
 * set-statement hooks call the base class directly instead. The context object is passed through
 * unchanged, so any state lives in TContext and in whichever handler finally receives the call.
 */
namespace Snowflake.CodeModeling.Spark.Sql.AST
{
    using Zenletia.Common.Visitor;
    using static Zenletia.Common.Tools.DelegateProviderBase;
	using Miberia.AnsiSql.AST;
	using Snowflake.CodeModeling.Spark.Sql.AST;
    public abstract partial class SparkDelegateProvider<TContext>: SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// Within this file both attribute numbers belong only to SparkParameterDeclarationValue
		/// and repeat on all five of its hooks, so the VisitorRequest value is the only thing that
		/// tells its hooks apart.
		/// </summary>
		[DelegateRequest(1, 68, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenParameterDeclarationValue(SparkParameterDeclarationValue node,  TContext ctx) {
			// The cast to SqlParameterDeclarationValue, together with the base qualifier, binds
			// this call to SqlDelegateProvider's handler for the SQL node. An unqualified call
			// with the uncast node would resolve to this Spark overload and recurse without end.
			// Because base calls are non-virtual, an override of the SQL-typed handler in a
			// subclass of this provider is not reached from here.
			base.BeforeChildrenParameterDeclarationValue((SqlParameterDeclarationValue)node, ctx);
		}
		[DelegateRequest(1, 68, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenParameterDeclarationValue(SparkParameterDeclarationValue node,  TContext ctx) {
			base.AfterChildrenParameterDeclarationValue((SqlParameterDeclarationValue)node, ctx);
		}
		/// <summary>
		/// This class never calls its own phase hooks, so the order in which they fire is set by
		/// the visitor that reads these attributes; each hook only forwards its own phase.
		/// </summary>
		[DelegateRequest(1, 68, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeParameterDeclarationValue(SparkParameterDeclarationValue node,  TContext ctx) {
			base.EnterNodeParameterDeclarationValue((SqlParameterDeclarationValue)node, ctx);
		}
		[DelegateRequest(1, 68, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeParameterDeclarationValue(SparkParameterDeclarationValue node,  TContext ctx) {
			// Each phase goes to the base handler for the same phase, so the SQL handler receives
			// the phases in the same sequence the visitor raises them for this node.
			base.ExitNodeParameterDeclarationValue((SqlParameterDeclarationValue)node, ctx);
		}
		/// <summary>
		/// Generic SparkStatement nodes are handled as SQL statements: each of their phases goes to
		/// the matching Stat handler.
		/// </summary>
		[DelegateRequest(1, 77, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenStatement(SparkStatement node,  TContext ctx) {
			// The call is unqualified, so it dispatches virtually, and a subclass that overrides
			// BeforeChildrenStat also runs for Spark statements reaching this hook.
			BeforeChildrenStat(node, ctx);
		}
		[DelegateRequest(1, 77, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenStatement(SparkStatement node,  TContext ctx) {
			AfterChildrenStat(node, ctx);
		}
		[DelegateRequest(1, 77, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeStatement(SparkStatement node,  TContext ctx) {
			EnterNodeStat(node, ctx);
		}
		[DelegateRequest(1, 77, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeStatement(SparkStatement node,  TContext ctx) {
			ExitNodeStat(node, ctx);
		}
		[DelegateRequest(1, 72, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenQueryParameter(SparkQueryParameter node,  TContext ctx) {
			// Query parameters are treated as expressions. Passing node straight to
			// BeforeChildrenExpr needs SparkQueryParameter to convert implicitly to that handler's
			// parameter type, so changing the node's base type would stop this from compiling.
			BeforeChildrenExpr(node, ctx);
		}
		[DelegateRequest(1, 72, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenQueryParameter(SparkQueryParameter node,  TContext ctx) {
			AfterChildrenExpr(node, ctx);
		}
		[DelegateRequest(1, 72, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeQueryParameter(SparkQueryParameter node,  TContext ctx) {
			EnterNodeExpr(node, ctx);
		}
		[DelegateRequest(1, 72, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeQueryParameter(SparkQueryParameter node,  TContext ctx) {
			ExitNodeExpr(node, ctx);
		}
		[DelegateRequest(1, 80, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenZOrderClause(SparkZOrderClause node,  TContext ctx) {
			// ZOrderClause is one of nine node types here sent to the Compound handlers. The
			// others are Options, Refresh, PartitionLocation, Using, UsingColumns,
			// RowFilterStatement, RowFilter and DropAction.
			BeforeChildrenCompound(node, ctx);
		}
		[DelegateRequest(1, 80, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenZOrderClause(SparkZOrderClause node,  TContext ctx) {
			AfterChildrenCompound(node, ctx);
		}
		[DelegateRequest(1, 80, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeZOrderClause(SparkZOrderClause node,  TContext ctx) {
			EnterNodeCompound(node, ctx);
		}
		[DelegateRequest(1, 80, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeZOrderClause(SparkZOrderClause node,  TContext ctx) {
			ExitNodeCompound(node, ctx);
		}
		[DelegateRequest(1, 67, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenOptions(SparkOptions node,  TContext ctx) {
			BeforeChildrenCompound(node, ctx);
		}
		[DelegateRequest(1, 67, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenOptions(SparkOptions node,  TContext ctx) {
			AfterChildrenCompound(node, ctx);
		}
		[DelegateRequest(1, 67, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeOptions(SparkOptions node,  TContext ctx) {
			EnterNodeCompound(node, ctx);
		}
		[DelegateRequest(1, 67, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeOptions(SparkOptions node,  TContext ctx) {
			ExitNodeCompound(node, ctx);
		}
		[DelegateRequest(1, 73, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenRefresh(SparkRefresh node,  TContext ctx) {
			// Refresh nodes go to Compound rather than Stat, so overrides of the Stat handlers do
			// not see them through these hooks.
			BeforeChildrenCompound(node, ctx);
		}
		[DelegateRequest(1, 73, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenRefresh(SparkRefresh node,  TContext ctx) {
			AfterChildrenCompound(node, ctx);
		}
		[DelegateRequest(1, 73, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeRefresh(SparkRefresh node,  TContext ctx) {
			EnterNodeCompound(node, ctx);
		}
		[DelegateRequest(1, 73, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeRefresh(SparkRefresh node,  TContext ctx) {
			ExitNodeCompound(node, ctx);
		}
		[DelegateRequest(1, 66, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenOptimize(SparkOptimize node,  TContext ctx) {
			// Optimize, like CreateWidget and RemoveWidget, reaches the statement handlers through
			// a virtual call, so a subclass override of BeforeChildrenStat runs for an optimize
			// node.
			BeforeChildrenStat(node, ctx);
		}
		[DelegateRequest(1, 66, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenOptimize(SparkOptimize node,  TContext ctx) {
			AfterChildrenStat(node, ctx);
		}
		[DelegateRequest(1, 66, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeOptimize(SparkOptimize node,  TContext ctx) {
			EnterNodeStat(node, ctx);
		}
		[DelegateRequest(1, 66, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeOptimize(SparkOptimize node,  TContext ctx) {
			ExitNodeStat(node, ctx);
		}
		[DelegateRequest(1, 69, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPartitionLocation(SparkPartitionLocation node,  TContext ctx) {
			// To give PartitionLocation its own behaviour, override these Spark-typed methods
			// rather than the Compound ones, which all nine compound-mapped node types share.
			BeforeChildrenCompound(node, ctx);
		}
		[DelegateRequest(1, 69, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPartitionLocation(SparkPartitionLocation node,  TContext ctx) {
			AfterChildrenCompound(node, ctx);
		}
		[DelegateRequest(1, 69, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePartitionLocation(SparkPartitionLocation node,  TContext ctx) {
			EnterNodeCompound(node, ctx);
		}
		[DelegateRequest(1, 69, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePartitionLocation(SparkPartitionLocation node,  TContext ctx) {
			ExitNodeCompound(node, ctx);
		}
		[DelegateRequest(1, 71, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPositionIdentifierFirst(SparkPositionIdentifierFirst node,  TContext ctx) {
			// The First and After variants both go to the shared PositionIdentifier handlers. Code
			// reached from here can tell them apart only by checking the node's runtime type.
			BeforeChildrenPositionIdentifier(node, ctx);
		}
		[DelegateRequest(1, 71, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPositionIdentifierFirst(SparkPositionIdentifierFirst node,  TContext ctx) {
			AfterChildrenPositionIdentifier(node, ctx);
		}
		[DelegateRequest(1, 71, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePositionIdentifierFirst(SparkPositionIdentifierFirst node,  TContext ctx) {
			EnterNodePositionIdentifier(node, ctx);
		}
		[DelegateRequest(1, 71, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePositionIdentifierFirst(SparkPositionIdentifierFirst node,  TContext ctx) {
			ExitNodePositionIdentifier(node, ctx);
		}
		[DelegateRequest(1, 70, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPositionIdentifierAfter(SparkPositionIdentifierAfter node,  TContext ctx) {
			BeforeChildrenPositionIdentifier(node, ctx);
		}
		[DelegateRequest(1, 70, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPositionIdentifierAfter(SparkPositionIdentifierAfter node,  TContext ctx) {
			AfterChildrenPositionIdentifier(node, ctx);
		}
		[DelegateRequest(1, 70, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePositionIdentifierAfter(SparkPositionIdentifierAfter node,  TContext ctx) {
			EnterNodePositionIdentifier(node, ctx);
		}
		[DelegateRequest(1, 70, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePositionIdentifierAfter(SparkPositionIdentifierAfter node,  TContext ctx) {
			ExitNodePositionIdentifier(node, ctx);
		}
		[DelegateRequest(1, 65, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeName(SparkName node,  TContext ctx) {
			// Same pattern as the parameter-declaration hooks: casting to SqlName and calling
			// through base reaches the base handler non-virtually and keeps the call from binding
			// back to this SparkName overload.
			base.EnterNodeName((SqlName)node, ctx);
		}
		[DelegateRequest(1, 65, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeName(SparkName node,  TContext ctx) {
			base.ExitNodeName((SqlName)node, ctx);
		}
		[DelegateRequest(1, 78, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenUsing(SparkUsing node,  TContext ctx) {
			BeforeChildrenCompound(node, ctx);
		}
		[DelegateRequest(1, 78, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenUsing(SparkUsing node,  TContext ctx) {
			AfterChildrenCompound(node, ctx);
		}
		[DelegateRequest(1, 78, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeUsing(SparkUsing node,  TContext ctx) {
			EnterNodeCompound(node, ctx);
		}
		[DelegateRequest(1, 78, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeUsing(SparkUsing node,  TContext ctx) {
			ExitNodeCompound(node, ctx);
		}
		[DelegateRequest(1, 79, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenUsingColumns(SparkUsingColumns node,  TContext ctx) {
			// UsingColumns shares the Compound path with Using, so a Compound override cannot tell
			// them apart without checking the node's runtime type.
			BeforeChildrenCompound(node, ctx);
		}
		[DelegateRequest(1, 79, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenUsingColumns(SparkUsingColumns node,  TContext ctx) {
			AfterChildrenCompound(node, ctx);
		}
		[DelegateRequest(1, 79, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeUsingColumns(SparkUsingColumns node,  TContext ctx) {
			EnterNodeCompound(node, ctx);
		}
		[DelegateRequest(1, 79, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeUsingColumns(SparkUsingColumns node,  TContext ctx) {
			ExitNodeCompound(node, ctx);
		}
		[DelegateRequest(1, 75, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenRowFilterStatement(SparkRowFilterStatement node,  TContext ctx) {
			// Despite its name, RowFilterStatement goes to Compound, not Stat, so the statement
			// handlers do not receive it from these hooks.
			BeforeChildrenCompound(node, ctx);
		}
		[DelegateRequest(1, 75, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenRowFilterStatement(SparkRowFilterStatement node,  TContext ctx) {
			AfterChildrenCompound(node, ctx);
		}
		[DelegateRequest(1, 75, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeRowFilterStatement(SparkRowFilterStatement node,  TContext ctx) {
			EnterNodeCompound(node, ctx);
		}
		[DelegateRequest(1, 75, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeRowFilterStatement(SparkRowFilterStatement node,  TContext ctx) {
			ExitNodeCompound(node, ctx);
		}
		[DelegateRequest(1, 74, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenRowFilter(SparkRowFilter node,  TContext ctx) {
			BeforeChildrenCompound(node, ctx);
		}
		[DelegateRequest(1, 74, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenRowFilter(SparkRowFilter node,  TContext ctx) {
			AfterChildrenCompound(node, ctx);
		}
		[DelegateRequest(1, 74, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeRowFilter(SparkRowFilter node,  TContext ctx) {
			EnterNodeCompound(node, ctx);
		}
		[DelegateRequest(1, 74, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeRowFilter(SparkRowFilter node,  TContext ctx) {
			ExitNodeCompound(node, ctx);
		}
		[DelegateRequest(1, 99, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDropAction(SparkDropAction node,  TContext ctx) {
			BeforeChildrenCompound(node, ctx);
		}
		[DelegateRequest(1, 99, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDropAction(SparkDropAction node,  TContext ctx) {
			AfterChildrenCompound(node, ctx);
		}
		[DelegateRequest(1, 99, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDropAction(SparkDropAction node,  TContext ctx) {
			EnterNodeCompound(node, ctx);
		}
		[DelegateRequest(1, 81, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCreateWidget(SparkCreateWidget node,  TContext ctx) {
			// CreateWidget hooks reach the Stat handlers virtually, the same way Optimize and
			// RemoveWidget do.
			BeforeChildrenStat(node, ctx);
		}
		[DelegateRequest(1, 81, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCreateWidget(SparkCreateWidget node,  TContext ctx) {
			AfterChildrenStat(node, ctx);
		}
		[DelegateRequest(1, 81, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCreateWidget(SparkCreateWidget node,  TContext ctx) {
			EnterNodeStat(node, ctx);
		}
		[DelegateRequest(1, 81, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCreateWidget(SparkCreateWidget node,  TContext ctx) {
			ExitNodeStat(node, ctx);
		}
		[DelegateRequest(1, 82, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenRemoveWidget(SparkRemoveWidget node,  TContext ctx) {
			BeforeChildrenStat(node, ctx);
		}
		[DelegateRequest(1, 82, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenRemoveWidget(SparkRemoveWidget node,  TContext ctx) {
			AfterChildrenStat(node, ctx);
		}
		[DelegateRequest(1, 82, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeRemoveWidget(SparkRemoveWidget node,  TContext ctx) {
			EnterNodeStat(node, ctx);
		}
		[DelegateRequest(1, 82, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeRemoveWidget(SparkRemoveWidget node,  TContext ctx) {
			ExitNodeStat(node, ctx);
		}
		[DelegateRequest(1, 76, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSetStatement(SparkSetStatement node,  TContext ctx) {
			// Unlike Optimize, CreateWidget and RemoveWidget, which reach BeforeChildrenStat
			// through a virtual call, this hook goes through base and always runs the
			// implementation SqlDelegateProvider declares or inherits. For example, if a subclass
			// overrides BeforeChildrenStat, that override runs for an optimize node but is skipped
			// for a set statement.
			base.BeforeChildrenStat((SqlStat)node, ctx);
		}
		[DelegateRequest(1, 76, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSetStatement(SparkSetStatement node,  TContext ctx) {
			base.AfterChildrenStat((SqlStat)node, ctx);
		}
		[DelegateRequest(1, 76, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSetStatement(SparkSetStatement node,  TContext ctx) {
			base.EnterNodeStat((SqlStat)node, ctx);
		}
		[DelegateRequest(1, 76, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSetStatement(SparkSetStatement node,  TContext ctx) {
			base.ExitNodeStat((SqlStat)node, ctx);
		}
		/// <summary>
		/// The Visit hooks map each node type to the same handler family as its phase hooks above,
		/// one hook per node type except SparkName, which has none.
		/// </summary>
		[DelegateRequest(1, 68, VisitorRequest.Visit)]
		protected virtual void VisitParameterDeclarationValue(SparkParameterDeclarationValue node,  TContext ctx) {
			
			// This calls the base handler with the SQL cast, matching this node's phase hooks. A
			// subclass override of the SQL-typed VisitParameterDeclarationValue is not reached
			// along this path; override this Spark-typed method to change how these nodes are
			// visited.
			base.VisitParameterDeclarationValue((SqlParameterDeclarationValue)node, ctx);
		}
		[DelegateRequest(1, 77, VisitorRequest.Visit)]
		protected virtual void VisitStatement(SparkStatement node,  TContext ctx) {
			
			// This is a virtual call, so subclass overrides of VisitStat also apply to generic
			// Spark statements.
			VisitStat(node, ctx);
		}
		[DelegateRequest(1, 72, VisitorRequest.Visit)]
		protected virtual void VisitQueryParameter(SparkQueryParameter node,  TContext ctx) {
			
			// Query parameters are visited as expressions, consistent with their phase hooks.
			VisitExpr(node, ctx);
		}
		[DelegateRequest(1, 80, VisitorRequest.Visit)]
		protected virtual void VisitZOrderClause(SparkZOrderClause node,  TContext ctx) {
			
			// Compound-mapped nodes are visited by the shared VisitCompound, so one override there
			// affects all nine of them.
			VisitCompound(node, ctx);
		}
		[DelegateRequest(1, 67, VisitorRequest.Visit)]
		protected virtual void VisitOptions(SparkOptions node,  TContext ctx) {
			
			VisitCompound(node, ctx);
		}
		[DelegateRequest(1, 73, VisitorRequest.Visit)]
		protected virtual void VisitRefresh(SparkRefresh node,  TContext ctx) {
			
			VisitCompound(node, ctx);
		}
		[DelegateRequest(1, 66, VisitorRequest.Visit)]
		protected virtual void VisitOptimize(SparkOptimize node,  TContext ctx) {
			
			VisitStat(node, ctx);
		}
		[DelegateRequest(1, 69, VisitorRequest.Visit)]
		protected virtual void VisitPartitionLocation(SparkPartitionLocation node,  TContext ctx) {
			
			VisitCompound(node, ctx);
		}
		[DelegateRequest(1, 71, VisitorRequest.Visit)]
		protected virtual void VisitPositionIdentifierFirst(SparkPositionIdentifierFirst node,  TContext ctx) {
			
			// First and After share VisitPositionIdentifier, just as their phase hooks share the
			// PositionIdentifier handlers.
			VisitPositionIdentifier(node, ctx);
		}
		[DelegateRequest(1, 70, VisitorRequest.Visit)]
		protected virtual void VisitPositionIdentifierAfter(SparkPositionIdentifierAfter node,  TContext ctx) {
			
			VisitPositionIdentifier(node, ctx);
		}
		[DelegateRequest(1, 78, VisitorRequest.Visit)]
		protected virtual void VisitUsing(SparkUsing node,  TContext ctx) {
			
			VisitCompound(node, ctx);
		}
		[DelegateRequest(1, 79, VisitorRequest.Visit)]
		protected virtual void VisitUsingColumns(SparkUsingColumns node,  TContext ctx) {
			
			VisitCompound(node, ctx);
		}
		[DelegateRequest(1, 75, VisitorRequest.Visit)]
		protected virtual void VisitRowFilterStatement(SparkRowFilterStatement node,  TContext ctx) {
			
			VisitCompound(node, ctx);
		}
		[DelegateRequest(1, 74, VisitorRequest.Visit)]
		protected virtual void VisitRowFilter(SparkRowFilter node,  TContext ctx) {
			
			VisitCompound(node, ctx);
		}
		[DelegateRequest(1, 99, VisitorRequest.Visit)]
		protected virtual void VisitDropAction(SparkDropAction node,  TContext ctx) {
			
			// DropAction is visited as a compound, the same as its phase hooks.
			VisitCompound(node, ctx);
		}
		[DelegateRequest(1, 81, VisitorRequest.Visit)]
		protected virtual void VisitCreateWidget(SparkCreateWidget node,  TContext ctx) {
			
			VisitStat(node, ctx);
		}
		[DelegateRequest(1, 82, VisitorRequest.Visit)]
		protected virtual void VisitRemoveWidget(SparkRemoveWidget node,  TContext ctx) {
			
			// RemoveWidget is visited as a statement through a virtual call, so a VisitStat
			// override in a subclass runs for it.
			VisitStat(node, ctx);
		}
		[DelegateRequest(1, 76, VisitorRequest.Visit)]
		protected virtual void VisitSetStatement(SparkSetStatement node,  TContext ctx) {
			
			// The base qualifier makes this call non-virtual. Unlike the Optimize and widget Visit
			// hooks, a subclass override of VisitStat is not reached for a set statement through
			// this path.
			base.VisitStat(node, ctx);
		}
	}
}
