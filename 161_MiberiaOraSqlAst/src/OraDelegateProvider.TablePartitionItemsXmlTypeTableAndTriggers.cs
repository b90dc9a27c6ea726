/*
 * Handles Oracle-specific syntax-tree nodes for table partition items, object-identifier clauses,
 * XMLType tables and triggers by passing each visitor callback on to the handler of a more general
 * node kind. Each node type has a group of virtual handlers, one per VisitorRequest kind. Each
 * handler sends the node and the same context, unchanged, to the matching handler for table
 * partition description items, compounds, trigger events, triggered statements, create-trigger
 * starts or action times. These handlers do no other work, so a derived provider can override one
 * specific handler to treat a single node type differently. It can instead override a general
 * handler to change every node type routed to it. Any state built up during a traversal travels in
 * the context argument, since none is kept here.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast;

public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
	/// <summary>
	/// The first attribute argument is the same throughout this file. The second, 441, is shared by
	/// every handler of the indexing clause item and differs from one node type to the next. The
	/// third names the visitor request the method answers. Keep all three in step with the method
	/// body when editing, so the number and request kind still describe what the body forwards.
	/// </summary>
	[DelegateRequest(1, 441, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenTablePartitionIndexingClauseItem(OraTablePartitionIndexingClauseItem node, TContext ctx) { BeforeChildrenTablePartitionDescriptionItem(node, ctx); }
	/// <summary>
	/// The AfterChildren forwarder calls the AfterChildren form of the general handler rather than
	/// some other phase. Pairing each phase with its own counterpart keeps the general logic
	/// running at the same point of the traversal as for the base node kind.
	/// </summary>
	[DelegateRequest(1, 441, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenTablePartitionIndexingClauseItem(OraTablePartitionIndexingClauseItem node, TContext ctx) { AfterChildrenTablePartitionDescriptionItem(node, ctx); }
	/// <summary>
	/// EnterNode and ExitNode follow the same rule as the child phases. Swapping them would run
	/// setup and teardown code from the general handler in reverse order for this node type only.
	/// </summary>
	[DelegateRequest(1, 441, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeTablePartitionIndexingClauseItem(OraTablePartitionIndexingClauseItem node, TContext ctx) { EnterNodeTablePartitionDescriptionItem(node, ctx); }
	[DelegateRequest(1, 441, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeTablePartitionIndexingClauseItem(OraTablePartitionIndexingClauseItem node, TContext ctx) { ExitNodeTablePartitionDescriptionItem(node, ctx); }

	/// <summary>
	/// The inmemory clause item is passed uncast. The compiler converts it implicitly to the
	/// parameter type of the description-item handler. Because the called name differs from this
	/// method's name, the call cannot resolve back to this method.
	/// </summary>
	[DelegateRequest(1, 442, VisitorRequest.Visit)]
	protected virtual void VisitTablePartitionInmemoryClauseItem(OraTablePartitionInmemoryClauseItem node, TContext ctx) { VisitTablePartitionDescriptionItem(node, ctx); }
	[DelegateRequest(1, 442, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenTablePartitionInmemoryClauseItem(OraTablePartitionInmemoryClauseItem node, TContext ctx) { BeforeChildrenTablePartitionDescriptionItem(node, ctx); }
	[DelegateRequest(1, 442, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenTablePartitionInmemoryClauseItem(OraTablePartitionInmemoryClauseItem node, TContext ctx) { AfterChildrenTablePartitionDescriptionItem(node, ctx); }
	[DelegateRequest(1, 442, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeTablePartitionInmemoryClauseItem(OraTablePartitionInmemoryClauseItem node, TContext ctx) { EnterNodeTablePartitionDescriptionItem(node, ctx); }
	[DelegateRequest(1, 442, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeTablePartitionInmemoryClauseItem(OraTablePartitionInmemoryClauseItem node, TContext ctx) { ExitNodeTablePartitionDescriptionItem(node, ctx); }

	/// <summary>
	/// Internal/external partition items reuse the description-item handlers unchanged. Overriding
	/// only VisitTablePartitionDescriptionItem in a derived class therefore also changes what
	/// happens when this item is visited, unless this handler is overridden as well.
	/// </summary>
	[DelegateRequest(1, 443, VisitorRequest.Visit)]
	protected virtual void VisitTablePartitionInternalExternalItem(OraTablePartitionInternalExternalItem node, TContext ctx) { VisitTablePartitionDescriptionItem(node, ctx); }
	[DelegateRequest(1, 443, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenTablePartitionInternalExternalItem(OraTablePartitionInternalExternalItem node, TContext ctx) { BeforeChildrenTablePartitionDescriptionItem(node, ctx); }
	[DelegateRequest(1, 443, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenTablePartitionInternalExternalItem(OraTablePartitionInternalExternalItem node, TContext ctx) { AfterChildrenTablePartitionDescriptionItem(node, ctx); }
	[DelegateRequest(1, 443, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeTablePartitionInternalExternalItem(OraTablePartitionInternalExternalItem node, TContext ctx) { EnterNodeTablePartitionDescriptionItem(node, ctx); }
	[DelegateRequest(1, 443, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeTablePartitionInternalExternalItem(OraTablePartitionInternalExternalItem node, TContext ctx) { ExitNodeTablePartitionDescriptionItem(node, ctx); }

	/// <summary>
	/// Read-only clause items follow the same forwarding pattern as the other partition items
	/// above. The ctx object is handed through untouched, so anything the general handler stores in
	/// it is shared with every other node routed the same way.
	/// </summary>
	[DelegateRequest(1, 444, VisitorRequest.Visit)]
	protected virtual void VisitTablePartitionReadOnlyClauseItem(OraTablePartitionReadOnlyClauseItem node, TContext ctx) { VisitTablePartitionDescriptionItem(node, ctx); }
	[DelegateRequest(1, 444, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenTablePartitionReadOnlyClauseItem(OraTablePartitionReadOnlyClauseItem node, TContext ctx) { BeforeChildrenTablePartitionDescriptionItem(node, ctx); }
	[DelegateRequest(1, 444, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenTablePartitionReadOnlyClauseItem(OraTablePartitionReadOnlyClauseItem node, TContext ctx) { AfterChildrenTablePartitionDescriptionItem(node, ctx); }
	[DelegateRequest(1, 444, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeTablePartitionReadOnlyClauseItem(OraTablePartitionReadOnlyClauseItem node, TContext ctx) { EnterNodeTablePartitionDescriptionItem(node, ctx); }
	[DelegateRequest(1, 444, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeTablePartitionReadOnlyClauseItem(OraTablePartitionReadOnlyClauseItem node, TContext ctx) { ExitNodeTablePartitionDescriptionItem(node, ctx); }

	/// <summary>
	/// Segment attribute items are the last of the table partition items in this file that forward
	/// to the description-item handlers.
	/// </summary>
	[DelegateRequest(1, 445, VisitorRequest.Visit)]
	protected virtual void VisitTablePartitionSegmentAttributesItem(OraTablePartitionSegmentAttributesItem node, TContext ctx) { VisitTablePartitionDescriptionItem(node, ctx); }
	[DelegateRequest(1, 445, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenTablePartitionSegmentAttributesItem(OraTablePartitionSegmentAttributesItem node, TContext ctx) { BeforeChildrenTablePartitionDescriptionItem(node, ctx); }
	[DelegateRequest(1, 445, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenTablePartitionSegmentAttributesItem(OraTablePartitionSegmentAttributesItem node, TContext ctx) { AfterChildrenTablePartitionDescriptionItem(node, ctx); }
	[DelegateRequest(1, 445, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeTablePartitionSegmentAttributesItem(OraTablePartitionSegmentAttributesItem node, TContext ctx) { EnterNodeTablePartitionDescriptionItem(node, ctx); }
	[DelegateRequest(1, 445, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeTablePartitionSegmentAttributesItem(OraTablePartitionSegmentAttributesItem node, TContext ctx) { ExitNodeTablePartitionDescriptionItem(node, ctx); }

	/// <summary>
	/// The OID clause is routed to the compound handlers, as are the OID index clause, XMLType
	/// table, XMLType storage, each-row timing option and nested-table-of clause nodes below. A
	/// change to VisitCompound or its sibling phases in a derived provider affects all of these at
	/// once.
	/// </summary>
	[DelegateRequest(1, 446, VisitorRequest.Visit)]
	protected virtual void VisitOidClause(OraOidClause node, TContext ctx) { VisitCompound(node, ctx); }
	[DelegateRequest(1, 446, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenOidClause(OraOidClause node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
	[DelegateRequest(1, 446, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenOidClause(OraOidClause node, TContext ctx) { AfterChildrenCompound(node, ctx); }
	/// <summary>
	/// An override that handles the OID clause itself and still wants the shared compound behaviour
	/// has to call EnterNodeCompound, or this base method, explicitly. Overriding replaces the
	/// forwarding call, it does not add to it.
	/// </summary>
	[DelegateRequest(1, 446, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeOidClause(OraOidClause node, TContext ctx) { EnterNodeCompound(node, ctx); }
	[DelegateRequest(1, 446, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeOidClause(OraOidClause node, TContext ctx) { ExitNodeCompound(node, ctx); }

	/// <summary>
	/// The OID index clause uses the compound handlers just like the OID clause. Nothing here
	/// distinguishes the two, so any difference in treatment has to come from an override.
	/// </summary>
	[DelegateRequest(1, 447, VisitorRequest.Visit)]
	protected virtual void VisitOidIndexClause(OraOidIndexClause node, TContext ctx) { VisitCompound(node, ctx); }
	[DelegateRequest(1, 447, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenOidIndexClause(OraOidIndexClause node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
	[DelegateRequest(1, 447, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenOidIndexClause(OraOidIndexClause node, TContext ctx) { AfterChildrenCompound(node, ctx); }
	[DelegateRequest(1, 447, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeOidIndexClause(OraOidIndexClause node, TContext ctx) { EnterNodeCompound(node, ctx); }
	[DelegateRequest(1, 447, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeOidIndexClause(OraOidIndexClause node, TContext ctx) { ExitNodeCompound(node, ctx); }

	/// <summary>
	/// The XMLType table node falls back to compound handling.
	/// </summary>
	[DelegateRequest(1, 448, VisitorRequest.Visit)]
	protected virtual void VisitXmlTypeTable(OraXmlTypeTable node, TContext ctx) { VisitCompound(node, ctx); }
	[DelegateRequest(1, 448, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenXmlTypeTable(OraXmlTypeTable node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
	[DelegateRequest(1, 448, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenXmlTypeTable(OraXmlTypeTable node, TContext ctx) { AfterChildrenCompound(node, ctx); }
	[DelegateRequest(1, 448, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeXmlTypeTable(OraXmlTypeTable node, TContext ctx) { EnterNodeCompound(node, ctx); }
	[DelegateRequest(1, 448, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeXmlTypeTable(OraXmlTypeTable node, TContext ctx) { ExitNodeCompound(node, ctx); }

	/// <summary>
	/// The XMLType storage node is handled like the XMLType table node: each phase passes the node
	/// on to the compound phase of the same name.
	/// </summary>
	[DelegateRequest(1, 449, VisitorRequest.Visit)]
	protected virtual void VisitXmlTypeWithStorage(OraXmlTypeWithStorage node, TContext ctx) { VisitCompound(node, ctx); }
	[DelegateRequest(1, 449, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenXmlTypeWithStorage(OraXmlTypeWithStorage node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
	[DelegateRequest(1, 449, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenXmlTypeWithStorage(OraXmlTypeWithStorage node, TContext ctx) { AfterChildrenCompound(node, ctx); }
	[DelegateRequest(1, 449, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeXmlTypeWithStorage(OraXmlTypeWithStorage node, TContext ctx) { EnterNodeCompound(node, ctx); }
	[DelegateRequest(1, 449, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeXmlTypeWithStorage(OraXmlTypeWithStorage node, TContext ctx) { ExitNodeCompound(node, ctx); }

	/// <summary>
	/// The explicit cast to SqlTriggerEvent binds the call at compile time to the overload that
	/// takes that exact parameter type, even if a closer VisitTriggerEvent overload exists. The
	/// database and DDL trigger-event handlers below pass their node uncast. They therefore bind to
	/// whichever VisitTriggerEvent overload best fits their own type.
	/// </summary>
	[DelegateRequest(1, 450, VisitorRequest.Visit)]
	protected virtual void VisitAssociatesStatisticsTriggerEvent(OraAssociatesStatisticsTriggerEvent node, TContext ctx) { VisitTriggerEvent((SqlTriggerEvent)node, ctx); }
	[DelegateRequest(1, 450, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenAssociatesStatisticsTriggerEvent(OraAssociatesStatisticsTriggerEvent node, TContext ctx) { BeforeChildrenTriggerEvent((SqlTriggerEvent)node, ctx); }
	[DelegateRequest(1, 450, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenAssociatesStatisticsTriggerEvent(OraAssociatesStatisticsTriggerEvent node, TContext ctx) { AfterChildrenTriggerEvent((SqlTriggerEvent)node, ctx); }
	[DelegateRequest(1, 450, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeAssociatesStatisticsTriggerEvent(OraAssociatesStatisticsTriggerEvent node, TContext ctx) { EnterNodeTriggerEvent((SqlTriggerEvent)node, ctx); }
	[DelegateRequest(1, 450, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeAssociatesStatisticsTriggerEvent(OraAssociatesStatisticsTriggerEvent node, TContext ctx) { ExitNodeTriggerEvent((SqlTriggerEvent)node, ctx); }

	/// <summary>
	/// A compound trigger is handled as a triggered statement. The cast to SqlTriggeredStatement
	/// fixes which overload of the triggered-statement handlers is called, whatever other overloads
	/// share that name.
	/// </summary>
	[DelegateRequest(1, 451, VisitorRequest.Visit)]
	protected virtual void VisitCompoundTrigger(OraCompoundTrigger node, TContext ctx) { VisitTriggeredStatement((SqlTriggeredStatement)node, ctx); }
	[DelegateRequest(1, 451, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenCompoundTrigger(OraCompoundTrigger node, TContext ctx) { BeforeChildrenTriggeredStatement((SqlTriggeredStatement)node, ctx); }
	[DelegateRequest(1, 451, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenCompoundTrigger(OraCompoundTrigger node, TContext ctx) { AfterChildrenTriggeredStatement((SqlTriggeredStatement)node, ctx); }
	[DelegateRequest(1, 451, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeCompoundTrigger(OraCompoundTrigger node, TContext ctx) { EnterNodeTriggeredStatement((SqlTriggeredStatement)node, ctx); }
	[DelegateRequest(1, 451, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeCompoundTrigger(OraCompoundTrigger node, TContext ctx) { ExitNodeTriggeredStatement((SqlTriggeredStatement)node, ctx); }

	/// <summary>
	/// Here the called method has the same name as this one. Without the cast, a call with an
	/// OraCreateTriggerStart argument would match this overload exactly and beat the
	/// SqlCreateTriggerStart overload, which needs a conversion. The method would then call itself
	/// until the stack overflows. The cast leaves only the base overload applicable.
	/// </summary>
	[DelegateRequest(1, 452, VisitorRequest.Visit)]
	protected virtual void VisitCreateTriggerStart(OraCreateTriggerStart node, TContext ctx) { VisitCreateTriggerStart((SqlCreateTriggerStart)node, ctx); }
	/// <summary>
	/// The same cast is needed in each CreateTriggerStart phase below, for the same reason as in
	/// the Visit handler.
	/// </summary>
	[DelegateRequest(1, 452, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenCreateTriggerStart(OraCreateTriggerStart node, TContext ctx) { BeforeChildrenCreateTriggerStart((SqlCreateTriggerStart)node, ctx); }
	[DelegateRequest(1, 452, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenCreateTriggerStart(OraCreateTriggerStart node, TContext ctx) { AfterChildrenCreateTriggerStart((SqlCreateTriggerStart)node, ctx); }
	[DelegateRequest(1, 452, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeCreateTriggerStart(OraCreateTriggerStart node, TContext ctx) { EnterNodeCreateTriggerStart((SqlCreateTriggerStart)node, ctx); }
	[DelegateRequest(1, 452, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeCreateTriggerStart(OraCreateTriggerStart node, TContext ctx) { ExitNodeCreateTriggerStart((SqlCreateTriggerStart)node, ctx); }

	/// <summary>
	/// The database trigger-event node is forwarded without a cast. Adding a VisitTriggerEvent
	/// overload for a type between this node and SqlTriggerEvent would silently change which
	/// handler these calls reach.
	/// </summary>
	[DelegateRequest(1, 453, VisitorRequest.Visit)]
	protected virtual void VisitDatabaseTriggerEvent(OraDatabaseTriggerEvent node, TContext ctx) { VisitTriggerEvent(node, ctx); }
	[DelegateRequest(1, 453, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenDatabaseTriggerEvent(OraDatabaseTriggerEvent node, TContext ctx) { BeforeChildrenTriggerEvent(node, ctx); }
	[DelegateRequest(1, 453, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenDatabaseTriggerEvent(OraDatabaseTriggerEvent node, TContext ctx) { AfterChildrenTriggerEvent(node, ctx); }
	[DelegateRequest(1, 453, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeDatabaseTriggerEvent(OraDatabaseTriggerEvent node, TContext ctx) { EnterNodeTriggerEvent(node, ctx); }
	[DelegateRequest(1, 453, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeDatabaseTriggerEvent(OraDatabaseTriggerEvent node, TContext ctx) { ExitNodeTriggerEvent(node, ctx); }

	/// <summary>
	/// DDL trigger events route exactly like database trigger events. Both reach the trigger-event
	/// handlers through ordinary overload resolution on the node's declared type.
	/// </summary>
	[DelegateRequest(1, 454, VisitorRequest.Visit)]
	protected virtual void VisitDdlTriggerEvent(OraDdlTriggerEvent node, TContext ctx) { VisitTriggerEvent(node, ctx); }
	[DelegateRequest(1, 454, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenDdlTriggerEvent(OraDdlTriggerEvent node, TContext ctx) { BeforeChildrenTriggerEvent(node, ctx); }
	[DelegateRequest(1, 454, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenDdlTriggerEvent(OraDdlTriggerEvent node, TContext ctx) { AfterChildrenTriggerEvent(node, ctx); }
	[DelegateRequest(1, 454, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeDdlTriggerEvent(OraDdlTriggerEvent node, TContext ctx) { EnterNodeTriggerEvent(node, ctx); }
	[DelegateRequest(1, 454, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeDdlTriggerEvent(OraDdlTriggerEvent node, TContext ctx) { ExitNodeTriggerEvent(node, ctx); }

	/// <summary>
	/// The each-row timing option is treated as a plain compound node, not as an action time or
	/// trigger event.
	/// </summary>
	[DelegateRequest(1, 455, VisitorRequest.Visit)]
	protected virtual void VisitEachRowTimingOption(OraEachRowTimingOption node, TContext ctx) { VisitCompound(node, ctx); }
	[DelegateRequest(1, 455, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenEachRowTimingOption(OraEachRowTimingOption node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
	[DelegateRequest(1, 455, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenEachRowTimingOption(OraEachRowTimingOption node, TContext ctx) { AfterChildrenCompound(node, ctx); }
	[DelegateRequest(1, 455, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeEachRowTimingOption(OraEachRowTimingOption node, TContext ctx) { EnterNodeCompound(node, ctx); }
	[DelegateRequest(1, 455, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeEachRowTimingOption(OraEachRowTimingOption node, TContext ctx) { ExitNodeCompound(node, ctx); }

	/// <summary>
	/// The FOR action-time node is cast to SqlActionTime, so each phase binds to the action-time
	/// overload for that base type. Dropping the cast is only safe while no closer ActionTime
	/// overload for this node type exists.
	/// </summary>
	[DelegateRequest(1, 456, VisitorRequest.Visit)]
	protected virtual void VisitForActionTime(OraForActionTime node, TContext ctx) { VisitActionTime((SqlActionTime)node, ctx); }
	[DelegateRequest(1, 456, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenForActionTime(OraForActionTime node, TContext ctx) { BeforeChildrenActionTime((SqlActionTime)node, ctx); }
	[DelegateRequest(1, 456, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenForActionTime(OraForActionTime node, TContext ctx) { AfterChildrenActionTime((SqlActionTime)node, ctx); }
	[DelegateRequest(1, 456, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeForActionTime(OraForActionTime node, TContext ctx) { EnterNodeActionTime((SqlActionTime)node, ctx); }
	[DelegateRequest(1, 456, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeForActionTime(OraForActionTime node, TContext ctx) { ExitNodeActionTime((SqlActionTime)node, ctx); }

	/// <summary>
	/// The nested-table-of clause forwards its Visit and BeforeChildren phases to the compound
	/// handlers, using the same number for both.
	/// </summary>
	[DelegateRequest(1, 457, VisitorRequest.Visit)]
	protected virtual void VisitNestedTableOfClause(OraNestedTableOfClause node, TContext ctx) { VisitCompound(node, ctx); }
	[DelegateRequest(1, 457, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenNestedTableOfClause(OraNestedTableOfClause node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
}
