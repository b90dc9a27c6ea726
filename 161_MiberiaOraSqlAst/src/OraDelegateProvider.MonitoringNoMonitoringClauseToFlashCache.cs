/*
 * Sends each visitor hook of a set of Ora AST node types on to the hook for a broader node kind,
 * so shared handling sits in one place. Every method here is protected virtual and tagged with a
 * DelegateRequest attribute. The attribute holds 1, then a number that all hooks of the same node
 * type share and that differs between node types, then a VisitorRequest kind. Each body is one
 * call that passes the node and the unchanged context to the general hook of the same kind. No
 * state is kept in this part of the class; anything a traversal gathers travels in the TContext
 * argument.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
	{
		/// <summary>
		/// The enter and exit hooks for OraMaxSizeClause forward to the compound hooks. An override
		/// here that does not call base drops the compound behaviour for this node type on that
		/// event only; the other node types that use the compound hooks are not affected.
		/// </summary>
		[DelegateRequest(1, 101, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeMaxSizeClause( OraMaxSizeClause node,TContext ctx)
		{
			// The node goes in without a cast, so the compiler picks the EnterNodeCompound
			// overload from the OraMaxSizeClause static type.
			EnterNodeCompound(node, ctx);
		}
		[DelegateRequest(1, 101, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeMaxSizeClause( OraMaxSizeClause node,TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}
		/// <summary>
		/// All five OraMonitoringNoMonitoringClause hooks go to the matching clause-level hooks.
		/// Changing VisitClause or its siblings therefore also changes how this node is handled,
		/// unless these hooks are overridden.
		/// </summary>
		[DelegateRequest(1, 102, VisitorRequest.Visit)]
		protected virtual void VisitMonitoringNoMonitoringClause( OraMonitoringNoMonitoringClause node,TContext ctx)
		{
			// The cast fixes the argument's static type to OraClause for overload choice. A null
			// node passes through a reference cast unchanged, so null handling rests with
			// VisitClause.
			VisitClause((OraClause)node, ctx);
		}
		[DelegateRequest(1, 102, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenMonitoringNoMonitoringClause( OraMonitoringNoMonitoringClause node,TContext ctx)
		{
			BeforeChildrenClause((OraClause)node, ctx);
		}
		[DelegateRequest(1, 102, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenMonitoringNoMonitoringClause( OraMonitoringNoMonitoringClause node,TContext ctx)
		{
			AfterChildrenClause((OraClause)node, ctx);
		}
		[DelegateRequest(1, 102, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeMonitoringNoMonitoringClause( OraMonitoringNoMonitoringClause node,TContext ctx)
		{
			EnterNodeClause((OraClause)node, ctx);
		}
		[DelegateRequest(1, 102, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeMonitoringNoMonitoringClause( OraMonitoringNoMonitoringClause node,TContext ctx)
		{
			ExitNodeClause((OraClause)node, ctx);
		}
		/// <summary>
		/// OraRowNoRowDependenciesClause is routed the same way as the monitoring clause, to the
		/// clause-level hooks with an OraClause cast. A subclass that needs to tell the two apart
		/// must override these specific hooks, because the general clause hooks receive both.
		/// </summary>
		[DelegateRequest(1, 103, VisitorRequest.Visit)]
		protected virtual void VisitRowNoRowDependenciesClause( OraRowNoRowDependenciesClause node,TContext ctx)
		{
			// The context object is passed on as is. Anything the clause handler records in it
			// applies to this node as well.
			VisitClause((OraClause)node, ctx);
		}
		[DelegateRequest(1, 103, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenRowNoRowDependenciesClause( OraRowNoRowDependenciesClause node,TContext ctx)
		{
			BeforeChildrenClause((OraClause)node, ctx);
		}
		[DelegateRequest(1, 103, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenRowNoRowDependenciesClause( OraRowNoRowDependenciesClause node,TContext ctx)
		{
			AfterChildrenClause((OraClause)node, ctx);
		}
		[DelegateRequest(1, 103, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeRowNoRowDependenciesClause( OraRowNoRowDependenciesClause node,TContext ctx)
		{
			EnterNodeClause((OraClause)node, ctx);
		}
		[DelegateRequest(1, 103, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeRowNoRowDependenciesClause( OraRowNoRowDependenciesClause node,TContext ctx)
		{
			ExitNodeClause((OraClause)node, ctx);
		}
		/// <summary>
		/// OraSizeClause hooks all fall through to compound handling. This node therefore gets
		/// whatever a subclass does for generic compound nodes, the same as OraMaxSizeClause on
		/// enter and exit.
		/// </summary>
		[DelegateRequest(1, 104, VisitorRequest.Visit)]
		protected virtual void VisitSizeClause( OraSizeClause node,TContext ctx)
		{
			VisitCompound(node, ctx);
		}
		[DelegateRequest(1, 104, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSizeClause( OraSizeClause node,TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}
		[DelegateRequest(1, 104, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSizeClause( OraSizeClause node,TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}
		[DelegateRequest(1, 104, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSizeClause( OraSizeClause node,TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}
		[DelegateRequest(1, 104, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSizeClause( OraSizeClause node,TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}
		/// <summary>
		/// OraUsingIndexClause is handled as a plain compound node for every request kind, with no
		/// cast in the calls.
		/// </summary>
		[DelegateRequest(1, 105, VisitorRequest.Visit)]
		protected virtual void VisitUsingIndexClause( OraUsingIndexClause node,TContext ctx)
		{
			VisitCompound(node, ctx);
		}
		[DelegateRequest(1, 105, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenUsingIndexClause( OraUsingIndexClause node,TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}
		[DelegateRequest(1, 105, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenUsingIndexClause( OraUsingIndexClause node,TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}
		[DelegateRequest(1, 105, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeUsingIndexClause( OraUsingIndexClause node,TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}
		[DelegateRequest(1, 105, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeUsingIndexClause( OraUsingIndexClause node,TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}
		/// <summary>
		/// An OraUsingIndexName is handled as an OraUsingIndexElement. Overriding the element hooks
		/// covers this node type too, and anything the element hooks forward to in turn also
		/// applies here.
		/// </summary>
		[DelegateRequest(1, 106, VisitorRequest.Visit)]
		protected virtual void VisitUsingIndexName( OraUsingIndexName node,TContext ctx)
		{
			// The OraUsingIndexElement cast fixes which element-level overload is bound at compile
			// time.
			VisitUsingIndexElement((OraUsingIndexElement)node, ctx);
		}
		[DelegateRequest(1, 106, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenUsingIndexName( OraUsingIndexName node,TContext ctx)
		{
			BeforeChildrenUsingIndexElement((OraUsingIndexElement)node, ctx);
		}
		[DelegateRequest(1, 106, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenUsingIndexName( OraUsingIndexName node,TContext ctx)
		{
			AfterChildrenUsingIndexElement((OraUsingIndexElement)node, ctx);
		}
		[DelegateRequest(1, 106, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeUsingIndexName( OraUsingIndexName node,TContext ctx)
		{
			EnterNodeUsingIndexElement((OraUsingIndexElement)node, ctx);
		}
		[DelegateRequest(1, 106, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeUsingIndexName( OraUsingIndexName node,TContext ctx)
		{
			ExitNodeUsingIndexElement((OraUsingIndexElement)node, ctx);
		}
		/// <summary>
		/// OraNoParallel and OraParallel both forward to the parallel-clause hooks. One override of
		/// a ParallelClause hook therefore changes both node types, while overriding a hook here
		/// changes only the one node type.
		/// </summary>
		[DelegateRequest(1, 107, VisitorRequest.Visit)]
		protected virtual void VisitNoParallel( OraNoParallel node,TContext ctx)
		{
			// After the cast the parallel-clause hook cannot tell this node from an OraParallel by
			// static type alone. A runtime type check would be needed to tell them apart.
			VisitParallelClause((OraParallelClause)node, ctx);
		}
		[DelegateRequest(1, 107, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenNoParallel( OraNoParallel node,TContext ctx)
		{
			BeforeChildrenParallelClause((OraParallelClause)node, ctx);
		}
		[DelegateRequest(1, 107, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenNoParallel( OraNoParallel node,TContext ctx)
		{
			AfterChildrenParallelClause((OraParallelClause)node, ctx);
		}
		[DelegateRequest(1, 107, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeNoParallel( OraNoParallel node,TContext ctx)
		{
			EnterNodeParallelClause((OraParallelClause)node, ctx);
		}
		[DelegateRequest(1, 107, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeNoParallel( OraNoParallel node,TContext ctx)
		{
			ExitNodeParallelClause((OraParallelClause)node, ctx);
		}
		/// <summary>
		/// OraParallel hooks mirror the OraNoParallel ones one for one, so both reach the same
		/// general parallel-clause code.
		/// </summary>
		[DelegateRequest(1, 108, VisitorRequest.Visit)]
		protected virtual void VisitParallel( OraParallel node,TContext ctx)
		{
			VisitParallelClause((OraParallelClause)node, ctx);
		}
		[DelegateRequest(1, 108, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenParallel( OraParallel node,TContext ctx)
		{
			BeforeChildrenParallelClause((OraParallelClause)node, ctx);
		}
		[DelegateRequest(1, 108, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenParallel( OraParallel node,TContext ctx)
		{
			AfterChildrenParallelClause((OraParallelClause)node, ctx);
		}
		[DelegateRequest(1, 108, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeParallel( OraParallel node,TContext ctx)
		{
			EnterNodeParallelClause((OraParallelClause)node, ctx);
		}
		[DelegateRequest(1, 108, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeParallel( OraParallel node,TContext ctx)
		{
			ExitNodeParallelClause((OraParallelClause)node, ctx);
		}
		/// <summary>
		/// An individual OraParallelOptionItem is handled as a generic compound node.
		/// </summary>
		[DelegateRequest(1, 109, VisitorRequest.Visit)]
		protected virtual void VisitParallelOptionItem( OraParallelOptionItem node,TContext ctx)
		{
			VisitCompound(node, ctx);
		}
		[DelegateRequest(1, 109, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenParallelOptionItem( OraParallelOptionItem node,TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}
		[DelegateRequest(1, 109, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenParallelOptionItem( OraParallelOptionItem node,TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}
		[DelegateRequest(1, 109, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeParallelOptionItem( OraParallelOptionItem node,TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}
		[DelegateRequest(1, 109, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeParallelOptionItem( OraParallelOptionItem node,TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}
		/// <summary>
		/// The OraParallelOptions container also uses the compound hooks. The container and the
		/// items inside it therefore run the same compound code on each request kind, and ctx is
		/// the only way to tell them apart there.
		/// </summary>
		[DelegateRequest(1, 110, VisitorRequest.Visit)]
		protected virtual void VisitParallelOptions( OraParallelOptions node,TContext ctx)
		{
			VisitCompound(node, ctx);
		}
		[DelegateRequest(1, 110, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenParallelOptions( OraParallelOptions node,TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}
		[DelegateRequest(1, 110, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenParallelOptions( OraParallelOptions node,TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}
		[DelegateRequest(1, 110, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeParallelOptions( OraParallelOptions node,TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}
		[DelegateRequest(1, 110, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeParallelOptions( OraParallelOptions node,TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}
		/// <summary>
		/// OraOnDelete uses the compound hooks for all five request kinds.
		/// </summary>
		[DelegateRequest(1, 111, VisitorRequest.Visit)]
		protected virtual void VisitOnDelete( OraOnDelete node,TContext ctx)
		{
			VisitCompound(node, ctx);
		}
		[DelegateRequest(1, 111, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenOnDelete( OraOnDelete node,TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}
		[DelegateRequest(1, 111, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenOnDelete( OraOnDelete node,TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}
		[DelegateRequest(1, 111, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeOnDelete( OraOnDelete node,TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}
		[DelegateRequest(1, 111, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeOnDelete( OraOnDelete node,TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}
		/// <summary>
		/// OraReferencesClause is routed to the SqlReferencesSpecification hooks from the AnsiSql
		/// AST namespace. Ora references clauses therefore get the generic references handling by
		/// default.
		/// </summary>
		[DelegateRequest(1, 112, VisitorRequest.Visit)]
		protected virtual void VisitReferencesClause( OraReferencesClause node,TContext ctx)
		{
			// The cast to SqlReferencesSpecification selects the ANSI-level handler. Overriding
			// that handler affects this Ora node type as well as any other references
			// specifications that reach it.
			VisitReferencesSpecification((SqlReferencesSpecification)node, ctx);
		}
		[DelegateRequest(1, 112, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenReferencesClause( OraReferencesClause node,TContext ctx)
		{
			BeforeChildrenReferencesSpecification((SqlReferencesSpecification)node, ctx);
		}
		[DelegateRequest(1, 112, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenReferencesClause( OraReferencesClause node,TContext ctx)
		{
			AfterChildrenReferencesSpecification((SqlReferencesSpecification)node, ctx);
		}
		[DelegateRequest(1, 112, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeReferencesClause( OraReferencesClause node,TContext ctx)
		{
			EnterNodeReferencesSpecification((SqlReferencesSpecification)node, ctx);
		}
		[DelegateRequest(1, 112, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeReferencesClause( OraReferencesClause node,TContext ctx)
		{
			ExitNodeReferencesSpecification((SqlReferencesSpecification)node, ctx);
		}
		/// <summary>
		/// OraSetNull is treated as a generic compound node for every request kind.
		/// </summary>
		[DelegateRequest(1, 113, VisitorRequest.Visit)]
		protected virtual void VisitSetNull( OraSetNull node,TContext ctx)
		{
			VisitCompound(node, ctx);
		}
		[DelegateRequest(1, 113, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSetNull( OraSetNull node,TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}
		[DelegateRequest(1, 113, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSetNull( OraSetNull node,TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}
		[DelegateRequest(1, 113, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSetNull( OraSetNull node,TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}
		[DelegateRequest(1, 113, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSetNull( OraSetNull node,TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}
		/// <summary>
		/// OraPhysicalAttributeWithType forwards to the physical-attributes-item hooks. It is
		/// passed without a cast, so overload choice follows the node's own static type.
		/// </summary>
		[DelegateRequest(1, 114, VisitorRequest.Visit)]
		protected virtual void VisitPhysicalAttributeWithType( OraPhysicalAttributeWithType node,TContext ctx)
		{
			VisitPhysicalAttributesItem(node, ctx);
		}
		[DelegateRequest(1, 114, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenPhysicalAttributeWithType( OraPhysicalAttributeWithType node,TContext ctx)
		{
			BeforeChildrenPhysicalAttributesItem(node, ctx);
		}
		[DelegateRequest(1, 114, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenPhysicalAttributeWithType( OraPhysicalAttributeWithType node,TContext ctx)
		{
			AfterChildrenPhysicalAttributesItem(node, ctx);
		}
		[DelegateRequest(1, 114, VisitorRequest.EnterNode)]
		protected virtual void EnterNodePhysicalAttributeWithType( OraPhysicalAttributeWithType node,TContext ctx)
		{
			EnterNodePhysicalAttributesItem(node, ctx);
		}
		[DelegateRequest(1, 114, VisitorRequest.ExitNode)]
		protected virtual void ExitNodePhysicalAttributeWithType( OraPhysicalAttributeWithType node,TContext ctx)
		{
			ExitNodePhysicalAttributesItem(node, ctx);
		}
		/// <summary>
		/// OraSegmentAttributesClause goes to the clause-level hooks without an explicit cast,
		/// unlike the monitoring and row-dependencies clauses above. The call binds to whichever
		/// VisitClause overload best fits OraSegmentAttributesClause.
		/// </summary>
		[DelegateRequest(1, 115, VisitorRequest.Visit)]
		protected virtual void VisitSegmentAttributesClause( OraSegmentAttributesClause node,TContext ctx)
		{
			VisitClause(node, ctx);
		}
		[DelegateRequest(1, 115, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSegmentAttributesClause( OraSegmentAttributesClause node,TContext ctx)
		{
			BeforeChildrenClause(node, ctx);
		}
		[DelegateRequest(1, 115, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSegmentAttributesClause( OraSegmentAttributesClause node,TContext ctx)
		{
			AfterChildrenClause(node, ctx);
		}
		[DelegateRequest(1, 115, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSegmentAttributesClause( OraSegmentAttributesClause node,TContext ctx)
		{
			EnterNodeClause(node, ctx);
		}
		[DelegateRequest(1, 115, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSegmentAttributesClause( OraSegmentAttributesClause node,TContext ctx)
		{
			ExitNodeClause(node, ctx);
		}
		/// <summary>
		/// OraTablespaceClause is handled as a segment attribute item. Hooks overridden at the
		/// segment-item level apply to tablespace clauses unless the hooks here are overridden too.
		/// </summary>
		[DelegateRequest(1, 116, VisitorRequest.Visit)]
		protected virtual void VisitTablespaceClause( OraTablespaceClause node,TContext ctx)
		{
			VisitSegmentAttributeItem(node, ctx);
		}
		[DelegateRequest(1, 116, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenTablespaceClause( OraTablespaceClause node,TContext ctx)
		{
			BeforeChildrenSegmentAttributeItem(node, ctx);
		}
		[DelegateRequest(1, 116, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenTablespaceClause( OraTablespaceClause node,TContext ctx)
		{
			AfterChildrenSegmentAttributeItem(node, ctx);
		}
		[DelegateRequest(1, 116, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeTablespaceClause( OraTablespaceClause node,TContext ctx)
		{
			EnterNodeSegmentAttributeItem(node, ctx);
		}
		[DelegateRequest(1, 116, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeTablespaceClause( OraTablespaceClause node,TContext ctx)
		{
			ExitNodeSegmentAttributeItem(node, ctx);
		}
		/// <summary>
		/// OraBufferPool is one of four node types here, with OraCellFlashCache, OraEncrypt and
		/// OraFlashCache, whose hooks all forward to the storage-clause-item hooks. Overriding a
		/// StorageClauseItem hook changes all four at once.
		/// </summary>
		[DelegateRequest(1, 117, VisitorRequest.Visit)]
		protected virtual void VisitBufferPool( OraBufferPool node,TContext ctx)
		{
			// The OraStorageClauseItem cast sets the static type used to choose the storage-item
			// overload. The node object and ctx are passed on unchanged.
			VisitStorageClauseItem((OraStorageClauseItem)node, ctx);
		}
		[DelegateRequest(1, 117, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenBufferPool( OraBufferPool node,TContext ctx)
		{
			BeforeChildrenStorageClauseItem((OraStorageClauseItem)node, ctx);
		}
		[DelegateRequest(1, 117, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenBufferPool( OraBufferPool node,TContext ctx)
		{
			AfterChildrenStorageClauseItem((OraStorageClauseItem)node, ctx);
		}
		[DelegateRequest(1, 117, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeBufferPool( OraBufferPool node,TContext ctx)
		{
			EnterNodeStorageClauseItem((OraStorageClauseItem)node, ctx);
		}
		[DelegateRequest(1, 117, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeBufferPool( OraBufferPool node,TContext ctx)
		{
			ExitNodeStorageClauseItem((OraStorageClauseItem)node, ctx);
		}
		/// <summary>
		/// OraCellFlashCache hooks match OraBufferPool's one for one. A storage-item handler that
		/// must react to this node type alone has to check the runtime type.
		/// </summary>
		[DelegateRequest(1, 118, VisitorRequest.Visit)]
		protected virtual void VisitCellFlashCache( OraCellFlashCache node,TContext ctx)
		{
			VisitStorageClauseItem((OraStorageClauseItem)node, ctx);
		}
		[DelegateRequest(1, 118, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCellFlashCache( OraCellFlashCache node,TContext ctx)
		{
			BeforeChildrenStorageClauseItem((OraStorageClauseItem)node, ctx);
		}
		[DelegateRequest(1, 118, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCellFlashCache( OraCellFlashCache node,TContext ctx)
		{
			AfterChildrenStorageClauseItem((OraStorageClauseItem)node, ctx);
		}
		[DelegateRequest(1, 118, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCellFlashCache( OraCellFlashCache node,TContext ctx)
		{
			EnterNodeStorageClauseItem((OraStorageClauseItem)node, ctx);
		}
		[DelegateRequest(1, 118, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCellFlashCache( OraCellFlashCache node,TContext ctx)
		{
			ExitNodeStorageClauseItem((OraStorageClauseItem)node, ctx);
		}
		/// <summary>
		/// OraEncrypt is routed to the same storage-item hooks as the buffer pool and flash cache
		/// nodes, so by default it gets no handling of its own.
		/// </summary>
		[DelegateRequest(1, 119, VisitorRequest.Visit)]
		protected virtual void VisitEncrypt( OraEncrypt node,TContext ctx)
		{
			VisitStorageClauseItem((OraStorageClauseItem)node, ctx);
		}
		[DelegateRequest(1, 119, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenEncrypt( OraEncrypt node,TContext ctx)
		{
			BeforeChildrenStorageClauseItem((OraStorageClauseItem)node, ctx);
		}
		[DelegateRequest(1, 119, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenEncrypt( OraEncrypt node,TContext ctx)
		{
			AfterChildrenStorageClauseItem((OraStorageClauseItem)node, ctx);
		}
		[DelegateRequest(1, 119, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeEncrypt( OraEncrypt node,TContext ctx)
		{
			EnterNodeStorageClauseItem((OraStorageClauseItem)node, ctx);
		}
		[DelegateRequest(1, 119, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeEncrypt( OraEncrypt node,TContext ctx)
		{
			ExitNodeStorageClauseItem((OraStorageClauseItem)node, ctx);
		}
		/// <summary>
		/// The visit hook for OraFlashCache forwards to VisitStorageClauseItem, like the other
		/// three storage-item node types in this part of the class.
		/// </summary>
		[DelegateRequest(1, 120, VisitorRequest.Visit)]
		protected virtual void VisitFlashCache( OraFlashCache node,TContext ctx)
		{
			// Overriding VisitFlashCache without calling base skips VisitStorageClauseItem for
			// this node type only.
			VisitStorageClauseItem((OraStorageClauseItem)node, ctx);
		}
	}
}
