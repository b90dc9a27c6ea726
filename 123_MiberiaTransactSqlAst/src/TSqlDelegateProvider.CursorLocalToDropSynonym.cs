/*
 * Supplies default visitor hooks for a run of T-SQL syntax node types: cursor options, cursor
 * statements, DBCC, and several DROP statements. Each node type gets protected virtual hooks, one
 * per VisitorRequest kind (Visit, BeforeChildren, AfterChildren, EnterNode, ExitNode), and each
 * hook is tagged with a DelegateRequest attribute whose first two arguments are shared by the
 * other hooks of that type. Every hook only forwards the node and context to the hook of the same
 * kind for a more general node category. A subclass that overrides nothing therefore handles these
 * nodes exactly as it handles their general category. Overriding a hook here changes behaviour for
 * that node type and request kind alone, while overriding the shared target changes it for every
 * type that forwards there. No state is kept, and the TContext value is passed through untouched.
 */
using Zenletia.Common.Tools;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using global::System;
using global::System.CodeDom;
using global::System.Collections.Generic;
using Miberia.AnsiSql.AST;
using static global::Zenletia.Common.Tools.DelegateProviderBase.DelegateProviderRootAttribute;
namespace Miberia.Transact.Sql.Ast
{
    [global::Zenletia.Common.Tools.DelegateProviderBase.DelegateProviderRoot(1,609)]
    public abstract partial class TSqlDelegateProvider<TContext>:SqlDelegateProvider<TContext>
    {
		/// <summary>
		/// Exit hook for local cursors, handed to the combined local/global handler. An override of
		/// ExitNodeCursorLocalGlobal therefore also reaches local cursors unless this hook is
		/// overridden as well.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 260, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCursorLocal(TSqlCursorLocal node,TContext ctx)
		{
			// The call binds by overload resolution on the static type TSqlCursorLocal, so it
			// reaches whichever ExitNodeCursorLocalGlobal overload accepts that type.
			ExitNodeCursorLocalGlobal(node,ctx);
		}
		/// <summary>
		/// The optimistic, read-only and scroll cursor options all forward to the same
		/// CursorReadScroll family of hooks. Overriding VisitCursorReadScroll, for example, changes
		/// the Visit step for all three option types at once.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1,261,VisitorRequest.Visit)]
		protected virtual void VisitCursorOptimistic(TSqlCursorOptimistic node,TContext ctx)
		{
			// Each hook forwards to the target of the matching request kind, so a Visit on this
			// node runs only the general Visit logic and never an Enter or Exit handler.
			VisitCursorReadScroll(node,ctx);
		}
		/// <summary>
		/// The second attribute argument, 261, is the same on all five optimistic-cursor hooks and
		/// differs from the neighbouring node types. Keep it consistent when adding or editing a
		/// hook for this type.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1,261,VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCursorOptimistic(TSqlCursorOptimistic node,TContext ctx)
		{
			BeforeChildrenCursorReadScroll(node,ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1,261,VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCursorOptimistic(TSqlCursorOptimistic node,TContext ctx)
		{
			AfterChildrenCursorReadScroll(node,ctx);
		}
		/// <summary>
		/// EnterNode and ExitNode are forwarded separately from Visit and the child-related kinds.
		/// A subclass can wrap the general handling for one kind without disturbing the others.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 261, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCursorOptimistic(TSqlCursorOptimistic node,TContext ctx)
		{
			EnterNodeCursorReadScroll(node,ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 261, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCursorOptimistic(TSqlCursorOptimistic node,TContext ctx)
		{
			ExitNodeCursorReadScroll(node,ctx);
		}
		/// <summary>
		/// The read-only option is routed the same way as the optimistic and scroll options, so all
		/// three are indistinguishable to a visitor that overrides only the CursorReadScroll hooks.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1,262,VisitorRequest.Visit)]
		protected virtual void VisitCursorReadOnly(TSqlCursorReadOnly node,TContext ctx)
		{
			// Overriding this method alone gives read-only cursors custom Visit handling while the
			// other two options keep the shared behaviour.
			VisitCursorReadScroll(node,ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1,262,VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCursorReadOnly(TSqlCursorReadOnly node,TContext ctx)
		{
			BeforeChildrenCursorReadScroll(node,ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1,262,VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCursorReadOnly(TSqlCursorReadOnly node,TContext ctx)
		{
			AfterChildrenCursorReadScroll(node,ctx);
		}
		/// <summary>
		/// Enter hook for read-only cursors. Replacing it stops the general
		/// EnterNodeCursorReadScroll from running for this type unless the override calls base.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 262, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCursorReadOnly(TSqlCursorReadOnly node,TContext ctx)
		{
			EnterNodeCursorReadScroll(node,ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 262, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCursorReadOnly(TSqlCursorReadOnly node,TContext ctx)
		{
			ExitNodeCursorReadScroll(node,ctx);
		}
		/// <summary>
		/// The scroll option hooks carry attribute number 263. Like the two options above, each
		/// hook passes the node unchanged to the CursorReadScroll hook of the same kind.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1,263,VisitorRequest.Visit)]
		protected virtual void VisitCursorScroll(TSqlCursorScroll node,TContext ctx)
		{
			VisitCursorReadScroll(node,ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1,263,VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCursorScroll(TSqlCursorScroll node,TContext ctx)
		{
			BeforeChildrenCursorReadScroll(node,ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1,263,VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCursorScroll(TSqlCursorScroll node,TContext ctx)
		{
			AfterChildrenCursorReadScroll(node,ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 263, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCursorScroll(TSqlCursorScroll node,TContext ctx)
		{
			EnterNodeCursorReadScroll(node,ctx);
		}
		/// <summary>
		/// Exit hook for scroll cursors, the last of the three option types routed to the shared
		/// read-scroll handlers.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 263, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCursorScroll(TSqlCursorScroll node,TContext ctx)
		{
			ExitNodeCursorReadScroll(node,ctx);
		}
		/// <summary>
		/// A SET CURSOR node is handled as an ordinary set statement. Logic written for
		/// SetStatement hooks runs for it too, unless one of these five hooks is overridden.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1,264,VisitorRequest.Visit)]
		protected virtual void VisitSetCursor(TSqlSetCursor node,TContext ctx)
		{
			// Because the argument's static type is TSqlSetCursor, the call picks the most
			// specific applicable VisitSetStatement overload.
			VisitSetStatement(node,ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1,264,VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenSetCursor(TSqlSetCursor node,TContext ctx)
		{
			BeforeChildrenSetStatement(node,ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1,264,VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSetCursor(TSqlSetCursor node,TContext ctx)
		{
			AfterChildrenSetStatement(node,ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 264, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSetCursor(TSqlSetCursor node,TContext ctx)
		{
			EnterNodeSetStatement(node,ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 264, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSetCursor(TSqlSetCursor node,TContext ctx)
		{
			ExitNodeSetStatement(node,ctx);
		}
		/// <summary>
		/// The cursor CLOSE node forwards to the general CloseStatement hooks, which is where
		/// shared close handling should live.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1,265,VisitorRequest.Visit)]
		protected virtual void VisitClose(TSqlClose node,TContext ctx)
		{
			VisitCloseStatement(node,ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1,265,VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenClose(TSqlClose node,TContext ctx)
		{
			BeforeChildrenCloseStatement(node,ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1,265,VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenClose(TSqlClose node,TContext ctx)
		{
			AfterChildrenCloseStatement(node,ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 265, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeClose(TSqlClose node,TContext ctx)
		{
			EnterNodeCloseStatement(node,ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 265, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeClose(TSqlClose node,TContext ctx)
		{
			ExitNodeCloseStatement(node,ctx);
		}
		/// <summary>
		/// DEALLOCATE has no narrower category here and falls back to the generic statement hooks,
		/// so a visitor that only overrides Stat hooks still sees it.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1,266,VisitorRequest.Visit)]
		protected virtual void VisitDeallocate(TSqlDeallocate node,TContext ctx)
		{
			// The explicit cast makes the argument's static type SqlStat, so only VisitStat
			// overloads that accept SqlStat are candidates and the call ignores any overload more
			// specific to this node.
			this.VisitStat((SqlStat)node,ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1,266,VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDeallocate(TSqlDeallocate node,TContext ctx)
		{
			this.BeforeChildrenStat((SqlStat)node,ctx);
		}
		/// <summary>
		/// The same cast to SqlStat is applied in every Deallocate hook, keeping all five kinds
		/// bound to the same family of Stat overloads.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1,266,VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDeallocate(TSqlDeallocate node,TContext ctx)
		{
			this.AfterChildrenStat((SqlStat)node,ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 266, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDeallocate(TSqlDeallocate node,TContext ctx)
		{
			this.EnterNodeStat((SqlStat)node,ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 266, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDeallocate(TSqlDeallocate node,TContext ctx)
		{
			this.ExitNodeStat((SqlStat)node,ctx);
		}
		/// <summary>
		/// These hooks share their names with the general fetch-statement hooks and differ only in
		/// parameter type, so they overload rather than override them.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1,267,VisitorRequest.Visit)]
		protected virtual void VisitFetchStatement(TSqlFetchStatement node,TContext ctx)
		{
			// The cast is required. Without it the argument's static type TSqlFetchStatement
			// matches this very method best, and the call would invoke itself repeatedly until the
			// stack overflows.
			this.VisitFetchStatement((SqlFetchStatement)node,ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1,267,VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenFetchStatement(TSqlFetchStatement node,TContext ctx)
		{
			// As above, the SqlFetchStatement cast steers the call to the general overload instead
			// of back into this method.
			this.BeforeChildrenFetchStatement((SqlFetchStatement)node,ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1,267,VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenFetchStatement(TSqlFetchStatement node,TContext ctx)
		{
			this.AfterChildrenFetchStatement((SqlFetchStatement)node,ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 267, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeFetchStatement(TSqlFetchStatement node,TContext ctx)
		{
			this.EnterNodeFetchStatement((SqlFetchStatement)node,ctx);
		}
		/// <summary>
		/// Exit hook for FETCH. Removing the cast from any of these five forwarding calls turns
		/// that hook into unbounded recursion.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 267, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeFetchStatement(TSqlFetchStatement node,TContext ctx)
		{
			this.ExitNodeFetchStatement((SqlFetchStatement)node,ctx);
		}
		/// <summary>
		/// The cursor OPEN node is handled as the general open statement, using the same routing
		/// pattern as Close above.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1,268,VisitorRequest.Visit)]
		protected virtual void VisitOpen(TSqlOpen node,TContext ctx)
		{
			VisitOpenStatement(node,ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1,268,VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenOpen(TSqlOpen node,TContext ctx)
		{
			BeforeChildrenOpenStatement(node,ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1,268,VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenOpen(TSqlOpen node,TContext ctx)
		{
			AfterChildrenOpenStatement(node,ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 268, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeOpen(TSqlOpen node,TContext ctx)
		{
			EnterNodeOpenStatement(node,ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 268, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeOpen(TSqlOpen node,TContext ctx)
		{
			ExitNodeOpenStatement(node,ctx);
		}
		/// <summary>
		/// Unlike Deallocate, the DBCC hooks pass the node without a cast. The VisitStat overload
		/// is chosen by overload resolution on TSqlDbccStatement, which may select a more specific
		/// overload if one exists.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1,269,VisitorRequest.Visit)]
		protected virtual void VisitDbccStatement(TSqlDbccStatement node,TContext ctx)
		{
			this.VisitStat(node, ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1,269,VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDbccStatement(TSqlDbccStatement node,TContext ctx)
		{
			// BeforeChildren for DBCC reuses the generic statement hook, so child handling is
			// identical to other plain statements.
			this.BeforeChildrenStat(node, ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1,269,VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDbccStatement(TSqlDbccStatement node,TContext ctx)
		{
			this.AfterChildrenStat(node, ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 269, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDbccStatement(TSqlDbccStatement node,TContext ctx)
		{
			this.EnterNodeStat(node, ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 269, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDbccStatement(TSqlDbccStatement node,TContext ctx)
		{
			this.ExitNodeStat(node, ctx);
		}
		/// <summary>
		/// A DBCC WITH clause is treated as a compound node, so generic compound handling applies
		/// to its option list unless these hooks are overridden.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1,270,VisitorRequest.Visit)]
		protected virtual void VisitDbccWithClause(TSqlDbccWithClause node,TContext ctx)
		{
			// Visit forwards to VisitCompound, which the clause shares with every other node
			// routed to the Compound hooks.
			VisitCompound(node,ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1,270,VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDbccWithClause(TSqlDbccWithClause node,TContext ctx)
		{
			BeforeChildrenCompound(node,ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1,270,VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDbccWithClause(TSqlDbccWithClause node,TContext ctx)
		{
			AfterChildrenCompound(node,ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 270, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDbccWithClause(TSqlDbccWithClause node,TContext ctx)
		{
			EnterNodeCompound(node,ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 270, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDbccWithClause(TSqlDbccWithClause node,TContext ctx)
		{
			ExitNodeCompound(node,ctx);
		}
		/// <summary>
		/// DROP ASSEMBLY, DROP DATABASE and DROP ROUTE all forward to the generic
		/// DataDefinitionLanguage hooks, so DDL-wide handling covers them together.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1,271,VisitorRequest.Visit)]
		protected virtual void VisitDropAssembly(TSqlDropAssembly node,TContext ctx)
		{
			VisitDataDefinitionLanguage(node,ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1,271,VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDropAssembly(TSqlDropAssembly node,TContext ctx)
		{
			BeforeChildrenDataDefinitionLanguage(node,ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1,271,VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDropAssembly(TSqlDropAssembly node,TContext ctx)
		{
			// AfterChildren for DROP ASSEMBLY; an override here affects only this drop form, not
			// the other DDL nodes.
			AfterChildrenDataDefinitionLanguage(node,ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 271, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDropAssembly(TSqlDropAssembly node,TContext ctx)
		{
			EnterNodeDataDefinitionLanguage(node,ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 271, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDropAssembly(TSqlDropAssembly node,TContext ctx)
		{
			ExitNodeDataDefinitionLanguage(node,ctx);
		}
		/// <summary>
		/// DROP DATABASE follows the same DDL routing as DROP ASSEMBLY, under attribute number 272.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1,272,VisitorRequest.Visit)]
		protected virtual void VisitDropDatabase(TSqlDropDatabase node,TContext ctx)
		{
			VisitDataDefinitionLanguage(node,ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1,272,VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDropDatabase(TSqlDropDatabase node,TContext ctx)
		{
			BeforeChildrenDataDefinitionLanguage(node,ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1,272,VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDropDatabase(TSqlDropDatabase node,TContext ctx)
		{
			AfterChildrenDataDefinitionLanguage(node,ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 272, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDropDatabase(TSqlDropDatabase node,TContext ctx)
		{
			EnterNodeDataDefinitionLanguage(node,ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 272, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDropDatabase(TSqlDropDatabase node,TContext ctx)
		{
			ExitNodeDataDefinitionLanguage(node,ctx);
		}
		/// <summary>
		/// DROP INDEX hooks overload the general SqlDropIndex hooks of the same name, so each call
		/// casts to pick the base overload.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1,273,VisitorRequest.Visit)]
		protected virtual void VisitDropIndex(TSqlDropIndex node,TContext ctx)
		{
			// Without the SqlDropIndex cast, overload resolution would select this method again
			// and recurse endlessly.
			this.VisitDropIndex((SqlDropIndex)node,ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1,273,VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDropIndex(TSqlDropIndex node,TContext ctx)
		{
			this.BeforeChildrenDropIndex((SqlDropIndex)node,ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1,273,VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDropIndex(TSqlDropIndex node,TContext ctx)
		{
			this.AfterChildrenDropIndex((SqlDropIndex)node,ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 273, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDropIndex(TSqlDropIndex node,TContext ctx)
		{
			this.EnterNodeDropIndex((SqlDropIndex)node,ctx);
		}
		/// <summary>
		/// The cast in the exit hook likewise routes to the general ExitNodeDropIndex rather than
		/// back here.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 273, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDropIndex(TSqlDropIndex node,TContext ctx)
		{
			this.ExitNodeDropIndex((SqlDropIndex)node,ctx);
		}
		/// <summary>
		/// The start of a DROP PROCEDURE is handled as a generic procedure start, so code written
		/// for ProcedureStart hooks also runs when a drop begins.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1,274,VisitorRequest.Visit)]
		protected virtual void VisitDropProcedureStart(TSqlDropProcedureStart node,TContext ctx)
		{
			VisitProcedureStart(node,ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1,274,VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDropProcedureStart(TSqlDropProcedureStart node,TContext ctx)
		{
			BeforeChildrenProcedureStart(node,ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1,274,VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDropProcedureStart(TSqlDropProcedureStart node,TContext ctx)
		{
			AfterChildrenProcedureStart(node,ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 274, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDropProcedureStart(TSqlDropProcedureStart node,TContext ctx)
		{
			// EnterNode for the drop-procedure start reuses EnterNodeProcedureStart.
			// Distinguishing a drop from other procedure starts requires overriding this hook
			// rather than the shared one.
			EnterNodeProcedureStart(node,ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 274, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDropProcedureStart(TSqlDropProcedureStart node,TContext ctx)
		{
			ExitNodeProcedureStart(node,ctx);
		}
		/// <summary>
		/// DROP ROUTE is the third drop form here that maps straight onto the
		/// DataDefinitionLanguage hooks.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1,275,VisitorRequest.Visit)]
		protected virtual void VisitDropRoute(TSqlDropRoute node,TContext ctx)
		{
			VisitDataDefinitionLanguage(node,ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1,275,VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDropRoute(TSqlDropRoute node,TContext ctx)
		{
			BeforeChildrenDataDefinitionLanguage(node,ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1,275,VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenDropRoute(TSqlDropRoute node,TContext ctx)
		{
			AfterChildrenDataDefinitionLanguage(node,ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 275, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeDropRoute(TSqlDropRoute node,TContext ctx)
		{
			EnterNodeDataDefinitionLanguage(node,ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1, 275, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeDropRoute(TSqlDropRoute node,TContext ctx)
		{
			ExitNodeDataDefinitionLanguage(node,ctx);
		}
		/// <summary>
		/// DROP SYNONYM hooks overload the general SqlDropSynonym hooks by name, and the cast in
		/// each call is what keeps them from recursing into themselves.
		/// </summary>
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1,276,VisitorRequest.Visit)]
		protected virtual void VisitDropSynonym(TSqlDropSynonym node,TContext ctx)
		{
			this.VisitDropSynonym((SqlDropSynonym)node,ctx);
		}
		[global::Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(1,276,VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenDropSynonym(TSqlDropSynonym node,TContext ctx)
		{
			// BeforeChildren casts to SqlDropSynonym for the same reason, binding to the general
			// overload instead of this method.
			this.BeforeChildrenDropSynonym((SqlDropSynonym)node,ctx);
		}
    }
}
