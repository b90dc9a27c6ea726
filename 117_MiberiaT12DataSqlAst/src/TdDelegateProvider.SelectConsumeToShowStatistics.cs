/*
 * Routes each traversal stage for a set of Td AST node types to the handler of the more general
 * node kind it is treated as. Each node type gets a region of handlers, one per VisitorRequest
 * stage, tagged with DelegateRequest and forwarding the same node and context unchanged. Compound,
 * Keyword, SetQuantifier, Name, DataDefinitionLanguage, ColumnsPartitioning, HelpStatisticsBase
 * and ShowStatisticsBase are the general kinds that receive the calls. The methods hold no state
 * of their own. Because each one is protected virtual, a derived provider can change one stage of
 * one node type without affecting the others.
 */
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;

namespace Miberia.T12Data.Sql.Ast
{
	public abstract partial class TdDelegateProvider<TContext> : SqlDelegateProvider<TContext>
	{
		#region TdSelectConsume
		/// <summary>
		/// TdSelectConsume has only this ExitNode handler in its region, not the full set of five
		/// stages that the other node types below get.
		/// </summary>
		[DelegateRequest(1, 676, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSelectConsume(TdSelectConsume node, TContext ctx)
		{
			// The explicit cast makes the call bind to the ExitNodeSelect overload that takes
			// SqlSelect, so this node finishes with the select's exit handling.
			this.ExitNodeSelect((SqlSelect)node, ctx);
		}
		#endregion
		#region TdServerCharacterSet
		/// <summary>
		/// The five TdServerCharacterSet handlers share the same second attribute argument and
		/// differ only in the VisitorRequest value. Each forwards to the matching Compound handler.
		/// A derived provider that overrides a Compound method therefore changes this node as well,
		/// unless it also overrides the node-specific method here.
		/// </summary>
		[DelegateRequest(1, 677, VisitorRequest.Visit)]
		protected virtual void VisitServerCharacterSet(TdServerCharacterSet node, TContext ctx)
		{
			// An override of this method that does not call VisitCompound loses the generic
			// compound Visit behavior for TdServerCharacterSet only. Other compound nodes keep it.
			this.VisitCompound(node, ctx);
		}

		/// <summary>
		/// The stage named in the attribute, in the method name and in the forwarded call agree in
		/// every handler of this file. Keep all three in step when editing one of them.
		/// </summary>
		[DelegateRequest(1, 677, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenServerCharacterSet(TdServerCharacterSet node, TContext ctx)
		{
			this.BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 677, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenServerCharacterSet(TdServerCharacterSet node, TContext ctx)
		{
			this.AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 677, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeServerCharacterSet(TdServerCharacterSet node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(1, 677, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeServerCharacterSet(TdServerCharacterSet node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);
		}
		#endregion
		#region TdServerCharacterSetKeyword
		/// <summary>
		/// A TdServerCharacterSetKeyword is handled at every stage exactly like any other keyword
		/// node, through the Keyword handlers.
		/// </summary>
		[DelegateRequest(1, 868, VisitorRequest.Visit)]
		protected virtual void VisitServerCharacterSetKeyword(TdServerCharacterSetKeyword node, TContext ctx)
		{
			this.VisitKeyword(node, ctx);
		}

		[DelegateRequest(1, 868, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenServerCharacterSetKeyword(TdServerCharacterSetKeyword node, TContext ctx)
		{
			this.BeforeChildrenKeyword(node, ctx);
		}

		[DelegateRequest(1, 868, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenServerCharacterSetKeyword(TdServerCharacterSetKeyword node, TContext ctx)
		{
			this.AfterChildrenKeyword(node, ctx);
		}

		[DelegateRequest(1, 868, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeServerCharacterSetKeyword(TdServerCharacterSetKeyword node, TContext ctx)
		{
			this.EnterNodeKeyword(node, ctx);
		}

		[DelegateRequest(1, 868, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeServerCharacterSetKeyword(TdServerCharacterSetKeyword node, TContext ctx)
		{
			this.ExitNodeKeyword(node, ctx);
		}
		#endregion
		#region TdSetQuantifierUnique
		/// <summary>
		/// TdSetQuantifierUnique follows the generic set-quantifier handlers at all five stages.
		/// Any treatment specific to it must come from overriding these methods.
		/// </summary>
		[DelegateRequest(1, 678, VisitorRequest.Visit)]
		protected virtual void VisitSetQuantifierUnique(TdSetQuantifierUnique node, TContext ctx)
		{
			this.VisitSetQuantifier(node, ctx);
		}

		[DelegateRequest(1, 678, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSetQuantifierUnique(TdSetQuantifierUnique node, TContext ctx)
		{
			this.BeforeChildrenSetQuantifier(node, ctx);
		}

		[DelegateRequest(1, 678, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSetQuantifierUnique(TdSetQuantifierUnique node, TContext ctx)
		{
			this.AfterChildrenSetQuantifier(node, ctx);
		}

		[DelegateRequest(1, 678, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSetQuantifierUnique(TdSetQuantifierUnique node, TContext ctx)
		{
			this.EnterNodeSetQuantifier(node, ctx);
		}

		[DelegateRequest(1, 678, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSetQuantifierUnique(TdSetQuantifierUnique node, TContext ctx)
		{
			this.ExitNodeSetQuantifier(node, ctx);
		}
		#endregion
		#region TdSetVariablesDotName
		/// <summary>
		/// TdSetVariablesDotName is passed to the Name handlers, so it reaches every stage as an
		/// ordinary name node.
		/// </summary>
		[DelegateRequest(1, 679, VisitorRequest.Visit)]
		protected virtual void VisitSetVariablesDotName(TdSetVariablesDotName node, TContext ctx)
		{
			this.VisitName(node, ctx);
		}

		[DelegateRequest(1, 679, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSetVariablesDotName(TdSetVariablesDotName node, TContext ctx)
		{
			this.BeforeChildrenName(node, ctx);
		}

		[DelegateRequest(1, 679, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSetVariablesDotName(TdSetVariablesDotName node, TContext ctx)
		{
			this.AfterChildrenName(node, ctx);
		}

		[DelegateRequest(1, 679, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSetVariablesDotName(TdSetVariablesDotName node, TContext ctx)
		{
			this.EnterNodeName(node, ctx);
		}

		[DelegateRequest(1, 679, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSetVariablesDotName(TdSetVariablesDotName node, TContext ctx)
		{
			this.ExitNodeName(node, ctx);
		}
		#endregion
		#region TdShowMap
		/// <summary>
		/// TdShowMap is routed to the DataDefinitionLanguage handlers at every stage. The same
		/// holds for TdShowStatement, TdShowTable, TdDropStatistics and TdDropStatisticsIndexAtEnd
		/// below.
		/// </summary>
		[DelegateRequest(1, 680, VisitorRequest.Visit)]
		protected virtual void VisitShowMap(TdShowMap node, TContext ctx)
		{
			this.VisitDataDefinitionLanguage(node, ctx);
		}

		[DelegateRequest(1, 680, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenShowMap(TdShowMap node, TContext ctx)
		{
			this.BeforeChildrenDataDefinitionLanguage(node, ctx);
		}

		[DelegateRequest(1, 680, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenShowMap(TdShowMap node, TContext ctx)
		{
			this.AfterChildrenDataDefinitionLanguage(node, ctx);
		}

		/// <summary>
		/// Enter, BeforeChildren, AfterChildren and Exit each forward to their own
		/// DataDefinitionLanguage counterpart. Overriding one stage leaves the other four on the
		/// shared behavior.
		/// </summary>
		[DelegateRequest(1, 680, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeShowMap(TdShowMap node, TContext ctx)
		{
			this.EnterNodeDataDefinitionLanguage(node, ctx);
		}

		[DelegateRequest(1, 680, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeShowMap(TdShowMap node, TContext ctx)
		{
			this.ExitNodeDataDefinitionLanguage(node, ctx);
		}
		#endregion
		#region TdShowStatement
		/// <summary>
		/// TdShowStatement shares the DataDefinitionLanguage handlers with TdShowMap, so without an
		/// override the two are processed identically.
		/// </summary>
		[DelegateRequest(1, 681, VisitorRequest.Visit)]
		protected virtual void VisitShowStatement(TdShowStatement node, TContext ctx)
		{
			this.VisitDataDefinitionLanguage(node, ctx);
		}

		[DelegateRequest(1, 681, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenShowStatement(TdShowStatement node, TContext ctx)
		{
			this.BeforeChildrenDataDefinitionLanguage(node, ctx);
		}

		[DelegateRequest(1, 681, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenShowStatement(TdShowStatement node, TContext ctx)
		{
			this.AfterChildrenDataDefinitionLanguage(node, ctx);
		}

		[DelegateRequest(1, 681, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeShowStatement(TdShowStatement node, TContext ctx)
		{
			this.EnterNodeDataDefinitionLanguage(node, ctx);
		}

		[DelegateRequest(1, 681, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeShowStatement(TdShowStatement node, TContext ctx)
		{
			this.ExitNodeDataDefinitionLanguage(node, ctx);
		}
		#endregion
		#region TdShowTable
		/// <summary>
		/// TdShowTable is likewise sent to the DataDefinitionLanguage handlers at each stage.
		/// </summary>
		[DelegateRequest(1, 682, VisitorRequest.Visit)]
		protected virtual void VisitShowTable(TdShowTable node, TContext ctx)
		{
			this.VisitDataDefinitionLanguage(node, ctx);
		}

		[DelegateRequest(1, 682, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenShowTable(TdShowTable node, TContext ctx)
		{
			this.BeforeChildrenDataDefinitionLanguage(node, ctx);
		}

		[DelegateRequest(1, 682, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenShowTable(TdShowTable node, TContext ctx)
		{
			this.AfterChildrenDataDefinitionLanguage(node, ctx);
		}

		[DelegateRequest(1, 682, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeShowTable(TdShowTable node, TContext ctx)
		{
			this.EnterNodeDataDefinitionLanguage(node, ctx);
		}

		[DelegateRequest(1, 682, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeShowTable(TdShowTable node, TContext ctx)
		{
			this.ExitNodeDataDefinitionLanguage(node, ctx);
		}
		#endregion
		#region TdSingleColumnPartitioning
		/// <summary>
		/// TdSingleColumnPartitioning goes through the ColumnsPartitioning handlers at every stage,
		/// with no separate handling for its single column.
		/// </summary>
		[DelegateRequest(1, 683, VisitorRequest.Visit)]
		protected virtual void VisitSingleColumnPartitioning(TdSingleColumnPartitioning node, TContext ctx)
		{
			this.VisitColumnsPartitioning(node, ctx);
		}

		[DelegateRequest(1, 683, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSingleColumnPartitioning(TdSingleColumnPartitioning node, TContext ctx)
		{
			this.BeforeChildrenColumnsPartitioning(node, ctx);
		}

		[DelegateRequest(1, 683, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSingleColumnPartitioning(TdSingleColumnPartitioning node, TContext ctx)
		{
			this.AfterChildrenColumnsPartitioning(node, ctx);
		}

		[DelegateRequest(1, 683, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSingleColumnPartitioning(TdSingleColumnPartitioning node, TContext ctx)
		{
			this.EnterNodeColumnsPartitioning(node, ctx);
		}

		[DelegateRequest(1, 683, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSingleColumnPartitioning(TdSingleColumnPartitioning node, TContext ctx)
		{
			this.ExitNodeColumnsPartitioning(node, ctx);
		}
		#endregion
		#region TdSizeAssign
		/// <summary>
		/// TdSizeAssign is processed as a generic compound, in the same way as
		/// TdServerCharacterSet, TdForQuery and TdSampleId.
		/// </summary>
		[DelegateRequest(1, 684, VisitorRequest.Visit)]
		protected virtual void VisitSizeAssign(TdSizeAssign node, TContext ctx)
		{
			this.VisitCompound(node, ctx);
		}

		[DelegateRequest(1, 684, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSizeAssign(TdSizeAssign node, TContext ctx)
		{
			this.BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 684, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSizeAssign(TdSizeAssign node, TContext ctx)
		{
			this.AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 684, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSizeAssign(TdSizeAssign node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(1, 684, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSizeAssign(TdSizeAssign node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);
		}
		#endregion
		#region TdDropStatistics
		/// <summary>
		/// TdDropStatistics is routed to DataDefinitionLanguage. Code that reacts to DDL nodes in
		/// general will see it there, not as a distinct statistics statement.
		/// </summary>
		[DelegateRequest(1, 685, VisitorRequest.Visit)]
		protected virtual void VisitDropStatistics(TdDropStatistics node, TContext ctx)
		{
			this.VisitDataDefinitionLanguage(node, ctx);
		}

		[DelegateRequest(1, 685, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDropStatistics(TdDropStatistics node, TContext ctx)
		{
			this.BeforeChildrenDataDefinitionLanguage(node, ctx);
		}

		[DelegateRequest(1, 685, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDropStatistics(TdDropStatistics node, TContext ctx)
		{
			this.AfterChildrenDataDefinitionLanguage(node, ctx);
		}

		[DelegateRequest(1, 685, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDropStatistics(TdDropStatistics node, TContext ctx)
		{
			this.EnterNodeDataDefinitionLanguage(node, ctx);
		}

		[DelegateRequest(1, 685, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDropStatistics(TdDropStatistics node, TContext ctx)
		{
			this.ExitNodeDataDefinitionLanguage(node, ctx);
		}
		#endregion
		#region TdDropStatisticsIndexAtEnd
		/// <summary>
		/// TdDropStatisticsIndexAtEnd uses the very same DataDefinitionLanguage calls as
		/// TdDropStatistics. Telling the two apart requires overriding the methods in one of the
		/// two regions.
		/// </summary>
		[DelegateRequest(1, 686, VisitorRequest.Visit)]
		protected virtual void VisitDropStatisticsIndexAtEnd(TdDropStatisticsIndexAtEnd node, TContext ctx)
		{
			this.VisitDataDefinitionLanguage(node, ctx);
		}

		[DelegateRequest(1, 686, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDropStatisticsIndexAtEnd(TdDropStatisticsIndexAtEnd node, TContext ctx)
		{
			this.BeforeChildrenDataDefinitionLanguage(node, ctx);
		}

		[DelegateRequest(1, 686, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDropStatisticsIndexAtEnd(TdDropStatisticsIndexAtEnd node, TContext ctx)
		{
			this.AfterChildrenDataDefinitionLanguage(node, ctx);
		}

		[DelegateRequest(1, 686, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDropStatisticsIndexAtEnd(TdDropStatisticsIndexAtEnd node, TContext ctx)
		{
			this.EnterNodeDataDefinitionLanguage(node, ctx);
		}

		[DelegateRequest(1, 686, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDropStatisticsIndexAtEnd(TdDropStatisticsIndexAtEnd node, TContext ctx)
		{
			this.ExitNodeDataDefinitionLanguage(node, ctx);
		}
		#endregion
		#region TdForQuery
		/// <summary>
		/// TdForQuery forwards each stage to the matching Compound handler.
		/// </summary>
		[DelegateRequest(1, 687, VisitorRequest.Visit)]
		protected virtual void VisitForQuery(TdForQuery node, TContext ctx)
		{
			this.VisitCompound(node, ctx);
		}

		[DelegateRequest(1, 687, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenForQuery(TdForQuery node, TContext ctx)
		{
			this.BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 687, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenForQuery(TdForQuery node, TContext ctx)
		{
			this.AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 687, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeForQuery(TdForQuery node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(1, 687, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeForQuery(TdForQuery node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);
		}
		#endregion
		#region TdHelpStatistics
		/// <summary>
		/// TdHelpStatistics and TdHelpStatisticsQcd both forward to the HelpStatisticsBase
		/// handlers. Changing a HelpStatisticsBase method affects both node types.
		/// </summary>
		[DelegateRequest(1, 688, VisitorRequest.Visit)]
		protected virtual void VisitHelpStatistics(TdHelpStatistics node, TContext ctx)
		{
			this.VisitHelpStatisticsBase(node, ctx);
		}

		[DelegateRequest(1, 688, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenHelpStatistics(TdHelpStatistics node, TContext ctx)
		{
			this.BeforeChildrenHelpStatisticsBase(node, ctx);
		}

		[DelegateRequest(1, 688, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenHelpStatistics(TdHelpStatistics node, TContext ctx)
		{
			this.AfterChildrenHelpStatisticsBase(node, ctx);
		}

		[DelegateRequest(1, 688, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeHelpStatistics(TdHelpStatistics node, TContext ctx)
		{
			this.EnterNodeHelpStatisticsBase(node, ctx);
		}

		[DelegateRequest(1, 688, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeHelpStatistics(TdHelpStatistics node, TContext ctx)
		{
			this.ExitNodeHelpStatisticsBase(node, ctx);
		}
		#endregion
		#region TdHelpStatisticsQcd
		/// <summary>
		/// TdHelpStatisticsQcd has the same five forwards as TdHelpStatistics. It gets its own
		/// distinct behavior only if one of these methods is overridden.
		/// </summary>
		[DelegateRequest(1, 689, VisitorRequest.Visit)]
		protected virtual void VisitHelpStatisticsQcd(TdHelpStatisticsQcd node, TContext ctx)
		{
			this.VisitHelpStatisticsBase(node, ctx);
		}

		[DelegateRequest(1, 689, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenHelpStatisticsQcd(TdHelpStatisticsQcd node, TContext ctx)
		{
			this.BeforeChildrenHelpStatisticsBase(node, ctx);
		}

		[DelegateRequest(1, 689, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenHelpStatisticsQcd(TdHelpStatisticsQcd node, TContext ctx)
		{
			this.AfterChildrenHelpStatisticsBase(node, ctx);
		}

		[DelegateRequest(1, 689, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeHelpStatisticsQcd(TdHelpStatisticsQcd node, TContext ctx)
		{
			this.EnterNodeHelpStatisticsBase(node, ctx);
		}

		[DelegateRequest(1, 689, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeHelpStatisticsQcd(TdHelpStatisticsQcd node, TContext ctx)
		{
			this.ExitNodeHelpStatisticsBase(node, ctx);
		}
		#endregion
		#region TdSampleId
		/// <summary>
		/// TdSampleId is treated as a generic compound at every stage.
		/// </summary>
		[DelegateRequest(1, 690, VisitorRequest.Visit)]
		protected virtual void VisitSampleId(TdSampleId node, TContext ctx)
		{
			this.VisitCompound(node, ctx);
		}

		[DelegateRequest(1, 690, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSampleId(TdSampleId node, TContext ctx)
		{
			this.BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 690, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSampleId(TdSampleId node, TContext ctx)
		{
			this.AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(1, 690, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSampleId(TdSampleId node, TContext ctx)
		{
			this.EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(1, 690, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSampleId(TdSampleId node, TContext ctx)
		{
			this.ExitNodeCompound(node, ctx);
		}
		#endregion
		#region TdShowStatistics
		/// <summary>
		/// TdShowStatistics forwards to the ShowStatisticsBase handlers rather than the
		/// DataDefinitionLanguage ones used by TdShowMap, TdShowStatement and TdShowTable.
		/// </summary>
		[DelegateRequest(1, 691, VisitorRequest.Visit)]
		protected virtual void VisitShowStatistics(TdShowStatistics node, TContext ctx)
		{
			this.VisitShowStatisticsBase(node, ctx);
		}

		[DelegateRequest(1, 691, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenShowStatistics(TdShowStatistics node, TContext ctx)
		{
			this.BeforeChildrenShowStatisticsBase(node, ctx);
		}

		[DelegateRequest(1, 691, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenShowStatistics(TdShowStatistics node, TContext ctx)
		{
			this.AfterChildrenShowStatisticsBase(node, ctx);
		}

		[DelegateRequest(1, 691, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeShowStatistics(TdShowStatistics node, TContext ctx)
		{
			this.EnterNodeShowStatisticsBase(node, ctx);
		}

		[DelegateRequest(1, 691, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeShowStatistics(TdShowStatistics node, TContext ctx)
		{
			// Exit is the last of the five stages forwarded for TdShowStatistics. An override that
			// skips this call drops the ShowStatisticsBase exit handling for this node.
			this.ExitNodeShowStatisticsBase(node, ctx);
		}
		#endregion
	}
}
