/*
 * Gives fifteen Spark-specific syntax node types a set of five virtual visitor hooks each: Visit,
 * BeforeChildren, AfterChildren, EnterNode and ExitNode. Each hook carries a DelegateRequest
 * attribute with a pair of numbers and the matching VisitorRequest value. By default, every hook
 * passes the node and context unchanged to the same-phase hook of a broader node category, such as
 * Compound, Expr, Stat, Keyword or TableFactor, so a node type with no override behaves exactly
 * like its category. A derived provider changes how one phase of one node type is handled by
 * overriding just that hook. The class is partial and extends the Hv dialect's provider.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;

namespace Miberia.Spark.Sql.Ast;
#region Delegate providers/serializer base classes

public abstract partial class SparkDelegateProvider<TContext> : Miberia.Hv.Sql.Ast.HvDelegateProvider<TContext>
{
	/// <summary>
	/// All five hooks of one node type share both DelegateRequest numbers and differ only in their
	/// VisitorRequest value. Each node type in this file has a distinct second number. A hook added
	/// for a new node type should follow the same pairing, so the attribute matches the node type
	/// it serves.
	/// </summary>
	[DelegateRequest(2, 31, VisitorRequest.Visit)]
	protected virtual void VisitCreateDbSchemaComment(SparkCreateDbSchemaComment node, TContext ctx)
	{
		// The base. qualifier binds directly to the inherited VisitCompound and skips virtual
		// dispatch. An override of VisitCompound in a class deriving from this provider therefore
		// does not run for SparkCreateDbSchemaComment nodes, unlike the this. calls used by
		// SparkWithDatabaseProperties and other compound nodes below.
		base.VisitCompound(node, ctx);
	}
	/// <summary>
	/// Each hook forwards only to the same phase of its category and never to a different phase.
	/// Overriding, say, BeforeChildren for this node leaves the other four phases on their Compound
	/// defaults.
	/// </summary>
	[DelegateRequest(2, 31, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenCreateDbSchemaComment(SparkCreateDbSchemaComment node, TContext ctx)
	{
		base.BeforeChildrenCompound(node, ctx);
	}
	[DelegateRequest(2, 31, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenCreateDbSchemaComment(SparkCreateDbSchemaComment node, TContext ctx)
	{
		base.AfterChildrenCompound(node, ctx);
	}
	[DelegateRequest(2, 31, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeCreateDbSchemaComment(SparkCreateDbSchemaComment node, TContext ctx)
	{
		base.EnterNodeCompound(node, ctx);
	}
	[DelegateRequest(2, 31, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeCreateDbSchemaComment(SparkCreateDbSchemaComment node, TContext ctx)
	{
		base.ExitNodeCompound(node, ctx);
	}
	[DelegateRequest(2, 32, VisitorRequest.Visit)]
	protected virtual void VisitWithDatabaseProperties(SparkWithDatabaseProperties node, TContext ctx)
	{
		// this. goes through virtual dispatch. If a derived provider overrides VisitCompound, that
		// override also runs for SparkWithDatabaseProperties nodes. Changing this call to base.
		// would drop that override for these nodes without any compile error.
		this.VisitCompound(node, ctx);
	}
	[DelegateRequest(2, 32, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenWithDatabaseProperties(SparkWithDatabaseProperties node, TContext ctx)
	{
		this.BeforeChildrenCompound(node, ctx);
	}
	[DelegateRequest(2, 32, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenWithDatabaseProperties(SparkWithDatabaseProperties node, TContext ctx)
	{
		this.AfterChildrenCompound(node, ctx);
	}
	[DelegateRequest(2, 32, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeWithDatabaseProperties(SparkWithDatabaseProperties node, TContext ctx)
	{
		this.EnterNodeCompound(node, ctx);
	}
	[DelegateRequest(2, 32, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeWithDatabaseProperties(SparkWithDatabaseProperties node, TContext ctx)
	{
		this.ExitNodeCompound(node, ctx);
	}
	/// <summary>
	/// SparkCreateDatabaseSchema falls back to the DataDefinitionLanguage category rather than
	/// Compound, so it shares defaults with the other definition-statement node types.
	/// </summary>
	[DelegateRequest(2, 33, VisitorRequest.Visit)]
	protected virtual void VisitCreateDatabaseSchema(SparkCreateDatabaseSchema node, TContext ctx)
	{
		// Called through base., so an override of VisitDataDefinitionLanguage in a further derived
		// provider is bypassed for this node type.
		base.VisitDataDefinitionLanguage(node, ctx);
	}
	[DelegateRequest(2, 33, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenCreateDatabaseSchema(SparkCreateDatabaseSchema node, TContext ctx)
	{
		base.BeforeChildrenDataDefinitionLanguage(node, ctx);
	}
	[DelegateRequest(2, 33, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenCreateDatabaseSchema(SparkCreateDatabaseSchema node, TContext ctx)
	{
		base.AfterChildrenDataDefinitionLanguage(node, ctx);
	}
	[DelegateRequest(2, 33, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeCreateDatabaseSchema(SparkCreateDatabaseSchema node, TContext ctx)
	{
		base.EnterNodeDataDefinitionLanguage(node, ctx);
	}
	[DelegateRequest(2, 33, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeCreateDatabaseSchema(SparkCreateDatabaseSchema node, TContext ctx)
	{
		base.ExitNodeDataDefinitionLanguage(node, ctx);
	}
	/// <summary>
	/// SparkTableCloneClause is handled as a plain compound node. Its five hooks use this., so
	/// derived overrides of the Compound hooks reach it.
	/// </summary>
	[DelegateRequest(2, 34, VisitorRequest.Visit)]
	protected virtual void VisitTableCloneClause(SparkTableCloneClause node, TContext ctx)
	{
		this.VisitCompound(node, ctx);
	}
	[DelegateRequest(2, 34, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenTableCloneClause(SparkTableCloneClause node, TContext ctx)
	{
		this.BeforeChildrenCompound(node, ctx);
	}
	[DelegateRequest(2, 34, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenTableCloneClause(SparkTableCloneClause node, TContext ctx)
	{
		this.AfterChildrenCompound(node, ctx);
	}
	[DelegateRequest(2, 34, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeTableCloneClause(SparkTableCloneClause node, TContext ctx)
	{
		this.EnterNodeCompound(node, ctx);
	}
	[DelegateRequest(2, 34, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeTableCloneClause(SparkTableCloneClause node, TContext ctx)
	{
		this.ExitNodeCompound(node, ctx);
	}
	/// <summary>
	/// SparkTableContentsSourceOption has no behaviour of its own here and uses the compound
	/// defaults through virtual dispatch.
	/// </summary>
	[DelegateRequest(2, 35, VisitorRequest.Visit)]
	protected virtual void VisitTableContentsSourceOption(SparkTableContentsSourceOption node, TContext ctx)
	{
		this.VisitCompound(node, ctx);
	}
	[DelegateRequest(2, 35, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenTableContentsSourceOption(SparkTableContentsSourceOption node, TContext ctx)
	{
		this.BeforeChildrenCompound(node, ctx);
	}
	[DelegateRequest(2, 35, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenTableContentsSourceOption(SparkTableContentsSourceOption node, TContext ctx)
	{
		this.AfterChildrenCompound(node, ctx);
	}
	[DelegateRequest(2, 35, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeTableContentsSourceOption(SparkTableContentsSourceOption node, TContext ctx)
	{
		this.EnterNodeCompound(node, ctx);
	}
	[DelegateRequest(2, 35, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeTableContentsSourceOption(SparkTableContentsSourceOption node, TContext ctx)
	{
		this.ExitNodeCompound(node, ctx);
	}
	/// <summary>
	/// SparkDataSourceOptions follows the same compound fallback with this., like the clone clause
	/// and contents source option above.
	/// </summary>
	[DelegateRequest(2, 36, VisitorRequest.Visit)]
	protected virtual void VisitDataSourceOptions(SparkDataSourceOptions node, TContext ctx)
	{
		this.VisitCompound(node, ctx);
	}
	[DelegateRequest(2, 36, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenDataSourceOptions(SparkDataSourceOptions node, TContext ctx)
	{
		this.BeforeChildrenCompound(node, ctx);
	}
	[DelegateRequest(2, 36, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenDataSourceOptions(SparkDataSourceOptions node, TContext ctx)
	{
		this.AfterChildrenCompound(node, ctx);
	}
	[DelegateRequest(2, 36, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeDataSourceOptions(SparkDataSourceOptions node, TContext ctx)
	{
		this.EnterNodeCompound(node, ctx);
	}
	[DelegateRequest(2, 36, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeDataSourceOptions(SparkDataSourceOptions node, TContext ctx)
	{
		this.ExitNodeCompound(node, ctx);
	}
	/// <summary>
	/// SparkDescribeTable is treated as a statement and falls back to the Stat hooks.
	/// </summary>
	[DelegateRequest(2, 37, VisitorRequest.Visit)]
	protected virtual void VisitDescribeTable(SparkDescribeTable node, TContext ctx)
	{
		// Called through base., so a Stat override in a derived provider does not apply to
		// SparkDescribeTable unless this hook is overridden too.
		base.VisitStat(node, ctx);
	}
	[DelegateRequest(2, 37, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenDescribeTable(SparkDescribeTable node, TContext ctx)
	{
		base.BeforeChildrenStat(node, ctx);
	}
	[DelegateRequest(2, 37, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenDescribeTable(SparkDescribeTable node, TContext ctx)
	{
		base.AfterChildrenStat(node, ctx);
	}
	[DelegateRequest(2, 37, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeDescribeTable(SparkDescribeTable node, TContext ctx)
	{
		base.EnterNodeStat(node, ctx);
	}
	[DelegateRequest(2, 37, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeDescribeTable(SparkDescribeTable node, TContext ctx)
	{
		base.ExitNodeStat(node, ctx);
	}
	/// <summary>
	/// The second number here is 100, outside the 31 to 44 run used by the other node types in this
	/// file. All five hooks of this keyword type still share it.
	/// </summary>
	[DelegateRequest(2, 100, VisitorRequest.Visit)]
	protected virtual void VisitFromOrInKeyword(SparkFromOrInKeyword node, TContext ctx)
	{
		// Keyword nodes fall back to the Keyword category hooks through virtual dispatch, so
		// keyword-wide overrides in a derived provider cover this node as well.
		this.VisitKeyword(node, ctx);
	}
	[DelegateRequest(2, 100, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenFromOrInKeyword(SparkFromOrInKeyword node, TContext ctx)
	{
		this.BeforeChildrenKeyword(node, ctx);
	}
	[DelegateRequest(2, 100, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenFromOrInKeyword(SparkFromOrInKeyword node, TContext ctx)
	{
		this.AfterChildrenKeyword(node, ctx);
	}
	[DelegateRequest(2, 100, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeFromOrInKeyword(SparkFromOrInKeyword node, TContext ctx)
	{
		this.EnterNodeKeyword(node, ctx);
	}
	[DelegateRequest(2, 100, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeFromOrInKeyword(SparkFromOrInKeyword node, TContext ctx)
	{
		this.ExitNodeKeyword(node, ctx);
	}
	/// <summary>
	/// SparkBinaryArgumentExpr is grouped with arguments, not expressions. It reaches the
	/// ArgumentBase hooks rather than the Expr hooks used by SparkBinaryExpr.
	/// </summary>
	[DelegateRequest(2, 38, VisitorRequest.Visit)]
	protected virtual void VisitBinaryArgumentExpr(SparkBinaryArgumentExpr node, TContext ctx)
	{
		// Called through base., so overrides of the ArgumentBase hooks in a derived provider are
		// skipped for this node type.
		base.VisitArgumentBase(node, ctx);
	}
	[DelegateRequest(2, 38, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenBinaryArgumentExpr(SparkBinaryArgumentExpr node, TContext ctx)
	{
		base.BeforeChildrenArgumentBase(node, ctx);
	}
	[DelegateRequest(2, 38, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenBinaryArgumentExpr(SparkBinaryArgumentExpr node, TContext ctx)
	{
		base.AfterChildrenArgumentBase(node, ctx);
	}
	[DelegateRequest(2, 38, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeBinaryArgumentExpr(SparkBinaryArgumentExpr node, TContext ctx)
	{
		base.EnterNodeArgumentBase(node, ctx);
	}
	[DelegateRequest(2, 38, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeBinaryArgumentExpr(SparkBinaryArgumentExpr node, TContext ctx)
	{
		base.ExitNodeArgumentBase(node, ctx);
	}
	[DelegateRequest(2, 39, VisitorRequest.Visit)]
	protected virtual void VisitBinaryExpr(SparkBinaryExpr node, TContext ctx)
	{
		// SparkBinaryExpr uses this., so an Expr override in a derived provider reaches it. The
		// SparkMultiUnitsIntervalExpr hooks below use base. and do not get that override.
		this.VisitExpr(node, ctx);
	}
	[DelegateRequest(2, 39, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenBinaryExpr(SparkBinaryExpr node, TContext ctx)
	{
		this.BeforeChildrenExpr(node, ctx);
	}
	[DelegateRequest(2, 39, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenBinaryExpr(SparkBinaryExpr node, TContext ctx)
	{
		this.AfterChildrenExpr(node, ctx);
	}
	[DelegateRequest(2, 39, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeBinaryExpr(SparkBinaryExpr node, TContext ctx)
	{
		this.EnterNodeExpr(node, ctx);
	}
	[DelegateRequest(2, 39, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeBinaryExpr(SparkBinaryExpr node, TContext ctx)
	{
		this.ExitNodeExpr(node, ctx);
	}
	/// <summary>
	/// SparkIntervalUnitValue is a compound node. It is distinct from the multi-unit interval
	/// expression below, which uses the Expr category.
	/// </summary>
	[DelegateRequest(2, 40, VisitorRequest.Visit)]
	protected virtual void VisitIntervalUnitValue(SparkIntervalUnitValue node, TContext ctx)
	{
		this.VisitCompound(node, ctx);
	}
	[DelegateRequest(2, 40, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenIntervalUnitValue(SparkIntervalUnitValue node, TContext ctx)
	{
		this.BeforeChildrenCompound(node, ctx);
	}
	[DelegateRequest(2, 40, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenIntervalUnitValue(SparkIntervalUnitValue node, TContext ctx)
	{
		this.AfterChildrenCompound(node, ctx);
	}
	[DelegateRequest(2, 40, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeIntervalUnitValue(SparkIntervalUnitValue node, TContext ctx)
	{
		this.EnterNodeCompound(node, ctx);
	}
	[DelegateRequest(2, 40, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeIntervalUnitValue(SparkIntervalUnitValue node, TContext ctx)
	{
		this.ExitNodeCompound(node, ctx);
	}
	[DelegateRequest(2, 41, VisitorRequest.Visit)]
	protected virtual void VisitMultiUnitsIntervalExpr(SparkMultiUnitsIntervalExpr node, TContext ctx)
	{
		// Both expression node types in this file fall back to the Expr hooks, but this one binds
		// with base. A derived Expr override therefore changes SparkBinaryExpr handling and leaves
		// SparkMultiUnitsIntervalExpr on the inherited Expr behaviour.
		base.VisitExpr(node, ctx);
	}
	[DelegateRequest(2, 41, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenMultiUnitsIntervalExpr(SparkMultiUnitsIntervalExpr node, TContext ctx)
	{
		base.BeforeChildrenExpr(node, ctx);
	}
	[DelegateRequest(2, 41, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenMultiUnitsIntervalExpr(SparkMultiUnitsIntervalExpr node, TContext ctx)
	{
		base.AfterChildrenExpr(node, ctx);
	}
	[DelegateRequest(2, 41, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeMultiUnitsIntervalExpr(SparkMultiUnitsIntervalExpr node, TContext ctx)
	{
		base.EnterNodeExpr(node, ctx);
	}
	[DelegateRequest(2, 41, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeMultiUnitsIntervalExpr(SparkMultiUnitsIntervalExpr node, TContext ctx)
	{
		base.ExitNodeExpr(node, ctx);
	}
	/// <summary>
	/// SparkFileFromElement is handled like any other FROM element by default.
	/// </summary>
	[DelegateRequest(2, 42, VisitorRequest.Visit)]
	protected virtual void VisitFileFromElement(SparkFileFromElement node, TContext ctx)
	{
		// base. binds to the inherited FromElement hook, so FromElement overrides in derived
		// providers do not reach this node type.
		base.VisitFromElement(node, ctx);
	}
	[DelegateRequest(2, 42, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenFileFromElement(SparkFileFromElement node, TContext ctx)
	{
		base.BeforeChildrenFromElement(node, ctx);
	}
	[DelegateRequest(2, 42, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenFileFromElement(SparkFileFromElement node, TContext ctx)
	{
		base.AfterChildrenFromElement(node, ctx);
	}
	[DelegateRequest(2, 42, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeFileFromElement(SparkFileFromElement node, TContext ctx)
	{
		base.EnterNodeFromElement(node, ctx);
	}
	[DelegateRequest(2, 42, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeFileFromElement(SparkFileFromElement node, TContext ctx)
	{
		base.ExitNodeFromElement(node, ctx);
	}
	/// <summary>
	/// SparkLateralTableFactor falls back to the TableFactor category through base., matching the
	/// non-virtual binding used by the file element hooks above.
	/// </summary>
	[DelegateRequest(2, 43, VisitorRequest.Visit)]
	protected virtual void VisitLateralTableFactor(SparkLateralTableFactor node, TContext ctx)
	{
		base.VisitTableFactor(node, ctx);
	}
	[DelegateRequest(2, 43, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenLateralTableFactor(SparkLateralTableFactor node, TContext ctx)
	{
		base.BeforeChildrenTableFactor(node, ctx);
	}
	[DelegateRequest(2, 43, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenLateralTableFactor(SparkLateralTableFactor node, TContext ctx)
	{
		base.AfterChildrenTableFactor(node, ctx);
	}
	[DelegateRequest(2, 43, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeLateralTableFactor(SparkLateralTableFactor node, TContext ctx)
	{
		base.EnterNodeTableFactor(node, ctx);
	}
	[DelegateRequest(2, 43, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeLateralTableFactor(SparkLateralTableFactor node, TContext ctx)
	{
		base.ExitNodeTableFactor(node, ctx);
	}
	/// <summary>
	/// Unlike the other node types, SparkInsertIntoBody forwards to an inherited hook that has the
	/// same name as this one, not to a category hook with a different name.
	/// </summary>
	[DelegateRequest(2, 44, VisitorRequest.Visit)]
	protected virtual void VisitInsertIntoBody(SparkInsertIntoBody node, TContext ctx)
	{
		// The base. qualifier is what stops this method from calling itself. Written as this. or
		// left unqualified, overload resolution would pick this method for a SparkInsertIntoBody
		// argument and recurse without end.
		base.VisitInsertIntoBody(node, ctx);
	}
	[DelegateRequest(2, 44, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenInsertIntoBody(SparkInsertIntoBody node, TContext ctx)
	{
		// The same self-call concern applies to every InsertIntoBody phase, so each of these five
		// hooks must keep the base. qualifier.
		base.BeforeChildrenInsertIntoBody(node, ctx);
	}
	[DelegateRequest(2, 44, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenInsertIntoBody(SparkInsertIntoBody node, TContext ctx)
	{
		base.AfterChildrenInsertIntoBody(node, ctx);
	}
	[DelegateRequest(2, 44, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeInsertIntoBody(SparkInsertIntoBody node, TContext ctx)
	{
		base.EnterNodeInsertIntoBody(node, ctx);
	}
	[DelegateRequest(2, 44, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeInsertIntoBody(SparkInsertIntoBody node, TContext ctx)
	{
		// Last of the five InsertIntoBody phases. Like the other four, it must reach the inherited
		// hook through base. to avoid recursion.
		base.ExitNodeInsertIntoBody(node, ctx);
	}
}

#endregion
