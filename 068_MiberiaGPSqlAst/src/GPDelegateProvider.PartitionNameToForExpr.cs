/*
 * Registers visitor handlers for the GP syntax node types declared in this part of the class. Each
 * handler is tagged with a DelegateRequest attribute that holds a pair of numbers and the
 * VisitorRequest phase it serves. No handler does work of its own. Each passes the node and
 * context on to a shared handler: most go to the Compound family, start and values partition
 * elements go to PartitionElementBody, distribution clauses go to DistributedOptions, and
 * external-table drops go to DropTableStatement. Every method is protected virtual, so a subclass
 * can change one phase of one node type without altering the shared handler. ctx is passed through
 * untouched, so any state built during a walk lives in TContext.
 */
using System.Diagnostics.CodeAnalysis;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.Pg.Sql.Ast;

namespace Miberia.GP.Sql.Ast
{
	public abstract partial class GPDelegateProvider<TContext> : PgDelegateProvider<TContext>
	{
		#region GPPartitionName
		/// <summary>
		/// Only the AfterChildren, EnterNode and ExitNode phases are declared for GPPartitionName
		/// here. Each one passes the node to the matching Compound handler, so a partition name is
		/// processed like any other compound node. Overriding one of these three affects only
		/// partition names, while overriding the Compound handler affects every node type that
		/// forwards to it.
		/// </summary>
		[DelegateRequest(2, 68, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPartitionName(GPPartitionName node, TContext ctx) => AfterChildrenCompound(node, ctx);

		[DelegateRequest(2, 68, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePartitionName(GPPartitionName node, TContext ctx) => EnterNodeCompound(node, ctx);

		[DelegateRequest(2, 68, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePartitionName(GPPartitionName node, TContext ctx) => ExitNodeCompound(node, ctx);
		#endregion

		#region GPPartitionOrSubpartitionSpec
		/// <summary>
		/// All five phases of GPPartitionOrSubpartitionSpec share the number pair (2, 69) and
		/// differ only in the VisitorRequest value. That value is what tells the handlers apart for
		/// the same node type. Giving two methods of one node type the same phase would register
		/// them under the same key.
		/// </summary>
		[DelegateRequest(2, 69, VisitorRequest.Visit)]
		protected virtual void VisitPartitionOrSubpartitionSpec(GPPartitionOrSubpartitionSpec node, TContext ctx) => VisitCompound(node, ctx);

		[DelegateRequest(2, 69, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPartitionOrSubpartitionSpec(GPPartitionOrSubpartitionSpec node, TContext ctx) => BeforeChildrenCompound(node, ctx);

		[DelegateRequest(2, 69, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPartitionOrSubpartitionSpec(GPPartitionOrSubpartitionSpec node, TContext ctx) => AfterChildrenCompound(node, ctx);

		[DelegateRequest(2, 69, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePartitionOrSubpartitionSpec(GPPartitionOrSubpartitionSpec node, TContext ctx) => EnterNodeCompound(node, ctx);

		[DelegateRequest(2, 69, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePartitionOrSubpartitionSpec(GPPartitionOrSubpartitionSpec node, TContext ctx) => ExitNodeCompound(node, ctx);
		#endregion

		#region GPStartOrEndPartitionElement
		/// <summary>
		/// GPStartOrEndPartitionElement is sent to the generic Compound handlers, not to the
		/// PartitionElementBody family used by GPStartPartitionElement and
		/// GPValuesPartitionElement. A change made to PartitionElementBody therefore does not reach
		/// this node type.
		/// </summary>
		[DelegateRequest(2, 70, VisitorRequest.Visit)]
		protected virtual void VisitStartOrEndPartitionElement(GPStartOrEndPartitionElement node, TContext ctx) => VisitCompound(node, ctx);

		[DelegateRequest(2, 70, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenStartOrEndPartitionElement(GPStartOrEndPartitionElement node, TContext ctx) => BeforeChildrenCompound(node, ctx);

		[DelegateRequest(2, 70, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenStartOrEndPartitionElement(GPStartOrEndPartitionElement node, TContext ctx) => AfterChildrenCompound(node, ctx);

		[DelegateRequest(2, 70, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeStartOrEndPartitionElement(GPStartOrEndPartitionElement node, TContext ctx) => EnterNodeCompound(node, ctx);

		[DelegateRequest(2, 70, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeStartOrEndPartitionElement(GPStartOrEndPartitionElement node, TContext ctx) => ExitNodeCompound(node, ctx);
		#endregion

		#region GPStartPartitionElement
		/// <summary>
		/// GPStartPartitionElement is handled through the PartitionElementBody family rather than
		/// Compound. It shares that path with GPValuesPartitionElement further down, so overriding
		/// a PartitionElementBody method changes both node types at once. To change start elements
		/// alone, override the handlers in this region instead.
		/// </summary>
		[DelegateRequest(2, 71, VisitorRequest.Visit)]
		protected virtual void VisitStartPartitionElement(GPStartPartitionElement node, TContext ctx) => VisitPartitionElementBody(node, ctx);

		/// <summary>
		/// Forwards to the PartitionElementBody handler for the same phase, matching the pattern of
		/// the Visit handler above. Mixing families across phases would split one node's handling
		/// between two shared implementations.
		/// </summary>
		[DelegateRequest(2, 71, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenStartPartitionElement(GPStartPartitionElement node, TContext ctx) => BeforeChildrenPartitionElementBody(node, ctx);

		[DelegateRequest(2, 71, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenStartPartitionElement(GPStartPartitionElement node, TContext ctx) => AfterChildrenPartitionElementBody(node, ctx);

		[DelegateRequest(2, 71, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeStartPartitionElement(GPStartPartitionElement node, TContext ctx) => EnterNodePartitionElementBody(node, ctx);

		[DelegateRequest(2, 71, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeStartPartitionElement(GPStartPartitionElement node, TContext ctx) => ExitNodePartitionElementBody(node, ctx);
		#endregion

		#region GPSubpartitionBy
		/// <summary>
		/// GPSubpartitionBy takes the plain Compound route for all five phases. Any context a
		/// Compound handler records for it is the same kind it records for the other compound nodes
		/// in this file.
		/// </summary>
		[DelegateRequest(2, 72, VisitorRequest.Visit)]
		protected virtual void VisitSubpartitionBy(GPSubpartitionBy node, TContext ctx) => VisitCompound(node, ctx);

		[DelegateRequest(2, 72, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSubpartitionBy(GPSubpartitionBy node, TContext ctx) => BeforeChildrenCompound(node, ctx);

		[DelegateRequest(2, 72, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSubpartitionBy(GPSubpartitionBy node, TContext ctx) => AfterChildrenCompound(node, ctx);

		[DelegateRequest(2, 72, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSubpartitionBy(GPSubpartitionBy node, TContext ctx) => EnterNodeCompound(node, ctx);

		[DelegateRequest(2, 72, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSubpartitionBy(GPSubpartitionBy node, TContext ctx) => ExitNodeCompound(node, ctx);
		#endregion

		#region GPSubpartitionElement
		/// <summary>
		/// GPSubpartitionElement, GPSubpartitionElementBody and GPSubpartitionElements each get a
		/// separate region with their own number (73, 74 and 75), even though all three forward to
		/// Compound. A subclass can therefore tell an element, its body and the element list apart
		/// by overriding the right method.
		/// </summary>
		[DelegateRequest(2, 73, VisitorRequest.Visit)]
		protected virtual void VisitSubpartitionElement(GPSubpartitionElement node, TContext ctx) => VisitCompound(node, ctx);

		[DelegateRequest(2, 73, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSubpartitionElement(GPSubpartitionElement node, TContext ctx) => BeforeChildrenCompound(node, ctx);

		[DelegateRequest(2, 73, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSubpartitionElement(GPSubpartitionElement node, TContext ctx) => AfterChildrenCompound(node, ctx);

		[DelegateRequest(2, 73, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSubpartitionElement(GPSubpartitionElement node, TContext ctx) => EnterNodeCompound(node, ctx);

		[DelegateRequest(2, 73, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSubpartitionElement(GPSubpartitionElement node, TContext ctx) => ExitNodeCompound(node, ctx);
		#endregion

		#region GPSubpartitionElementBody
		/// <summary>
		/// The body node has its own handlers instead of reusing the element's, so each node type
		/// keeps an independent registration even though the default behaviour is the same.
		/// </summary>
		[DelegateRequest(2, 74, VisitorRequest.Visit)]
		protected virtual void VisitSubpartitionElementBody(GPSubpartitionElementBody node, TContext ctx) => VisitCompound(node, ctx);

		[DelegateRequest(2, 74, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSubpartitionElementBody(GPSubpartitionElementBody node, TContext ctx) => BeforeChildrenCompound(node, ctx);

		[DelegateRequest(2, 74, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSubpartitionElementBody(GPSubpartitionElementBody node, TContext ctx) => AfterChildrenCompound(node, ctx);

		[DelegateRequest(2, 74, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSubpartitionElementBody(GPSubpartitionElementBody node, TContext ctx) => EnterNodeCompound(node, ctx);

		[DelegateRequest(2, 74, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSubpartitionElementBody(GPSubpartitionElementBody node, TContext ctx) => ExitNodeCompound(node, ctx);
		#endregion

		#region GPSubpartitionElements
		/// <summary>
		/// Like the two regions above, this one forwards every phase to Compound. Separate
		/// overrides are possible only because the node type differs.
		/// </summary>
		[DelegateRequest(2, 75, VisitorRequest.Visit)]
		protected virtual void VisitSubpartitionElements(GPSubpartitionElements node, TContext ctx) => VisitCompound(node, ctx);

		[DelegateRequest(2, 75, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSubpartitionElements(GPSubpartitionElements node, TContext ctx) => BeforeChildrenCompound(node, ctx);

		[DelegateRequest(2, 75, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSubpartitionElements(GPSubpartitionElements node, TContext ctx) => AfterChildrenCompound(node, ctx);

		[DelegateRequest(2, 75, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSubpartitionElements(GPSubpartitionElements node, TContext ctx) => EnterNodeCompound(node, ctx);

		[DelegateRequest(2, 75, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSubpartitionElements(GPSubpartitionElements node, TContext ctx) => ExitNodeCompound(node, ctx);
		#endregion

		#region GPSubpartitionTemplate
		/// <summary>
		/// GPSubpartitionTemplate is routed through Compound for all five phases. Nothing here
		/// treats a template differently from the subpartition nodes around it.
		/// </summary>
		[DelegateRequest(2, 76, VisitorRequest.Visit)]
		protected virtual void VisitSubpartitionTemplate(GPSubpartitionTemplate node, TContext ctx) => VisitCompound(node, ctx);

		[DelegateRequest(2, 76, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSubpartitionTemplate(GPSubpartitionTemplate node, TContext ctx) => BeforeChildrenCompound(node, ctx);

		[DelegateRequest(2, 76, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSubpartitionTemplate(GPSubpartitionTemplate node, TContext ctx) => AfterChildrenCompound(node, ctx);

		[DelegateRequest(2, 76, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSubpartitionTemplate(GPSubpartitionTemplate node, TContext ctx) => EnterNodeCompound(node, ctx);

		[DelegateRequest(2, 76, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSubpartitionTemplate(GPSubpartitionTemplate node, TContext ctx) => ExitNodeCompound(node, ctx);
		#endregion

		#region GPValuesPartitionElement
		/// <summary>
		/// Shares the PartitionElementBody family with GPStartPartitionElement, so both node types
		/// get identical default handling in every phase.
		/// </summary>
		[DelegateRequest(2, 77, VisitorRequest.Visit)]
		protected virtual void VisitValuesPartitionElement(GPValuesPartitionElement node, TContext ctx) => VisitPartitionElementBody(node, ctx);

		[DelegateRequest(2, 77, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenValuesPartitionElement(GPValuesPartitionElement node, TContext ctx) => BeforeChildrenPartitionElementBody(node, ctx);

		[DelegateRequest(2, 77, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenValuesPartitionElement(GPValuesPartitionElement node, TContext ctx) => AfterChildrenPartitionElementBody(node, ctx);

		[DelegateRequest(2, 77, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeValuesPartitionElement(GPValuesPartitionElement node, TContext ctx) => EnterNodePartitionElementBody(node, ctx);

		[DelegateRequest(2, 77, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeValuesPartitionElement(GPValuesPartitionElement node, TContext ctx) => ExitNodePartitionElementBody(node, ctx);
		#endregion

		#region SqlCursorProperties
		/// <summary>
		/// The explicit base. prefix is required. Without it, C# overload resolution would pick
		/// this class's own VisitCursorProperties(GPCursorProperties, ...) as the applicable method
		/// in the most derived type, and the method would call itself until the stack overflowed.
		/// The same applies to the four phase handlers that follow.
		/// </summary>
		[DelegateRequest(2, 78, VisitorRequest.Visit)]
		protected virtual void VisitCursorProperties(GPCursorProperties node, TContext ctx) { base.VisitCursorProperties(node, ctx); }

		/// <summary>
		/// As with Visit, base. binds the call to the PgDelegateProvider overload, so GP cursor
		/// properties reuse the inherited handling for this phase.
		/// </summary>
		[DelegateRequest(2, 78, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCursorProperties(GPCursorProperties node, TContext ctx) { base.BeforeChildrenCursorProperties(node, ctx); }

		[DelegateRequest(2, 78, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCursorProperties(GPCursorProperties node, TContext ctx) { base.AfterChildrenCursorProperties(node, ctx); }

		[DelegateRequest(2, 78, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCursorProperties(GPCursorProperties node, TContext ctx) { base.EnterNodeCursorProperties(node, ctx); }

		[DelegateRequest(2, 78, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCursorProperties(GPCursorProperties node, TContext ctx) { base.ExitNodeCursorProperties(node, ctx); }
		#endregion

		#region GPParallelRetrieve
		/// <summary>
		/// GPParallelRetrieve is processed as a plain compound node in every phase, with no
		/// handling of its own here.
		/// </summary>
		[DelegateRequest(2, 79, VisitorRequest.Visit)]
		protected virtual void VisitParallelRetrieve(GPParallelRetrieve node, TContext ctx) => VisitCompound(node, ctx);

		[DelegateRequest(2, 79, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenParallelRetrieve(GPParallelRetrieve node, TContext ctx) => BeforeChildrenCompound(node, ctx);

		[DelegateRequest(2, 79, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenParallelRetrieve(GPParallelRetrieve node, TContext ctx) => AfterChildrenCompound(node, ctx);

		[DelegateRequest(2, 79, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeParallelRetrieve(GPParallelRetrieve node, TContext ctx) => EnterNodeCompound(node, ctx);

		[DelegateRequest(2, 79, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeParallelRetrieve(GPParallelRetrieve node, TContext ctx) => ExitNodeCompound(node, ctx);
		#endregion

		#region SqlDistributed
		/// <summary>
		/// This handler calls base.VisitCompound rather than VisitCompound, unlike the other
		/// regions. A base. call is non-virtual, so it always runs the PgDelegateProvider
		/// implementation. Any override of VisitCompound in this class or a subclass is skipped for
		/// GPDistributed nodes but still applies to the other Compound-routed types.
		/// </summary>
		[DelegateRequest(2, 80, VisitorRequest.Visit)]
		protected virtual void VisitDistributed(GPDistributed node, TContext ctx) { base.VisitCompound(node, ctx); }

		/// <summary>
		/// Also uses a non-virtual base. call, so overrides of BeforeChildrenCompound do not reach
		/// GPDistributed. The same holds for the three phases below.
		/// </summary>
		[DelegateRequest(2, 80, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDistributed(GPDistributed node, TContext ctx) { base.BeforeChildrenCompound(node, ctx); }

		[DelegateRequest(2, 80, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDistributed(GPDistributed node, TContext ctx) { base.AfterChildrenCompound(node, ctx); }

		[DelegateRequest(2, 80, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDistributed(GPDistributed node, TContext ctx) { base.EnterNodeCompound(node, ctx); }

		[DelegateRequest(2, 80, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDistributed(GPDistributed node, TContext ctx) { base.ExitNodeCompound(node, ctx); }
		#endregion

		#region GPDistributedBy
		/// <summary>
		/// GPDistributedBy and GPDistributedRandomlyOrReplicated both forward to the
		/// DistributedOptions family. Overriding a DistributedOptions method changes both clause
		/// forms together, while overriding a method here changes only the DISTRIBUTED BY form.
		/// </summary>
		[DelegateRequest(2, 81, VisitorRequest.Visit)]
		protected virtual void VisitDistributedBy(GPDistributedBy node, TContext ctx) => VisitDistributedOptions(node, ctx);

		[DelegateRequest(2, 81, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDistributedBy(GPDistributedBy node, TContext ctx) => BeforeChildrenDistributedOptions(node, ctx);

		[DelegateRequest(2, 81, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDistributedBy(GPDistributedBy node, TContext ctx) => AfterChildrenDistributedOptions(node, ctx);

		[DelegateRequest(2, 81, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDistributedBy(GPDistributedBy node, TContext ctx) => EnterNodeDistributedOptions(node, ctx);

		[DelegateRequest(2, 81, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDistributedBy(GPDistributedBy node, TContext ctx) => ExitNodeDistributedOptions(node, ctx);
		#endregion

		#region GPDistributedByBody
		/// <summary>
		/// GPDistributedByBody goes through Compound, not DistributedOptions. The body of a
		/// distribution clause is therefore handled apart from the clause node that holds it.
		/// </summary>
		[DelegateRequest(2, 82, VisitorRequest.Visit)]
		protected virtual void VisitDistributedByBody(GPDistributedByBody node, TContext ctx) => VisitCompound(node, ctx);

		[DelegateRequest(2, 82, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDistributedByBody(GPDistributedByBody node, TContext ctx) => BeforeChildrenCompound(node, ctx);

		[DelegateRequest(2, 82, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDistributedByBody(GPDistributedByBody node, TContext ctx) => AfterChildrenCompound(node, ctx);

		[DelegateRequest(2, 82, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDistributedByBody(GPDistributedByBody node, TContext ctx) => EnterNodeCompound(node, ctx);

		[DelegateRequest(2, 82, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDistributedByBody(GPDistributedByBody node, TContext ctx) => ExitNodeCompound(node, ctx);
		#endregion

		#region GPDistributedRandomlyOrReplicated
		/// <summary>
		/// Paired with the GPDistributedBy region: the same DistributedOptions handlers receive
		/// this node, so their code must accept either clause type.
		/// </summary>
		[DelegateRequest(2, 83, VisitorRequest.Visit)]
		protected virtual void VisitDistributedRandomlyOrReplicated(GPDistributedRandomlyOrReplicated node, TContext ctx) => VisitDistributedOptions(node, ctx);

		[DelegateRequest(2, 83, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDistributedRandomlyOrReplicated(GPDistributedRandomlyOrReplicated node, TContext ctx) => BeforeChildrenDistributedOptions(node, ctx);

		[DelegateRequest(2, 83, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDistributedRandomlyOrReplicated(GPDistributedRandomlyOrReplicated node, TContext ctx) => AfterChildrenDistributedOptions(node, ctx);

		[DelegateRequest(2, 83, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDistributedRandomlyOrReplicated(GPDistributedRandomlyOrReplicated node, TContext ctx) => EnterNodeDistributedOptions(node, ctx);

		[DelegateRequest(2, 83, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDistributedRandomlyOrReplicated(GPDistributedRandomlyOrReplicated node, TContext ctx) => ExitNodeDistributedOptions(node, ctx);
		#endregion

		#region SqlDropExternalTableStatement
		/// <summary>
		/// GP external-table drops reuse the inherited DropTableStatement handlers through base.
		/// calls. Because those calls are non-virtual, an override of VisitDropTableStatement in
		/// this class or a subclass does not apply to GPDropExternalTableStatement. Override this
		/// method to change external-table drops.
		/// </summary>
		[DelegateRequest(2, 84, VisitorRequest.Visit)]
		protected virtual void VisitDropExternalTableStatement(GPDropExternalTableStatement node, TContext ctx) { base.VisitDropTableStatement(node, ctx); }

		[DelegateRequest(2, 84, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDropExternalTableStatement(GPDropExternalTableStatement node, TContext ctx) { base.BeforeChildrenDropTableStatement(node, ctx); }

		[DelegateRequest(2, 84, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDropExternalTableStatement(GPDropExternalTableStatement node, TContext ctx) { base.AfterChildrenDropTableStatement(node, ctx); }

		/// <summary>
		/// Uses base. for the same reason as Visit. The inherited EnterNodeDropTableStatement runs
		/// regardless of later overrides of that name.
		/// </summary>
		[DelegateRequest(2, 84, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDropExternalTableStatement(GPDropExternalTableStatement node, TContext ctx) { base.EnterNodeDropTableStatement(node, ctx); }

		[DelegateRequest(2, 84, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDropExternalTableStatement(GPDropExternalTableStatement node, TContext ctx) { base.ExitNodeDropTableStatement(node, ctx); }
		#endregion

		#region SqlForExpr
		/// <summary>
		/// Only the Visit, BeforeChildren and AfterChildren phases are declared for GPForExpr here.
		/// All three forward to the Compound handlers, and number 85 is the last in this file's
		/// sequence.
		/// </summary>
		[DelegateRequest(2, 85, VisitorRequest.Visit)]
		protected virtual void VisitForExpr(GPForExpr node, TContext ctx) => VisitCompound(node, ctx);

		/// <summary>
		/// Forwards to BeforeChildrenCompound virtually, so an override of that method applies
		/// here, unlike the base.-qualified calls in the GPDistributed region.
		/// </summary>
		[DelegateRequest(2, 85, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenForExpr(GPForExpr node, TContext ctx) => BeforeChildrenCompound(node, ctx);

		[DelegateRequest(2, 85, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenForExpr(GPForExpr node, TContext ctx) => AfterChildrenCompound(node, ctx);
		#endregion
	}
}
