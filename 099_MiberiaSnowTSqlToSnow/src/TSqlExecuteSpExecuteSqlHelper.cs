/*
 * Rewrites an EXEC of dynamic SQL inside a procedure into SnowScript statements, picking one of
 * four shapes: output variables filled from the executed statement's result, the statement left
 * unchanged, a single result-set assignment, or a numbered result-set variable appended to a
 * result array. The caller owns the result-set counter, which is advanced only when a numbered
 * variable is used, so successive EXECs get distinct names. With output variables, the statements
 * may be wrapped in an IF that skips them when the executed text's host variable is NULL.
 */
using Zenletia.Common.AST;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow
{
    public static class TSqlExecuteSpExecuteSqlHelper
    {
        private static readonly SqlEmit Sql = SqlEmit.Instance;
        private static readonly SfEmit Sf = SfEmit.Instance;

        public static List<ISqlStatement> TransformExecuteSpExecuteSqlInsideProcedure(ISqlStatement stat, SqlExecute execute, TSqlToSnowContext context, bool singleReturnset, bool declareMultipleResultSetVariable, ref int currentReturnset)
        {
            var subquery = Sql.SubQuery(execute, true, true);
            var outputVariables = TSqlDecorations.GetExecuteOutputVariables(execute, context.ItemInstance);
            var result = new List<ISqlStatement>();

            // Output variables take precedence over returned values, so an EXEC with both only
            // fills the variables.
            if (outputVariables.Count > 0)
            {
                result.AddRange(TransformExecuteSpExecuteSqlOutParameters(stat, execute, context, outputVariables));
            }
            // Without output variables or returned values the statement is kept as it is.
            else if (!TSqlDecorations.IsExecuteWithReturnValues(execute, context.ItemInstance))
            {
                result.Add(stat);
            }
            else if (singleReturnset)
            {
                // With one result set, the subquery is assigned straight to ProcedureResultSet.
                var assignStmt = TransformExecuteSpExecuteSqlSingleReturnSet(subquery);
                result.Add(assignStmt);
            }
            else
            {
                result.AddRange(TransformExecuteSpExecuteSqlMultipleReturnSet(stat, context, currentReturnset, declareMultipleResultSetVariable));
                // Advanced here and nowhere else, so the next multi-result EXEC gets the next
                // suffix.
                currentReturnset++;
            }

            return result;
        }

        private static SfStat TransformExecuteSpExecuteSqlSingleReturnSet(SqlSubQuery executeSubQuery)
        {
            var assignStat = Sf.AssignStat(Sql.SimpleName("ProcedureResultSet"), executeSubQuery);
            return Sf.Stat(assignStat, true);
        }

        private static List<ISqlStatement> TransformExecuteSpExecuteSqlMultipleReturnSet(
            ISqlStatement stat, TSqlToSnowContext context, int currentReturnset, bool declareResultSetVariable)
        {
            var statements = new List<ISqlStatement>();
            // For example, currentReturnset 2 yields ProcedureResultSet2.
            var resultSetVariableName = "ProcedureResultSet" + currentReturnset.ToString();
            // Left false when the caller has already declared this variable.
            if (declareResultSetVariable)
            {
                TSqlToSSProcedureQueryReplacer.AddDeclareResultsetVariable(context, resultSetVariableName);
            }
            var temporalTableNameAssignment = SqlReturnResultsetsEmitter.EmitTemporalTableNameAsignment(resultSetVariableName);
            statements.Add(temporalTableNameAssignment);

            // The executed statement sits between the name assignment and the table declaration,
            // so the RESULT_SCAN(LAST_QUERY_ID()) query that follows reads this statement's
            // result.
            statements.Add(stat);

            var selectAllFromTableResultScanLastQueryId = CommonUtils.CreateSelectAllFromTableResultScanLastQueryId("*");
            var temporalTableDeclaration = SqlReturnResultsetsEmitter.EmitTemporalTableDeclaration(selectAllFromTableResultScanLastQueryId, resultSetVariableName);
            statements.Add(temporalTableDeclaration);

            var resultSetAppend = SqlReturnResultsetsEmitter.EmitTemporalTableArrayAppend(resultSetVariableName);
            statements.Add(resultSetAppend);

            return statements;
        }

        private static List<ISqlStatement> TransformExecuteSpExecuteSqlOutParameters(ISqlStatement stat, SqlExecute execute, TSqlToSnowContext context, List<SqlExpr> outputVariables)
        {
            var statements = new List<ISqlStatement>();
            // Output values come from a SELECT INTO over the result of the statement just run, so
            // it has to be added right after stat.
            var selectIntoStatement = CommonUtils.CreateSelectIntoFromTableResultScanLastQueryId(outputVariables);
            statements.Add(stat);

            var preservedSelectIntoStatement = Sf.Stat(selectIntoStatement, true);
            // The issue marker notes that not every parameter may have been recognised.
            context.EwiProcessor.AddEwiDecoration(
                preservedSelectIntoStatement,
                context,
                Miberia.Snow.Issues.IssueName.SPEXECUTESQLWITHOUTPUT_NOTALLPARAMETERSRECOGNIZED_452);
            statements.Add(preservedSelectIntoStatement);

            // When the executed text comes from a host variable, run the statements
            // only if that variable is not NULL.
            return TryNullStatementGuard(execute, out var nullGuard)
                ? [Sf.Stat(Sf.IfStatement(nullGuard, Sequence.Create<ISqlStatement>(Sf.Stat(Sf.CompoundStat(null, statements), true))), true)]
                : statements;
        }

        /// <summary>
        /// The <c>IS NOT NULL</c> predicate for an EXEC statement whose executed text is a
        /// host-variable reference (directly or inside a concatenation). False for
        /// literal texts and for texts holding no host variable.
        /// </summary>
        private static bool TryNullStatementGuard(SqlExecute execute, [NotNullWhen(true)] out SqlExpr? guard)
        {
            guard = null;
            // Only a non-literal expression body can carry a host variable, so literal texts and
            // other body kinds get no guard.
            if (execute.ExecuteBody is not SqlExecuteBodyExpr { Expr: { } text } || text is ISqlLiteral)
            {
                return false;
            }

            var reference = StatementVariableFromExecutedText(text);
            if (reference is null)
            {
                return false;
            }

            guard = Sql.NullPredicate(reference, Sql.NullPredicateIsNotNull(Sql.NotKeyword()));
            return true;
        }

        private static SqlExpr? StatementVariableFromExecutedText(SqlExpr text)
        {
            // A host parameter used directly as the executed text is the variable to test.
            if (text is SqlHostParameterName generated)
            {
                return generated;
            }

            if (text is SqlConcatenation concatenation)
            {
                // Only concatenation nodes are searched, the right operand before the left, so in
                // A || B where both contain host variables, the one in B is chosen.
                return StatementVariableFromExecutedText(concatenation.Right) ?? StatementVariableFromExecutedText(concatenation.Left);
            }

            // Any other expression, such as a function call, stops the search, so no guard is
            // built for it.
            return null;
        }
    }
}
