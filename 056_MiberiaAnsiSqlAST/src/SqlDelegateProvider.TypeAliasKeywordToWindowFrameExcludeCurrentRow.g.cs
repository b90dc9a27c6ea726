#pragma warning disable CA1001 // Types that own disposable fields should be disposable
#pragma warning disable CA1512 // Use ArgumentOutOfRangeException throw helper
#pragma warning disable CA1716 // Do not name enum values 'Stop'

namespace Miberia.AnsiSql.AST
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using Zenletia.Common.Tools;
	using Zenletia.Common.AST;
	using Zenletia.Common.Visitor;

	public abstract partial class SqlDelegateProvider<TContext> : DelegateProviderBase<TContext>
	{
		/// <summary>
		/// The exit step of the type alias keyword defers to its Base method, unlike the steps
		/// below, which defer to a broader node category.
		/// </summary>
		[DelegateRequest(991, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeTypeAliasKeyword(SqlTypeAliasKeyword node, TContext ctx) =>
			ExitNodeTypeAliasKeywordBase(node, ctx);

		#region UnsignedDataType Delegates
		/// <summary>
		/// All five steps for unsigned types share one request number and differ only in
		/// VisitorRequest. Each step defers to the matching DataType step, so overriding one
		/// DataType step also changes this node unless the step is overridden here as well.
		/// </summary>
		[DelegateRequest(857, VisitorRequest.Visit)]
		protected virtual void VisitUnsignedDataType(SqlUnsignedDataType node, TContext ctx) =>
			VisitDataType(node, ctx);

		/// <summary>
		/// The before-children step runs between entering the node and visiting its children. Like
		/// every step here, it forwards the same node and context unchanged.
		/// </summary>
		[DelegateRequest(857, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenUnsignedDataType(SqlUnsignedDataType node, TContext ctx) =>
			BeforeChildrenDataType(node, ctx);

		[DelegateRequest(857, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenUnsignedDataType(SqlUnsignedDataType node, TContext ctx) =>
			AfterChildrenDataType(node, ctx);

		[DelegateRequest(857, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeUnsignedDataType(SqlUnsignedDataType node, TContext ctx) =>
			EnterNodeDataType(node, ctx);

		/// <summary>
		/// The exit step forwards to ExitNodeDataType. An override that skips the base call also
		/// skips any DataType exit handling for this node.
		/// </summary>
		[DelegateRequest(857, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeUnsignedDataType(SqlUnsignedDataType node, TContext ctx) =>
			ExitNodeDataType(node, ctx);
		#endregion

		#region UserDefinedType Delegates
		/// <summary>
		/// User-defined types defer each step to the matching DataType step. Keep the request
		/// number and VisitorRequest pairs unchanged so each delegate stays bound to its step.
		/// </summary>
		[DelegateRequest(858, VisitorRequest.Visit)]
		protected virtual void VisitUserDefinedType(SqlUserDefinedType node, TContext ctx) =>
			VisitDataType(node, ctx);

		[DelegateRequest(858, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenUserDefinedType(SqlUserDefinedType node, TContext ctx) =>
			BeforeChildrenDataType(node, ctx);

		[DelegateRequest(858, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenUserDefinedType(SqlUserDefinedType node, TContext ctx) =>
			AfterChildrenDataType(node, ctx);

		[DelegateRequest(858, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeUserDefinedType(SqlUserDefinedType node, TContext ctx) =>
			EnterNodeDataType(node, ctx);

		[DelegateRequest(858, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeUserDefinedType(SqlUserDefinedType node, TContext ctx) =>
			ExitNodeDataType(node, ctx);
		#endregion

		#region VariantType Delegates
		/// <summary>
		/// Variant types fall back to the DataType handlers step by step, like the other data type
		/// nodes above.
		/// </summary>
		[DelegateRequest(859, VisitorRequest.Visit)]
		protected virtual void VisitVariantType(SqlVariantType node, TContext ctx) =>
			VisitDataType(node, ctx);

		[DelegateRequest(859, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenVariantType(SqlVariantType node, TContext ctx) =>
			BeforeChildrenDataType(node, ctx);

		[DelegateRequest(859, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenVariantType(SqlVariantType node, TContext ctx) =>
			AfterChildrenDataType(node, ctx);

		[DelegateRequest(859, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeVariantType(SqlVariantType node, TContext ctx) =>
			EnterNodeDataType(node, ctx);

		[DelegateRequest(859, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeVariantType(SqlVariantType node, TContext ctx) =>
			ExitNodeDataType(node, ctx);
		#endregion

		#region WithWithoutTimeZone Delegates
		/// <summary>
		/// This time-zone node falls back to the Compound handlers, not the DataType ones used by
		/// the neighbouring type nodes. Overriding a DataType step leaves this node unchanged.
		/// </summary>
		[DelegateRequest(860, VisitorRequest.Visit)]
		protected virtual void VisitWithWithoutTimeZone(SqlWithWithoutTimeZone node, TContext ctx) =>
			VisitCompound(node, ctx);

		[DelegateRequest(860, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenWithWithoutTimeZone(SqlWithWithoutTimeZone node, TContext ctx) =>
			BeforeChildrenCompound(node, ctx);

		[DelegateRequest(860, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenWithWithoutTimeZone(SqlWithWithoutTimeZone node, TContext ctx) =>
			AfterChildrenCompound(node, ctx);

		[DelegateRequest(860, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeWithWithoutTimeZone(SqlWithWithoutTimeZone node, TContext ctx) =>
			EnterNodeCompound(node, ctx);

		[DelegateRequest(860, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeWithWithoutTimeZone(SqlWithWithoutTimeZone node, TContext ctx) =>
			ExitNodeCompound(node, ctx);
		#endregion

		#region UpdateKeywordStart Delegates
		/// <summary>
		/// The UPDATE keyword start defers to the UpdateStart handlers, so an override of an
		/// UpdateStart step also applies to this node.
		/// </summary>
		[DelegateRequest(861, VisitorRequest.Visit)]
		protected virtual void VisitUpdateKeywordStart(SqlUpdateKeywordStart node, TContext ctx) =>
			VisitUpdateStart(node, ctx);

		[DelegateRequest(861, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenUpdateKeywordStart(SqlUpdateKeywordStart node, TContext ctx) =>
			BeforeChildrenUpdateStart(node, ctx);

		[DelegateRequest(861, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenUpdateKeywordStart(SqlUpdateKeywordStart node, TContext ctx) =>
			AfterChildrenUpdateStart(node, ctx);

		[DelegateRequest(861, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeUpdateKeywordStart(SqlUpdateKeywordStart node, TContext ctx) =>
			EnterNodeUpdateStart(node, ctx);

		[DelegateRequest(861, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeUpdateKeywordStart(SqlUpdateKeywordStart node, TContext ctx) =>
			ExitNodeUpdateStart(node, ctx);
		#endregion

		#region UpdateSetClause Delegates
		/// <summary>
		/// The SET clause falls back to the Compound handlers. Its individual elements go through
		/// the UpdateSetElement handlers instead.
		/// </summary>
		[DelegateRequest(862, VisitorRequest.Visit)]
		protected virtual void VisitUpdateSetClause(SqlUpdateSetClause node, TContext ctx) =>
			VisitCompound(node, ctx);

		[DelegateRequest(862, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenUpdateSetClause(SqlUpdateSetClause node, TContext ctx) =>
			BeforeChildrenCompound(node, ctx);

		[DelegateRequest(862, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenUpdateSetClause(SqlUpdateSetClause node, TContext ctx) =>
			AfterChildrenCompound(node, ctx);

		[DelegateRequest(862, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeUpdateSetClause(SqlUpdateSetClause node, TContext ctx) =>
			EnterNodeCompound(node, ctx);

		[DelegateRequest(862, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeUpdateSetClause(SqlUpdateSetClause node, TContext ctx) =>
			ExitNodeCompound(node, ctx);
		#endregion

		#region UpdateSetExprElement Delegates
		/// <summary>
		/// Expression elements of a SET clause defer to the UpdateSetElement handlers, not the
		/// Compound ones used for the enclosing clause.
		/// </summary>
		[DelegateRequest(863, VisitorRequest.Visit)]
		protected virtual void VisitUpdateSetExprElement(SqlUpdateSetExprElement node, TContext ctx) =>
			VisitUpdateSetElement(node, ctx);

		[DelegateRequest(863, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenUpdateSetExprElement(SqlUpdateSetExprElement node, TContext ctx) =>
			BeforeChildrenUpdateSetElement(node, ctx);

		[DelegateRequest(863, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenUpdateSetExprElement(SqlUpdateSetExprElement node, TContext ctx) =>
			AfterChildrenUpdateSetElement(node, ctx);

		[DelegateRequest(863, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeUpdateSetExprElement(SqlUpdateSetExprElement node, TContext ctx) =>
			EnterNodeUpdateSetElement(node, ctx);

		[DelegateRequest(863, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeUpdateSetExprElement(SqlUpdateSetExprElement node, TContext ctx) =>
			ExitNodeUpdateSetElement(node, ctx);
		#endregion

		#region UpdateStatement Delegates
		/// <summary>
		/// UPDATE statements fall back to the DataManipulationLanguage handlers, so an override
		/// there also applies to every UPDATE statement.
		/// </summary>
		[DelegateRequest(864, VisitorRequest.Visit)]
		protected virtual void VisitUpdateStatement(SqlUpdateStatement node, TContext ctx) =>
			VisitDataManipulationLanguage(node, ctx);

		[DelegateRequest(864, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenUpdateStatement(SqlUpdateStatement node, TContext ctx) =>
			BeforeChildrenDataManipulationLanguage(node, ctx);

		[DelegateRequest(864, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenUpdateStatement(SqlUpdateStatement node, TContext ctx) =>
			AfterChildrenDataManipulationLanguage(node, ctx);

		[DelegateRequest(864, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeUpdateStatement(SqlUpdateStatement node, TContext ctx) =>
			EnterNodeDataManipulationLanguage(node, ctx);

		[DelegateRequest(864, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeUpdateStatement(SqlUpdateStatement node, TContext ctx) =>
			ExitNodeDataManipulationLanguage(node, ctx);
		#endregion

		#region UpdateTarget Delegates
		/// <summary>
		/// Update targets fall back to the Compound handlers. Each UpdateTargetName step calls the
		/// matching step of this group, so changes made here also apply to target-name nodes.
		/// </summary>
		[DelegateRequest(865, VisitorRequest.Visit)]
		protected virtual void VisitUpdateTarget(SqlUpdateTarget node, TContext ctx) =>
			VisitCompound(node, ctx);

		[DelegateRequest(865, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenUpdateTarget(SqlUpdateTarget node, TContext ctx) =>
			BeforeChildrenCompound(node, ctx);

		[DelegateRequest(865, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenUpdateTarget(SqlUpdateTarget node, TContext ctx) =>
			AfterChildrenCompound(node, ctx);

		[DelegateRequest(865, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeUpdateTarget(SqlUpdateTarget node, TContext ctx) =>
			EnterNodeCompound(node, ctx);

		[DelegateRequest(865, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeUpdateTarget(SqlUpdateTarget node, TContext ctx) =>
			ExitNodeCompound(node, ctx);
		#endregion

		#region UpdateTargetName Delegates
		/// <summary>
		/// Visit for a target name falls back to the UpdateTarget handler rather than straight to
		/// Compound, so an override of VisitUpdateTarget also changes how target names are visited
		/// unless this method is overridden too.
		/// </summary>
		[DelegateRequest(866, VisitorRequest.Visit)]
		protected virtual void VisitUpdateTargetName(SqlUpdateTargetName node, TContext ctx) =>
			VisitUpdateTarget(node, ctx);

		[DelegateRequest(866, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenUpdateTargetName(SqlUpdateTargetName node, TContext ctx) =>
			BeforeChildrenUpdateTarget(node, ctx);

		[DelegateRequest(866, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenUpdateTargetName(SqlUpdateTargetName node, TContext ctx) =>
			AfterChildrenUpdateTarget(node, ctx);

		[DelegateRequest(866, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeUpdateTargetName(SqlUpdateTargetName node, TContext ctx) =>
			EnterNodeUpdateTarget(node, ctx);

		[DelegateRequest(866, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeUpdateTargetName(SqlUpdateTargetName node, TContext ctx) =>
			ExitNodeUpdateTarget(node, ctx);
		#endregion

		#region UpdateFromOption Delegates
		/// <summary>
		/// FROM and WHERE options both defer to the UpdateOption handlers. An override of an
		/// UpdateOption step therefore affects both options.
		/// </summary>
		[DelegateRequest(867, VisitorRequest.Visit)]
		protected virtual void VisitUpdateFromOption(SqlUpdateFromOption node, TContext ctx) =>
			VisitUpdateOption(node, ctx);

		[DelegateRequest(867, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenUpdateFromOption(SqlUpdateFromOption node, TContext ctx) =>
			BeforeChildrenUpdateOption(node, ctx);

		[DelegateRequest(867, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenUpdateFromOption(SqlUpdateFromOption node, TContext ctx) =>
			AfterChildrenUpdateOption(node, ctx);

		[DelegateRequest(867, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeUpdateFromOption(SqlUpdateFromOption node, TContext ctx) =>
			EnterNodeUpdateOption(node, ctx);

		[DelegateRequest(867, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeUpdateFromOption(SqlUpdateFromOption node, TContext ctx) =>
			ExitNodeUpdateOption(node, ctx);
		#endregion

		#region UpdateWhereOption Delegates
		/// <summary>
		/// This follows the same fallback as the FROM option, through the UpdateOption handlers.
		/// </summary>
		[DelegateRequest(868, VisitorRequest.Visit)]
		protected virtual void VisitUpdateWhereOption(SqlUpdateWhereOption node, TContext ctx) =>
			VisitUpdateOption(node, ctx);

		[DelegateRequest(868, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenUpdateWhereOption(SqlUpdateWhereOption node, TContext ctx) =>
			BeforeChildrenUpdateOption(node, ctx);

		[DelegateRequest(868, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenUpdateWhereOption(SqlUpdateWhereOption node, TContext ctx) =>
			AfterChildrenUpdateOption(node, ctx);

		[DelegateRequest(868, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeUpdateWhereOption(SqlUpdateWhereOption node, TContext ctx) =>
			EnterNodeUpdateOption(node, ctx);

		[DelegateRequest(868, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeUpdateWhereOption(SqlUpdateWhereOption node, TContext ctx) =>
			ExitNodeUpdateOption(node, ctx);
		#endregion

		#region ParenthesizedBooleanValueExpression Delegates
		/// <summary>
		/// A parenthesized boolean expression is handled as a plain expression at every step. An
		/// override of an Expr step reaches this node unless the matching method below is
		/// overridden.
		/// </summary>
		[DelegateRequest(869, VisitorRequest.Visit)]
		protected virtual void VisitParenthesizedBooleanValueExpression(SqlParenthesizedBooleanValueExpression node, TContext ctx) =>
			VisitExpr(node, ctx);

		[DelegateRequest(869, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenParenthesizedBooleanValueExpression(SqlParenthesizedBooleanValueExpression node, TContext ctx) =>
			BeforeChildrenExpr(node, ctx);

		[DelegateRequest(869, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenParenthesizedBooleanValueExpression(SqlParenthesizedBooleanValueExpression node, TContext ctx) =>
			AfterChildrenExpr(node, ctx);

		[DelegateRequest(869, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeParenthesizedBooleanValueExpression(SqlParenthesizedBooleanValueExpression node, TContext ctx) =>
			EnterNodeExpr(node, ctx);

		[DelegateRequest(869, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeParenthesizedBooleanValueExpression(SqlParenthesizedBooleanValueExpression node, TContext ctx) =>
			ExitNodeExpr(node, ctx);
		#endregion

		#region WindowCurrentRow Delegates
		/// <summary>
		/// Current-row frame bounds fall back to the WindowFrameStart handlers, so an override of a
		/// WindowFrameStart step also applies here.
		/// </summary>
		[DelegateRequest(870, VisitorRequest.Visit)]
		protected virtual void VisitWindowCurrentRow(SqlWindowCurrentRow node, TContext ctx) =>
			VisitWindowFrameStart(node, ctx);

		[DelegateRequest(870, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenWindowCurrentRow(SqlWindowCurrentRow node, TContext ctx) =>
			BeforeChildrenWindowFrameStart(node, ctx);

		[DelegateRequest(870, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenWindowCurrentRow(SqlWindowCurrentRow node, TContext ctx) =>
			AfterChildrenWindowFrameStart(node, ctx);

		[DelegateRequest(870, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeWindowCurrentRow(SqlWindowCurrentRow node, TContext ctx) =>
			EnterNodeWindowFrameStart(node, ctx);

		[DelegateRequest(870, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeWindowCurrentRow(SqlWindowCurrentRow node, TContext ctx) =>
			ExitNodeWindowFrameStart(node, ctx);
		#endregion

		#region WindowDefinition Delegates
		/// <summary>
		/// Window definitions, frame clauses and BETWEEN frames each fall back directly to the
		/// Compound handlers.
		/// </summary>
		[DelegateRequest(871, VisitorRequest.Visit)]
		protected virtual void VisitWindowDefinition(SqlWindowDefinition node, TContext ctx) =>
			VisitCompound(node, ctx);

		[DelegateRequest(871, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenWindowDefinition(SqlWindowDefinition node, TContext ctx) =>
			BeforeChildrenCompound(node, ctx);

		[DelegateRequest(871, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenWindowDefinition(SqlWindowDefinition node, TContext ctx) =>
			AfterChildrenCompound(node, ctx);

		[DelegateRequest(871, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeWindowDefinition(SqlWindowDefinition node, TContext ctx) =>
			EnterNodeCompound(node, ctx);

		[DelegateRequest(871, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeWindowDefinition(SqlWindowDefinition node, TContext ctx) =>
			ExitNodeCompound(node, ctx);
		#endregion

		#region WindowFrameBetween Delegates
		[DelegateRequest(872, VisitorRequest.Visit)]
		protected virtual void VisitWindowFrameBetween(SqlWindowFrameBetween node, TContext ctx) =>
			VisitCompound(node, ctx);

		[DelegateRequest(872, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenWindowFrameBetween(SqlWindowFrameBetween node, TContext ctx) =>
			BeforeChildrenCompound(node, ctx);

		[DelegateRequest(872, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenWindowFrameBetween(SqlWindowFrameBetween node, TContext ctx) =>
			AfterChildrenCompound(node, ctx);

		[DelegateRequest(872, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeWindowFrameBetween(SqlWindowFrameBetween node, TContext ctx) =>
			EnterNodeCompound(node, ctx);

		[DelegateRequest(872, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeWindowFrameBetween(SqlWindowFrameBetween node, TContext ctx) =>
			ExitNodeCompound(node, ctx);
		#endregion

		#region WindowFrameClause Delegates
		[DelegateRequest(873, VisitorRequest.Visit)]
		protected virtual void VisitWindowFrameClause(SqlWindowFrameClause node, TContext ctx) =>
			VisitCompound(node, ctx);

		[DelegateRequest(873, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenWindowFrameClause(SqlWindowFrameClause node, TContext ctx) =>
			BeforeChildrenCompound(node, ctx);

		[DelegateRequest(873, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenWindowFrameClause(SqlWindowFrameClause node, TContext ctx) =>
			AfterChildrenCompound(node, ctx);

		[DelegateRequest(873, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeWindowFrameClause(SqlWindowFrameClause node, TContext ctx) =>
			EnterNodeCompound(node, ctx);

		[DelegateRequest(873, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeWindowFrameClause(SqlWindowFrameClause node, TContext ctx) =>
			ExitNodeCompound(node, ctx);
		#endregion

		#region WindowFrameExclusion Delegates
		/// <summary>
		/// Window frame exclusions fall back to the Compound handlers.
		/// VisitWindowFrameExcludeCurrentRow routes through VisitWindowFrameExclusion, so a change
		/// here is inherited by that node's visit step as well.
		/// </summary>
		[DelegateRequest(874, VisitorRequest.Visit)]
		protected virtual void VisitWindowFrameExclusion(SqlWindowFrameExclusion node, TContext ctx) =>
			VisitCompound(node, ctx);

		[DelegateRequest(874, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenWindowFrameExclusion(SqlWindowFrameExclusion node, TContext ctx) =>
			BeforeChildrenCompound(node, ctx);

		[DelegateRequest(874, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenWindowFrameExclusion(SqlWindowFrameExclusion node, TContext ctx) =>
			AfterChildrenCompound(node, ctx);

		[DelegateRequest(874, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeWindowFrameExclusion(SqlWindowFrameExclusion node, TContext ctx) =>
			EnterNodeCompound(node, ctx);

		[DelegateRequest(874, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeWindowFrameExclusion(SqlWindowFrameExclusion node, TContext ctx) =>
			ExitNodeCompound(node, ctx);
		#endregion

		#region WindowFrameExcludeCurrentRow Delegates
		/// <summary>
		/// Only the Visit step is declared here for this node, and it defers to
		/// VisitWindowFrameExclusion. An override of the exclusion handler therefore also reaches
		/// exclude-current-row nodes on visit, and from there the Compound handler.
		/// </summary>
		[DelegateRequest(875, VisitorRequest.Visit)]
		protected virtual void VisitWindowFrameExcludeCurrentRow(SqlWindowFrameExcludeCurrentRow node, TContext ctx) =>
			VisitWindowFrameExclusion(node, ctx);
		#endregion
	}
}
