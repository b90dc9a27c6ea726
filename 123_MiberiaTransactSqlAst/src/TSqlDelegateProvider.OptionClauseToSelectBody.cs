/*
 * Routes visitor callbacks for T-SQL-specific AST nodes to the handlers of broader node
 * categories, so a T-SQL tree can be walked with logic written once for the general SQL node
 * kinds. Each node type gets a group of virtual handlers, one per VisitorRequest phase, and each
 * handler carries a DelegateRequestAttribute naming that phase and a number shared by the whole
 * group. Every default body passes the same node and context, unchanged, to the same phase of a
 * more general handler such as Compound, Stat, Keyword or an ANSI SQL base-type overload. Nothing
 * here keeps state of its own; ctx is only threaded through to the target handler.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    public abstract partial class TSqlDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        /// <summary>
        /// In every group in this class, the handlers for one node type share the attribute's
        /// second argument and differ only in the VisitorRequest value. A new phase handler for
        /// option clauses would follow the same pattern and reuse that number.
        /// </summary>
        [DelegateRequestAttribute(1, 464, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOptionClause(TSqlOptionClause node, TContext ctx)
        {
			// An option clause is finished as if it were a select body clause. Any override of
			// ExitNodeSelectBodyClause therefore also runs for option clauses, unless this method
			// is overridden as well.
			ExitNodeSelectBodyClause(node, ctx);
        }
        /// <summary>
        /// Order-by nodes go to the ANSI SQL order-by handlers rather than to a generic category,
        /// and each phase keeps the same method name on both sides of the call.
        /// </summary>
        [DelegateRequestAttribute(1, 465, VisitorRequest.Visit)]
        protected virtual void VisitOrderBy(TSqlOrderBy node, TContext ctx)
        {
						// The cast is what sends this call to the SqlOrderBy overload. Without it,
						// C# overload resolution treats this TSqlOrderBy method as the better
						// match, and the call would invoke itself until the stack overflows.
						VisitOrderBy((SqlOrderBy)node, ctx);
        }
        [DelegateRequestAttribute(1, 465, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOrderBy(TSqlOrderBy node, TContext ctx)
        {
						// Same reason as in VisitOrderBy: dropping the cast turns this method into
						// unbounded self-recursion, because the name and arity match the overload
						// that takes SqlOrderBy.
						BeforeChildrenOrderBy((SqlOrderBy)node, ctx);
        }
        [DelegateRequestAttribute(1, 465, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOrderBy(TSqlOrderBy node, TContext ctx)
        {
						// The cast selects the SqlOrderBy overload. Without it, this method would
						// call itself.
						AfterChildrenOrderBy((SqlOrderBy)node, ctx);
        }
        [DelegateRequestAttribute(1, 465, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOrderBy(TSqlOrderBy node, TContext ctx)
        {
						// The cast selects the SqlOrderBy overload. Without it, this method would
						// call itself.
						EnterNodeOrderBy((SqlOrderBy)node, ctx);
        }
        [DelegateRequestAttribute(1, 465, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOrderBy(TSqlOrderBy node, TContext ctx)
        {
			// The cast selects the SqlOrderBy overload. Without it, this method would call itself.
			ExitNodeOrderBy((SqlOrderBy)node, ctx);
        }
        /// <summary>
        /// OUT or OUTPUT markers are treated as plain keywords. Every phase goes to the matching
        /// Keyword handler, so keyword-wide logic in a derived class also applies to these nodes.
        /// </summary>
        [DelegateRequestAttribute(1, 607, VisitorRequest.Visit)]
        protected virtual void VisitOutOrOutput(TSqlOutOrOutput node, TContext ctx)
        {
			// No cast is needed here because the target method has a different name, so this call
			// cannot resolve back to VisitOutOrOutput. The node reaches the Keyword handler
			// through an implicit conversion to its parameter type.
			VisitKeyword(node, ctx);
        }
        [DelegateRequestAttribute(1, 607, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOutOrOutput(TSqlOutOrOutput node, TContext ctx)
        {
			BeforeChildrenKeyword(node, ctx);
        }
        [DelegateRequestAttribute(1, 607, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOutOrOutput(TSqlOutOrOutput node, TContext ctx)
        {
			AfterChildrenKeyword(node, ctx);
        }
        [DelegateRequestAttribute(1, 607, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOutOrOutput(TSqlOutOrOutput node, TContext ctx)
        {
			EnterNodeKeyword(node, ctx);
        }
        [DelegateRequestAttribute(1, 607, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOutOrOutput(TSqlOutOrOutput node, TContext ctx)
        {
			ExitNodeKeyword(node, ctx);
        }
        /// <summary>
        /// OVER clauses fall back to the Compound handlers. The partition-all, range-option and
        /// rollback-name groups below share these handlers, so a Compound override affects all four
        /// node types at once.
        /// </summary>
        [DelegateRequestAttribute(1, 466, VisitorRequest.Visit)]
        protected virtual void VisitOverClause(TSqlOverClause node, TContext ctx)
        {
			// The call passes the node without a cast. Overload resolution picks whichever
			// VisitCompound overload fits TSqlOverClause best.
			VisitCompound(node, ctx);
        }
        [DelegateRequestAttribute(1, 466, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOverClause(TSqlOverClause node, TContext ctx)
        {
			BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequestAttribute(1, 466, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOverClause(TSqlOverClause node, TContext ctx)
        {
			AfterChildrenCompound(node, ctx);
        }
        [DelegateRequestAttribute(1, 466, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOverClause(TSqlOverClause node, TContext ctx)
        {
			EnterNodeCompound(node, ctx);
        }
        [DelegateRequestAttribute(1, 466, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOverClause(TSqlOverClause node, TContext ctx)
        {
			ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// A parenthesized select is handled as a set query, so set-query handling also covers a
        /// select wrapped in parentheses.
        /// </summary>
        [DelegateRequestAttribute(1, 467, VisitorRequest.Visit)]
        protected virtual void VisitParenthesizedSelect(TSqlParenthesizedSelect node, TContext ctx)
        {
			// The explicit cast to SqlSetQuery fixes which VisitSetQuery overload is chosen.
			// Because the name differs from this method, the cast does not prevent self-recursion
			// here; it only pins the parameter type of the target.
			VisitSetQuery((SqlSetQuery) node, ctx);
        }
        [DelegateRequestAttribute(1, 467, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenParenthesizedSelect(TSqlParenthesizedSelect node, TContext ctx)
        {
			BeforeChildrenSetQuery((SqlSetQuery) node, ctx);
        }
        [DelegateRequestAttribute(1, 467, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenParenthesizedSelect(TSqlParenthesizedSelect node, TContext ctx)
        {
			AfterChildrenSetQuery((SqlSetQuery) node, ctx);
        }
        [DelegateRequestAttribute(1, 467, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeParenthesizedSelect(TSqlParenthesizedSelect node, TContext ctx)
        {
			EnterNodeSetQuery((SqlSetQuery) node, ctx);
        }
        [DelegateRequestAttribute(1, 467, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeParenthesizedSelect(TSqlParenthesizedSelect node, TContext ctx)
        {
			ExitNodeSetQuery((SqlSetQuery) node, ctx);
        }
        /// <summary>
        /// PARTITION ALL nodes are treated as generic compounds, in the same way as the OVER clause
        /// group above.
        /// </summary>
        [DelegateRequestAttribute(1, 468, VisitorRequest.Visit)]
        protected virtual void VisitPartitionAll(TSqlPartitionAll node, TContext ctx)
        {
			VisitCompound(node, ctx);
        }
        [DelegateRequestAttribute(1, 468, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPartitionAll(TSqlPartitionAll node, TContext ctx)
        {
			BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequestAttribute(1, 468, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPartitionAll(TSqlPartitionAll node, TContext ctx)
        {
			AfterChildrenCompound(node, ctx);
        }
        [DelegateRequestAttribute(1, 468, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePartitionAll(TSqlPartitionAll node, TContext ctx)
        {
			EnterNodeCompound(node, ctx);
        }
        [DelegateRequestAttribute(1, 468, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePartitionAll(TSqlPartitionAll node, TContext ctx)
        {
			ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// PRINT and procedure calls both go to the statement handlers. A statement-level override
        /// therefore sees them alongside every other statement routed to Stat.
        /// </summary>
        [DelegateRequestAttribute(1, 469, VisitorRequest.Visit)]
        protected virtual void VisitPrint(TSqlPrint node, TContext ctx)
        {
			// The node is passed as-is, so it binds to the VisitStat overload that best fits
			// TSqlPrint.
			VisitStat(node, ctx);
        }
        [DelegateRequestAttribute(1, 469, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPrint(TSqlPrint node, TContext ctx)
        {
			BeforeChildrenStat(node, ctx);
        }
        [DelegateRequestAttribute(1, 469, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPrint(TSqlPrint node, TContext ctx)
        {
			AfterChildrenStat(node, ctx);
        }
        [DelegateRequestAttribute(1, 469, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePrint(TSqlPrint node, TContext ctx)
        {
			EnterNodeStat(node, ctx);
        }
        [DelegateRequestAttribute(1, 469, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePrint(TSqlPrint node, TContext ctx)
        {
			ExitNodeStat(node, ctx);
        }
        /// <summary>
        /// Procedure calls use the same statement routing as PRINT, with no cast, for all five
        /// phases.
        /// </summary>
        [DelegateRequestAttribute(1, 470, VisitorRequest.Visit)]
        protected virtual void VisitProcedureCall(TSqlProcedureCall node, TContext ctx)
        {
			VisitStat(node, ctx);
        }
        [DelegateRequestAttribute(1, 470, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenProcedureCall(TSqlProcedureCall node, TContext ctx)
        {
			BeforeChildrenStat(node, ctx);
        }
        [DelegateRequestAttribute(1, 470, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenProcedureCall(TSqlProcedureCall node, TContext ctx)
        {
			AfterChildrenStat(node, ctx);
        }
        [DelegateRequestAttribute(1, 470, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeProcedureCall(TSqlProcedureCall node, TContext ctx)
        {
			EnterNodeStat(node, ctx);
        }
        [DelegateRequestAttribute(1, 470, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeProcedureCall(TSqlProcedureCall node, TContext ctx)
        {
			ExitNodeStat(node, ctx);
        }
        /// <summary>
        /// Range option statements are routed to the Compound handlers rather than to Stat, even
        /// though the type name calls them statements.
        /// </summary>
        [DelegateRequestAttribute(1, 471, VisitorRequest.Visit)]
        protected virtual void VisitRangeOptionStatement(TSqlRangeOptionStatement node, TContext ctx)
        {
			VisitCompound(node, ctx);
        }
        [DelegateRequestAttribute(1, 471, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRangeOptionStatement(TSqlRangeOptionStatement node, TContext ctx)
        {
			BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequestAttribute(1, 471, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRangeOptionStatement(TSqlRangeOptionStatement node, TContext ctx)
        {
			AfterChildrenCompound(node, ctx);
        }
        [DelegateRequestAttribute(1, 471, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRangeOptionStatement(TSqlRangeOptionStatement node, TContext ctx)
        {
			EnterNodeCompound(node, ctx);
        }
        [DelegateRequestAttribute(1, 471, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRangeOptionStatement(TSqlRangeOptionStatement node, TContext ctx)
        {
			ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// Unlike the PRINT and procedure-call groups, this group casts to SqlStat. The call binds
        /// to the overload whose parameter is SqlStat, even if another VisitStat overload would
        /// also accept the node.
        /// </summary>
        [DelegateRequestAttribute(1, 472, VisitorRequest.Visit)]
        protected virtual void VisitReconfigureStatement(TSqlReconfigureStatement node, TContext ctx)
        {
			// The cast makes the target overload explicit. Removing it could change which
			// VisitStat overload the compiler picks.
			VisitStat((SqlStat)node, ctx);
        }
        [DelegateRequestAttribute(1, 472, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenReconfigureStatement(TSqlReconfigureStatement node, TContext ctx)
        {
			BeforeChildrenStat((SqlStat)node, ctx);
        }
        [DelegateRequestAttribute(1, 472, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenReconfigureStatement(TSqlReconfigureStatement node, TContext ctx)
        {
			AfterChildrenStat((SqlStat)node, ctx);
        }
        [DelegateRequestAttribute(1, 472, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeReconfigureStatement(TSqlReconfigureStatement node, TContext ctx)
        {
			EnterNodeStat((SqlStat)node, ctx);
        }
        [DelegateRequestAttribute(1, 472, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeReconfigureStatement(TSqlReconfigureStatement node, TContext ctx)
        {
			ExitNodeStat((SqlStat)node, ctx);
        }
        /// <summary>
        /// Rename statements are handled as data definition language, so DDL-wide handling in a
        /// derived class also applies to renames.
        /// </summary>
        [DelegateRequestAttribute(1, 473, VisitorRequest.Visit)]
        protected virtual void VisitRenameObjectStatement(TSqlRenameObjectStatement node, TContext ctx)
        {
			// The cast to SqlDataDefinitionLanguage pins the overload, in the same way as the
			// SqlStat cast above.
			VisitDataDefinitionLanguage((SqlDataDefinitionLanguage) node, ctx);
        }
        [DelegateRequestAttribute(1, 473, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRenameObjectStatement(TSqlRenameObjectStatement node, TContext ctx)
        {
			BeforeChildrenDataDefinitionLanguage((SqlDataDefinitionLanguage) node, ctx);
        }
        [DelegateRequestAttribute(1, 473, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRenameObjectStatement(TSqlRenameObjectStatement node, TContext ctx)
        {
			AfterChildrenDataDefinitionLanguage((SqlDataDefinitionLanguage) node, ctx);
        }
        [DelegateRequestAttribute(1, 473, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRenameObjectStatement(TSqlRenameObjectStatement node, TContext ctx)
        {
			EnterNodeDataDefinitionLanguage((SqlDataDefinitionLanguage) node, ctx);
        }
        [DelegateRequestAttribute(1, 473, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRenameObjectStatement(TSqlRenameObjectStatement node, TContext ctx)
        {
			ExitNodeDataDefinitionLanguage((SqlDataDefinitionLanguage) node, ctx);
        }
        /// <summary>
        /// A RETURNS TABLE type is handled as a general returns type, reusing the ANSI SQL
        /// returns-type handlers for every phase.
        /// </summary>
        [DelegateRequestAttribute(1, 474, VisitorRequest.Visit)]
        protected virtual void VisitReturnsTableType(TSqlReturnsTableType node, TContext ctx)
        {
			// The cast selects the SqlReturnsType overload explicitly. The method name already
			// differs from this one, so the call cannot recurse.
			VisitReturnsType((SqlReturnsType) node, ctx);
        }
        [DelegateRequestAttribute(1, 474, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenReturnsTableType(TSqlReturnsTableType node, TContext ctx)
        {
			BeforeChildrenReturnsType((SqlReturnsType) node, ctx);
        }
        [DelegateRequestAttribute(1, 474, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenReturnsTableType(TSqlReturnsTableType node, TContext ctx)
        {
			AfterChildrenReturnsType((SqlReturnsType) node, ctx);
        }
        [DelegateRequestAttribute(1, 474, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeReturnsTableType(TSqlReturnsTableType node, TContext ctx)
        {
			EnterNodeReturnsType((SqlReturnsType) node, ctx);
        }
        [DelegateRequestAttribute(1, 474, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeReturnsTableType(TSqlReturnsTableType node, TContext ctx)
        {
			ExitNodeReturnsType((SqlReturnsType) node, ctx);
        }
        /// <summary>
        /// REVERT is routed to the transaction control language handlers, grouping it with other
        /// transaction control nodes.
        /// </summary>
        [DelegateRequestAttribute(1, 475, VisitorRequest.Visit)]
        protected virtual void VisitRevertStatement(TSqlRevertStatement node, TContext ctx)
        {
			// The cast pins the SqlTransactionControlLanguage overload for this phase; the sibling
			// handlers below do the same for theirs.
			VisitTransactionControlLanguage((SqlTransactionControlLanguage) node, ctx);
        }
        [DelegateRequestAttribute(1, 475, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRevertStatement(TSqlRevertStatement node, TContext ctx)
        {
			BeforeChildrenTransactionControlLanguage((SqlTransactionControlLanguage) node, ctx);
        }
        [DelegateRequestAttribute(1, 475, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRevertStatement(TSqlRevertStatement node, TContext ctx)
        {
			AfterChildrenTransactionControlLanguage((SqlTransactionControlLanguage) node, ctx);
        }
        [DelegateRequestAttribute(1, 475, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRevertStatement(TSqlRevertStatement node, TContext ctx)
        {
			EnterNodeTransactionControlLanguage((SqlTransactionControlLanguage) node, ctx);
        }
        [DelegateRequestAttribute(1, 475, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRevertStatement(TSqlRevertStatement node, TContext ctx)
        {
			ExitNodeTransactionControlLanguage((SqlTransactionControlLanguage) node, ctx);
        }
        /// <summary>
        /// Rollback names are treated as generic compounds, not as transaction nodes, so
        /// Transaction-level overrides do not see them.
        /// </summary>
        [DelegateRequestAttribute(1, 476, VisitorRequest.Visit)]
        protected virtual void VisitRollbackName(TSqlRollbackName node, TContext ctx)
        {
			VisitCompound(node, ctx);
        }
        [DelegateRequestAttribute(1, 476, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRollbackName(TSqlRollbackName node, TContext ctx)
        {
			BeforeChildrenCompound(node, ctx);
        }
        [DelegateRequestAttribute(1, 476, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRollbackName(TSqlRollbackName node, TContext ctx)
        {
			AfterChildrenCompound(node, ctx);
        }
        [DelegateRequestAttribute(1, 476, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRollbackName(TSqlRollbackName node, TContext ctx)
        {
			EnterNodeCompound(node, ctx);
        }
        [DelegateRequestAttribute(1, 476, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRollbackName(TSqlRollbackName node, TContext ctx)
        {
			ExitNodeCompound(node, ctx);
        }
        /// <summary>
        /// Routine bodies go to the ANSI SQL routine-body handlers of the same name.
        /// </summary>
        [DelegateRequestAttribute(1, 477, VisitorRequest.Visit)]
        protected virtual void VisitRoutineBody(TSqlRoutineBody node, TContext ctx)
        {
			// The cast is required here: without it, the call resolves to this TSqlRoutineBody
			// method itself and recurses without end.
			VisitRoutineBody((SqlRoutineBody) node, ctx);
        }
        [DelegateRequestAttribute(1, 477, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRoutineBody(TSqlRoutineBody node, TContext ctx)
        {
			// The cast selects the SqlRoutineBody overload. Without it, this method would call
			// itself.
			BeforeChildrenRoutineBody((SqlRoutineBody) node, ctx);
        }
        [DelegateRequestAttribute(1, 477, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRoutineBody(TSqlRoutineBody node, TContext ctx)
        {
			// The cast selects the SqlRoutineBody overload. Without it, this method would call
			// itself.
			AfterChildrenRoutineBody((SqlRoutineBody) node, ctx);
        }
        [DelegateRequestAttribute(1, 477, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRoutineBody(TSqlRoutineBody node, TContext ctx)
        {
			// The cast selects the SqlRoutineBody overload. Without it, this method would call
			// itself.
			EnterNodeRoutineBody((SqlRoutineBody) node, ctx);
        }
        [DelegateRequestAttribute(1, 477, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRoutineBody(TSqlRoutineBody node, TContext ctx)
        {
			// The cast selects the SqlRoutineBody overload. Without it, this method would call
			// itself.
			ExitNodeRoutineBody((SqlRoutineBody) node, ctx);
        }
        /// <summary>
        /// SAVE TRANSACTION is routed to the Transaction handlers with no cast. The target name
        /// differs from these methods, so the call binds to the Transaction overload that best fits
        /// TSqlSaveTransaction.
        /// </summary>
        [DelegateRequestAttribute(1, 478, VisitorRequest.Visit)]
        protected virtual void VisitSaveTransaction(TSqlSaveTransaction node, TContext ctx)
        {
			VisitTransaction(node, ctx);
        }
        [DelegateRequestAttribute(1, 478, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSaveTransaction(TSqlSaveTransaction node, TContext ctx)
        {
			BeforeChildrenTransaction(node, ctx);
        }
        [DelegateRequestAttribute(1, 478, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSaveTransaction(TSqlSaveTransaction node, TContext ctx)
        {
			AfterChildrenTransaction(node, ctx);
        }
        [DelegateRequestAttribute(1, 478, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSaveTransaction(TSqlSaveTransaction node, TContext ctx)
        {
			EnterNodeTransaction(node, ctx);
        }
        [DelegateRequestAttribute(1, 478, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSaveTransaction(TSqlSaveTransaction node, TContext ctx)
        {
			ExitNodeTransaction(node, ctx);
        }
        /// <summary>
        /// Select bodies go to the ANSI SQL select-body handlers of the same name.
        /// </summary>
        [DelegateRequestAttribute(1, 479, VisitorRequest.Visit)]
        protected virtual void VisitSelectBody(TSqlSelectBody node, TContext ctx)
        {
			// The cast is required here: without it, overload resolution picks this TSqlSelectBody
			// method and the call recurses until the stack overflows.
			VisitSelectBody((SqlSelectBody) node, ctx);
        }
        [DelegateRequestAttribute(1, 479, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSelectBody(TSqlSelectBody node, TContext ctx)
        {
			// The cast selects the SqlSelectBody overload. Without it, this method would call
			// itself.
			BeforeChildrenSelectBody((SqlSelectBody) node, ctx);
        }
    }
}
