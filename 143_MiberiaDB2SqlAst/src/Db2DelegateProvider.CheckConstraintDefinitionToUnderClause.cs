namespace Miberia.DB2.Sql.Ast;

using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

public abstract partial class Db2DelegateProvider<TContext>
	: SqlDelegateProvider<TContext>
{
	/*-- Delegate to be invoked when a Db2CheckConstraintDefinition node is entered. --*/
	[DelegateRequest(150, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeCheckConstraintDefinition(
		Db2CheckConstraintDefinition node, TContext ctx)
	{
		// The cast to SqlCheckConstraintDefinition is required. This method has the same name as
		// the base handler, and without the cast, overload resolution would bind the call back to
		// this Db2 overload. The result would be unbounded recursion and a stack overflow on the
		// first check constraint entered. The cast makes the compiler pick the generic SQL
		// overload instead.
		this.EnterNodeCheckConstraintDefinition(
			(SqlCheckConstraintDefinition)node, ctx);
	}
	/*-- Delegate to be invoked when a Db2CheckConstraintDefinition node is exited. --*/
	[DelegateRequest(150, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeCheckConstraintDefinition(
		Db2CheckConstraintDefinition node, TContext ctx)
	{
		// Same rule as on entry: the cast to SqlCheckConstraintDefinition stops the call from
		// binding to this Db2 overload of the same name. Removing it turns the exit step into
		// endless self-recursion.
		this.ExitNodeCheckConstraintDefinition(
			(SqlCheckConstraintDefinition)node, ctx);
	}
	/*-- Delegate to be invoked when a Db2DataInitiallyDeferred node is visited. --*/
	[DelegateRequest(151, VisitorRequest.Visit)]
	protected virtual void VisitDataInitiallyDeferred(Db2DataInitiallyDeferred node, TContext ctx)
	{
		// No cast is written here, so the compiler binds to a RefreshableTableOption overload
		// through the implicit conversion from Db2DataInitiallyDeferred. If an overload taking a
		// more derived parameter were added under that name, this call would silently start
		// binding to it instead.
		this.VisitRefreshableTableOption(node, ctx);
	}
	/*-- Delegate to be invoked before the children of a Db2DataInitiallyDeferred node are traversed. --*/
	[DelegateRequest(151, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenDataInitiallyDeferred(Db2DataInitiallyDeferred node, TContext ctx)
	{
		// All five steps of Db2DataInitiallyDeferred share request id 151 and forward to the same
		// base node kind. A derived class overriding one step should keep the others consistent,
		// because the base handlers may expect matched before/after or enter/exit calls.
		this.BeforeChildrenRefreshableTableOption(node, ctx);
	}
	/*-- Delegate to be invoked after the children of a Db2DataInitiallyDeferred node are traversed. --*/
	[DelegateRequest(151, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenDataInitiallyDeferred(Db2DataInitiallyDeferred node, TContext ctx)
	{
		this.AfterChildrenRefreshableTableOption(node, ctx);
	}
	/*-- Delegate to be invoked when a Db2DataInitiallyDeferred node is entered. --*/
	[DelegateRequest(151, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeDataInitiallyDeferred(Db2DataInitiallyDeferred node, TContext ctx)
	{
		this.EnterNodeRefreshableTableOption(node, ctx);
	}
	/*-- Delegate to be invoked when a Db2DataInitiallyDeferred node is exited. --*/
	[DelegateRequest(151, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeDataInitiallyDeferred(Db2DataInitiallyDeferred node, TContext ctx)
	{
		this.ExitNodeRefreshableTableOption(node, ctx);
	}
	/*-- Delegate to be invoked when a Db2DefinitionOnly node is visited. --*/
	[DelegateRequest(152, VisitorRequest.Visit)]
	protected virtual void VisitDefinitionOnly(Db2DefinitionOnly node, TContext ctx)
	{
		// The explicit cast pins the call to the SqlDataFillingOption overload at compile time.
		// Db2DefinitionOnly then runs exactly the handler for the generic data-filling option,
		// even if VisitDataFillingOption gains overloads for other node types.
		this.VisitDataFillingOption((SqlDataFillingOption)node, ctx);
	}
	/*-- Delegate to be invoked before the children of a Db2DefinitionOnly node are traversed. --*/
	[DelegateRequest(152, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenDefinitionOnly(Db2DefinitionOnly node, TContext ctx)
	{
		// The cast keeps this step aligned with the other Db2DefinitionOnly steps, which all
		// forward to the SqlDataFillingOption handlers.
		this.BeforeChildrenDataFillingOption((SqlDataFillingOption)node, ctx);
	}
	/*-- Delegate to be invoked after the children of a Db2DefinitionOnly node are traversed. --*/
	[DelegateRequest(152, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenDefinitionOnly(Db2DefinitionOnly node, TContext ctx)
	{
		this.AfterChildrenDataFillingOption((SqlDataFillingOption)node, ctx);
	}
	/*-- Delegate to be invoked when a Db2DefinitionOnly node is entered. --*/
	[DelegateRequest(152, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeDefinitionOnly(Db2DefinitionOnly node, TContext ctx)
	{
		this.EnterNodeDataFillingOption((SqlDataFillingOption)node, ctx);
	}
	/*-- Delegate to be invoked when a Db2DefinitionOnly node is exited. --*/
	[DelegateRequest(152, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeDefinitionOnly(Db2DefinitionOnly node, TContext ctx)
	{
		this.ExitNodeDataFillingOption((SqlDataFillingOption)node, ctx);
	}
	/*-- Delegate to be invoked when a Db2ForStringSubtypeData node is visited. --*/
	[DelegateRequest(153, VisitorRequest.Visit)]
	protected virtual void VisitForStringSubtypeData(Db2ForStringSubtypeData node, TContext ctx)
	{
		// Db2ForStringSubtypeData forwards to the Compound handlers rather than to a specific SQL
		// node handler. The Compound handlers therefore carry the default behaviour for this node.
		this.VisitCompound(node, ctx);
	}
	/*-- Delegate to be invoked before the children of a Db2ForStringSubtypeData node are traversed. --*/
	[DelegateRequest(153, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenForStringSubtypeData(Db2ForStringSubtypeData node, TContext ctx)
	{
		this.BeforeChildrenCompound(node, ctx);
	}
	/*-- Delegate to be invoked after the children of a Db2ForStringSubtypeData node are traversed. --*/
	[DelegateRequest(153, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenForStringSubtypeData(Db2ForStringSubtypeData node, TContext ctx)
	{
		this.AfterChildrenCompound(node, ctx);
	}
	/*-- Delegate to be invoked when a Db2ForStringSubtypeData node is entered. --*/
	[DelegateRequest(153, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeForStringSubtypeData(Db2ForStringSubtypeData node, TContext ctx)
	{
		this.EnterNodeCompound(node, ctx);
	}
	/*-- Delegate to be invoked when a Db2ForStringSubtypeData node is exited. --*/
	[DelegateRequest(153, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeForStringSubtypeData(Db2ForStringSubtypeData node, TContext ctx)
	{
		this.ExitNodeCompound(node, ctx);
	}
	/*-- Delegate to be invoked when a Db2Hierarchy node is visited. --*/
	[DelegateRequest(154, VisitorRequest.Visit)]
	protected virtual void VisitHierarchy(Db2Hierarchy node, TContext ctx)
	{
		// Db2Hierarchy and Db2UnderClause both forward to the TypedTableHierarchy handlers. An
		// override of a TypedTableHierarchy handler therefore affects both Db2 nodes unless they
		// are overridden here.
		this.VisitTypedTableHierarchy(node, ctx);
	}
	/*-- Delegate to be invoked before the children of a Db2Hierarchy node are traversed. --*/
	[DelegateRequest(154, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenHierarchy(Db2Hierarchy node, TContext ctx)
	{
		this.BeforeChildrenTypedTableHierarchy(node, ctx);
	}
	/*-- Delegate to be invoked after the children of a Db2Hierarchy node are traversed. --*/
	[DelegateRequest(154, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenHierarchy(Db2Hierarchy node, TContext ctx)
	{
		this.AfterChildrenTypedTableHierarchy(node, ctx);
	}
	/*-- Delegate to be invoked when a Db2Hierarchy node is entered. --*/
	[DelegateRequest(154, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeHierarchy(Db2Hierarchy node, TContext ctx)
	{
		this.EnterNodeTypedTableHierarchy(node, ctx);
	}
	/*-- Delegate to be invoked when a Db2Hierarchy node is exited. --*/
	[DelegateRequest(154, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeHierarchy(Db2Hierarchy node, TContext ctx)
	{
		this.ExitNodeTypedTableHierarchy(node, ctx);
	}
	/*-- Delegate to be invoked when a Db2MaintainedBy node is visited. --*/
	[DelegateRequest(155, VisitorRequest.Visit)]
	protected virtual void VisitMaintainedBy(Db2MaintainedBy node, TContext ctx)
	{
		// Db2MaintainedBy forwards to the Compound handlers. It does not forward to the
		// RefreshableTableOption handlers used by Db2RefreshableTableMaintainedBy, so changes to
		// that option handling do not reach this node.
		this.VisitCompound(node, ctx);
	}
	/*-- Delegate to be invoked before the children of a Db2MaintainedBy node are traversed. --*/
	[DelegateRequest(155, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenMaintainedBy(Db2MaintainedBy node, TContext ctx)
	{
		this.BeforeChildrenCompound(node, ctx);
	}
	/*-- Delegate to be invoked after the children of a Db2MaintainedBy node are traversed. --*/
	[DelegateRequest(155, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenMaintainedBy(Db2MaintainedBy node, TContext ctx)
	{
		this.AfterChildrenCompound(node, ctx);
	}
	/*-- Delegate to be invoked when a Db2MaintainedBy node is entered. --*/
	[DelegateRequest(155, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeMaintainedBy(Db2MaintainedBy node, TContext ctx)
	{
		this.EnterNodeCompound(node, ctx);
	}
	/*-- Delegate to be invoked when a Db2MaintainedBy node is exited. --*/
	[DelegateRequest(155, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeMaintainedBy(Db2MaintainedBy node, TContext ctx)
	{
		this.ExitNodeCompound(node, ctx);
	}
	/*-- Delegate to be invoked when a Db2MaterializedQueryDefinition node is visited. --*/
	[DelegateRequest(156, VisitorRequest.Visit)]
	protected virtual void VisitMaterializedQueryDefinition(Db2MaterializedQueryDefinition node, TContext ctx)
	{
		// Db2MaterializedQueryDefinition is handled as a SubqueryTableDefinition by default.
		// Overriding the SubqueryTableDefinition handlers changes the result for this node as
		// well.
		this.VisitSubqueryTableDefinition(node, ctx);
	}
	/*-- Delegate to be invoked before the children of a Db2MaterializedQueryDefinition node are traversed. --*/
	[DelegateRequest(156, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenMaterializedQueryDefinition(Db2MaterializedQueryDefinition node, TContext ctx)
	{
		this.BeforeChildrenSubqueryTableDefinition(node, ctx);
	}
	/*-- Delegate to be invoked after the children of a Db2MaterializedQueryDefinition node are traversed. --*/
	[DelegateRequest(156, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenMaterializedQueryDefinition(Db2MaterializedQueryDefinition node, TContext ctx)
	{
		this.AfterChildrenSubqueryTableDefinition(node, ctx);
	}
	/*-- Delegate to be invoked when a Db2MaterializedQueryDefinition node is entered. --*/
	[DelegateRequest(156, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeMaterializedQueryDefinition(Db2MaterializedQueryDefinition node, TContext ctx)
	{
		this.EnterNodeSubqueryTableDefinition(node, ctx);
	}
	/*-- Delegate to be invoked when a Db2MaterializedQueryDefinition node is exited. --*/
	[DelegateRequest(156, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeMaterializedQueryDefinition(Db2MaterializedQueryDefinition node, TContext ctx)
	{
		this.ExitNodeSubqueryTableDefinition(node, ctx);
	}
	/*-- Delegate to be invoked when a Db2OfTypeName node is visited. --*/
	[DelegateRequest(157, VisitorRequest.Visit)]
	protected virtual void VisitOfTypeName(Db2OfTypeName node, TContext ctx)
	{
		// The cast to SqlTableContentsSource fixes which overload is bound. Db2OfTypeName and
		// Db2StagingTableDefinition both end up in the same table-contents-source handlers.
		this.VisitTableContentsSource((SqlTableContentsSource)node, ctx);
	}
	/*-- Delegate to be invoked before the children of a Db2OfTypeName node are traversed. --*/
	[DelegateRequest(157, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenOfTypeName(Db2OfTypeName node, TContext ctx)
	{
		this.BeforeChildrenTableContentsSource((SqlTableContentsSource)node, ctx);
	}
	/*-- Delegate to be invoked after the children of a Db2OfTypeName node are traversed. --*/
	[DelegateRequest(157, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenOfTypeName(Db2OfTypeName node, TContext ctx)
	{
		this.AfterChildrenTableContentsSource((SqlTableContentsSource)node, ctx);
	}
	/*-- Delegate to be invoked when a Db2OfTypeName node is entered. --*/
	[DelegateRequest(157, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeOfTypeName(Db2OfTypeName node, TContext ctx)
	{
		this.EnterNodeTableContentsSource((SqlTableContentsSource)node, ctx);
	}
	/*-- Delegate to be invoked when a Db2OfTypeName node is exited. --*/
	[DelegateRequest(157, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeOfTypeName(Db2OfTypeName node, TContext ctx)
	{
		this.ExitNodeTableContentsSource((SqlTableContentsSource)node, ctx);
	}
	/*-- Delegate to be invoked when a Db2OIDColumnDefinition node is visited. --*/
	[DelegateRequest(158, VisitorRequest.Visit)]
	protected virtual void VisitOIDColumnDefinition(Db2OIDColumnDefinition node, TContext ctx)
	{
		// Db2OIDColumnDefinition and Db2TypedElementConstraint both forward to the TypedElement
		// handlers. Behaviour added there applies to both node kinds.
		this.VisitTypedElement(node, ctx);
	}
	/*-- Delegate to be invoked before the children of a Db2OIDColumnDefinition node are traversed. --*/
	[DelegateRequest(158, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenOIDColumnDefinition(Db2OIDColumnDefinition node, TContext ctx)
	{
		this.BeforeChildrenTypedElement(node, ctx);
	}
	/*-- Delegate to be invoked after the children of a Db2OIDColumnDefinition node are traversed. --*/
	[DelegateRequest(158, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenOIDColumnDefinition(Db2OIDColumnDefinition node, TContext ctx)
	{
		this.AfterChildrenTypedElement(node, ctx);
	}
	/*-- Delegate to be invoked when a Db2OIDColumnDefinition node is entered. --*/
	[DelegateRequest(158, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeOIDColumnDefinition(Db2OIDColumnDefinition node, TContext ctx)
	{
		this.EnterNodeTypedElement(node, ctx);
	}
	/*-- Delegate to be invoked when a Db2OIDColumnDefinition node is exited. --*/
	[DelegateRequest(158, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeOIDColumnDefinition(Db2OIDColumnDefinition node, TContext ctx)
	{
		this.ExitNodeTypedElement(node, ctx);
	}
	/*-- Delegate to be invoked when a Db2PeriodDefinition node is visited. --*/
	[DelegateRequest(159, VisitorRequest.Visit)]
	protected virtual void VisitPeriodDefinition(Db2PeriodDefinition node, TContext ctx)
	{
		// The cast binds the call to the SqlTableElement overload. Without it, the call could
		// resolve to a different overload if VisitTableElement is overloaded for other element
		// types.
		this.VisitTableElement((SqlTableElement)node, ctx);
	}
	/*-- Delegate to be invoked before the children of a Db2PeriodDefinition node are traversed. --*/
	[DelegateRequest(159, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenPeriodDefinition(Db2PeriodDefinition node, TContext ctx)
	{
		this.BeforeChildrenTableElement((SqlTableElement)node, ctx);
	}
	/*-- Delegate to be invoked after the children of a Db2PeriodDefinition node are traversed. --*/
	[DelegateRequest(159, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenPeriodDefinition(Db2PeriodDefinition node, TContext ctx)
	{
		this.AfterChildrenTableElement((SqlTableElement)node, ctx);
	}
	/*-- Delegate to be invoked when a Db2PeriodDefinition node is entered. --*/
	[DelegateRequest(159, VisitorRequest.EnterNode)]
	protected virtual void EnterNodePeriodDefinition(Db2PeriodDefinition node, TContext ctx)
	{
		this.EnterNodeTableElement((SqlTableElement)node, ctx);
	}
	/*-- Delegate to be invoked when a Db2PeriodDefinition node is exited. --*/
	[DelegateRequest(159, VisitorRequest.ExitNode)]
	protected virtual void ExitNodePeriodDefinition(Db2PeriodDefinition node, TContext ctx)
	{
		this.ExitNodeTableElement((SqlTableElement)node, ctx);
	}
	/*-- Delegate to be invoked when a Db2RefreshableTable node is visited. --*/
	[DelegateRequest(160, VisitorRequest.Visit)]
	protected virtual void VisitRefreshableTable(Db2RefreshableTable node, TContext ctx)
	{
		// Db2RefreshableTable forwards to the Compound handlers. Its options, such as
		// Db2RefreshDeferredImmediate, go to the RefreshableTableOption handlers instead, so the
		// table and its options are handled by different base steps.
		this.VisitCompound(node, ctx);
	}
	/*-- Delegate to be invoked before the children of a Db2RefreshableTable node are traversed. --*/
	[DelegateRequest(160, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenRefreshableTable(Db2RefreshableTable node, TContext ctx)
	{
		this.BeforeChildrenCompound(node, ctx);
	}
	/*-- Delegate to be invoked after the children of a Db2RefreshableTable node are traversed. --*/
	[DelegateRequest(160, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenRefreshableTable(Db2RefreshableTable node, TContext ctx)
	{
		this.AfterChildrenCompound(node, ctx);
	}
	/*-- Delegate to be invoked when a Db2RefreshableTable node is entered. --*/
	[DelegateRequest(160, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeRefreshableTable(Db2RefreshableTable node, TContext ctx)
	{
		this.EnterNodeCompound(node, ctx);
	}
	/*-- Delegate to be invoked when a Db2RefreshableTable node is exited. --*/
	[DelegateRequest(160, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeRefreshableTable(Db2RefreshableTable node, TContext ctx)
	{
		this.ExitNodeCompound(node, ctx);
	}
	/*-- Delegate to be invoked when a Db2RefreshableTableMaintainedBy node is visited. --*/
	[DelegateRequest(161, VisitorRequest.Visit)]
	protected virtual void VisitRefreshableTableMaintainedBy(Db2RefreshableTableMaintainedBy node, TContext ctx)
	{
		// Db2RefreshableTableMaintainedBy, Db2RefreshableTableOptimization,
		// Db2RefreshDeferredImmediate and Db2DataInitiallyDeferred all share the
		// RefreshableTableOption handlers. Overriding one of those handlers changes all four.
		this.VisitRefreshableTableOption(node, ctx);
	}
	/*-- Delegate to be invoked before the children of a Db2RefreshableTableMaintainedBy node are traversed. --*/
	[DelegateRequest(161, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenRefreshableTableMaintainedBy(Db2RefreshableTableMaintainedBy node, TContext ctx)
	{
		this.BeforeChildrenRefreshableTableOption(node, ctx);
	}
	/*-- Delegate to be invoked after the children of a Db2RefreshableTableMaintainedBy node are traversed. --*/
	[DelegateRequest(161, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenRefreshableTableMaintainedBy(Db2RefreshableTableMaintainedBy node, TContext ctx)
	{
		this.AfterChildrenRefreshableTableOption(node, ctx);
	}
	/*-- Delegate to be invoked when a Db2RefreshableTableMaintainedBy node is entered. --*/
	[DelegateRequest(161, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeRefreshableTableMaintainedBy(Db2RefreshableTableMaintainedBy node, TContext ctx)
	{
		this.EnterNodeRefreshableTableOption(node, ctx);
	}
	/*-- Delegate to be invoked when a Db2RefreshableTableMaintainedBy node is exited. --*/
	[DelegateRequest(161, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeRefreshableTableMaintainedBy(Db2RefreshableTableMaintainedBy node, TContext ctx)
	{
		this.ExitNodeRefreshableTableOption(node, ctx);
	}
	/*-- Delegate to be invoked when a Db2RefreshableTableOptimization node is visited. --*/
	[DelegateRequest(162, VisitorRequest.Visit)]
	protected virtual void VisitRefreshableTableOptimization(Db2RefreshableTableOptimization node, TContext ctx)
	{
		this.VisitRefreshableTableOption(node, ctx);
	}
	/*-- Delegate to be invoked before the children of a Db2RefreshableTableOptimization node are traversed. --*/
	[DelegateRequest(162, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenRefreshableTableOptimization(Db2RefreshableTableOptimization node, TContext ctx)
	{
		this.BeforeChildrenRefreshableTableOption(node, ctx);
	}
	/*-- Delegate to be invoked after the children of a Db2RefreshableTableOptimization node are traversed. --*/
	[DelegateRequest(162, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenRefreshableTableOptimization(Db2RefreshableTableOptimization node, TContext ctx)
	{
		this.AfterChildrenRefreshableTableOption(node, ctx);
	}
	/*-- Delegate to be invoked when a Db2RefreshableTableOptimization node is entered. --*/
	[DelegateRequest(162, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeRefreshableTableOptimization(Db2RefreshableTableOptimization node, TContext ctx)
	{
		this.EnterNodeRefreshableTableOption(node, ctx);
	}
	/*-- Delegate to be invoked when a Db2RefreshableTableOptimization node is exited. --*/
	[DelegateRequest(162, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeRefreshableTableOptimization(Db2RefreshableTableOptimization node, TContext ctx)
	{
		this.ExitNodeRefreshableTableOption(node, ctx);
	}
	/*-- Delegate to be invoked when a Db2RefreshDeferredImmediate node is visited. --*/
	[DelegateRequest(163, VisitorRequest.Visit)]
	protected virtual void VisitRefreshDeferredImmediate(Db2RefreshDeferredImmediate node, TContext ctx)
	{
		this.VisitRefreshableTableOption(node, ctx);
	}
	/*-- Delegate to be invoked before the children of a Db2RefreshDeferredImmediate node are traversed. --*/
	[DelegateRequest(163, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenRefreshDeferredImmediate(Db2RefreshDeferredImmediate node, TContext ctx)
	{
		this.BeforeChildrenRefreshableTableOption(node, ctx);
	}
	/*-- Delegate to be invoked after the children of a Db2RefreshDeferredImmediate node are traversed. --*/
	[DelegateRequest(163, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenRefreshDeferredImmediate(Db2RefreshDeferredImmediate node, TContext ctx)
	{
		this.AfterChildrenRefreshableTableOption(node, ctx);
	}
	/*-- Delegate to be invoked when a Db2RefreshDeferredImmediate node is entered. --*/
	[DelegateRequest(163, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeRefreshDeferredImmediate(Db2RefreshDeferredImmediate node, TContext ctx)
	{
		this.EnterNodeRefreshableTableOption(node, ctx);
	}
	/*-- Delegate to be invoked when a Db2RefreshDeferredImmediate node is exited. --*/
	[DelegateRequest(163, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeRefreshDeferredImmediate(Db2RefreshDeferredImmediate node, TContext ctx)
	{
		this.ExitNodeRefreshableTableOption(node, ctx);
	}
	/*-- Delegate to be invoked when a Db2StagingTableDefinition node is visited. --*/
	[DelegateRequest(164, VisitorRequest.Visit)]
	protected virtual void VisitStagingTableDefinition(Db2StagingTableDefinition node, TContext ctx)
	{
		// The cast pins the call to the SqlTableContentsSource overload, matching the handling of
		// Db2OfTypeName.
		this.VisitTableContentsSource((SqlTableContentsSource)node, ctx);
	}
	/*-- Delegate to be invoked before the children of a Db2StagingTableDefinition node are traversed. --*/
	[DelegateRequest(164, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenStagingTableDefinition(Db2StagingTableDefinition node, TContext ctx)
	{
		this.BeforeChildrenTableContentsSource((SqlTableContentsSource)node, ctx);
	}
	/*-- Delegate to be invoked after the children of a Db2StagingTableDefinition node are traversed. --*/
	[DelegateRequest(164, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenStagingTableDefinition(Db2StagingTableDefinition node, TContext ctx)
	{
		this.AfterChildrenTableContentsSource((SqlTableContentsSource)node, ctx);
	}
	/*-- Delegate to be invoked when a Db2StagingTableDefinition node is entered. --*/
	[DelegateRequest(164, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeStagingTableDefinition(Db2StagingTableDefinition node, TContext ctx)
	{
		this.EnterNodeTableContentsSource((SqlTableContentsSource)node, ctx);
	}
	/*-- Delegate to be invoked when a Db2StagingTableDefinition node is exited. --*/
	[DelegateRequest(164, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeStagingTableDefinition(Db2StagingTableDefinition node, TContext ctx)
	{
		this.ExitNodeTableContentsSource((SqlTableContentsSource)node, ctx);
	}
	/*-- Delegate to be invoked when a Db2Summary node is visited. --*/
	[DelegateRequest(165, VisitorRequest.Visit)]
	protected virtual void VisitSummary(Db2Summary node, TContext ctx)
	{
		// The cast binds Db2Summary to the SqlTableScope overload, so a summary is treated by
		// default like any generic table scope.
		this.VisitTableScope((SqlTableScope)node, ctx);
	}
	/*-- Delegate to be invoked before the children of a Db2Summary node are traversed. --*/
	[DelegateRequest(165, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenSummary(Db2Summary node, TContext ctx)
	{
		this.BeforeChildrenTableScope((SqlTableScope)node, ctx);
	}
	/*-- Delegate to be invoked after the children of a Db2Summary node are traversed. --*/
	[DelegateRequest(165, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenSummary(Db2Summary node, TContext ctx)
	{
		this.AfterChildrenTableScope((SqlTableScope)node, ctx);
	}
	/*-- Delegate to be invoked when a Db2Summary node is entered. --*/
	[DelegateRequest(165, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeSummary(Db2Summary node, TContext ctx)
	{
		this.EnterNodeTableScope((SqlTableScope)node, ctx);
	}
	/*-- Delegate to be invoked when a Db2Summary node is exited. --*/
	[DelegateRequest(165, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeSummary(Db2Summary node, TContext ctx)
	{
		this.ExitNodeTableScope((SqlTableScope)node, ctx);
	}
	/*-- Delegate to be invoked when a Db2TypedElementConstraint node is visited. --*/
	[DelegateRequest(166, VisitorRequest.Visit)]
	protected virtual void VisitTypedElementConstraint(Db2TypedElementConstraint node, TContext ctx)
	{
		// Without a cast, the call relies on the implicit conversion to the TypedElement parameter
		// type. A more specific overload added under that name would take over this call.
		this.VisitTypedElement(node, ctx);
	}
	/*-- Delegate to be invoked before the children of a Db2TypedElementConstraint node are traversed. --*/
	[DelegateRequest(166, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenTypedElementConstraint(Db2TypedElementConstraint node, TContext ctx)
	{
		this.BeforeChildrenTypedElement(node, ctx);
	}
	/*-- Delegate to be invoked after the children of a Db2TypedElementConstraint node are traversed. --*/
	[DelegateRequest(166, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenTypedElementConstraint(Db2TypedElementConstraint node, TContext ctx)
	{
		this.AfterChildrenTypedElement(node, ctx);
	}
	/*-- Delegate to be invoked when a Db2TypedElementConstraint node is entered. --*/
	[DelegateRequest(166, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeTypedElementConstraint(Db2TypedElementConstraint node, TContext ctx)
	{
		this.EnterNodeTypedElement(node, ctx);
	}
	/*-- Delegate to be invoked when a Db2TypedElementConstraint node is exited. --*/
	[DelegateRequest(166, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeTypedElementConstraint(Db2TypedElementConstraint node, TContext ctx)
	{
		this.ExitNodeTypedElement(node, ctx);
	}
	/*-- Delegate to be invoked when a Db2UnderClause node is visited. --*/
	[DelegateRequest(167, VisitorRequest.Visit)]
	protected virtual void VisitUnderClause(Db2UnderClause node, TContext ctx)
	{
		// Db2UnderClause shares request id 167 across its steps and forwards to the same
		// TypedTableHierarchy handlers as Db2Hierarchy.
		this.VisitTypedTableHierarchy(node, ctx);
	}
	/*-- Delegate to be invoked before the children of a Db2UnderClause node are traversed. --*/
	[DelegateRequest(167, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenUnderClause(Db2UnderClause node, TContext ctx)
	{
		this.BeforeChildrenTypedTableHierarchy(node, ctx);
	}
	/*-- Delegate to be invoked after the children of a Db2UnderClause node are traversed. --*/
	[DelegateRequest(167, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenUnderClause(Db2UnderClause node, TContext ctx)
	{
		this.AfterChildrenTypedTableHierarchy(node, ctx);
	}
}
