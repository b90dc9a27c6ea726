/*
 * Routes each visitor hook for a set of SQL syntax-tree node types to the matching hook of a
 * broader node category. A subclass therefore gets category-level behaviour by default and can
 * override a single node type when it needs to. Every method is a protected virtual method tagged
 * with DelegateRequestAttribute, whose arguments pair a node-type number with one of five
 * VisitorRequest kinds: Visit, BeforeChildren, AfterChildren, EnterNode or ExitNode. Each body
 * passes the same node and context object on unchanged, so any state a category handler keeps in
 * TContext is shared by all node types that fall back to it. These methods add no logic and impose
 * no call order of their own.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.AnsiSql.AST
{
	public abstract partial class SqlDelegateProvider<TContext> : DelegateProviderBase<TContext>
	{
		/// <summary>
		/// The EnterNode and ExitNode hooks for SqlCreateProcedureStart defer to the ProcedureStart
		/// handlers. Overriding EnterNodeProcedureStart therefore also changes what happens on
		/// entering a create-procedure start node, unless this method is overridden as well.
		/// </summary>
		[DelegateRequestAttribute(0, 182, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCreateProcedureStart(SqlCreateProcedureStart node, TContext ctx)
		{
			// Passing the node on as-is requires SqlCreateProcedureStart to be accepted by the
			// ProcedureStart handler's parameter type. Changing that node's base type would stop
			// this call from compiling.
			EnterNodeProcedureStart(node, ctx);
		}
		[DelegateRequestAttribute(0, 182, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCreateProcedureStart(SqlCreateProcedureStart node, TContext ctx)
		{
			// Keeping the Enter and Exit forwards paired matters when the ProcedureStart handlers
			// push state into ctx on entry and pop it on exit. Overriding one of them without the
			// other can leave that state unbalanced.
			ExitNodeProcedureStart(node, ctx);
		}
		/// <summary>
		/// All five hooks for SqlCreateView share the attribute pair (0, 183) and differ only in
		/// the VisitorRequest kind. A view definition is handled exactly like any other
		/// data-definition statement until a subclass overrides one of these methods.
		/// </summary>
		[DelegateRequestAttribute(0, 183, VisitorRequest.Visit)]
		protected virtual void VisitCreateView(SqlCreateView node, TContext ctx)
		{
			// Overriding this method alone diverts only the Visit hook. BeforeChildren,
			// AfterChildren, EnterNode and ExitNode for the same node still reach the
			// DataDefinitionLanguage handlers.
			VisitDataDefinitionLanguage(node, ctx);
		}
		[DelegateRequestAttribute(0, 183, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCreateView(SqlCreateView node, TContext ctx)
		{
			BeforeChildrenDataDefinitionLanguage(node, ctx);
		}
		[DelegateRequestAttribute(0, 183, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCreateView(SqlCreateView node, TContext ctx)
		{
			AfterChildrenDataDefinitionLanguage(node, ctx);
		}
		[DelegateRequestAttribute(0, 183, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCreateView(SqlCreateView node, TContext ctx)
		{
			EnterNodeDataDefinitionLanguage(node, ctx);
		}
		[DelegateRequestAttribute(0, 183, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCreateView(SqlCreateView node, TContext ctx)
		{
			ExitNodeDataDefinitionLanguage(node, ctx);
		}
		/// <summary>
		/// The start of a create-view node falls back to the ViewStart handlers rather than the
		/// DataDefinitionLanguage ones used by SqlCreateView above. A subclass that wants the
		/// statement and its start node treated alike must override both families.
		/// </summary>
		[DelegateRequestAttribute(0, 184, VisitorRequest.Visit)]
		protected virtual void VisitCreateViewStart(SqlCreateViewStart node, TContext ctx)
		{
			VisitViewStart(node, ctx);
		}
		[DelegateRequestAttribute(0, 184, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCreateViewStart(SqlCreateViewStart node, TContext ctx)
		{
			BeforeChildrenViewStart(node, ctx);
		}
		[DelegateRequestAttribute(0, 184, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCreateViewStart(SqlCreateViewStart node, TContext ctx)
		{
			AfterChildrenViewStart(node, ctx);
		}
		[DelegateRequestAttribute(0, 184, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCreateViewStart(SqlCreateViewStart node, TContext ctx)
		{
			EnterNodeViewStart(node, ctx);
		}
		[DelegateRequestAttribute(0, 184, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCreateViewStart(SqlCreateViewStart node, TContext ctx)
		{
			ExitNodeViewStart(node, ctx);
		}
		/// <summary>
		/// SqlDispatchClause is treated as a generic compound node. In this file it is one of four
		/// node types, with SqlParameterList, SqlRightClause and SqlSecurityClause, whose hooks end
		/// in the Compound handlers. An override of a Compound hook changes all four at once.
		/// </summary>
		[DelegateRequestAttribute(0, 185, VisitorRequest.Visit)]
		protected virtual void VisitDispatchClause(SqlDispatchClause node, TContext ctx)
		{
			VisitCompound(node, ctx);
		}
		[DelegateRequestAttribute(0, 185, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDispatchClause(SqlDispatchClause node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}
		[DelegateRequestAttribute(0, 185, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDispatchClause(SqlDispatchClause node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}
		[DelegateRequestAttribute(0, 185, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDispatchClause(SqlDispatchClause node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}
		[DelegateRequestAttribute(0, 185, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDispatchClause(SqlDispatchClause node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}
		/// <summary>
		/// SqlMaterializedOption and SqlDummyDdlStart further down both fall back to the
		/// StartOption handlers. Without per-node overrides here, a StartOption handler can tell
		/// them apart only by checking the runtime type of node.
		/// </summary>
		[DelegateRequestAttribute(0, 186, VisitorRequest.Visit)]
		protected virtual void VisitMaterializedOption(SqlMaterializedOption node, TContext ctx)
		{
			VisitStartOption(node, ctx);
		}
		[DelegateRequestAttribute(0, 186, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenMaterializedOption(SqlMaterializedOption node, TContext ctx)
		{
			BeforeChildrenStartOption(node, ctx);
		}
		[DelegateRequestAttribute(0, 186, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenMaterializedOption(SqlMaterializedOption node, TContext ctx)
		{
			AfterChildrenStartOption(node, ctx);
		}
		[DelegateRequestAttribute(0, 186, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeMaterializedOption(SqlMaterializedOption node, TContext ctx)
		{
			EnterNodeStartOption(node, ctx);
		}
		[DelegateRequestAttribute(0, 186, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeMaterializedOption(SqlMaterializedOption node, TContext ctx)
		{
			ExitNodeStartOption(node, ctx);
		}
		/// <summary>
		/// An override of any hook here that drops the forwarding call also drops whatever the
		/// Compound handler does for a parameter list. Keep the call inside the override when
		/// category-wide behaviour must still run for this node.
		/// </summary>
		[DelegateRequestAttribute(0, 187, VisitorRequest.Visit)]
		protected virtual void VisitParameterList(SqlParameterList node, TContext ctx)
		{
			VisitCompound(node, ctx);
		}
		[DelegateRequestAttribute(0, 187, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenParameterList(SqlParameterList node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}
		[DelegateRequestAttribute(0, 187, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenParameterList(SqlParameterList node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}
		[DelegateRequestAttribute(0, 187, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeParameterList(SqlParameterList node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}
		[DelegateRequestAttribute(0, 187, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeParameterList(SqlParameterList node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}
		/// <summary>
		/// Attribute number 188 is used by SqlRightClause's five hooks and by no other node type in
		/// this file. Copying this block for a new node without changing the number would give two
		/// node types the same pair.
		/// </summary>
		[DelegateRequestAttribute(0, 188, VisitorRequest.Visit)]
		protected virtual void VisitRightClause(SqlRightClause node, TContext ctx)
		{
			VisitCompound(node, ctx);
		}
		[DelegateRequestAttribute(0, 188, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenRightClause(SqlRightClause node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}
		[DelegateRequestAttribute(0, 188, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenRightClause(SqlRightClause node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}
		[DelegateRequestAttribute(0, 188, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeRightClause(SqlRightClause node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}
		[DelegateRequestAttribute(0, 188, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeRightClause(SqlRightClause node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}
		/// <summary>
		/// The security clause itself goes to the Compound handlers, while SqlSecurityInvoker and
		/// SqlSecurityDefiner below go to the SecurityPrivilege handlers. Overriding a Compound
		/// hook therefore affects this clause but neither of those two node types.
		/// </summary>
		[DelegateRequestAttribute(0, 189, VisitorRequest.Visit)]
		protected virtual void VisitSecurityClause(SqlSecurityClause node, TContext ctx)
		{
			VisitCompound(node, ctx);
		}
		[DelegateRequestAttribute(0, 189, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSecurityClause(SqlSecurityClause node, TContext ctx)
		{
			BeforeChildrenCompound(node, ctx);
		}
		[DelegateRequestAttribute(0, 189, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSecurityClause(SqlSecurityClause node, TContext ctx)
		{
			AfterChildrenCompound(node, ctx);
		}
		[DelegateRequestAttribute(0, 189, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSecurityClause(SqlSecurityClause node, TContext ctx)
		{
			EnterNodeCompound(node, ctx);
		}
		[DelegateRequestAttribute(0, 189, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSecurityClause(SqlSecurityClause node, TContext ctx)
		{
			ExitNodeCompound(node, ctx);
		}
		/// <summary>
		/// The invoker node forwards to the SecurityPrivilege handlers. By default a
		/// SecurityPrivilege handler sees it and SqlSecurityDefiner identically, apart from the
		/// runtime type of node.
		/// </summary>
		[DelegateRequestAttribute(0, 190, VisitorRequest.Visit)]
		protected virtual void VisitSecurityInvoker(SqlSecurityInvoker node, TContext ctx)
		{
			VisitSecurityPrivilege(node, ctx);
		}
		[DelegateRequestAttribute(0, 190, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSecurityInvoker(SqlSecurityInvoker node, TContext ctx)
		{
			BeforeChildrenSecurityPrivilege(node, ctx);
		}
		[DelegateRequestAttribute(0, 190, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSecurityInvoker(SqlSecurityInvoker node, TContext ctx)
		{
			AfterChildrenSecurityPrivilege(node, ctx);
		}
		[DelegateRequestAttribute(0, 190, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSecurityInvoker(SqlSecurityInvoker node, TContext ctx)
		{
			EnterNodeSecurityPrivilege(node, ctx);
		}
		[DelegateRequestAttribute(0, 190, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSecurityInvoker(SqlSecurityInvoker node, TContext ctx)
		{
			ExitNodeSecurityPrivilege(node, ctx);
		}
		/// <summary>
		/// The definer node uses the same SecurityPrivilege fallback as SqlSecurityInvoker but with
		/// its own attribute number, 191. The dispatching side can still select these hooks
		/// separately from the invoker's.
		/// </summary>
		[DelegateRequestAttribute(0, 191, VisitorRequest.Visit)]
		protected virtual void VisitSecurityDefiner(SqlSecurityDefiner node, TContext ctx)
		{
			VisitSecurityPrivilege(node, ctx);
		}
		[DelegateRequestAttribute(0, 191, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSecurityDefiner(SqlSecurityDefiner node, TContext ctx)
		{
			BeforeChildrenSecurityPrivilege(node, ctx);
		}
		[DelegateRequestAttribute(0, 191, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSecurityDefiner(SqlSecurityDefiner node, TContext ctx)
		{
			AfterChildrenSecurityPrivilege(node, ctx);
		}
		[DelegateRequestAttribute(0, 191, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSecurityDefiner(SqlSecurityDefiner node, TContext ctx)
		{
			EnterNodeSecurityPrivilege(node, ctx);
		}
		[DelegateRequestAttribute(0, 191, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSecurityDefiner(SqlSecurityDefiner node, TContext ctx)
		{
			ExitNodeSecurityPrivilege(node, ctx);
		}
		/// <summary>
		/// The sequence-generator definition shares the DataDefinitionLanguage fallback with
		/// SqlCreateView. Changing a DataDefinitionLanguage hook alters both unless one of them is
		/// overridden here.
		/// </summary>
		[DelegateRequestAttribute(0, 192, VisitorRequest.Visit)]
		protected virtual void VisitSequenceGeneratorDefinition(SqlSequenceGeneratorDefinition node, TContext ctx)
		{
			// The node is passed up unchanged, so a DataDefinitionLanguage handler can still
			// inspect the sequence-generator-specific members of node by casting it.
			VisitDataDefinitionLanguage(node, ctx);
		}
		[DelegateRequestAttribute(0, 192, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSequenceGeneratorDefinition(SqlSequenceGeneratorDefinition node, TContext ctx)
		{
			BeforeChildrenDataDefinitionLanguage(node, ctx);
		}
		[DelegateRequestAttribute(0, 192, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSequenceGeneratorDefinition(SqlSequenceGeneratorDefinition node, TContext ctx)
		{
			AfterChildrenDataDefinitionLanguage(node, ctx);
		}
		[DelegateRequestAttribute(0, 192, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSequenceGeneratorDefinition(SqlSequenceGeneratorDefinition node, TContext ctx)
		{
			EnterNodeDataDefinitionLanguage(node, ctx);
		}
		[DelegateRequestAttribute(0, 192, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSequenceGeneratorDefinition(SqlSequenceGeneratorDefinition node, TContext ctx)
		{
			ExitNodeDataDefinitionLanguage(node, ctx);
		}
		/// <summary>
		/// SqlDummyDdlStart joins SqlMaterializedOption in the StartOption category. Its five hooks
		/// carry attribute number 193 so they can be targeted on their own.
		/// </summary>
		[DelegateRequestAttribute(0, 193, VisitorRequest.Visit)]
		protected virtual void VisitDummyDdlStart(SqlDummyDdlStart node, TContext ctx)
		{
			VisitStartOption(node, ctx);
		}
		[DelegateRequestAttribute(0, 193, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDummyDdlStart(SqlDummyDdlStart node, TContext ctx)
		{
			BeforeChildrenStartOption(node, ctx);
		}
		[DelegateRequestAttribute(0, 193, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDummyDdlStart(SqlDummyDdlStart node, TContext ctx)
		{
			AfterChildrenStartOption(node, ctx);
		}
		[DelegateRequestAttribute(0, 193, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDummyDdlStart(SqlDummyDdlStart node, TContext ctx)
		{
			EnterNodeStartOption(node, ctx);
		}
		[DelegateRequestAttribute(0, 193, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDummyDdlStart(SqlDummyDdlStart node, TContext ctx)
		{
			ExitNodeStartOption(node, ctx);
		}
		/// <summary>
		/// A delete statement forwards every hook to the Delete handlers. Any general delete
		/// processing therefore runs for SqlDeleteStatement without extra code here.
		/// </summary>
		[DelegateRequestAttribute(0, 194, VisitorRequest.Visit)]
		protected virtual void VisitDeleteStatement(SqlDeleteStatement node, TContext ctx)
		{
			// Overriding only VisitDeleteStatement leaves the enter, exit and child hooks routed
			// to the Delete handlers. Work split across those hooks may then run for this node
			// with the Visit step replaced.
			VisitDelete(node, ctx);
		}
		[DelegateRequestAttribute(0, 194, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDeleteStatement(SqlDeleteStatement node, TContext ctx)
		{
			BeforeChildrenDelete(node, ctx);
		}
		[DelegateRequestAttribute(0, 194, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDeleteStatement(SqlDeleteStatement node, TContext ctx)
		{
			AfterChildrenDelete(node, ctx);
		}
		[DelegateRequestAttribute(0, 194, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDeleteStatement(SqlDeleteStatement node, TContext ctx)
		{
			EnterNodeDelete(node, ctx);
		}
		[DelegateRequestAttribute(0, 194, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDeleteStatement(SqlDeleteStatement node, TContext ctx)
		{
			ExitNodeDelete(node, ctx);
		}
		/// <summary>
		/// SqlConditionInformation and SqlGetDiagnosticsException, further down, both fall back to
		/// the DiagnosticsInformation handlers. A change to one of those handlers affects both node
		/// types.
		/// </summary>
		[DelegateRequestAttribute(0, 195, VisitorRequest.Visit)]
		protected virtual void VisitConditionInformation(SqlConditionInformation node, TContext ctx)
		{
			VisitDiagnosticsInformation(node, ctx);
		}
		[DelegateRequestAttribute(0, 195, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenConditionInformation(SqlConditionInformation node, TContext ctx)
		{
			BeforeChildrenDiagnosticsInformation(node, ctx);
		}
		[DelegateRequestAttribute(0, 195, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenConditionInformation(SqlConditionInformation node, TContext ctx)
		{
			AfterChildrenDiagnosticsInformation(node, ctx);
		}
		[DelegateRequestAttribute(0, 195, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeConditionInformation(SqlConditionInformation node, TContext ctx)
		{
			EnterNodeDiagnosticsInformation(node, ctx);
		}
		[DelegateRequestAttribute(0, 195, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeConditionInformation(SqlConditionInformation node, TContext ctx)
		{
			ExitNodeDiagnosticsInformation(node, ctx);
		}
		/// <summary>
		/// SqlConditionName and SqlConditionSqlState both end in the ConditionNameOrSqlState
		/// handlers. To treat one differently, override its hooks here rather than the shared
		/// handler, which would change both.
		/// </summary>
		[DelegateRequestAttribute(0, 196, VisitorRequest.Visit)]
		protected virtual void VisitConditionName(SqlConditionName node, TContext ctx)
		{
			VisitConditionNameOrSqlState(node, ctx);
		}
		[DelegateRequestAttribute(0, 196, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenConditionName(SqlConditionName node, TContext ctx)
		{
			BeforeChildrenConditionNameOrSqlState(node, ctx);
		}
		[DelegateRequestAttribute(0, 196, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenConditionName(SqlConditionName node, TContext ctx)
		{
			AfterChildrenConditionNameOrSqlState(node, ctx);
		}
		[DelegateRequestAttribute(0, 196, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeConditionName(SqlConditionName node, TContext ctx)
		{
			EnterNodeConditionNameOrSqlState(node, ctx);
		}
		[DelegateRequestAttribute(0, 196, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeConditionName(SqlConditionName node, TContext ctx)
		{
			ExitNodeConditionNameOrSqlState(node, ctx);
		}
		/// <summary>
		/// This mirrors the SqlConditionName block above with attribute number 197. The two node
		/// types differ only in the number the dispatching side uses to pick their hooks.
		/// </summary>
		[DelegateRequestAttribute(0, 197, VisitorRequest.Visit)]
		protected virtual void VisitConditionSqlState(SqlConditionSqlState node, TContext ctx)
		{
			VisitConditionNameOrSqlState(node, ctx);
		}
		[DelegateRequestAttribute(0, 197, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenConditionSqlState(SqlConditionSqlState node, TContext ctx)
		{
			BeforeChildrenConditionNameOrSqlState(node, ctx);
		}
		[DelegateRequestAttribute(0, 197, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenConditionSqlState(SqlConditionSqlState node, TContext ctx)
		{
			AfterChildrenConditionNameOrSqlState(node, ctx);
		}
		[DelegateRequestAttribute(0, 197, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeConditionSqlState(SqlConditionSqlState node, TContext ctx)
		{
			EnterNodeConditionNameOrSqlState(node, ctx);
		}
		[DelegateRequestAttribute(0, 197, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeConditionSqlState(SqlConditionSqlState node, TContext ctx)
		{
			ExitNodeConditionNameOrSqlState(node, ctx);
		}
		/// <summary>
		/// This keyword node uses attribute number 962 for all five hooks, outside the 182 to 199
		/// run used by the other node types in this file. It still follows the same pattern and
		/// forwards to the generic Keyword handlers.
		/// </summary>
		[DelegateRequestAttribute(0, 962, VisitorRequest.Visit)]
		protected virtual void VisitDiagnosticsExceptionKeyword(SqlDiagnosticsExceptionKeyword node, TContext ctx)
		{
			// Because this goes to VisitKeyword, a subclass that overrides the Keyword hooks sees
			// this keyword along with any other node routed there.
			VisitKeyword(node, ctx);
		}
		[DelegateRequestAttribute(0, 962, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDiagnosticsExceptionKeyword(SqlDiagnosticsExceptionKeyword node, TContext ctx)
		{
			BeforeChildrenKeyword(node, ctx);
		}
		[DelegateRequestAttribute(0, 962, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDiagnosticsExceptionKeyword(SqlDiagnosticsExceptionKeyword node, TContext ctx)
		{
			AfterChildrenKeyword(node, ctx);
		}
		[DelegateRequestAttribute(0, 962, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDiagnosticsExceptionKeyword(SqlDiagnosticsExceptionKeyword node, TContext ctx)
		{
			EnterNodeKeyword(node, ctx);
		}
		[DelegateRequestAttribute(0, 962, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDiagnosticsExceptionKeyword(SqlDiagnosticsExceptionKeyword node, TContext ctx)
		{
			ExitNodeKeyword(node, ctx);
		}
		/// <summary>
		/// The exception part of a diagnostics request is handled by the DiagnosticsInformation
		/// handlers, like SqlConditionInformation above. Attribute number 198 keeps its hooks
		/// separately selectable.
		/// </summary>
		[DelegateRequestAttribute(0, 198, VisitorRequest.Visit)]
		protected virtual void VisitGetDiagnosticsException(SqlGetDiagnosticsException node, TContext ctx)
		{
			VisitDiagnosticsInformation(node, ctx);
		}
		[DelegateRequestAttribute(0, 198, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenGetDiagnosticsException(SqlGetDiagnosticsException node, TContext ctx)
		{
			BeforeChildrenDiagnosticsInformation(node, ctx);
		}
		[DelegateRequestAttribute(0, 198, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenGetDiagnosticsException(SqlGetDiagnosticsException node, TContext ctx)
		{
			AfterChildrenDiagnosticsInformation(node, ctx);
		}
		[DelegateRequestAttribute(0, 198, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeGetDiagnosticsException(SqlGetDiagnosticsException node, TContext ctx)
		{
			EnterNodeDiagnosticsInformation(node, ctx);
		}
		[DelegateRequestAttribute(0, 198, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeGetDiagnosticsException(SqlGetDiagnosticsException node, TContext ctx)
		{
			// Each ExitNode forward here mirrors its EnterNode forward on the same category.
			// Overriding just one of the two would leave any entry and exit pairing in the
			// DiagnosticsInformation handler one-sided for this node.
			ExitNodeDiagnosticsInformation(node, ctx);
		}
		/// <summary>
		/// The whole get-diagnostics statement is handled as a generic statement through the Stat
		/// handlers. SqlConditionInformation and SqlGetDiagnosticsException use the
		/// DiagnosticsInformation handlers instead, so overriding a Stat hook reaches this node but
		/// not those.
		/// </summary>
		[DelegateRequestAttribute(0, 199, VisitorRequest.Visit)]
		protected virtual void VisitGetDiagnosticsStatement(SqlGetDiagnosticsStatement node, TContext ctx)
		{
			VisitStat(node, ctx);
		}
		[DelegateRequestAttribute(0, 199, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenGetDiagnosticsStatement(SqlGetDiagnosticsStatement node, TContext ctx)
		{
			BeforeChildrenStat(node, ctx);
		}
		[DelegateRequestAttribute(0, 199, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenGetDiagnosticsStatement(SqlGetDiagnosticsStatement node, TContext ctx)
		{
			AfterChildrenStat(node, ctx);
		}
		[DelegateRequestAttribute(0, 199, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeGetDiagnosticsStatement(SqlGetDiagnosticsStatement node, TContext ctx)
		{
			EnterNodeStat(node, ctx);
		}
		[DelegateRequestAttribute(0, 199, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeGetDiagnosticsStatement(SqlGetDiagnosticsStatement node, TContext ctx)
		{
			// As with every hook in this file, the context object passes through unchanged.
			// Whatever the Stat handler records in ctx stays visible to later hooks that share the
			// same context.
			ExitNodeStat(node, ctx);
		}


	}


}
