namespace Miberia.T12Data.Script.Ast;

using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using static Zenletia.Common.Tools.DelegateProviderBase;

public abstract partial class TdsDelegateProvider<TContext> : Miberia.T12Data.Sql.Ast.TdDelegateProvider<TContext> {

	#region TptDataConnector

	/// <summary>
	///		Delegate that handles all visits to the <see cref="TdsTptDataConnector"/> node.
	/// </summary>
	[DelegateRequest(2, 327, VisitorRequest.Visit)]
	protected virtual void VisitTptDataConnector(TdsTptDataConnector node, TContext ctx) {
		// Connector nodes fall through to the operator type option hook, not the compound hook. An
		// override of VisitTptOperatorTypeOption therefore also sees every TdsTptDataConnector
		// visit. An override of this method that does not call base cuts that path for connectors
		// alone.
		this.VisitTptOperatorTypeOption(node, ctx);
	}

	/// <summary>
	///		Delegate def for all visits to the <see cref="TdsTptDataConnector"/> node 
	///		before visiting the children of the node.
	/// </summary>
	[DelegateRequest(2, 327, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenTptDataConnector(TdsTptDataConnector node, TContext ctx) {
		// Matches the Visit hook: the before-children step of a connector is passed to the
		// operator type option level. Keep all five connector hooks on the same general kind, or
		// an override of that kind sees only part of the node's visit.
		this.BeforeChildrenTptOperatorTypeOption(node, ctx);
	}

	/// <summary>
	///     Delegate def for all visits to the <see cref="TdsTptDataConnector"/>
	///     after visiting the children of the node.
	/// </summary>
	[DelegateRequest(2, 327, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenTptDataConnector(TdsTptDataConnector node, TContext ctx) {
		// Runs once the connector's children are done and passes that point on to the operator
		// type option level. An override placed here that skips base leaves the general
		// after-children hook without connector nodes.
		this.AfterChildrenTptOperatorTypeOption(node, ctx);
	}

	/// <summary>
	///     Delegate def that handles entrance for all visits to a <see cref="TdsTptDataConnector"/> node.
	/// </summary>
	[DelegateRequest(2, 327, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeTptDataConnector(TdsTptDataConnector node, TContext ctx) {
		// Entry for a connector goes to the operator type option entry hook. This is the same
		// general kind the other four connector hooks use.
		this.EnterNodeTptOperatorTypeOption(node, ctx);
	}

	/// <summary>
	///     Delegate def that handles exit for all visits to a <see cref="TdsTptDataConnector"/> node.
	/// </summary>
	[DelegateRequest(2, 327, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeTptDataConnector(TdsTptDataConnector node, TContext ctx) {
		// Exit pairs with the entry hook above at the operator type option level. Work opened at
		// entry for a connector can be closed there as long as both hooks keep calling base.
		this.ExitNodeTptOperatorTypeOption(node, ctx);
	}

	#endregion

	#region TptDdl

	/// <summary>
	///		Delegate that handles all visits to the <see cref="TdsTptDdl"/> node.
	/// </summary>
	[DelegateRequest(2, 328, VisitorRequest.Visit)]
	protected virtual void VisitTptDdl(TdsTptDdl node, TContext ctx) {
		// The DDL node is handled as an operator type option, like the data connector, and not as
		// a statement. A statement-level override never sees it through this path.
		this.VisitTptOperatorTypeOption(node, ctx);
	}

	/// <summary>
	///		Delegate def for all visits to the <see cref="TdsTptDdl"/> node 
	///		before visiting the children of the node.
	/// </summary>
	[DelegateRequest(2, 328, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenTptDdl(TdsTptDdl node, TContext ctx) {
		// The before-children step of the DDL node goes to the operator type option level. An
		// override that replaces this without calling base stops the general hook only for DDL
		// nodes.
		this.BeforeChildrenTptOperatorTypeOption(node, ctx);
	}

	/// <summary>
	///     Delegate def for all visits to the <see cref="TdsTptDdl"/>
	///     after visiting the children of the node.
	/// </summary>
	[DelegateRequest(2, 328, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenTptDdl(TdsTptDdl node, TContext ctx) {
		// The after-children step is passed on to the operator type option level, in line with the
		// other DDL hooks.
		this.AfterChildrenTptOperatorTypeOption(node, ctx);
	}

	/// <summary>
	///     Delegate def that handles entrance for all visits to a <see cref="TdsTptDdl"/> node.
	/// </summary>
	[DelegateRequest(2, 328, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeTptDdl(TdsTptDdl node, TContext ctx) {
		// DDL entry is sent to the operator type option entry hook, so shared entry work for
		// operator options also covers this node.
		this.EnterNodeTptOperatorTypeOption(node, ctx);
	}

	/// <summary>
	///     Delegate def that handles exit for all visits to a <see cref="TdsTptDdl"/> node.
	/// </summary>
	[DelegateRequest(2, 328, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeTptDdl(TdsTptDdl node, TContext ctx) {
		// DDL exit is sent to the operator type option exit hook, which pairs with the entry call
		// above.
		this.ExitNodeTptOperatorTypeOption(node, ctx);
	}

	#endregion

	#region TptDefaultMacrocharset

	/// <summary>
	///		Delegate that handles all visits to the <see cref="TdsTptDefaultMacrocharset"/> node.
	/// </summary>
	[DelegateRequest(2, 329, VisitorRequest.Visit)]
	protected virtual void VisitTptDefaultMacrocharset(TdsTptDefaultMacrocharset node, TContext ctx) {
		// This node falls through to the generic compound visit hook. An override of VisitCompound
		// sees it unless this method is overridden without calling base.
		this.VisitCompound(node, ctx);
	}

	/// <summary>
	///		Delegate def for all visits to the <see cref="TdsTptDefaultMacrocharset"/> node 
	///		before visiting the children of the node.
	/// </summary>
	[DelegateRequest(2, 329, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenTptDefaultMacrocharset(TdsTptDefaultMacrocharset node, TContext ctx) {
		// The before-children step goes to the compound level.
		this.BeforeChildrenCompound(node, ctx);
	}

	/// <summary>
	///     Delegate def for all visits to the <see cref="TdsTptDefaultMacrocharset"/>
	///     after visiting the children of the node.
	/// </summary>
	[DelegateRequest(2, 329, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenTptDefaultMacrocharset(TdsTptDefaultMacrocharset node, TContext ctx) {
		// The after-children step goes to the compound level.
		this.AfterChildrenCompound(node, ctx);
	}

	/// <summary>
	///     Delegate def that handles entrance for all visits to a <see cref="TdsTptDefaultMacrocharset"/> node.
	/// </summary>
	[DelegateRequest(2, 329, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeTptDefaultMacrocharset(TdsTptDefaultMacrocharset node, TContext ctx) {
		// Entry goes to the compound entry hook.
		this.EnterNodeCompound(node, ctx);
	}

	/// <summary>
	///     Delegate def that handles exit for all visits to a <see cref="TdsTptDefaultMacrocharset"/> node.
	/// </summary>
	[DelegateRequest(2, 329, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeTptDefaultMacrocharset(TdsTptDefaultMacrocharset node, TContext ctx) {
		// Exit goes to the compound exit hook, which pairs with the entry call above.
		this.ExitNodeCompound(node, ctx);
	}

	#endregion

	#region TptDefineJob

	/// <summary>
	///		Delegate that handles all visits to the <see cref="TdsTptDefineJob"/> node.
	/// </summary>
	[DelegateRequest(2, 330, VisitorRequest.Visit)]
	protected virtual void VisitTptDefineJob(TdsTptDefineJob node, TContext ctx) {
		// Defining a job is handled as a statement, so every statement-level hook sees it. An
		// override here that does not call base hides it from VisitStat.
		this.VisitStat(node, ctx);
	}

	/// <summary>
	///		Delegate def for all visits to the <see cref="TdsTptDefineJob"/> node 
	///		before visiting the children of the node.
	/// </summary>
	[DelegateRequest(2, 330, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenTptDefineJob(TdsTptDefineJob node, TContext ctx) {
		// The before-children step of a job definition goes to the statement level.
		this.BeforeChildrenStat(node, ctx);
	}

	/// <summary>
	///     Delegate def for all visits to the <see cref="TdsTptDefineJob"/>
	///     after visiting the children of the node.
	/// </summary>
	[DelegateRequest(2, 330, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenTptDefineJob(TdsTptDefineJob node, TContext ctx) {
		// The after-children step of a job definition goes to the statement level, once its
		// children are done.
		this.AfterChildrenStat(node, ctx);
	}

	/// <summary>
	///     Delegate def that handles entrance for all visits to a <see cref="TdsTptDefineJob"/> node.
	/// </summary>
	[DelegateRequest(2, 330, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeTptDefineJob(TdsTptDefineJob node, TContext ctx) {
		// Entry for a job definition goes to the statement entry hook.
		this.EnterNodeStat(node, ctx);
	}

	/// <summary>
	///     Delegate def that handles exit for all visits to a <see cref="TdsTptDefineJob"/> node.
	/// </summary>
	[DelegateRequest(2, 330, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeTptDefineJob(TdsTptDefineJob node, TContext ctx) {
		// Exit for a job definition goes to the statement exit hook, which pairs with the entry
		// call above.
		this.ExitNodeStat(node, ctx);
	}

	#endregion

	#region TptDefineOperator

	/// <summary>
	///		Delegate that handles all visits to the <see cref="TdsTptDefineOperator"/> node.
	/// </summary>
	[DelegateRequest(2, 331, VisitorRequest.Visit)]
	protected virtual void VisitTptDefineOperator(TdsTptDefineOperator node, TContext ctx) {
		// An operator definition is handled as a statement, like the job and schema definitions.
		this.VisitStat(node, ctx);
	}

	/// <summary>
	///		Delegate def for all visits to the <see cref="TdsTptDefineOperator"/> node 
	///		before visiting the children of the node.
	/// </summary>
	[DelegateRequest(2, 331, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenTptDefineOperator(TdsTptDefineOperator node, TContext ctx) {
		// The before-children step of an operator definition goes to the statement level.
		this.BeforeChildrenStat(node, ctx);
	}

	/// <summary>
	///     Delegate def for all visits to the <see cref="TdsTptDefineOperator"/>
	///     after visiting the children of the node.
	/// </summary>
	[DelegateRequest(2, 331, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenTptDefineOperator(TdsTptDefineOperator node, TContext ctx) {
		// The after-children step of an operator definition goes to the statement level.
		this.AfterChildrenStat(node, ctx);
	}

	/// <summary>
	///     Delegate def that handles entrance for all visits to a <see cref="TdsTptDefineOperator"/> node.
	/// </summary>
	[DelegateRequest(2, 331, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeTptDefineOperator(TdsTptDefineOperator node, TContext ctx) {
		// Entry for an operator definition goes to the statement entry hook.
		this.EnterNodeStat(node, ctx);
	}

	/// <summary>
	///     Delegate def that handles exit for all visits to a <see cref="TdsTptDefineOperator"/> node.
	/// </summary>
	[DelegateRequest(2, 331, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeTptDefineOperator(TdsTptDefineOperator node, TContext ctx) {
		// Exit for an operator definition goes to the statement exit hook.
		this.ExitNodeStat(node, ctx);
	}

	#endregion

	#region TptDefineSchema

	/// <summary>
	///		Delegate that handles all visits to the <see cref="TdsTptDefineSchema"/> node.
	/// </summary>
	[DelegateRequest(2, 332, VisitorRequest.Visit)]
	protected virtual void VisitTptDefineSchema(TdsTptDefineSchema node, TContext ctx) {
		// A schema definition is handled as a statement, so VisitStat overrides also see it.
		this.VisitStat(node, ctx);
	}

	/// <summary>
	///		Delegate def for all visits to the <see cref="TdsTptDefineSchema"/> node 
	///		before visiting the children of the node.
	/// </summary>
	[DelegateRequest(2, 332, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenTptDefineSchema(TdsTptDefineSchema node, TContext ctx) {
		// The before-children step of a schema definition goes to the statement level.
		this.BeforeChildrenStat(node, ctx);
	}

	/// <summary>
	///     Delegate def for all visits to the <see cref="TdsTptDefineSchema"/>
	///     after visiting the children of the node.
	/// </summary>
	[DelegateRequest(2, 332, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenTptDefineSchema(TdsTptDefineSchema node, TContext ctx) {
		// The after-children step of a schema definition goes to the statement level.
		this.AfterChildrenStat(node, ctx);
	}

	/// <summary>
	///     Delegate def that handles entrance for all visits to a <see cref="TdsTptDefineSchema"/> node.
	/// </summary>
	[DelegateRequest(2, 332, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeTptDefineSchema(TdsTptDefineSchema node, TContext ctx) {
		// Entry for a schema definition goes to the statement entry hook.
		this.EnterNodeStat(node, ctx);
	}

	/// <summary>
	///     Delegate def that handles exit for all visits to a <see cref="TdsTptDefineSchema"/> node.
	/// </summary>
	[DelegateRequest(2, 332, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeTptDefineSchema(TdsTptDefineSchema node, TContext ctx) {
		// Exit for a schema definition goes to the statement exit hook.
		this.ExitNodeStat(node, ctx);
	}

	#endregion

	#region TptDelimitedTableName

	/// <summary>
	///		Delegate that handles all visits to the <see cref="TdsTptDelimitedTableName"/> node.
	/// </summary>
	[DelegateRequest(2, 333, VisitorRequest.Visit)]
	protected virtual void VisitTptDelimitedTableName(TdsTptDelimitedTableName node, TContext ctx) {
		// A delimited table name is handled as a compound node, not as an expression.
		this.VisitCompound(node, ctx);
	}

	/// <summary>
	///		Delegate def for all visits to the <see cref="TdsTptDelimitedTableName"/> node 
	///		before visiting the children of the node.
	/// </summary>
	[DelegateRequest(2, 333, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenTptDelimitedTableName(TdsTptDelimitedTableName node, TContext ctx) {
		// The before-children step goes to the compound level.
		this.BeforeChildrenCompound(node, ctx);
	}

	/// <summary>
	///     Delegate def for all visits to the <see cref="TdsTptDelimitedTableName"/>
	///     after visiting the children of the node.
	/// </summary>
	[DelegateRequest(2, 333, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenTptDelimitedTableName(TdsTptDelimitedTableName node, TContext ctx) {
		// The after-children step goes to the compound level.
		this.AfterChildrenCompound(node, ctx);
	}

	/// <summary>
	///     Delegate def that handles entrance for all visits to a <see cref="TdsTptDelimitedTableName"/> node.
	/// </summary>
	[DelegateRequest(2, 333, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeTptDelimitedTableName(TdsTptDelimitedTableName node, TContext ctx) {
		// Entry goes to the compound entry hook.
		this.EnterNodeCompound(node, ctx);
	}

	/// <summary>
	///     Delegate def that handles exit for all visits to a <see cref="TdsTptDelimitedTableName"/> node.
	/// </summary>
	[DelegateRequest(2, 333, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeTptDelimitedTableName(TdsTptDelimitedTableName node, TContext ctx) {
		// Exit goes to the compound exit hook.
		this.ExitNodeCompound(node, ctx);
	}

	#endregion

	#region TptDelimitedTableOrSingleAccess

	/// <summary>
	///		Delegate that handles all visits to the <see cref="TdsTptDelimitedTableOrSingleAccess"/> node.
	/// </summary>
	[DelegateRequest(2, 334, VisitorRequest.Visit)]
	protected virtual void VisitTptDelimitedTableOrSingleAccess(TdsTptDelimitedTableOrSingleAccess node, TContext ctx) {
		// This node is handled as a compound node, like the delimited table name.
		this.VisitCompound(node, ctx);
	}

	/// <summary>
	///		Delegate def for all visits to the <see cref="TdsTptDelimitedTableOrSingleAccess"/> node 
	///		before visiting the children of the node.
	/// </summary>
	[DelegateRequest(2, 334, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenTptDelimitedTableOrSingleAccess(TdsTptDelimitedTableOrSingleAccess node, TContext ctx) {
		// The before-children step goes to the compound level.
		this.BeforeChildrenCompound(node, ctx);
	}

	/// <summary>
	///     Delegate def for all visits to the <see cref="TdsTptDelimitedTableOrSingleAccess"/>
	///     after visiting the children of the node.
	/// </summary>
	[DelegateRequest(2, 334, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenTptDelimitedTableOrSingleAccess(TdsTptDelimitedTableOrSingleAccess node, TContext ctx) {
		// The after-children step goes to the compound level.
		this.AfterChildrenCompound(node, ctx);
	}

	/// <summary>
	///     Delegate def that handles entrance for all visits to a <see cref="TdsTptDelimitedTableOrSingleAccess"/> node.
	/// </summary>
	[DelegateRequest(2, 334, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeTptDelimitedTableOrSingleAccess(TdsTptDelimitedTableOrSingleAccess node, TContext ctx) {
		// Entry goes to the compound entry hook.
		this.EnterNodeCompound(node, ctx);
	}

	/// <summary>
	///     Delegate def that handles exit for all visits to a <see cref="TdsTptDelimitedTableOrSingleAccess"/> node.
	/// </summary>
	[DelegateRequest(2, 334, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeTptDelimitedTableOrSingleAccess(TdsTptDelimitedTableOrSingleAccess node, TContext ctx) {
		// Exit goes to the compound exit hook.
		this.ExitNodeCompound(node, ctx);
	}

	#endregion

	#region TptDescription

	/// <summary>
	///		Delegate that handles all visits to the <see cref="TdsTptDescription"/> node.
	/// </summary>
	[DelegateRequest(2, 335, VisitorRequest.Visit)]
	protected virtual void VisitTptDescription(TdsTptDescription node, TContext ctx) {
		// A description node falls through to the compound visit hook.
		this.VisitCompound(node, ctx);
	}

	/// <summary>
	///		Delegate def for all visits to the <see cref="TdsTptDescription"/> node 
	///		before visiting the children of the node.
	/// </summary>
	[DelegateRequest(2, 335, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenTptDescription(TdsTptDescription node, TContext ctx) {
		// The before-children step goes to the compound level.
		this.BeforeChildrenCompound(node, ctx);
	}

	/// <summary>
	///     Delegate def for all visits to the <see cref="TdsTptDescription"/>
	///     after visiting the children of the node.
	/// </summary>
	[DelegateRequest(2, 335, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenTptDescription(TdsTptDescription node, TContext ctx) {
		// The after-children step goes to the compound level.
		this.AfterChildrenCompound(node, ctx);
	}

	/// <summary>
	///     Delegate def that handles entrance for all visits to a <see cref="TdsTptDescription"/> node.
	/// </summary>
	[DelegateRequest(2, 335, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeTptDescription(TdsTptDescription node, TContext ctx) {
		// Entry goes to the compound entry hook.
		this.EnterNodeCompound(node, ctx);
	}

	/// <summary>
	///     Delegate def that handles exit for all visits to a <see cref="TdsTptDescription"/> node.
	/// </summary>
	[DelegateRequest(2, 335, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeTptDescription(TdsTptDescription node, TContext ctx) {
		// Exit goes to the compound exit hook.
		this.ExitNodeCompound(node, ctx);
	}

	#endregion

	#region TptDmlExpression

	/// <summary>
	///		Delegate that handles all visits to the <see cref="TdsTptDmlExpression"/> node.
	/// </summary>
	[DelegateRequest(2, 336, VisitorRequest.Visit)]
	protected virtual void VisitTptDmlExpression(TdsTptDmlExpression node, TContext ctx) {
		// A DML expression falls through to the general expression hooks. Of the DML nodes here it
		// is the only one that does; the sequence, group and option nodes go to Compound. An
		// override of VisitExpr sees it, and one of VisitCompound does not.
		this.VisitExpr(node, ctx);
	}

	/// <summary>
	///		Delegate def for all visits to the <see cref="TdsTptDmlExpression"/> node 
	///		before visiting the children of the node.
	/// </summary>
	[DelegateRequest(2, 336, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenTptDmlExpression(TdsTptDmlExpression node, TContext ctx) {
		// The before-children step of a DML expression is passed to the expression level, in line
		// with its Visit hook.
		this.BeforeChildrenExpr(node, ctx);
	}

	/// <summary>
	///     Delegate def for all visits to the <see cref="TdsTptDmlExpression"/>
	///     after visiting the children of the node.
	/// </summary>
	[DelegateRequest(2, 336, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenTptDmlExpression(TdsTptDmlExpression node, TContext ctx) {
		// The after-children step of a DML expression is passed to the expression level.
		this.AfterChildrenExpr(node, ctx);
	}

	/// <summary>
	///     Delegate def that handles entrance for all visits to a <see cref="TdsTptDmlExpression"/> node.
	/// </summary>
	[DelegateRequest(2, 336, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeTptDmlExpression(TdsTptDmlExpression node, TContext ctx) {
		// Entry for a DML expression goes to the expression entry hook.
		this.EnterNodeExpr(node, ctx);
	}

	/// <summary>
	///     Delegate def that handles exit for all visits to a <see cref="TdsTptDmlExpression"/> node.
	/// </summary>
	[DelegateRequest(2, 336, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeTptDmlExpression(TdsTptDmlExpression node, TContext ctx) {
		// Exit for a DML expression goes to the expression exit hook, which pairs with the entry
		// call above.
		this.ExitNodeExpr(node, ctx);
	}

	#endregion

	#region TptDmlExprSequence

	/// <summary>
	///		Delegate that handles all visits to the <see cref="TdsTptDmlExprSequence"/> node.
	/// </summary>
	[DelegateRequest(2, 337, VisitorRequest.Visit)]
	protected virtual void VisitTptDmlExprSequence(TdsTptDmlExprSequence node, TContext ctx) {
		// Unlike a single DML expression, the sequence that holds such expressions is handled as a
		// compound node.
		this.VisitCompound(node, ctx);
	}

	/// <summary>
	///		Delegate def for all visits to the <see cref="TdsTptDmlExprSequence"/> node 
	///		before visiting the children of the node.
	/// </summary>
	[DelegateRequest(2, 337, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenTptDmlExprSequence(TdsTptDmlExprSequence node, TContext ctx) {
		// The before-children step goes to the compound level, not the expression level.
		this.BeforeChildrenCompound(node, ctx);
	}

	/// <summary>
	///     Delegate def for all visits to the <see cref="TdsTptDmlExprSequence"/>
	///     after visiting the children of the node.
	/// </summary>
	[DelegateRequest(2, 337, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenTptDmlExprSequence(TdsTptDmlExprSequence node, TContext ctx) {
		// The after-children step goes to the compound level.
		this.AfterChildrenCompound(node, ctx);
	}

	/// <summary>
	///     Delegate def that handles entrance for all visits to a <see cref="TdsTptDmlExprSequence"/> node.
	/// </summary>
	[DelegateRequest(2, 337, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeTptDmlExprSequence(TdsTptDmlExprSequence node, TContext ctx) {
		// Entry goes to the compound entry hook.
		this.EnterNodeCompound(node, ctx);
	}

	/// <summary>
	///     Delegate def that handles exit for all visits to a <see cref="TdsTptDmlExprSequence"/> node.
	/// </summary>
	[DelegateRequest(2, 337, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeTptDmlExprSequence(TdsTptDmlExprSequence node, TContext ctx) {
		// Exit goes to the compound exit hook.
		this.ExitNodeCompound(node, ctx);
	}

	#endregion

	#region TptDmlGroup

	/// <summary>
	///		Delegate that handles all visits to the <see cref="TdsTptDmlGroup"/> node.
	/// </summary>
	[DelegateRequest(2, 338, VisitorRequest.Visit)]
	protected virtual void VisitTptDmlGroup(TdsTptDmlGroup node, TContext ctx) {
		// A DML group is handled as a compound node.
		this.VisitCompound(node, ctx);
	}

	/// <summary>
	///		Delegate def for all visits to the <see cref="TdsTptDmlGroup"/> node 
	///		before visiting the children of the node.
	/// </summary>
	[DelegateRequest(2, 338, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenTptDmlGroup(TdsTptDmlGroup node, TContext ctx) {
		// The before-children step goes to the compound level.
		this.BeforeChildrenCompound(node, ctx);
	}

	/// <summary>
	///     Delegate def for all visits to the <see cref="TdsTptDmlGroup"/>
	///     after visiting the children of the node.
	/// </summary>
	[DelegateRequest(2, 338, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenTptDmlGroup(TdsTptDmlGroup node, TContext ctx) {
		// The after-children step goes to the compound level.
		this.AfterChildrenCompound(node, ctx);
	}

	/// <summary>
	///     Delegate def that handles entrance for all visits to a <see cref="TdsTptDmlGroup"/> node.
	/// </summary>
	[DelegateRequest(2, 338, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeTptDmlGroup(TdsTptDmlGroup node, TContext ctx) {
		// Entry goes to the compound entry hook.
		this.EnterNodeCompound(node, ctx);
	}

	/// <summary>
	///     Delegate def that handles exit for all visits to a <see cref="TdsTptDmlGroup"/> node.
	/// </summary>
	[DelegateRequest(2, 338, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeTptDmlGroup(TdsTptDmlGroup node, TContext ctx) {
		// Exit goes to the compound exit hook.
		this.ExitNodeCompound(node, ctx);
	}

	#endregion

	#region TptDmlMissingExtra

	/// <summary>
	///		Delegate that handles all visits to the <see cref="TdsTptDmlMissingExtra"/> node.
	/// </summary>
	[DelegateRequest(2, 339, VisitorRequest.Visit)]
	protected virtual void VisitTptDmlMissingExtra(TdsTptDmlMissingExtra node, TContext ctx) {
		// This node is handled as a compound node.
		this.VisitCompound(node, ctx);
	}

	/// <summary>
	///		Delegate def for all visits to the <see cref="TdsTptDmlMissingExtra"/> node 
	///		before visiting the children of the node.
	/// </summary>
	[DelegateRequest(2, 339, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenTptDmlMissingExtra(TdsTptDmlMissingExtra node, TContext ctx) {
		// The before-children step goes to the compound level.
		this.BeforeChildrenCompound(node, ctx);
	}

	/// <summary>
	///     Delegate def for all visits to the <see cref="TdsTptDmlMissingExtra"/>
	///     after visiting the children of the node.
	/// </summary>
	[DelegateRequest(2, 339, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenTptDmlMissingExtra(TdsTptDmlMissingExtra node, TContext ctx) {
		// The after-children step goes to the compound level.
		this.AfterChildrenCompound(node, ctx);
	}

	/// <summary>
	///     Delegate def that handles entrance for all visits to a <see cref="TdsTptDmlMissingExtra"/> node.
	/// </summary>
	[DelegateRequest(2, 339, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeTptDmlMissingExtra(TdsTptDmlMissingExtra node, TContext ctx) {
		// Entry goes to the compound entry hook.
		this.EnterNodeCompound(node, ctx);
	}

	/// <summary>
	///     Delegate def that handles exit for all visits to a <see cref="TdsTptDmlMissingExtra"/> node.
	/// </summary>
	[DelegateRequest(2, 339, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeTptDmlMissingExtra(TdsTptDmlMissingExtra node, TContext ctx) {
		// Exit goes to the compound exit hook.
		this.ExitNodeCompound(node, ctx);
	}

	#endregion

	#region TptDmlOptions

	/// <summary>
	///		Delegate that handles all visits to the <see cref="TdsTptDmlOptions"/> node.
	/// </summary>
	[DelegateRequest(2, 340, VisitorRequest.Visit)]
	protected virtual void VisitTptDmlOptions(TdsTptDmlOptions node, TContext ctx) {
		// DML options are handled as a compound node, not as an operator type option.
		this.VisitCompound(node, ctx);
	}

	/// <summary>
	///		Delegate def for all visits to the <see cref="TdsTptDmlOptions"/> node 
	///		before visiting the children of the node.
	/// </summary>
	[DelegateRequest(2, 340, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenTptDmlOptions(TdsTptDmlOptions node, TContext ctx) {
		// The before-children step goes to the compound level.
		this.BeforeChildrenCompound(node, ctx);
	}

	/// <summary>
	///     Delegate def for all visits to the <see cref="TdsTptDmlOptions"/>
	///     after visiting the children of the node.
	/// </summary>
	[DelegateRequest(2, 340, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenTptDmlOptions(TdsTptDmlOptions node, TContext ctx) {
		// The after-children step goes to the compound level.
		this.AfterChildrenCompound(node, ctx);
	}

	/// <summary>
	///     Delegate def that handles entrance for all visits to a <see cref="TdsTptDmlOptions"/> node.
	/// </summary>
	[DelegateRequest(2, 340, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeTptDmlOptions(TdsTptDmlOptions node, TContext ctx) {
		// Entry goes to the compound entry hook.
		this.EnterNodeCompound(node, ctx);
	}

	/// <summary>
	///     Delegate def that handles exit for all visits to a <see cref="TdsTptDmlOptions"/> node.
	/// </summary>
	[DelegateRequest(2, 340, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeTptDmlOptions(TdsTptDmlOptions node, TContext ctx) {
		// Exit goes to the compound exit hook.
		this.ExitNodeCompound(node, ctx);
	}

	#endregion

	#region TptDmlOptionsChoice

	/// <summary>
	///		Delegate that handles all visits to the <see cref="TdsTptDmlOptionsChoice"/> node.
	/// </summary>
	[DelegateRequest(2, 341, VisitorRequest.Visit)]
	protected virtual void VisitTptDmlOptionsChoice(TdsTptDmlOptionsChoice node, TContext ctx) {
		// A single options choice is handled as a compound node, like its enclosing options node.
		this.VisitCompound(node, ctx);
	}

	/// <summary>
	///		Delegate def for all visits to the <see cref="TdsTptDmlOptionsChoice"/> node 
	///		before visiting the children of the node.
	/// </summary>
	[DelegateRequest(2, 341, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenTptDmlOptionsChoice(TdsTptDmlOptionsChoice node, TContext ctx) {
		// The before-children step goes to the compound level.
		this.BeforeChildrenCompound(node, ctx);
	}

	/// <summary>
	///     Delegate def for all visits to the <see cref="TdsTptDmlOptionsChoice"/>
	///     after visiting the children of the node.
	/// </summary>
	[DelegateRequest(2, 341, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenTptDmlOptionsChoice(TdsTptDmlOptionsChoice node, TContext ctx) {
		// The after-children step goes to the compound level.
		this.AfterChildrenCompound(node, ctx);
	}

	/// <summary>
	///     Delegate def that handles entrance for all visits to a <see cref="TdsTptDmlOptionsChoice"/> node.
	/// </summary>
	[DelegateRequest(2, 341, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeTptDmlOptionsChoice(TdsTptDmlOptionsChoice node, TContext ctx) {
		// Entry goes to the compound entry hook.
		this.EnterNodeCompound(node, ctx);
	}

	/// <summary>
	///     Delegate def that handles exit for all visits to a <see cref="TdsTptDmlOptionsChoice"/> node.
	/// </summary>
	[DelegateRequest(2, 341, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeTptDmlOptionsChoice(TdsTptDmlOptionsChoice node, TContext ctx) {
		// Exit goes to the compound exit hook.
		this.ExitNodeCompound(node, ctx);
	}

	#endregion

	#region TptDmlSpecification

	/// <summary>
	///		Delegate that handles all visits to the <see cref="TdsTptDmlSpecification"/> node.
	/// </summary>
	[DelegateRequest(2, 342, VisitorRequest.Visit)]
	protected virtual void VisitTptDmlSpecification(TdsTptDmlSpecification node, TContext ctx) {
		// A DML specification is handled as a compound node.
		this.VisitCompound(node, ctx);
	}

	/// <summary>
	///		Delegate def for all visits to the <see cref="TdsTptDmlSpecification"/> node 
	///		before visiting the children of the node.
	/// </summary>
	[DelegateRequest(2, 342, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenTptDmlSpecification(TdsTptDmlSpecification node, TContext ctx) {
		// The before-children step goes to the compound level.
		this.BeforeChildrenCompound(node, ctx);
	}

	/// <summary>
	///     Delegate def for all visits to the <see cref="TdsTptDmlSpecification"/>
	///     after visiting the children of the node.
	/// </summary>
	[DelegateRequest(2, 342, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenTptDmlSpecification(TdsTptDmlSpecification node, TContext ctx) {
		// The after-children step goes to the compound level.
		this.AfterChildrenCompound(node, ctx);
	}

	/// <summary>
	///     Delegate def that handles entrance for all visits to a <see cref="TdsTptDmlSpecification"/> node.
	/// </summary>
	[DelegateRequest(2, 342, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeTptDmlSpecification(TdsTptDmlSpecification node, TContext ctx) {
		// Entry goes to the compound entry hook.
		this.EnterNodeCompound(node, ctx);
	}

	/// <summary>
	///     Delegate def that handles exit for all visits to a <see cref="TdsTptDmlSpecification"/> node.
	/// </summary>
	[DelegateRequest(2, 342, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeTptDmlSpecification(TdsTptDmlSpecification node, TContext ctx) {
		// Exit goes to the compound exit hook.
		this.ExitNodeCompound(node, ctx);
	}

	#endregion

	#region TptDmlSpecSequence

	/// <summary>
	///		Delegate that handles all visits to the <see cref="TdsTptDmlSpecSequence"/> node.
	/// </summary>
	[DelegateRequest(2, 343, VisitorRequest.Visit)]
	protected virtual void VisitTptDmlSpecSequence(TdsTptDmlSpecSequence node, TContext ctx) {
		// A sequence of DML specifications is handled as a compound node.
		this.VisitCompound(node, ctx);
	}

	/// <summary>
	///		Delegate def for all visits to the <see cref="TdsTptDmlSpecSequence"/> node 
	///		before visiting the children of the node.
	/// </summary>
	[DelegateRequest(2, 343, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenTptDmlSpecSequence(TdsTptDmlSpecSequence node, TContext ctx) {
		// The before-children step goes to the compound level.
		this.BeforeChildrenCompound(node, ctx);
	}

	/// <summary>
	///     Delegate def for all visits to the <see cref="TdsTptDmlSpecSequence"/>
	///     after visiting the children of the node.
	/// </summary>
	[DelegateRequest(2, 343, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenTptDmlSpecSequence(TdsTptDmlSpecSequence node, TContext ctx) {
		// The after-children step goes to the compound level.
		this.AfterChildrenCompound(node, ctx);
	}

	/// <summary>
	///     Delegate def that handles entrance for all visits to a <see cref="TdsTptDmlSpecSequence"/> node.
	/// </summary>
	[DelegateRequest(2, 343, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeTptDmlSpecSequence(TdsTptDmlSpecSequence node, TContext ctx) {
		// Entry goes to the compound entry hook.
		this.EnterNodeCompound(node, ctx);
	}

	/// <summary>
	///     Delegate def that handles exit for all visits to a <see cref="TdsTptDmlSpecSequence"/> node.
	/// </summary>
	[DelegateRequest(2, 343, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeTptDmlSpecSequence(TdsTptDmlSpecSequence node, TContext ctx) {
		// Exit goes to the compound exit hook.
		this.ExitNodeCompound(node, ctx);
	}

	#endregion

	#region TptExecuteStatement

	/// <summary>
	///		Delegate that handles all visits to the <see cref="TdsTptExecuteStatement"/> node.
	/// </summary>
	[DelegateRequest(2, 344, VisitorRequest.Visit)]
	protected virtual void VisitTptExecuteStatement(TdsTptExecuteStatement node, TContext ctx) {
		// The execute statement node falls through to the compound hooks, not to the statement
		// hooks. Code that overrides VisitStat to collect statements does not see it unless this
		// method is overridden too.
		this.VisitCompound(node, ctx);
	}

	/// <summary>
	///		Delegate def for all visits to the <see cref="TdsTptExecuteStatement"/> node 
	///		before visiting the children of the node.
	/// </summary>
	[DelegateRequest(2, 344, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenTptExecuteStatement(TdsTptExecuteStatement node, TContext ctx) {
		// The before-children step of an execute statement reaches BeforeChildrenCompound, in line
		// with its Visit hook.
		this.BeforeChildrenCompound(node, ctx);
	}

	/// <summary>
	///     Delegate def for all visits to the <see cref="TdsTptExecuteStatement"/>
	///     after visiting the children of the node.
	/// </summary>
	[DelegateRequest(2, 344, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenTptExecuteStatement(TdsTptExecuteStatement node, TContext ctx) {
		// The after-children step of an execute statement reaches the compound level, not the
		// statement level.
		this.AfterChildrenCompound(node, ctx);
	}

	/// <summary>
	///     Delegate def that handles entrance for all visits to a <see cref="TdsTptExecuteStatement"/> node.
	/// </summary>
	[DelegateRequest(2, 344, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeTptExecuteStatement(TdsTptExecuteStatement node, TContext ctx) {
		// Entry for an execute statement goes to the compound entry hook.
		this.EnterNodeCompound(node, ctx);
	}

	/// <summary>
	///     Delegate def that handles exit for all visits to a <see cref="TdsTptExecuteStatement"/> node.
	/// </summary>
	[DelegateRequest(2, 344, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeTptExecuteStatement(TdsTptExecuteStatement node, TContext ctx) {
		// Exit for an execute statement goes to the compound exit hook, which pairs with the entry
		// call above.
		this.ExitNodeCompound(node, ctx);
	}

	#endregion

	#region TptExpressionOrQuotedQuery

	/// <summary>
	///		Delegate that handles all visits to the <see cref="TdsTptExpressionOrQuotedQuery"/> node.
	/// </summary>
	[DelegateRequest(2, 345, VisitorRequest.Visit)]
	protected virtual void VisitTptExpressionOrQuotedQuery(TdsTptExpressionOrQuotedQuery node, TContext ctx) {
		// This node falls through to the compound visit hook. Only the Visit and BeforeChildren
		// hooks are declared for it here.
		this.VisitCompound(node, ctx);
	}

	/// <summary>
	///		Delegate def for all visits to the <see cref="TdsTptExpressionOrQuotedQuery"/> node 
	///		before visiting the children of the node.
	/// </summary>
	[DelegateRequest(2, 345, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenTptExpressionOrQuotedQuery(TdsTptExpressionOrQuotedQuery node, TContext ctx) {
		// The before-children step goes to the compound level, in line with the Visit hook above.
		this.BeforeChildrenCompound(node, ctx);
	}

	#endregion
}
