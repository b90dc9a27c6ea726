/*
 * Routes visitor callbacks for a set of Ora-prefixed AST node types onto handlers for broader node
 * kinds. For example, an OraLockRowClause is handled exactly like any compound node unless a
 * subclass overrides its hook. Each method carries a DelegateRequest attribute that pairs a node
 * id with one VisitorRequest phase. Each method body passes node and ctx unchanged to exactly one
 * other handler and returns nothing. The methods for one node type share the same id and differ
 * only in phase: Visit, BeforeChildren, AfterChildren, EnterNode or ExitNode. Nothing is stored
 * here, so any state a traversal builds up lives in ctx or in the handlers these calls reach.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Miberia.AnsiSql.AST;
namespace Miberia.Ora.Sql.Ast
{
    public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        /// <summary>
        /// Three phases are attached to OraInsertionTargetTableExpression here: AfterChildren,
        /// EnterNode and ExitNode. Each reuses the InsertionTarget handler for the same phase, so a
        /// change to those InsertionTarget handlers also changes how this node is processed, unless
        /// the matching method below is overridden.
        /// </summary>
        [DelegateRequest(1, 874, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenInsertionTargetTableExpression(OraInsertionTargetTableExpression node, TContext ctx)
        {
			// This call is unqualified, so unlike the base-qualified calls further down it is not
			// pinned to SqlDelegateProvider's own implementation.
			AfterChildrenInsertionTarget(node, ctx);
        }

        /// <summary>
        /// The attribute's id and phase must match the method's role. Copying a method without
        /// updating the VisitorRequest value would give one node two handlers for the same phase
        /// and none for another.
        /// </summary>
        [DelegateRequest(1, 874, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeInsertionTargetTableExpression(OraInsertionTargetTableExpression node, TContext ctx)
        {
			EnterNodeInsertionTarget(node, ctx);
        }

        [DelegateRequest(1, 874, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeInsertionTargetTableExpression(OraInsertionTargetTableExpression node, TContext ctx)
        {
			ExitNodeInsertionTarget(node, ctx);
        }

        /// <summary>
        /// OraInsertValuesConstructor does not collapse into a general handler. Each of its five
        /// phases defers to the same-named method inherited from SqlDelegateProvider, so the
        /// ANSI-level behaviour for that construct applies unchanged.
        /// </summary>
        [DelegateRequest(1, 875, VisitorRequest.Visit)]
		protected virtual void VisitInsertValuesConstructor(OraInsertValuesConstructor node, TContext ctx)
        {
			// The base qualifier is required. Unqualified, overload resolution prefers this
			// method, which is declared in the more derived class with the exact node type, so the
			// call would invoke itself and recurse without end.
			base.VisitInsertValuesConstructor(node, ctx);
        }

        [DelegateRequest(1, 875, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenInsertValuesConstructor(OraInsertValuesConstructor node, TContext ctx)
        {
			// As with Visit, base binds non-virtually to SqlDelegateProvider's implementation. An
			// override of that inherited overload in a class derived from this one is therefore
			// not reached through this path.
			base.BeforeChildrenInsertValuesConstructor(node, ctx);
        }

        [DelegateRequest(1, 875, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenInsertValuesConstructor(OraInsertValuesConstructor node, TContext ctx)
        {
			base.AfterChildrenInsertValuesConstructor(node, ctx);
        }

        /// <summary>
        /// Overriding only the EnterNode hook while keeping the inherited ExitNode behaviour is
        /// allowed. However, anything the override sets up on ctx then has no matching teardown
        /// unless ExitNodeInsertValuesConstructor is overridden too.
        /// </summary>
        [DelegateRequest(1, 875, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeInsertValuesConstructor(OraInsertValuesConstructor node, TContext ctx)
        {
			base.EnterNodeInsertValuesConstructor(node, ctx);
        }

        [DelegateRequest(1, 875, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeInsertValuesConstructor(OraInsertValuesConstructor node, TContext ctx)
        {
			base.ExitNodeInsertValuesConstructor(node, ctx);
        }

        /// <summary>
        /// OraMultiTableInsertAll is routed to the MutiTableInsertValue handlers, using that name
        /// as it stands. Any behaviour defined there for that handler family therefore applies to
        /// this node as well.
        /// </summary>
        [DelegateRequest(1, 876, VisitorRequest.Visit)]
		protected virtual void VisitMultiTableInsertAll(OraMultiTableInsertAll node, TContext ctx)
        {
			// Passes the node through without casting. The target handler must accept the
			// OraMultiTableInsertAll type or a type it converts to implicitly.
			VisitMutiTableInsertValue(node, ctx);
        }

        [DelegateRequest(1, 876, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenMultiTableInsertAll(OraMultiTableInsertAll node, TContext ctx)
        {
			BeforeChildrenMutiTableInsertValue(node, ctx);
        }

        [DelegateRequest(1, 876, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenMultiTableInsertAll(OraMultiTableInsertAll node, TContext ctx)
        {
			AfterChildrenMutiTableInsertValue(node, ctx);
        }

        [DelegateRequest(1, 876, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeMultiTableInsertAll(OraMultiTableInsertAll node, TContext ctx)
        {
			EnterNodeMutiTableInsertValue(node, ctx);
        }

        [DelegateRequest(1, 876, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeMultiTableInsertAll(OraMultiTableInsertAll node, TContext ctx)
        {
			ExitNodeMutiTableInsertValue(node, ctx);
        }

        /// <summary>
        /// OraIsEmptyPredicate reuses the generic Predicate handlers, so code written for
        /// predicates in general sees this node without special casing.
        /// </summary>
        [DelegateRequest(1, 877, VisitorRequest.Visit)]
		protected virtual void VisitIsEmptyPredicate(OraIsEmptyPredicate node, TContext ctx)
        {
			// A subclass that needs predicate-wide behaviour can override VisitPredicate once. A
			// subclass that needs behaviour for this predicate alone overrides this method
			// instead.
			VisitPredicate(node, ctx);
        }

        [DelegateRequest(1, 877, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenIsEmptyPredicate(OraIsEmptyPredicate node, TContext ctx)
        {
			BeforeChildrenPredicate(node, ctx);
        }

        [DelegateRequest(1, 877, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenIsEmptyPredicate(OraIsEmptyPredicate node, TContext ctx)
        {
			AfterChildrenPredicate(node, ctx);
        }

        [DelegateRequest(1, 877, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeIsEmptyPredicate(OraIsEmptyPredicate node, TContext ctx)
        {
			EnterNodePredicate(node, ctx);
        }

        [DelegateRequest(1, 877, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeIsEmptyPredicate(OraIsEmptyPredicate node, TContext ctx)
        {
			ExitNodePredicate(node, ctx);
        }

        /// <summary>
        /// OraIsOfType has no handler of its own at a more specific level. All five phases fall
        /// through to the Compound handlers, the same target used by most clause nodes in this
        /// class.
        /// </summary>
        [DelegateRequest(1, 878, VisitorRequest.Visit)]
		protected virtual void VisitIsOfType(OraIsOfType node, TContext ctx)
        {
			// For example, visiting an OraIsOfType node calls VisitCompound(node, ctx) with the
			// same two arguments and nothing else.
			VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 878, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenIsOfType(OraIsOfType node, TContext ctx)
        {
			BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 878, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenIsOfType(OraIsOfType node, TContext ctx)
        {
			AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 878, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeIsOfType(OraIsOfType node, TContext ctx)
        {
			EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 878, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeIsOfType(OraIsOfType node, TContext ctx)
        {
			ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// OraLabeledStat maps onto the BaseLabeledStat handlers rather than Compound, keeping
        /// labeled-statement processing in one place.
        /// </summary>
        [DelegateRequest(1, 879, VisitorRequest.Visit)]
		protected virtual void VisitLabeledStat(OraLabeledStat node, TContext ctx)
        {
			// Forwards to VisitBaseLabeledStat. Overriding that one method affects every node
			// routed to it, including this one.
			VisitBaseLabeledStat(node, ctx);
        }

        [DelegateRequest(1, 879, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenLabeledStat(OraLabeledStat node, TContext ctx)
        {
			BeforeChildrenBaseLabeledStat(node, ctx);
        }

        [DelegateRequest(1, 879, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenLabeledStat(OraLabeledStat node, TContext ctx)
        {
			AfterChildrenBaseLabeledStat(node, ctx);
        }

        [DelegateRequest(1, 879, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeLabeledStat(OraLabeledStat node, TContext ctx)
        {
			EnterNodeBaseLabeledStat(node, ctx);
        }

        [DelegateRequest(1, 879, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeLabeledStat(OraLabeledStat node, TContext ctx)
        {
			ExitNodeBaseLabeledStat(node, ctx);
        }

        /// <summary>
        /// OraLibraryClause is treated as a plain compound node in every phase.
        /// </summary>
        [DelegateRequest(1, 880, VisitorRequest.Visit)]
		protected virtual void VisitLibraryClause(OraLibraryClause node, TContext ctx)
        {
			// Replacing this body changes only OraLibraryClause. Other node types that call
			// VisitCompound are unaffected.
			VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 880, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenLibraryClause(OraLibraryClause node, TContext ctx)
        {
			BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 880, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenLibraryClause(OraLibraryClause node, TContext ctx)
        {
			AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 880, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeLibraryClause(OraLibraryClause node, TContext ctx)
        {
			EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 880, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeLibraryClause(OraLibraryClause node, TContext ctx)
        {
			ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// OraLockExclusiveClause, OraLockRowClause and OraLockShareClause are handled identically
        /// through Compound. A distinction between the lock variants can only be made by overriding
        /// these per-type hooks.
        /// </summary>
        [DelegateRequest(1, 881, VisitorRequest.Visit)]
		protected virtual void VisitLockExclusiveClause(OraLockExclusiveClause node, TContext ctx)
        {
			// With no override, an exclusive lock clause is indistinguishable from any other
			// compound node at this level.
			VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 881, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenLockExclusiveClause(OraLockExclusiveClause node, TContext ctx)
        {
			BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 881, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenLockExclusiveClause(OraLockExclusiveClause node, TContext ctx)
        {
			AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 881, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeLockExclusiveClause(OraLockExclusiveClause node, TContext ctx)
        {
			EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 881, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeLockExclusiveClause(OraLockExclusiveClause node, TContext ctx)
        {
			ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Same mapping as the exclusive and share lock clauses. Keep the three groups consistent
        /// when changing one of them.
        /// </summary>
        [DelegateRequest(1, 882, VisitorRequest.Visit)]
		protected virtual void VisitLockRowClause(OraLockRowClause node, TContext ctx)
        {
			// Visit phase for OraLockRowClause, forwarding to VisitCompound.
			VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 882, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenLockRowClause(OraLockRowClause node, TContext ctx)
        {
			BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 882, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenLockRowClause(OraLockRowClause node, TContext ctx)
        {
			AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 882, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeLockRowClause(OraLockRowClause node, TContext ctx)
        {
			EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 882, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeLockRowClause(OraLockRowClause node, TContext ctx)
        {
			ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Share-lock clause group. Each phase goes to the Compound handler of the same phase,
        /// never to a different phase.
        /// </summary>
        [DelegateRequest(1, 883, VisitorRequest.Visit)]
		protected virtual void VisitLockShareClause(OraLockShareClause node, TContext ctx)
        {
			// Visit phase for OraLockShareClause, forwarding to VisitCompound.
			VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 883, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenLockShareClause(OraLockShareClause node, TContext ctx)
        {
			BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 883, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenLockShareClause(OraLockShareClause node, TContext ctx)
        {
			AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 883, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeLockShareClause(OraLockShareClause node, TContext ctx)
        {
			EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 883, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeLockShareClause(OraLockShareClause node, TContext ctx)
        {
			ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// OraLockTable is routed to the DataManipulationLanguage handlers rather than Compound.
        /// Handlers for that category therefore see lock-table statements alongside the other
        /// statement nodes sent there.
        /// </summary>
        [DelegateRequest(1, 884, VisitorRequest.Visit)]
		protected virtual void VisitLockTable(OraLockTable node, TContext ctx)
        {
			// Code that counts or collects statements through VisitDataManipulationLanguage will
			// include OraLockTable nodes, because of this call.
			VisitDataManipulationLanguage(node, ctx);
        }

        [DelegateRequest(1, 884, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenLockTable(OraLockTable node, TContext ctx)
        {
			BeforeChildrenDataManipulationLanguage(node, ctx);
        }

        [DelegateRequest(1, 884, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenLockTable(OraLockTable node, TContext ctx)
        {
			// AfterChildren runs the DataManipulationLanguage handler for the same phase, keeping
			// the statement-level phases aligned with the Visit hook above.
			AfterChildrenDataManipulationLanguage(node, ctx);
        }

        [DelegateRequest(1, 884, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeLockTable(OraLockTable node, TContext ctx)
        {
			EnterNodeDataManipulationLanguage(node, ctx);
        }

        [DelegateRequest(1, 884, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeLockTable(OraLockTable node, TContext ctx)
        {
			ExitNodeDataManipulationLanguage(node, ctx);
        }

        /// <summary>
        /// OraLockTableInMode goes back to the Compound handlers, unlike its enclosing
        /// OraLockTable, which uses the DataManipulationLanguage ones.
        /// </summary>
        [DelegateRequest(1, 885, VisitorRequest.Visit)]
		protected virtual void VisitLockTableInMode(OraLockTableInMode node, TContext ctx)
        {
			// Visit phase for OraLockTableInMode, forwarding to VisitCompound.
			VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 885, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenLockTableInMode(OraLockTableInMode node, TContext ctx)
        {
			BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 885, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenLockTableInMode(OraLockTableInMode node, TContext ctx)
        {
			AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 885, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeLockTableInMode(OraLockTableInMode node, TContext ctx)
        {
			EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 885, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeLockTableInMode(OraLockTableInMode node, TContext ctx)
        {
			ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// OraLockTableName is likewise treated as a compound node in all phases.
        /// </summary>
        [DelegateRequest(1, 886, VisitorRequest.Visit)]
		protected virtual void VisitLockTableName(OraLockTableName node, TContext ctx)
        {
			// Visit phase for OraLockTableName, forwarding to VisitCompound.
			VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 886, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenLockTableName(OraLockTableName node, TContext ctx)
        {
			BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 886, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenLockTableName(OraLockTableName node, TContext ctx)
        {
			AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 886, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeLockTableName(OraLockTableName node, TContext ctx)
        {
			EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 886, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeLockTableName(OraLockTableName node, TContext ctx)
        {
			ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// OraMergeStatement follows the same pattern as OraInsertValuesConstructor. Each phase
        /// calls the inherited same-named method through base, so the merge handling defined in
        /// SqlDelegateProvider is reused.
        /// </summary>
        [DelegateRequest(1, 887, VisitorRequest.Visit)]
		protected virtual void VisitMergeStatement(OraMergeStatement node, TContext ctx)
        {
			// Without base this call would resolve to the current method and recurse. The
			// qualifier keeps the dispatch one level up.
			base.VisitMergeStatement(node, ctx);
        }

        [DelegateRequest(1, 887, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenMergeStatement(OraMergeStatement node, TContext ctx)
        {
			base.BeforeChildrenMergeStatement(node, ctx);
        }

        [DelegateRequest(1, 887, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenMergeStatement(OraMergeStatement node, TContext ctx)
        {
			base.AfterChildrenMergeStatement(node, ctx);
        }

        [DelegateRequest(1, 887, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeMergeStatement(OraMergeStatement node, TContext ctx)
        {
			base.EnterNodeMergeStatement(node, ctx);
        }

        [DelegateRequest(1, 887, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeMergeStatement(OraMergeStatement node, TContext ctx)
        {
			base.ExitNodeMergeStatement(node, ctx);
        }

        /// <summary>
        /// OraMergeUpdateSpecification also defers to SqlDelegateProvider's same-named methods
        /// through base in every phase.
        /// </summary>
        [DelegateRequest(1, 888, VisitorRequest.Visit)]
		protected virtual void VisitMergeUpdateSpecification(OraMergeUpdateSpecification node, TContext ctx)
        {
			// Non-virtual call to the base implementation, so overrides of the inherited overload
			// in further derived classes are skipped here.
			base.VisitMergeUpdateSpecification(node, ctx);
        }

        [DelegateRequest(1, 888, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenMergeUpdateSpecification(OraMergeUpdateSpecification node, TContext ctx)
        {
			base.BeforeChildrenMergeUpdateSpecification(node, ctx);
        }

        [DelegateRequest(1, 888, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenMergeUpdateSpecification(OraMergeUpdateSpecification node, TContext ctx)
        {
			base.AfterChildrenMergeUpdateSpecification(node, ctx);
        }

        [DelegateRequest(1, 888, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeMergeUpdateSpecification(OraMergeUpdateSpecification node, TContext ctx)
        {
			base.EnterNodeMergeUpdateSpecification(node, ctx);
        }

        [DelegateRequest(1, 888, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeMergeUpdateSpecification(OraMergeUpdateSpecification node, TContext ctx)
        {
			base.ExitNodeMergeUpdateSpecification(node, ctx);
        }

        /// <summary>
        /// OraNameClause maps to the Compound handlers in every phase.
        /// </summary>
        [DelegateRequest(1, 889, VisitorRequest.Visit)]
		protected virtual void VisitNameClause(OraNameClause node, TContext ctx)
        {
			// Visit phase for OraNameClause, forwarding to VisitCompound.
			VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 889, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenNameClause(OraNameClause node, TContext ctx)
        {
			BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 889, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenNameClause(OraNameClause node, TContext ctx)
        {
			AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 889, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeNameClause(OraNameClause node, TContext ctx)
        {
			EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 889, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeNameClause(OraNameClause node, TContext ctx)
        {
			ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// OraNamedEdition is routed to the EvaluationEditionOption handlers. Any logic written for
        /// that option family therefore also covers this node.
        /// </summary>
        [DelegateRequest(1, 890, VisitorRequest.Visit)]
		protected virtual void VisitNamedEdition(OraNamedEdition node, TContext ctx)
        {
			// Visit phase for OraNamedEdition, forwarding to VisitEvaluationEditionOption.
			VisitEvaluationEditionOption(node, ctx);
        }

        [DelegateRequest(1, 890, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenNamedEdition(OraNamedEdition node, TContext ctx)
        {
			BeforeChildrenEvaluationEditionOption(node, ctx);
        }

        [DelegateRequest(1, 890, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenNamedEdition(OraNamedEdition node, TContext ctx)
        {
			AfterChildrenEvaluationEditionOption(node, ctx);
        }

        [DelegateRequest(1, 890, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeNamedEdition(OraNamedEdition node, TContext ctx)
        {
			EnterNodeEvaluationEditionOption(node, ctx);
        }

        [DelegateRequest(1, 890, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeNamedEdition(OraNamedEdition node, TContext ctx)
        {
			// ExitNode for OraNamedEdition forwards to ExitNodeEvaluationEditionOption, matching
			// the handler family used by its other four phases.
			ExitNodeEvaluationEditionOption(node, ctx);
        }

    }
}
