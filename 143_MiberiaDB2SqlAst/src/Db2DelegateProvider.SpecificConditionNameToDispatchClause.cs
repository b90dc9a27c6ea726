/*
 * Routes DB2-specific syntax tree nodes to the handlers of the more general SQL node categories
 * they belong to, so a walker built on this provider treats each DB2 node like its general
 * counterpart unless a subclass overrides the DB2 hook. Each forwarding method receives the DB2
 * node and the caller's context and passes both, unchanged, to the matching hook of the general
 * category. That category is exception condition, insert, insertion target, evaluation operation,
 * compound, prepare statement or data filter options. No state is kept here; the context object is
 * the only thing shared across calls. Because every method is virtual, overriding a general
 * handler changes behaviour for all DB2 node kinds routed to it, while overriding a DB2 hook
 * changes only that node kind.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;

using Miberia.AnsiSql.AST;

#nullable disable

namespace Miberia.DB2.Sql.Ast
{
    /// <summary>
    /// Represents the delegate provider for DB2 only commands. Other commands are passed to SQL provider
    /// </summary>
    [DelegateProviderRoot]
    public abstract partial class Db2DelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        /// <summary>
        /// Finishing a specific condition name node is handled as finishing any exception
        /// condition, so DB2 condition names share the exit logic of the general exception
        /// condition node.
        /// </summary>
        protected virtual void ExitNodeSpecificConditionName(Db2SpecificConditionName node, TContext ctx)
        {
            ExitNodeExceptionCondition(node, ctx);
        }

        /// <summary>
        /// The SQLSTATE form of a specific condition routes every hook shown to the matching
        /// exception condition hook, so it and the condition name form reach the same exit handler.
        /// </summary>
        protected virtual void VisitSpecificConditionSqlState(Db2SpecificConditionSqlState node, TContext ctx)
        {
            VisitExceptionCondition(node, ctx);
        }

        /// <summary>
        /// Same routing for the step before child nodes; the node is passed as is, with no cast,
        /// because the target hook has a different name.
        /// </summary>
        protected virtual void BeforeChildrenSpecificConditionSqlState(Db2SpecificConditionSqlState node, TContext ctx)
        {
            BeforeChildrenExceptionCondition(node, ctx);
        }

        protected virtual void AfterChildrenSpecificConditionSqlState(Db2SpecificConditionSqlState node, TContext ctx)
        {
            AfterChildrenExceptionCondition(node, ctx);
        }

        protected virtual void EnterNodeSpecificConditionSqlState(Db2SpecificConditionSqlState node, TContext ctx)
        {
            EnterNodeExceptionCondition(node, ctx);
        }

        protected virtual void ExitNodeSpecificConditionSqlState(Db2SpecificConditionSqlState node, TContext ctx)
        {
            ExitNodeExceptionCondition(node, ctx);
        }

        /// <summary>
        /// The explicit cast to the SQL node type is what makes this call reach the general
        /// overload. The method has the same name, and without the cast C# overload resolution
        /// would pick this more specific DB2 overload again and recurse until the stack overflows.
        /// </summary>
        protected virtual void VisitInsertIntoValues(Db2InsertIntoValues node, TContext ctx)
        {
            VisitInsertIntoValues((SqlInsertIntoValues)node, ctx);
        }

        protected virtual void BeforeChildrenInsertIntoValues(Db2InsertIntoValues node, TContext ctx)
        {
            // Cast for the same reason as in the visit hook: it selects the SQL overload of the
            // same-named method instead of this one.
            BeforeChildrenInsertIntoValues((SqlInsertIntoValues)node, ctx);
        }

        protected virtual void AfterChildrenInsertIntoValues(Db2InsertIntoValues node, TContext ctx)
        {
            // Cast selects the SQL overload; removing it turns this forwarding call into unbounded
            // self-recursion.
            AfterChildrenInsertIntoValues((SqlInsertIntoValues)node, ctx);
        }

        protected virtual void EnterNodeInsertIntoValues(Db2InsertIntoValues node, TContext ctx)
        {
            // Cast selects the SQL overload, keeping the enter step from calling itself.
            EnterNodeInsertIntoValues((SqlInsertIntoValues)node, ctx);
        }

        protected virtual void ExitNodeInsertIntoValues(Db2InsertIntoValues node, TContext ctx)
        {
            // Cast selects the SQL overload, keeping the exit step from calling itself.
            ExitNodeInsertIntoValues((SqlInsertIntoValues)node, ctx);
        }

        /// <summary>
        /// An insertion target given as a query is handled as a plain insertion target. No cast is
        /// needed because the general hook has a different name, so the DB2 node converts
        /// implicitly to the parameter type.
        /// </summary>
        protected virtual void VisitInsertionQueryTarget(Db2InsertionQueryTarget node, TContext ctx)
        {
            VisitInsertionTarget(node, ctx);
        }

        protected virtual void BeforeChildrenInsertionQueryTarget(Db2InsertionQueryTarget node, TContext ctx)
        {
            BeforeChildrenInsertionTarget(node, ctx);
        }

        protected virtual void AfterChildrenInsertionQueryTarget(Db2InsertionQueryTarget node, TContext ctx)
        {
            AfterChildrenInsertionTarget(node, ctx);
        }

        /// <summary>
        /// Enter and exit likewise go to the general insertion target hooks, so code there sees the
        /// node only as its base type.
        /// </summary>
        protected virtual void EnterNodeInsertionQueryTarget(Db2InsertionQueryTarget node, TContext ctx)
        {
            EnterNodeInsertionTarget(node, ctx);
        }

        protected virtual void ExitNodeInsertionQueryTarget(Db2InsertionQueryTarget node, TContext ctx)
        {
            ExitNodeInsertionTarget(node, ctx);
        }

        /// <summary>
        /// Whole insert statements use the same cast pattern as insert-into-values: the cast to the
        /// SQL statement type is required to reach the general overload of this same-named method
        /// rather than recursing into this one.
        /// </summary>
        protected virtual void VisitInsertStatement(Db2InsertStatement node, TContext ctx)
        {
            VisitInsertStatement((SqlInsertStatement)node, ctx);
        }

        protected virtual void BeforeChildrenInsertStatement(Db2InsertStatement node, TContext ctx)
        {
            // Cast selects the SQL overload of the before-children hook.
            BeforeChildrenInsertStatement((SqlInsertStatement)node, ctx);
        }

        protected virtual void AfterChildrenInsertStatement(Db2InsertStatement node, TContext ctx)
        {
            // Cast selects the SQL overload of the after-children hook.
            AfterChildrenInsertStatement((SqlInsertStatement)node, ctx);
        }

        protected virtual void EnterNodeInsertStatement(Db2InsertStatement node, TContext ctx)
        {
            // Cast selects the SQL overload of the enter hook.
            EnterNodeInsertStatement((SqlInsertStatement)node, ctx);
        }

        protected virtual void ExitNodeInsertStatement(Db2InsertStatement node, TContext ctx)
        {
            // Cast selects the SQL overload of the exit hook.
            ExitNodeInsertStatement((SqlInsertStatement)node, ctx);
        }

        /// <summary>
        /// This node and the four comparison node kinds below all forward to the evaluation
        /// operation hooks. Any override of those general hooks therefore applies to all five DB2
        /// node kinds at once; overriding one DB2 hook separates out only that kind.
        /// </summary>
        protected virtual void VisitDiffB(Db2DiffB node, TContext ctx)
        {
            VisitEvaluationOperation(node, ctx);
        }

        protected virtual void BeforeChildrenDiffB(Db2DiffB node, TContext ctx)
        {
            BeforeChildrenEvaluationOperation(node, ctx);
        }

        protected virtual void AfterChildrenDiffB(Db2DiffB node, TContext ctx)
        {
            AfterChildrenEvaluationOperation(node, ctx);
        }

        protected virtual void EnterNodeDiffB(Db2DiffB node, TContext ctx)
        {
            EnterNodeEvaluationOperation(node, ctx);
        }

        protected virtual void ExitNodeDiffB(Db2DiffB node, TContext ctx)
        {
            ExitNodeEvaluationOperation(node, ctx);
        }

        /// <summary>
        /// Routed to the evaluation operation hooks exactly like the node kind above.
        /// </summary>
        protected virtual void VisitGtEqB(Db2GtEqB node, TContext ctx)
        {
            VisitEvaluationOperation(node, ctx);
        }

        protected virtual void BeforeChildrenGtEqB(Db2GtEqB node, TContext ctx)
        {
            BeforeChildrenEvaluationOperation(node, ctx);
        }

        protected virtual void AfterChildrenGtEqB(Db2GtEqB node, TContext ctx)
        {
            AfterChildrenEvaluationOperation(node, ctx);
        }

        protected virtual void EnterNodeGtEqB(Db2GtEqB node, TContext ctx)
        {
            EnterNodeEvaluationOperation(node, ctx);
        }

        protected virtual void ExitNodeGtEqB(Db2GtEqB node, TContext ctx)
        {
            ExitNodeEvaluationOperation(node, ctx);
        }

        /// <summary>
        /// Routed to the evaluation operation hooks; no cast is needed since the target names
        /// differ.
        /// </summary>
        protected virtual void VisitGtEqC(Db2GtEqC node, TContext ctx)
        {
            VisitEvaluationOperation(node, ctx);
        }

        protected virtual void BeforeChildrenGtEqC(Db2GtEqC node, TContext ctx)
        {
            BeforeChildrenEvaluationOperation(node, ctx);
        }

        protected virtual void AfterChildrenGtEqC(Db2GtEqC node, TContext ctx)
        {
            AfterChildrenEvaluationOperation(node, ctx);
        }

        protected virtual void EnterNodeGtEqC(Db2GtEqC node, TContext ctx)
        {
            EnterNodeEvaluationOperation(node, ctx);
        }

        protected virtual void ExitNodeGtEqC(Db2GtEqC node, TContext ctx)
        {
            ExitNodeEvaluationOperation(node, ctx);
        }

        /// <summary>
        /// Routed to the evaluation operation hooks like the other comparison kinds.
        /// </summary>
        protected virtual void VisitLtEqB(Db2LtEqB node, TContext ctx)
        {
            VisitEvaluationOperation(node, ctx);
        }

        protected virtual void BeforeChildrenLtEqB(Db2LtEqB node, TContext ctx)
        {
            BeforeChildrenEvaluationOperation(node, ctx);
        }

        protected virtual void AfterChildrenLtEqB(Db2LtEqB node, TContext ctx)
        {
            AfterChildrenEvaluationOperation(node, ctx);
        }

        protected virtual void EnterNodeLtEqB(Db2LtEqB node, TContext ctx)
        {
            EnterNodeEvaluationOperation(node, ctx);
        }

        protected virtual void ExitNodeLtEqB(Db2LtEqB node, TContext ctx)
        {
            ExitNodeEvaluationOperation(node, ctx);
        }

        /// <summary>
        /// Last of the comparison kinds that share the evaluation operation hooks.
        /// </summary>
        protected virtual void VisitLtEqC(Db2LtEqC node, TContext ctx)
        {
            VisitEvaluationOperation(node, ctx);
        }

        protected virtual void BeforeChildrenLtEqC(Db2LtEqC node, TContext ctx)
        {
            BeforeChildrenEvaluationOperation(node, ctx);
        }

        protected virtual void AfterChildrenLtEqC(Db2LtEqC node, TContext ctx)
        {
            AfterChildrenEvaluationOperation(node, ctx);
        }

        protected virtual void EnterNodeLtEqC(Db2LtEqC node, TContext ctx)
        {
            EnterNodeEvaluationOperation(node, ctx);
        }

        protected virtual void ExitNodeLtEqC(Db2LtEqC node, TContext ctx)
        {
            ExitNodeEvaluationOperation(node, ctx);
        }

        /// <summary>
        /// The input clause of a prepare statement is handled as a generic compound node, so its
        /// children are walked by the compound logic rather than by anything prepare-specific.
        /// </summary>
        protected virtual void VisitPrepareInputClause(Db2PrepareInputClause node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        protected virtual void BeforeChildrenPrepareInputClause(Db2PrepareInputClause node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        protected virtual void AfterChildrenPrepareInputClause(Db2PrepareInputClause node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        protected virtual void EnterNodePrepareInputClause(Db2PrepareInputClause node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        protected virtual void ExitNodePrepareInputClause(Db2PrepareInputClause node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// The output clause is treated the same way as the input clause, through the compound
        /// hooks.
        /// </summary>
        protected virtual void VisitPrepareOutputClause(Db2PrepareOutputClause node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        protected virtual void BeforeChildrenPrepareOutputClause(Db2PrepareOutputClause node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        protected virtual void AfterChildrenPrepareOutputClause(Db2PrepareOutputClause node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        protected virtual void EnterNodePrepareOutputClause(Db2PrepareOutputClause node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        protected virtual void ExitNodePrepareOutputClause(Db2PrepareOutputClause node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// The prepare statement needs the cast to the SQL prepare statement type, because the
        /// target has the same method name and the DB2 overload would otherwise be chosen again.
        /// </summary>
        protected virtual void VisitPrepareStatement(Db2PrepareStatement node, TContext ctx)
        {
            VisitPrepareStatement((SqlPrepareStatement)node, ctx);
        }

        protected virtual void BeforeChildrenPrepareStatement(Db2PrepareStatement node, TContext ctx)
        {
            // Cast selects the SQL overload, as in the other same-named forwards.
            BeforeChildrenPrepareStatement((SqlPrepareStatement)node, ctx);
        }

        protected virtual void AfterChildrenPrepareStatement(Db2PrepareStatement node, TContext ctx)
        {
            AfterChildrenPrepareStatement((SqlPrepareStatement)node, ctx);
        }

        protected virtual void EnterNodePrepareStatement(Db2PrepareStatement node, TContext ctx)
        {
            EnterNodePrepareStatement((SqlPrepareStatement)node, ctx);
        }

        protected virtual void ExitNodePrepareStatement(Db2PrepareStatement node, TContext ctx)
        {
            ExitNodePrepareStatement((SqlPrepareStatement)node, ctx);
        }

        /// <summary>
        /// Handled through the compound hooks like the prepare clauses; the name is used here as it
        /// is declared on the node type.
        /// </summary>
        protected virtual void VisitAutonomus(Db2Autonomus node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        protected virtual void BeforeChildrenAutonomus(Db2Autonomus node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        protected virtual void AfterChildrenAutonomus(Db2Autonomus node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        protected virtual void EnterNodeAutonomus(Db2Autonomus node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        protected virtual void ExitNodeAutonomus(Db2Autonomus node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Also routed to the compound hooks, so compound overrides affect this node kind too.
        /// </summary>
        protected virtual void VisitCommitOnReturn(Db2CommitOnReturn node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        protected virtual void BeforeChildrenCommitOnReturn(Db2CommitOnReturn node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        protected virtual void AfterChildrenCommitOnReturn(Db2CommitOnReturn node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        protected virtual void EnterNodeCommitOnReturn(Db2CommitOnReturn node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        protected virtual void ExitNodeCommitOnReturn(Db2CommitOnReturn node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Forwards to the data filter options hooks, making this DB2 node take part in whatever
        /// general data filter handling the SQL provider defines.
        /// </summary>
        protected virtual void VisitDataFilter(Db2DataFilter node, TContext ctx)
        {
            VisitDataFilterOptions(node, ctx);
        }

        protected virtual void BeforeChildrenDataFilter(Db2DataFilter node, TContext ctx)
        {
            BeforeChildrenDataFilterOptions(node, ctx);
        }

        protected virtual void AfterChildrenDataFilter(Db2DataFilter node, TContext ctx)
        {
            AfterChildrenDataFilterOptions(node, ctx);
        }

        protected virtual void EnterNodeDataFilter(Db2DataFilter node, TContext ctx)
        {
            EnterNodeDataFilterOptions(node, ctx);
        }

        protected virtual void ExitNodeDataFilter(Db2DataFilter node, TContext ctx)
        {
            ExitNodeDataFilterOptions(node, ctx);
        }

        /// <summary>
        /// The dispatch clause is routed through the compound hooks like the other clause nodes.
        /// </summary>
        protected virtual void VisitDispatchClause(Db2DispatchClause node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// The before-children step of the dispatch clause goes to the compound hook.
        /// </summary>
        protected virtual void BeforeChildrenDispatchClause(Db2DispatchClause node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// The after-children step of the dispatch clause goes to the compound hook, the last
        /// forwarding method in this part of the class.
        /// </summary>
        protected virtual void AfterChildrenDispatchClause(Db2DispatchClause node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }
    }
}
