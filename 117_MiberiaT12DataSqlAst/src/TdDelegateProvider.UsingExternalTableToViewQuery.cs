/*
 * Routes visitor callbacks for a block of dialect-specific syntax-tree node types to the handlers
 * of broader node categories declared elsewhere in the provider hierarchy. Each method carries a
 * DelegateRequest attribute with two numbers and one VisitorRequest phase. Its body makes exactly
 * one call to the same-phase handler of the broader category, passing the node and context through
 * unchanged. Every method here is protected virtual, so a derived provider can override a single
 * node type and phase. It can instead override a general handler to change every node type that
 * falls back to it. No state is held in this file, so any data gathered during a walk lives in
 * TContext or in the handlers called.
 */
using System.Diagnostics.CodeAnalysis;

using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
	public abstract partial class TdDelegateProvider<TContext> : SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// The TdUsingExternalTable handlers share the second attribute argument, 75, and that
		/// number rises by one for each following node type in this file. The VisitorRequest value
		/// is the only thing that differs between the handlers of one type. The node is passed
		/// without a cast, so the compiler binds the call to whichever compound-handler overload
		/// best accepts TdUsingExternalTable.
		/// </summary>
		[DelegateRequest(1, 75, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenUsingExternalTable(TdUsingExternalTable node, TContext ctx)
		{ BeforeChildrenCompound(node, ctx); } 
		
		[DelegateRequest(1, 75, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenUsingExternalTable(TdUsingExternalTable node, TContext ctx)
		{ AfterChildrenCompound(node, ctx); } 
		
		[DelegateRequest(1, 75, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeUsingExternalTable(TdUsingExternalTable node, TContext ctx)
		{ EnterNodeCompound(node, ctx); } 
		
		/// <summary>
		/// Exit is forwarded like the other phases, so an override of ExitNodeCompound also runs
		/// here unless this method is overridden in turn.
		/// </summary>
		[DelegateRequest(1, 75, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeUsingExternalTable(TdUsingExternalTable node, TContext ctx)
		{ ExitNodeCompound(node, ctx); } 
		
		/// <summary>
		/// TdUsingExternalTableOption uses number 76 and covers all five phases, each forwarding to
		/// the matching compound handler with no cast.
		/// </summary>
		[DelegateRequest(1, 76, VisitorRequest.Visit)]
		protected virtual void VisitUsingExternalTableOption(TdUsingExternalTableOption node, TContext ctx)
		{ VisitCompound(node, ctx); } 
		
		[DelegateRequest(1, 76, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenUsingExternalTableOption(TdUsingExternalTableOption node, TContext ctx)
		{ BeforeChildrenCompound(node, ctx); } 
		
		[DelegateRequest(1, 76, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenUsingExternalTableOption(TdUsingExternalTableOption node, TContext ctx)
		{ AfterChildrenCompound(node, ctx); } 
		
		[DelegateRequest(1, 76, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeUsingExternalTableOption(TdUsingExternalTableOption node, TContext ctx)
		{ EnterNodeCompound(node, ctx); } 
		
		[DelegateRequest(1, 76, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeUsingExternalTableOption(TdUsingExternalTableOption node, TContext ctx)
		{ ExitNodeCompound(node, ctx); } 
		
		/// <summary>
		/// For TdAndStatistics (77), the explicit cast to SqlCompound makes the compiler choose the
		/// handler overload that takes SqlCompound. It does so even if an overload for a type
		/// nearer to TdAndStatistics exists.
		/// </summary>
		[DelegateRequest(1, 77, VisitorRequest.Visit)]
		protected virtual void VisitAndStatistics(TdAndStatistics node, TContext ctx)
		{ VisitCompound((SqlCompound)node, ctx); } 
		
		[DelegateRequest(1, 77, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAndStatistics(TdAndStatistics node, TContext ctx)
		{ BeforeChildrenCompound((SqlCompound)node, ctx); } 
		
		[DelegateRequest(1, 77, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAndStatistics(TdAndStatistics node, TContext ctx)
		{ AfterChildrenCompound((SqlCompound)node, ctx); } 
		
		[DelegateRequest(1, 77, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAndStatistics(TdAndStatistics node, TContext ctx)
		{ EnterNodeCompound((SqlCompound)node, ctx); } 
		
		[DelegateRequest(1, 77, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAndStatistics(TdAndStatistics node, TContext ctx)
		{ ExitNodeCompound((SqlCompound)node, ctx); } 
		
		/// <summary>
		/// TdIndexDefinitionOrPartitionOption, number 78, follows the same cast-to-SqlCompound
		/// pattern in all five phases.
		/// </summary>
		[DelegateRequest(1, 78, VisitorRequest.Visit)]
		protected virtual void VisitIndexDefinitionOrPartitionOption(TdIndexDefinitionOrPartitionOption node, TContext ctx)
		{ VisitCompound((SqlCompound)node, ctx); } 
		
		[DelegateRequest(1, 78, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenIndexDefinitionOrPartitionOption(TdIndexDefinitionOrPartitionOption node, TContext ctx)
		{ BeforeChildrenCompound((SqlCompound)node, ctx); } 
		
		[DelegateRequest(1, 78, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenIndexDefinitionOrPartitionOption(TdIndexDefinitionOrPartitionOption node, TContext ctx)
		{ AfterChildrenCompound((SqlCompound)node, ctx); } 
		
		[DelegateRequest(1, 78, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeIndexDefinitionOrPartitionOption(TdIndexDefinitionOrPartitionOption node, TContext ctx)
		{ EnterNodeCompound((SqlCompound)node, ctx); } 
		
		[DelegateRequest(1, 78, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeIndexDefinitionOrPartitionOption(TdIndexDefinitionOrPartitionOption node, TContext ctx)
		{ ExitNodeCompound((SqlCompound)node, ctx); } 
		
		/// <summary>
		/// TdTableContentsSourceOption, number 79, also forwards to the compound handlers through a
		/// SqlCompound cast. Its category is compound, not the table-contents-source handlers used
		/// by the next node type.
		/// </summary>
		[DelegateRequest(1, 79, VisitorRequest.Visit)]
		protected virtual void VisitTableContentsSourceOption(TdTableContentsSourceOption node, TContext ctx)
		{ VisitCompound((SqlCompound)node, ctx); } 
		
		[DelegateRequest(1, 79, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenTableContentsSourceOption(TdTableContentsSourceOption node, TContext ctx)
		{ BeforeChildrenCompound((SqlCompound)node, ctx); } 
		
		[DelegateRequest(1, 79, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenTableContentsSourceOption(TdTableContentsSourceOption node, TContext ctx)
		{ AfterChildrenCompound((SqlCompound)node, ctx); } 
		
		[DelegateRequest(1, 79, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeTableContentsSourceOption(TdTableContentsSourceOption node, TContext ctx)
		{ EnterNodeCompound((SqlCompound)node, ctx); } 
		
		[DelegateRequest(1, 79, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeTableContentsSourceOption(TdTableContentsSourceOption node, TContext ctx)
		{ ExitNodeCompound((SqlCompound)node, ctx); } 
		
		/// <summary>
		/// TdAsTableOrViewReference (80) falls back to the TableContentsSource handlers, not the
		/// compound ones. A provider that handles table-contents sources specially therefore treats
		/// this node as one of them. The cast to SqlTableContentsSource selects that overload.
		/// </summary>
		[DelegateRequest(1, 80, VisitorRequest.Visit)]
		protected virtual void VisitAsTableOrViewReference(TdAsTableOrViewReference node, TContext ctx)
		{ VisitTableContentsSource((SqlTableContentsSource)node, ctx); } 
		
		[DelegateRequest(1, 80, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenAsTableOrViewReference(TdAsTableOrViewReference node, TContext ctx)
		{ BeforeChildrenTableContentsSource((SqlTableContentsSource)node, ctx); } 
		
		[DelegateRequest(1, 80, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenAsTableOrViewReference(TdAsTableOrViewReference node, TContext ctx)
		{ AfterChildrenTableContentsSource((SqlTableContentsSource)node, ctx); } 
		
		[DelegateRequest(1, 80, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeAsTableOrViewReference(TdAsTableOrViewReference node, TContext ctx)
		{ EnterNodeTableContentsSource((SqlTableContentsSource)node, ctx); } 
		
		[DelegateRequest(1, 80, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeAsTableOrViewReference(TdAsTableOrViewReference node, TContext ctx)
		{ ExitNodeTableContentsSource((SqlTableContentsSource)node, ctx); } 
		
		/// <summary>
		/// TdCreateTableOptionScope (81) and TdCreateTableScopeOption (83) both fall back to the
		/// CreateTableAttributes handlers. Overriding one of those handlers changes both node types
		/// in that phase, while overriding a method here separates them.
		/// </summary>
		[DelegateRequest(1, 81, VisitorRequest.Visit)]
		protected virtual void VisitCreateTableOptionScope(TdCreateTableOptionScope node, TContext ctx)
		{ VisitCreateTableAttributes(node, ctx); } 
		
		[DelegateRequest(1, 81, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCreateTableOptionScope(TdCreateTableOptionScope node, TContext ctx)
		{ BeforeChildrenCreateTableAttributes(node, ctx); } 
		
		[DelegateRequest(1, 81, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCreateTableOptionScope(TdCreateTableOptionScope node, TContext ctx)
		{ AfterChildrenCreateTableAttributes(node, ctx); } 
		
		[DelegateRequest(1, 81, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCreateTableOptionScope(TdCreateTableOptionScope node, TContext ctx)
		{ EnterNodeCreateTableAttributes(node, ctx); } 
		
		[DelegateRequest(1, 81, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCreateTableOptionScope(TdCreateTableOptionScope node, TContext ctx)
		{ ExitNodeCreateTableAttributes(node, ctx); } 
		
		/// <summary>
		/// TdCreateTableProperty, number 82, passes the node straight to the compound handlers in
		/// every phase.
		/// </summary>
		[DelegateRequest(1, 82, VisitorRequest.Visit)]
		protected virtual void VisitCreateTableProperty(TdCreateTableProperty node, TContext ctx)
		{ VisitCompound(node, ctx); } 
		
		[DelegateRequest(1, 82, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCreateTableProperty(TdCreateTableProperty node, TContext ctx)
		{ BeforeChildrenCompound(node, ctx); } 
		
		[DelegateRequest(1, 82, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCreateTableProperty(TdCreateTableProperty node, TContext ctx)
		{ AfterChildrenCompound(node, ctx); } 
		
		[DelegateRequest(1, 82, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCreateTableProperty(TdCreateTableProperty node, TContext ctx)
		{ EnterNodeCompound(node, ctx); } 
		
		[DelegateRequest(1, 82, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCreateTableProperty(TdCreateTableProperty node, TContext ctx)
		{ ExitNodeCompound(node, ctx); } 
		
		/// <summary>
		/// Same CreateTableAttributes fallback as TdCreateTableOptionScope, under number 83.
		/// </summary>
		[DelegateRequest(1, 83, VisitorRequest.Visit)]
		protected virtual void VisitCreateTableScopeOption(TdCreateTableScopeOption node, TContext ctx)
		{ VisitCreateTableAttributes(node, ctx); } 
		
		[DelegateRequest(1, 83, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCreateTableScopeOption(TdCreateTableScopeOption node, TContext ctx)
		{ BeforeChildrenCreateTableAttributes(node, ctx); } 
		
		[DelegateRequest(1, 83, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCreateTableScopeOption(TdCreateTableScopeOption node, TContext ctx)
		{ AfterChildrenCreateTableAttributes(node, ctx); } 
		
		[DelegateRequest(1, 83, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCreateTableScopeOption(TdCreateTableScopeOption node, TContext ctx)
		{ EnterNodeCreateTableAttributes(node, ctx); } 
		
		[DelegateRequest(1, 83, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCreateTableScopeOption(TdCreateTableScopeOption node, TContext ctx)
		{ ExitNodeCreateTableAttributes(node, ctx); } 
		
		/// <summary>
		/// Here the cast is what prevents unbounded recursion. VisitCreateTableStart has an
		/// overload for TdCreateTableStart and one for SqlCreateTableStart. Without the cast, the
		/// call with a TdCreateTableStart argument would resolve to this same, more specific
		/// method. It would then call itself until the stack overflows.
		/// </summary>
		[DelegateRequest(1, 84, VisitorRequest.Visit)]
		protected virtual void VisitCreateTableStart(TdCreateTableStart node, TContext ctx)
		{ VisitCreateTableStart((SqlCreateTableStart)node, ctx); } 
		
		/// <summary>
		/// Same reason as the Visit handler above: the cast steers the call to the
		/// SqlCreateTableStart overload instead of back into this method.
		/// </summary>
		[DelegateRequest(1, 84, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCreateTableStart(TdCreateTableStart node, TContext ctx)
		{ BeforeChildrenCreateTableStart((SqlCreateTableStart)node, ctx); } 
		
		[DelegateRequest(1, 84, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCreateTableStart(TdCreateTableStart node, TContext ctx)
		{ AfterChildrenCreateTableStart((SqlCreateTableStart)node, ctx); } 
		
		[DelegateRequest(1, 84, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCreateTableStart(TdCreateTableStart node, TContext ctx)
		{ EnterNodeCreateTableStart((SqlCreateTableStart)node, ctx); } 
		
		/// <summary>
		/// Removing this cast would make ExitNodeCreateTableStart call itself, as described for the
		/// Visit handler.
		/// </summary>
		[DelegateRequest(1, 84, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCreateTableStart(TdCreateTableStart node, TContext ctx)
		{ ExitNodeCreateTableStart((SqlCreateTableStart)node, ctx); } 
		
		/// <summary>
		/// TdCT, number 85, forwards each of its five phases to the compound handlers with no cast.
		/// </summary>
		[DelegateRequest(1, 85, VisitorRequest.Visit)]
		protected virtual void VisitCT(TdCT node, TContext ctx)
		{ VisitCompound(node, ctx); } 
		
		[DelegateRequest(1, 85, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCT(TdCT node, TContext ctx)
		{ BeforeChildrenCompound(node, ctx); } 
		
		[DelegateRequest(1, 85, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCT(TdCT node, TContext ctx)
		{ AfterChildrenCompound(node, ctx); } 
		
		[DelegateRequest(1, 85, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCT(TdCT node, TContext ctx)
		{ EnterNodeCompound(node, ctx); } 
		
		[DelegateRequest(1, 85, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCT(TdCT node, TContext ctx)
		{ ExitNodeCompound(node, ctx); } 
		
		/// <summary>
		/// TdGeneratedAsTimeColumn (86) falls back to the GeneratedClauseValue handlers. Code
		/// written for generated-clause values therefore also receives these nodes unless these
		/// methods are overridden.
		/// </summary>
		[DelegateRequest(1, 86, VisitorRequest.Visit)]
		protected virtual void VisitGeneratedAsTimeColumn(TdGeneratedAsTimeColumn node, TContext ctx)
		{ VisitGeneratedClauseValue(node, ctx); } 
		
		[DelegateRequest(1, 86, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenGeneratedAsTimeColumn(TdGeneratedAsTimeColumn node, TContext ctx)
		{ BeforeChildrenGeneratedClauseValue(node, ctx); } 
		
		[DelegateRequest(1, 86, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenGeneratedAsTimeColumn(TdGeneratedAsTimeColumn node, TContext ctx)
		{ AfterChildrenGeneratedClauseValue(node, ctx); } 
		
		[DelegateRequest(1, 86, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeGeneratedAsTimeColumn(TdGeneratedAsTimeColumn node, TContext ctx)
		{ EnterNodeGeneratedClauseValue(node, ctx); } 
		
		[DelegateRequest(1, 86, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeGeneratedAsTimeColumn(TdGeneratedAsTimeColumn node, TContext ctx)
		{ ExitNodeGeneratedClauseValue(node, ctx); } 
		
		/// <summary>
		/// TdMultiSet (87) and TdSet (88) share the CreateSetOption handlers. A single override
		/// there affects both node types, while overriding the per-type methods here lets a
		/// provider treat them differently.
		/// </summary>
		[DelegateRequest(1, 87, VisitorRequest.Visit)]
		protected virtual void VisitMultiSet(TdMultiSet node, TContext ctx)
		{ VisitCreateSetOption(node, ctx); } 
		
		[DelegateRequest(1, 87, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenMultiSet(TdMultiSet node, TContext ctx)
		{ BeforeChildrenCreateSetOption(node, ctx); } 
		
		[DelegateRequest(1, 87, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenMultiSet(TdMultiSet node, TContext ctx)
		{ AfterChildrenCreateSetOption(node, ctx); } 
		
		[DelegateRequest(1, 87, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeMultiSet(TdMultiSet node, TContext ctx)
		{ EnterNodeCreateSetOption(node, ctx); } 
		
		[DelegateRequest(1, 87, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeMultiSet(TdMultiSet node, TContext ctx)
		{ ExitNodeCreateSetOption(node, ctx); } 
		
		/// <summary>
		/// Mirrors the TdMultiSet group under number 88, with the same CreateSetOption targets
		/// phase for phase.
		/// </summary>
		[DelegateRequest(1, 88, VisitorRequest.Visit)]
		protected virtual void VisitSet(TdSet node, TContext ctx)
		{ VisitCreateSetOption(node, ctx); } 
		
		[DelegateRequest(1, 88, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSet(TdSet node, TContext ctx)
		{ BeforeChildrenCreateSetOption(node, ctx); } 
		
		[DelegateRequest(1, 88, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSet(TdSet node, TContext ctx)
		{ AfterChildrenCreateSetOption(node, ctx); } 
		
		[DelegateRequest(1, 88, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSet(TdSet node, TContext ctx)
		{ EnterNodeCreateSetOption(node, ctx); } 
		
		[DelegateRequest(1, 88, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSet(TdSet node, TContext ctx)
		{ ExitNodeCreateSetOption(node, ctx); } 
		
		/// <summary>
		/// TdCVStart (89) and TdReplaceViewStart (90) both forward to the ViewStart handlers, so
		/// view-start logic runs identically for both unless one is overridden here.
		/// </summary>
		[DelegateRequest(1, 89, VisitorRequest.Visit)]
		protected virtual void VisitCVStart(TdCVStart node, TContext ctx)
		{ VisitViewStart(node, ctx); } 
		
		[DelegateRequest(1, 89, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCVStart(TdCVStart node, TContext ctx)
		{ BeforeChildrenViewStart(node, ctx); } 
		
		[DelegateRequest(1, 89, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCVStart(TdCVStart node, TContext ctx)
		{ AfterChildrenViewStart(node, ctx); } 
		
		[DelegateRequest(1, 89, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCVStart(TdCVStart node, TContext ctx)
		{ EnterNodeViewStart(node, ctx); } 
		
		[DelegateRequest(1, 89, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCVStart(TdCVStart node, TContext ctx)
		{ ExitNodeViewStart(node, ctx); } 
		
		/// <summary>
		/// Same ViewStart fallback as TdCVStart, registered under number 90.
		/// </summary>
		[DelegateRequest(1, 90, VisitorRequest.Visit)]
		protected virtual void VisitReplaceViewStart(TdReplaceViewStart node, TContext ctx)
		{ VisitViewStart(node, ctx); } 
		
		[DelegateRequest(1, 90, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenReplaceViewStart(TdReplaceViewStart node, TContext ctx)
		{ BeforeChildrenViewStart(node, ctx); } 
		
		[DelegateRequest(1, 90, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenReplaceViewStart(TdReplaceViewStart node, TContext ctx)
		{ AfterChildrenViewStart(node, ctx); } 
		
		[DelegateRequest(1, 90, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeReplaceViewStart(TdReplaceViewStart node, TContext ctx)
		{ EnterNodeViewStart(node, ctx); } 
		
		[DelegateRequest(1, 90, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeReplaceViewStart(TdReplaceViewStart node, TContext ctx)
		{ ExitNodeViewStart(node, ctx); } 
		
		/// <summary>
		/// For TdViewQuery, number 91, the Visit phase goes to VisitViewQueryExpression. Any
		/// override of that handler therefore also sees view-query nodes.
		/// </summary>
		[DelegateRequest(1, 91, VisitorRequest.Visit)]
		protected virtual void VisitViewQuery(TdViewQuery node, TContext ctx)
		{ VisitViewQueryExpression(node, ctx); } 
	}
}
