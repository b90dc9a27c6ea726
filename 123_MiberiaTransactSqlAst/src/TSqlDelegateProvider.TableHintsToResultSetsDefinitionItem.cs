/*
 * Routes visitor hooks for a set of T-SQL syntax node types to shared handlers. Each protected
 * virtual method carries a DelegateRequest attribute. Its first argument is the same for every
 * hook of one node type, and its second names the hook kind: Visit, BeforeChildren, AfterChildren,
 * EnterNode or ExitNode. Most methods pass the node and the context unchanged to the Compound
 * handler of the same hook kind. The two cursor node types go to the matching CursorOption handler
 * instead. No fields are declared here, so ctx is the only state passed between hooks, and a
 * derived class changes one node type's behavior by overriding that type's method.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Transact.Sql.Ast;

[DelegateProviderRoot(1, 609)]
public abstract partial class TSqlDelegateProvider<TContext>: Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
{
	/// <summary>
	/// The two TSqlTableHints hooks here both carry request number 540 and send the node to the
	/// compound handler of the same hook kind, leaving ctx untouched.
	/// </summary>
	[DelegateRequest(540, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeTableHints(TSqlTableHints node, TContext ctx)
	{
		// No null check is made here, so whatever node value arrives is handed straight to
		// EnterNodeCompound, and that handler decides what happens with it.
		EnterNodeCompound(node, ctx);
	}
	/// <summary>
	/// ExitNode counterpart of the hook above, and ctx is the only state the pair shares. An
	/// override that records something in ctx on enter has to undo it here, or the change outlives
	/// this node.
	/// </summary>
	[DelegateRequest(540, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeTableHints(TSqlTableHints node, TContext ctx)
	{
		// Overriding only one of the enter/exit pair without calling base means the compound
		// handlers see an exit for this node without its enter, or the reverse.
		ExitNodeCompound(node, ctx);
	}
	/// <summary>
	/// All five hooks for TSqlWithTableHintClause use request number 541. The number stays the same
	/// across one node type's hooks, while the VisitorRequest value selects the hook kind.
	/// </summary>
	[DelegateRequest(541, VisitorRequest.Visit)]
	protected virtual void VisitWithTableHintClause(TSqlWithTableHintClause node, TContext ctx)
	{
		// A derived class can override this method to treat this node apart from other compound
		// nodes. Calling base from the override keeps the shared compound behavior as well.
		VisitCompound(node, ctx);
	}
	[DelegateRequest(541, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenWithTableHintClause(TSqlWithTableHintClause node, TContext ctx)
	{
		// The node is passed as its own type to the compound handler, so this compiles only while
		// TSqlWithTableHintClause converts to that handler's node parameter.
		BeforeChildrenCompound(node, ctx);
	}
	[DelegateRequest(541, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenWithTableHintClause(TSqlWithTableHintClause node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}
	[DelegateRequest(541, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeWithTableHintClause(TSqlWithTableHintClause node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}
	[DelegateRequest(541, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeWithTableHintClause(TSqlWithTableHintClause node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}
	/// <summary>
	/// TSqlSetPasswordOption hooks, numbered 609, follow the same one-line forwarding pattern. A
	/// new node type added to this class would copy this five-method block with its own number and
	/// the matching Compound calls.
	/// </summary>
	[DelegateRequest(609, VisitorRequest.Visit)]
	protected virtual void VisitSetPasswordOption(TSqlSetPasswordOption node, TContext ctx)
	{
		// The node arrives already typed as TSqlSetPasswordOption. An override can read its
		// specific members here before handing it to the general compound path.
		VisitCompound(node, ctx);
	}
	[DelegateRequest(609, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenSetPasswordOption(TSqlSetPasswordOption node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}
	[DelegateRequest(609, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenSetPasswordOption(TSqlSetPasswordOption node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}
	[DelegateRequest(609, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeSetPasswordOption(TSqlSetPasswordOption node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}
	[DelegateRequest(609, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeSetPasswordOption(TSqlSetPasswordOption node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}
	/// <summary>
	/// Each method here returns void, so any result of visiting a TSqlAddIndexBody has to be
	/// written into ctx or into the node, by the compound handlers or by an override.
	/// </summary>
	[DelegateRequest(610, VisitorRequest.Visit)]
	protected virtual void VisitAddIndexBody(TSqlAddIndexBody node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}
	[DelegateRequest(610, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenAddIndexBody(TSqlAddIndexBody node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}
	[DelegateRequest(610, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenAddIndexBody(TSqlAddIndexBody node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}
	[DelegateRequest(610, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeAddIndexBody(TSqlAddIndexBody node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}
	[DelegateRequest(610, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeAddIndexBody(TSqlAddIndexBody node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}
	/// <summary>
	/// Each TSqlDataDeletionOption hook is protected virtual, so only this class and classes
	/// derived from it can call or override it.
	/// </summary>
	[DelegateRequest(611, VisitorRequest.Visit)]
	protected virtual void VisitDataDeletionOption(TSqlDataDeletionOption node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}
	[DelegateRequest(611, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenDataDeletionOption(TSqlDataDeletionOption node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}
	[DelegateRequest(611, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenDataDeletionOption(TSqlDataDeletionOption node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}
	[DelegateRequest(611, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeDataDeletionOption(TSqlDataDeletionOption node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}
	[DelegateRequest(611, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeDataDeletionOption(TSqlDataDeletionOption node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}
	/// <summary>
	/// TSqlHistoryTableOption hooks, numbered 612, forward each hook kind to the compound handler
	/// of the same name and add nothing of their own.
	/// </summary>
	[DelegateRequest(612, VisitorRequest.Visit)]
	protected virtual void VisitHistoryTableOption(TSqlHistoryTableOption node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}
	[DelegateRequest(612, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenHistoryTableOption(TSqlHistoryTableOption node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}
	/// <summary>
	/// Work placed in an override before the base call runs ahead of AfterChildrenCompound for this
	/// node. Work placed after the base call sees any changes that handler made to ctx.
	/// </summary>
	[DelegateRequest(612, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenHistoryTableOption(TSqlHistoryTableOption node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}
	[DelegateRequest(612, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeHistoryTableOption(TSqlHistoryTableOption node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}
	[DelegateRequest(612, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeHistoryTableOption(TSqlHistoryTableOption node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}
	/// <summary>
	/// In any override of these TSqlBulkOption hooks, the order matters. Code before the base call
	/// runs before VisitCompound sees the node, and code after it runs once the compound handler
	/// has finished.
	/// </summary>
	[DelegateRequest(613, VisitorRequest.Visit)]
	protected virtual void VisitBulkOption(TSqlBulkOption node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}
	[DelegateRequest(613, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenBulkOption(TSqlBulkOption node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}
	[DelegateRequest(613, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenBulkOption(TSqlBulkOption node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}
	[DelegateRequest(613, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeBulkOption(TSqlBulkOption node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}
	[DelegateRequest(613, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeBulkOption(TSqlBulkOption node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}
	/// <summary>
	/// TSqlIndexOption hooks use request number 614. Overriding one kind, such as Visit, leaves the
	/// other four kinds on the compound path.
	/// </summary>
	[DelegateRequest(614, VisitorRequest.Visit)]
	protected virtual void VisitIndexOption(TSqlIndexOption node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}
	[DelegateRequest(614, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenIndexOption(TSqlIndexOption node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}
	[DelegateRequest(614, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenIndexOption(TSqlIndexOption node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}
	[DelegateRequest(614, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeIndexOption(TSqlIndexOption node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}
	[DelegateRequest(614, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeIndexOption(TSqlIndexOption node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}
	/// <summary>
	/// TSqlUniqueColumnConstraintWith hooks, numbered 615, forward unchanged. Replacing a body here
	/// without calling base removes the compound behavior for this node type only.
	/// </summary>
	[DelegateRequest(615, VisitorRequest.Visit)]
	protected virtual void VisitUniqueColumnConstraintWith(TSqlUniqueColumnConstraintWith node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}
	[DelegateRequest(615, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenUniqueColumnConstraintWith(TSqlUniqueColumnConstraintWith node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}
	[DelegateRequest(615, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenUniqueColumnConstraintWith(TSqlUniqueColumnConstraintWith node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}
	[DelegateRequest(615, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeUniqueColumnConstraintWith(TSqlUniqueColumnConstraintWith node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}
	[DelegateRequest(615, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeUniqueColumnConstraintWith(TSqlUniqueColumnConstraintWith node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}
	/// <summary>
	/// TSqlOnPartitionOrExpr hooks, numbered 616, go to the same compound handlers as their
	/// neighbours. A shared change for all these node types therefore belongs in those handlers
	/// rather than in every method here.
	/// </summary>
	[DelegateRequest(616, VisitorRequest.Visit)]
	protected virtual void VisitOnPartitionOrExpr(TSqlOnPartitionOrExpr node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}
	[DelegateRequest(616, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenOnPartitionOrExpr(TSqlOnPartitionOrExpr node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}
	[DelegateRequest(616, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenOnPartitionOrExpr(TSqlOnPartitionOrExpr node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}
	[DelegateRequest(616, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeOnPartitionOrExpr(TSqlOnPartitionOrExpr node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}
	[DelegateRequest(616, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeOnPartitionOrExpr(TSqlOnPartitionOrExpr node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}
	/// <summary>
	/// TSqlTableOption hooks, numbered 617, forward node and ctx unchanged for every hook kind.
	/// </summary>
	[DelegateRequest(617, VisitorRequest.Visit)]
	protected virtual void VisitTableOption(TSqlTableOption node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}
	[DelegateRequest(617, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenTableOption(TSqlTableOption node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}
	[DelegateRequest(617, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenTableOption(TSqlTableOption node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}
	[DelegateRequest(617, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeTableOption(TSqlTableOption node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}
	[DelegateRequest(617, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeTableOption(TSqlTableOption node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}
	/// <summary>
	/// TSqlLimitedOptionsList hooks, numbered 618, follow the same pattern. A list node gets no
	/// per-item work here, so any per-item work comes from the compound handlers or an override.
	/// </summary>
	[DelegateRequest(618, VisitorRequest.Visit)]
	protected virtual void VisitLimitedOptionsList(TSqlLimitedOptionsList node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}
	[DelegateRequest(618, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenLimitedOptionsList(TSqlLimitedOptionsList node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}
	[DelegateRequest(618, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenLimitedOptionsList(TSqlLimitedOptionsList node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}
	[DelegateRequest(618, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeLimitedOptionsList(TSqlLimitedOptionsList node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}
	[DelegateRequest(618, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeLimitedOptionsList(TSqlLimitedOptionsList node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}
	/// <summary>
	/// Unlike most node types here, TSqlCursorLocalGlobal goes to the CursorOption handlers, not
	/// the Compound ones. An override of VisitCursorOption therefore also affects this node unless
	/// VisitCursorLocalGlobal is overridden too.
	/// </summary>
	[DelegateRequest(619, VisitorRequest.Visit)]
	protected virtual void VisitCursorLocalGlobal(TSqlCursorLocalGlobal node, TContext ctx)
	{
		// This call compiles only while TSqlCursorLocalGlobal converts to the node parameter of
		// VisitCursorOption. Changing that type relationship means changing all five forwards for
		// this node.
		VisitCursorOption(node, ctx);
	}
	[DelegateRequest(619, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenCursorLocalGlobal(TSqlCursorLocalGlobal node, TContext ctx)
	{
		BeforeChildrenCursorOption(node, ctx);
	}
	[DelegateRequest(619, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenCursorLocalGlobal(TSqlCursorLocalGlobal node, TContext ctx)
	{
		AfterChildrenCursorOption(node, ctx);
	}
	[DelegateRequest(619, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeCursorLocalGlobal(TSqlCursorLocalGlobal node, TContext ctx)
	{
		EnterNodeCursorOption(node, ctx);
	}
	[DelegateRequest(619, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeCursorLocalGlobal(TSqlCursorLocalGlobal node, TContext ctx)
	{
		ExitNodeCursorOption(node, ctx);
	}
	/// <summary>
	/// TSqlCursorReadScroll takes the same CursorOption route as TSqlCursorLocalGlobal, so both
	/// node types share whatever behavior the CursorOption hooks supply.
	/// </summary>
	[DelegateRequest(620, VisitorRequest.Visit)]
	protected virtual void VisitCursorReadScroll(TSqlCursorReadScroll node, TContext ctx)
	{
		VisitCursorOption(node, ctx);
	}
	[DelegateRequest(620, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenCursorReadScroll(TSqlCursorReadScroll node, TContext ctx)
	{
		BeforeChildrenCursorOption(node, ctx);
	}
	[DelegateRequest(620, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenCursorReadScroll(TSqlCursorReadScroll node, TContext ctx)
	{
		AfterChildrenCursorOption(node, ctx);
	}
	[DelegateRequest(620, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeCursorReadScroll(TSqlCursorReadScroll node, TContext ctx)
	{
		EnterNodeCursorOption(node, ctx);
	}
	[DelegateRequest(620, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeCursorReadScroll(TSqlCursorReadScroll node, TContext ctx)
	{
		ExitNodeCursorOption(node, ctx);
	}
	/// <summary>
	/// TSqlContextSpecificationWithClause hooks, numbered 621, are back on the compound path like
	/// the non-cursor nodes above.
	/// </summary>
	[DelegateRequest(621, VisitorRequest.Visit)]
	protected virtual void VisitContextSpecificationWithClause(TSqlContextSpecificationWithClause node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}
	[DelegateRequest(621, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenContextSpecificationWithClause(TSqlContextSpecificationWithClause node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}
	[DelegateRequest(621, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenContextSpecificationWithClause(TSqlContextSpecificationWithClause node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}
	[DelegateRequest(621, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeContextSpecificationWithClause(TSqlContextSpecificationWithClause node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}
	[DelegateRequest(621, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeContextSpecificationWithClause(TSqlContextSpecificationWithClause node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}
	/// <summary>
	/// TSqlExecuteArg hooks, numbered 622, each pass the argument node on unchanged. Per-argument
	/// handling has to come from an override or from the compound handlers.
	/// </summary>
	[DelegateRequest(622, VisitorRequest.Visit)]
	protected virtual void VisitExecuteArg(TSqlExecuteArg node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}
	[DelegateRequest(622, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenExecuteArg(TSqlExecuteArg node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}
	[DelegateRequest(622, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenExecuteArg(TSqlExecuteArg node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}
	[DelegateRequest(622, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeExecuteArg(TSqlExecuteArg node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}
	[DelegateRequest(622, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeExecuteArg(TSqlExecuteArg node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}
	/// <summary>
	/// TSqlExecuteWithOption hooks, numbered 623, forward to the compound handlers in the same
	/// one-to-one way as the other compound node types.
	/// </summary>
	[DelegateRequest(623, VisitorRequest.Visit)]
	protected virtual void VisitExecuteWithOption(TSqlExecuteWithOption node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}
	[DelegateRequest(623, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenExecuteWithOption(TSqlExecuteWithOption node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}
	[DelegateRequest(623, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenExecuteWithOption(TSqlExecuteWithOption node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}
	[DelegateRequest(623, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeExecuteWithOption(TSqlExecuteWithOption node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}
	[DelegateRequest(623, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeExecuteWithOption(TSqlExecuteWithOption node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}
	/// <summary>
	/// TSqlResulSetsItem (624) and TSqlResultSetsDefinitionItem (625) are separate node types with
	/// separate numbers. Overriding a hook for one leaves the other on the compound path.
	/// </summary>
	[DelegateRequest(624, VisitorRequest.Visit)]
	protected virtual void VisitResulSetsItem(TSqlResulSetsItem node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}
	[DelegateRequest(624, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenResulSetsItem(TSqlResulSetsItem node, TContext ctx)
	{
		BeforeChildrenCompound(node, ctx);
	}
	[DelegateRequest(624, VisitorRequest.AfterChildren)]
	protected virtual void AfterChildrenResulSetsItem(TSqlResulSetsItem node, TContext ctx)
	{
		AfterChildrenCompound(node, ctx);
	}
	[DelegateRequest(624, VisitorRequest.EnterNode)]
	protected virtual void EnterNodeResulSetsItem(TSqlResulSetsItem node, TContext ctx)
	{
		EnterNodeCompound(node, ctx);
	}
	[DelegateRequest(624, VisitorRequest.ExitNode)]
	protected virtual void ExitNodeResulSetsItem(TSqlResulSetsItem node, TContext ctx)
	{
		ExitNodeCompound(node, ctx);
	}
	/// <summary>
	/// The TSqlResultSetsDefinitionItem hooks here use request number 625 and forward Visit and
	/// BeforeChildren to the compound handlers, like the other compound nodes.
	/// </summary>
	[DelegateRequest(625, VisitorRequest.Visit)]
	protected virtual void VisitResultSetsDefinitionItem(TSqlResultSetsDefinitionItem node, TContext ctx)
	{
		VisitCompound(node, ctx);
	}
	[DelegateRequest(625, VisitorRequest.BeforeChildren)]
	protected virtual void BeforeChildrenResultSetsDefinitionItem(TSqlResultSetsDefinitionItem node, TContext ctx)
	{
		// As elsewhere in this class, an override that skips the base call drops
		// BeforeChildrenCompound for this node type while its other hooks keep forwarding.
		BeforeChildrenCompound(node, ctx);
	}
}
