/*
 * Routes visitor callbacks for a group of Oracle SQL AST node types to the handlers of a more
 * general node shape. Each virtual method carries a DelegateRequest attribute that gives a request
 * kind and a number per node type. Its body passes the same node and context to the handler for
 * the same request kind on either the Clause or the Compound shape. Physical attributes items take
 * one extra step, going first to the segment attribute handlers and only then to the Clause
 * handlers. Nothing is stored here, and ctx is handed on unchanged, so any state lives in the
 * context or in the target handlers. Because both sides are virtual, a subclass can override one
 * node type to stop its forwarding, or override a Clause or Compound handler to change every type
 * routed to it.
 */
#nullable enable
namespace Miberia.Ora.Sql.Ast;

using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using DDAV = Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using DMV = Miberia.Ora.Sql.Ast;

public abstract partial class OraDelegateProvider<TContext>:
Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
{
	// OraParallelClause override delegates
	[DelegateRequest(1, 1346, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeParallelClause(DMV.OraParallelClause node, TContext ctx) 
	{ 
		// Entering a parallel clause is treated as entering a generic clause, with no
		// type-specific work, so EnterNodeClause sees this node unless a subclass overrides this
		// method.
		this.EnterNodeClause(node,ctx); 

	}
	/// <summary>
	/// Shares 1346 with the enter handler above. In this file, every handler of one node type keeps
	/// the same number, and the third argument picks which callback the method answers.
	/// </summary>
	[DelegateRequest(1, 1346, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeParallelClause(DMV.OraParallelClause node, TContext ctx) 
	{ 
		// Mirrors the enter step, so the enter and exit of one parallel clause reach the matching
		// clause-level pair.
		this.ExitNodeClause(node,ctx); 

	}
	// OraPhysicalAttributesItem override delegates
	[DelegateRequest(1, 1347, VisitorRequest.Visit)]
	protected virtual void VisitPhysicalAttributesItem(DMV.OraPhysicalAttributesItem node, TContext ctx) 
	{ 
		// Goes to the segment attribute handler rather than straight to the clause handler. A
		// visit therefore runs VisitPhysicalAttributesItem, then VisitSegmentAttributeItem, then
		// VisitClause, and an override of the segment attribute method changes both node types at
		// once.
		this.VisitSegmentAttributeItem(node, ctx); 

	}

	/// <summary>
	/// Each phase forwards to the same phase of its target, so a BeforeChildren request stays a
	/// BeforeChildren request all the way down to BeforeChildrenClause.
	/// </summary>
	[DelegateRequest(1, 1347, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenPhysicalAttributesItem(DMV.OraPhysicalAttributesItem node, TContext ctx) 
	{ 
		this.BeforeChildrenSegmentAttributeItem(node, ctx); 

	}

	/// <summary>
	/// The after-children phase follows the same two-step route: AfterChildrenSegmentAttributeItem,
	/// then AfterChildrenClause.
	/// </summary>
	[DelegateRequest(1, 1347, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenPhysicalAttributesItem(DMV.OraPhysicalAttributesItem node, TContext ctx) 
	{ 
		this.AfterChildrenSegmentAttributeItem(node, ctx); 

	}

	/// <summary>
	/// Entering a physical attributes item runs EnterNodeSegmentAttributeItem. A subclass that
	/// overrides that method to put state into ctx therefore also sees physical attributes items.
	/// </summary>
	[DelegateRequest(1, 1347, VisitorRequest.EnterNode)]
	protected virtual void EnterNodePhysicalAttributesItem(DMV.OraPhysicalAttributesItem node, TContext ctx) 
	{ 
		this.EnterNodeSegmentAttributeItem(node, ctx); 

	}

	/// <summary>
	/// Exiting follows the same route as entering, so enter and exit overrides placed at the
	/// segment attribute level stay balanced for physical attributes items.
	/// </summary>
	[DelegateRequest(1, 1347, VisitorRequest.ExitNode)]
	protected virtual void ExitNodePhysicalAttributesItem(DMV.OraPhysicalAttributesItem node, TContext ctx) 
	{ 
		this.ExitNodeSegmentAttributeItem(node, ctx); 

	}

	// OraSegmentAttributeItem override delegates
	[DelegateRequest(1, 1348, VisitorRequest.Visit)]
	protected virtual void VisitSegmentAttributeItem(DMV.OraSegmentAttributeItem node, TContext ctx) 
	{ 
		// End of the segment attribute chain, where both segment attribute items and physical
		// attributes items reach VisitClause.
		this.VisitClause(node, ctx); 

	}

	[DelegateRequest(1, 1348, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenSegmentAttributeItem(DMV.OraSegmentAttributeItem node, TContext ctx) 
	{ 
		// Forwards to the clause-level before-children step, which is the one both node types
		// above end up calling.
		this.BeforeChildrenClause(node, ctx); 

	}

	[DelegateRequest(1, 1348, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenSegmentAttributeItem(DMV.OraSegmentAttributeItem node, TContext ctx) 
	{ 
		this.AfterChildrenClause(node, ctx); 

	}

	[DelegateRequest(1, 1348, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeSegmentAttributeItem(DMV.OraSegmentAttributeItem node, TContext ctx) 
	{ 
		// A segment attribute item is entered as a generic clause, the same target the parallel
		// clause uses.
		this.EnterNodeClause(node, ctx); 

	}

	[DelegateRequest(1, 1348, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeSegmentAttributeItem(DMV.OraSegmentAttributeItem node, TContext ctx) 
	{ 
		// The exit uses the clause-level exit, matching EnterNodeSegmentAttributeItem above.
		this.ExitNodeClause(node, ctx); 

	}

	// OraStorageClauseItem override delegates
	[DelegateRequest(1, 1349, VisitorRequest.Visit)]
	protected virtual void VisitStorageClauseItem(DMV.OraStorageClauseItem node, TContext ctx) 
	{ 
		// Storage clause items are routed to the Compound handlers, not the Clause ones, so an
		// override of VisitClause does not see them even though their type name contains "Clause".
		this.VisitCompound(node, ctx); 

	}

	[DelegateRequest(1, 1349, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenStorageClauseItem(DMV.OraStorageClauseItem node, TContext ctx) 
	{ 
		this.BeforeChildrenCompound(node, ctx); 

	}

	[DelegateRequest(1, 1349, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenStorageClauseItem(DMV.OraStorageClauseItem node, TContext ctx) 
	{ 
		this.AfterChildrenCompound(node, ctx); 

	}

	[DelegateRequest(1, 1349, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeStorageClauseItem(DMV.OraStorageClauseItem node, TContext ctx) 
	{ 
		// The enter and exit of storage clause items also go to the Compound pair, consistent with
		// the visit phase.
		this.EnterNodeCompound(node, ctx); 

	}

	[DelegateRequest(1, 1349, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeStorageClauseItem(DMV.OraStorageClauseItem node, TContext ctx) 
	{ 
		this.ExitNodeCompound(node, ctx); 

	}

	// OraColumnProperty override delegates
	[DelegateRequest(1, 1350, VisitorRequest.Visit)]
	protected virtual void VisitColumnProperty(DMV.OraColumnProperty node, TContext ctx) 
	{ 
		// Column properties use the clause-level handlers directly, with no intermediate step like
		// the one physical attributes items take.
		this.VisitClause(node, ctx); 

	}

	[DelegateRequest(1, 1350, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenColumnProperty(DMV.OraColumnProperty node, TContext ctx) 
	{ 
		this.BeforeChildrenClause(node, ctx); 

	}

	[DelegateRequest(1, 1350, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenColumnProperty(DMV.OraColumnProperty node, TContext ctx) 
	{ 
		this.AfterChildrenClause(node, ctx); 

	}

	[DelegateRequest(1, 1350, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeColumnProperty(DMV.OraColumnProperty node, TContext ctx) 
	{ 
		// Entering a column property is treated as entering a clause.
		this.EnterNodeClause(node, ctx); 

	}

	[DelegateRequest(1, 1350, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeColumnProperty(DMV.OraColumnProperty node, TContext ctx) 
	{ 
		this.ExitNodeClause(node, ctx); 

	}

	// OraAttributeClusteringClause override delegates
	[DelegateRequest(1, 1351, VisitorRequest.Visit)]
	protected virtual void VisitAttributeClusteringClause(DMV.OraAttributeClusteringClause node, TContext ctx) 
	{ 
		// Attribute clustering clauses also reach VisitClause, so clause-level overrides apply to
		// them.
		this.VisitClause(node, ctx); 

	}

	[DelegateRequest(1, 1351, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenAttributeClusteringClause(DMV.OraAttributeClusteringClause node, TContext ctx) 
	{ 
		this.BeforeChildrenClause(node, ctx); 

	}

	[DelegateRequest(1, 1351, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenAttributeClusteringClause(DMV.OraAttributeClusteringClause node, TContext ctx) 
	{ 
		this.AfterChildrenClause(node, ctx); 

	}

	[DelegateRequest(1, 1351, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeAttributeClusteringClause(DMV.OraAttributeClusteringClause node, TContext ctx) 
	{ 
		// Entering an attribute clustering clause is treated as entering a generic clause.
		this.EnterNodeClause(node, ctx); 

	}

	[DelegateRequest(1, 1351, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeAttributeClusteringClause(DMV.OraAttributeClusteringClause node, TContext ctx) 
	{ 
		this.ExitNodeClause(node, ctx); 

	}

	// OraCreateMvRefresh override delegates
	[DelegateRequest(1, 1352, VisitorRequest.Visit)]
	protected virtual void VisitCreateMvRefresh(DMV.OraCreateMvRefresh node, TContext ctx) 
	{ 
		// Refresh settings for a materialized view creation are visited as a compound, so an
		// override of VisitCompound affects this type and every other compound-routed type in this
		// file.
		this.VisitCompound(node, ctx); 

	}

	[DelegateRequest(1, 1352, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenCreateMvRefresh(DMV.OraCreateMvRefresh node, TContext ctx) 
	{ 
		this.BeforeChildrenCompound(node, ctx); 

	}

	[DelegateRequest(1, 1352, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenCreateMvRefresh(DMV.OraCreateMvRefresh node, TContext ctx) 
	{ 
		this.AfterChildrenCompound(node, ctx); 

	}

	[DelegateRequest(1, 1352, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeCreateMvRefresh(DMV.OraCreateMvRefresh node, TContext ctx) 
	{ 
		// Enter and exit for this type go to the Compound pair, so state pushed in
		// EnterNodeCompound is seen again in ExitNodeCompound.
		this.EnterNodeCompound(node, ctx); 

	}

	[DelegateRequest(1, 1352, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeCreateMvRefresh(DMV.OraCreateMvRefresh node, TContext ctx) 
	{ 
		this.ExitNodeCompound(node, ctx); 

	}

	// OraRefreshElement override delegates
	[DelegateRequest(1, 1353, VisitorRequest.Visit)]
	protected virtual void VisitRefreshElement(DMV.OraRefreshElement node, TContext ctx) 
	{ 
		// Refresh elements forward to the Compound visit, like the create refresh node that may
		// contain them.
		this.VisitCompound(node, ctx); 

	}

	[DelegateRequest(1, 1353, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenRefreshElement(DMV.OraRefreshElement node, TContext ctx) 
	{ 
		this.BeforeChildrenCompound(node, ctx); 

	}

	[DelegateRequest(1, 1353, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenRefreshElement(DMV.OraRefreshElement node, TContext ctx) 
	{ 
		this.AfterChildrenCompound(node, ctx); 

	}

	[DelegateRequest(1, 1353, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeRefreshElement(DMV.OraRefreshElement node, TContext ctx) 
	{ 
		this.EnterNodeCompound(node, ctx); 

	}

	[DelegateRequest(1, 1353, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeRefreshElement(DMV.OraRefreshElement node, TContext ctx) 
	{ 
		this.ExitNodeCompound(node, ctx); 

	}

	// OraStartWithNextElement override delegates
	[DelegateRequest(1, 1354, VisitorRequest.Visit)]
	protected virtual void VisitStartWithNextElement(DMV.OraStartWithNextElement node, TContext ctx) 
	{ 
		// Start-with and next elements are visited as compounds, with no type-specific behaviour
		// here.
		this.VisitCompound(node, ctx); 

	}

	[DelegateRequest(1, 1354, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenStartWithNextElement(DMV.OraStartWithNextElement node, TContext ctx) 
	{ 
		this.BeforeChildrenCompound(node, ctx); 

	}

	[DelegateRequest(1, 1354, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenStartWithNextElement(DMV.OraStartWithNextElement node, TContext ctx) 
	{ 
		this.AfterChildrenCompound(node, ctx); 

	}

	[DelegateRequest(1, 1354, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeStartWithNextElement(DMV.OraStartWithNextElement node, TContext ctx) 
	{ 
		// Entering this node is treated as entering a compound.
		this.EnterNodeCompound(node, ctx); 

	}

	[DelegateRequest(1, 1354, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeStartWithNextElement(DMV.OraStartWithNextElement node, TContext ctx) 
	{ 
		this.ExitNodeCompound(node, ctx); 

	}


	// OraMaterializedViewColumnElement override delegates
	[DelegateRequest(1, 1355, VisitorRequest.Visit)]
	protected virtual void VisitMaterializedViewColumnElement(DMV.OraMaterializedViewColumnElement node, TContext ctx) 
	{ 
		// Materialized view column elements use the Compound visit handler.
		this.VisitCompound(node, ctx); 

	}

	[DelegateRequest(1, 1355, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenMaterializedViewColumnElement(DMV.OraMaterializedViewColumnElement node, TContext ctx) 
	{ 
		this.BeforeChildrenCompound(node, ctx); 

	}

	[DelegateRequest(1, 1355, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenMaterializedViewColumnElement(DMV.OraMaterializedViewColumnElement node, TContext ctx) 
	{ 
		this.AfterChildrenCompound(node, ctx); 

	}

	[DelegateRequest(1, 1355, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeMaterializedViewColumnElement(DMV.OraMaterializedViewColumnElement node, TContext ctx) 
	{ 
		this.EnterNodeCompound(node, ctx); 

	}

	[DelegateRequest(1, 1355, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeMaterializedViewColumnElement(DMV.OraMaterializedViewColumnElement node, TContext ctx) 
	{ 
		this.ExitNodeCompound(node, ctx); 

	}


	// OraPlRoutineElement override delegates
	[DelegateRequest(1, 1356, VisitorRequest.Visit)]
	protected virtual void VisitPlRoutineElement(DMV.OraPlRoutineElement node, TContext ctx) 
	{ 
		// PL routine elements use the Compound visit handler, so their visit takes the same path
		// as the materialized view nodes above.
		this.VisitCompound(node, ctx); 

	}

	[DelegateRequest(1, 1356, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenPlRoutineElement(DMV.OraPlRoutineElement node, TContext ctx) 
	{ 
		this.BeforeChildrenCompound(node, ctx); 

	}

	[DelegateRequest(1, 1356, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenPlRoutineElement(DMV.OraPlRoutineElement node, TContext ctx) 
	{ 
		this.AfterChildrenCompound(node, ctx); 

	}

	[DelegateRequest(1, 1356, VisitorRequest.EnterNode)]
	protected virtual void EnterNodePlRoutineElement(DMV.OraPlRoutineElement node, TContext ctx) 
	{ 
		this.EnterNodeCompound(node, ctx); 

	}

	[DelegateRequest(1, 1356, VisitorRequest.ExitNode)]
	protected virtual void ExitNodePlRoutineElement(DMV.OraPlRoutineElement node, TContext ctx) 
	{ 
		this.ExitNodeCompound(node, ctx); 

	}


	// OraRecordSpecItem override delegates
	[DelegateRequest(1, 1357, VisitorRequest.Visit)]
	protected virtual void VisitRecordSpecItem(DMV.OraRecordSpecItem node, TContext ctx) 
	{ 
		// Record spec items are visited as compounds.
		this.VisitCompound(node, ctx); 

	}

	[DelegateRequest(1, 1357, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenRecordSpecItem(DMV.OraRecordSpecItem node, TContext ctx) 
	{ 
		this.BeforeChildrenCompound(node, ctx); 

	}

	[DelegateRequest(1, 1357, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenRecordSpecItem(DMV.OraRecordSpecItem node, TContext ctx) 
	{ 
		this.AfterChildrenCompound(node, ctx); 

	}

	[DelegateRequest(1, 1357, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeRecordSpecItem(DMV.OraRecordSpecItem node, TContext ctx) 
	{ 
		this.EnterNodeCompound(node, ctx); 

	}

	[DelegateRequest(1, 1357, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeRecordSpecItem(DMV.OraRecordSpecItem node, TContext ctx) 
	{ 
		this.ExitNodeCompound(node, ctx); 

	}

	// OraFieldDefinitionsItem override delegates
	[DelegateRequest(1, 1358, VisitorRequest.Visit)]
	protected virtual void VisitFieldDefinitionsItem(DMV.OraFieldDefinitionsItem node, TContext ctx) 
	{ 
		// Field definition items follow the same Compound route as record spec items.
		this.VisitCompound(node, ctx); 

	}

	[DelegateRequest(1, 1358, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenFieldDefinitionsItem(DMV.OraFieldDefinitionsItem node, TContext ctx) 
	{ 
		this.BeforeChildrenCompound(node, ctx); 

	}

	[DelegateRequest(1, 1358, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenFieldDefinitionsItem(DMV.OraFieldDefinitionsItem node, TContext ctx) 
	{ 
		this.AfterChildrenCompound(node, ctx); 

	}

	[DelegateRequest(1, 1358, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeFieldDefinitionsItem(DMV.OraFieldDefinitionsItem node, TContext ctx) 
	{ 
		this.EnterNodeCompound(node, ctx); 

	}

	[DelegateRequest(1, 1358, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeFieldDefinitionsItem(DMV.OraFieldDefinitionsItem node, TContext ctx) 
	{ 
		this.ExitNodeCompound(node, ctx); 

	}

	// OraLoaderTransformOption override delegates
	[DelegateRequest(1, 1359, VisitorRequest.Visit)]
	protected virtual void VisitLoaderTransformOption(DMV.OraLoaderTransformOption node, TContext ctx) 
	{ 
		// Loader transform options are visited as compounds. Overriding this method is the way to
		// give them behaviour separate from other compounds.
		this.VisitCompound(node, ctx); 

	}

	[DelegateRequest(1, 1359, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenLoaderTransformOption(DMV.OraLoaderTransformOption node, TContext ctx) 
	{ 
		this.BeforeChildrenCompound(node, ctx); 

	}

	[DelegateRequest(1, 1359, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenLoaderTransformOption(DMV.OraLoaderTransformOption node, TContext ctx) 
	{ 
		this.AfterChildrenCompound(node, ctx); 

	}

	[DelegateRequest(1, 1359, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeLoaderTransformOption(DMV.OraLoaderTransformOption node, TContext ctx) 
	{ 
		this.EnterNodeCompound(node, ctx); 

	}

	[DelegateRequest(1, 1359, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeLoaderTransformOption(DMV.OraLoaderTransformOption node, TContext ctx) 
	{ 
		this.ExitNodeCompound(node, ctx); 

	}

	// OraLobParametersItem override delegates
	[DelegateRequest(1, 1360, VisitorRequest.Visit)]
	protected virtual void VisitLobParametersItem(DMV.OraLobParametersItem node, TContext ctx) 
	{ 
		// LOB parameter items, unlike the options around them, go to the Clause handlers.
		// Clause-level overrides therefore reach them, and compound-level overrides do not.
		this.VisitClause(node, ctx); 

	}

	[DelegateRequest(1, 1360, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenLobParametersItem(DMV.OraLobParametersItem node, TContext ctx) 
	{ 
		this.BeforeChildrenClause(node, ctx); 

	}

	[DelegateRequest(1, 1360, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenLobParametersItem(DMV.OraLobParametersItem node, TContext ctx) 
	{ 
		this.AfterChildrenClause(node, ctx); 

	}

	[DelegateRequest(1, 1360, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeLobParametersItem(DMV.OraLobParametersItem node, TContext ctx) 
	{ 
		// Entering a LOB parameters item is treated as entering a generic clause.
		this.EnterNodeClause(node, ctx); 

	}

	[DelegateRequest(1, 1360, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeLobParametersItem(DMV.OraLobParametersItem node, TContext ctx) 
	{ 
		this.ExitNodeClause(node, ctx); 

	}

	// OraBlockchainTableClause override delegates
	[DelegateRequest(1, 1361, VisitorRequest.Visit)]
	protected virtual void VisitBlockchainTableClause(DMV.OraBlockchainTableClause node, TContext ctx) 
	{ 
		// Blockchain table clauses are routed to VisitCompound despite the "Clause" in their name,
		// so VisitClause overrides skip them.
		this.VisitCompound(node, ctx); 

	}

	[DelegateRequest(1, 1361, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenBlockchainTableClause(DMV.OraBlockchainTableClause node, TContext ctx) 
	{ 
		this.BeforeChildrenCompound(node, ctx); 

	}

	[DelegateRequest(1, 1361, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenBlockchainTableClause(DMV.OraBlockchainTableClause node, TContext ctx) 
	{ 
		this.AfterChildrenCompound(node, ctx); 

	}

	[DelegateRequest(1, 1361, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeBlockchainTableClause(DMV.OraBlockchainTableClause node, TContext ctx) 
	{ 
		// Entering a blockchain table clause runs the compound-level enter, in line with its visit
		// routing.
		this.EnterNodeCompound(node, ctx); 

	}

	[DelegateRequest(1, 1361, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeBlockchainTableClause(DMV.OraBlockchainTableClause node, TContext ctx) 
	{ 
		this.ExitNodeCompound(node, ctx); 

	}

	// OraSharingOption override delegates
	[DelegateRequest(1, 1362, VisitorRequest.Visit)]
	protected virtual void VisitSharingOption(DMV.OraSharingOption node, TContext ctx) 
	{ 
		// Sharing options are visited as compounds.
		this.VisitCompound(node, ctx); 

	}

	[DelegateRequest(1, 1362, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenSharingOption(DMV.OraSharingOption node, TContext ctx) 
	{ 
		this.BeforeChildrenCompound(node, ctx); 

	}

	[DelegateRequest(1, 1362, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenSharingOption(DMV.OraSharingOption node, TContext ctx) 
	{ 
		this.AfterChildrenCompound(node, ctx); 

	}

	[DelegateRequest(1, 1362, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeSharingOption(DMV.OraSharingOption node, TContext ctx) 
	{ 
		this.EnterNodeCompound(node, ctx); 

	}

	[DelegateRequest(1, 1362, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeSharingOption(DMV.OraSharingOption node, TContext ctx) 
	{ 
		this.ExitNodeCompound(node, ctx); 

	}

	// OraTableCompressionOption override delegates
	[DelegateRequest(1, 1363, VisitorRequest.Visit)]
	protected virtual void VisitTableCompressionOption(DMV.OraTableCompressionOption node, TContext ctx) 
	{ 
		// Table compression options take the Compound route for every phase in this group.
		this.VisitCompound(node, ctx); 

	}

	[DelegateRequest(1, 1363, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenTableCompressionOption(DMV.OraTableCompressionOption node, TContext ctx) 
	{ 
		this.BeforeChildrenCompound(node, ctx); 

	}

	[DelegateRequest(1, 1363, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenTableCompressionOption(DMV.OraTableCompressionOption node, TContext ctx) 
	{ 
		this.AfterChildrenCompound(node, ctx); 

	}

	[DelegateRequest(1, 1363, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeTableCompressionOption(DMV.OraTableCompressionOption node, TContext ctx) 
	{ 
		this.EnterNodeCompound(node, ctx); 

	}

	[DelegateRequest(1, 1363, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeTableCompressionOption(DMV.OraTableCompressionOption node, TContext ctx) 
	{ 
		this.ExitNodeCompound(node, ctx); 

	}

	// OraPhysicalPropertyOrganizationBody override delegates
	[DelegateRequest(1, 1364, VisitorRequest.Visit)]
	protected virtual void VisitPhysicalPropertyOrganizationBody(DMV.OraPhysicalPropertyOrganizationBody node, TContext ctx) 
	{ 
		// Organization bodies of physical properties are visited as compounds.
		this.VisitCompound(node, ctx); 

	}

	[DelegateRequest(1, 1364, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenPhysicalPropertyOrganizationBody(DMV.OraPhysicalPropertyOrganizationBody node, TContext ctx) 
	{ 
		this.BeforeChildrenCompound(node, ctx); 

	}

	[DelegateRequest(1, 1364, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenPhysicalPropertyOrganizationBody(DMV.OraPhysicalPropertyOrganizationBody node, TContext ctx) 
	{ 
		this.AfterChildrenCompound(node, ctx); 

	}

	[DelegateRequest(1, 1364, VisitorRequest.EnterNode)]
	protected virtual void EnterNodePhysicalPropertyOrganizationBody(DMV.OraPhysicalPropertyOrganizationBody node, TContext ctx) 
	{ 
		// Entering an organization body forwards to EnterNodeCompound. The number 1364 is shared
		// by every handler of this type in the file.
		this.EnterNodeCompound(node, ctx); 

	}

}
