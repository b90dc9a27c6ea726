/*
 * Walks a T-SQL routine body once to collect variable assignments, dynamic SQL executions and
 * variable references, then keeps the executions whose executed text is a lone TRUNCATE TABLE in
 * every branch. FlowCollector.Visit recurses through the tree and tags each recorded fact with a
 * shared running position and a path of container and branch segments, built by Append for each
 * IF, TRY/CATCH and loop it enters. Find then reads those facts. It gives up on a GOTO, or on an
 * assigned variable that is also referenced where it is not accounted for. For each execution it
 * checks, through RunOnPath and IsPathPrefix, that earlier assignments lie outside loops on an
 * enclosing path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utilities
{
    /// <summary>
    /// Finds the T-SQL dynamic executions whose dynamic SQL expression resolves, in every
    /// possible branch, to a single <c>TRUNCATE TABLE</c> statement. Example:
    /// <code>
    /// DECLARE @TRUNCATE_TABLE_COMMAND VARCHAR(2000) = 'TRUNCATE TABLE ' + @TRUNCATED_TABLE;
    /// EXEC (@TRUNCATE_TABLE_COMMAND);
    /// </code>
    /// </summary>
    /// <remarks>
    /// The walk is a single pass over the routine body in lexical order. An execution is reported
    /// only when it is not inside a loop and every variable assignment that precedes it lies on
    /// its own control-flow path and outside loops. A <c>GOTO</c>, or a variable referenced outside
    /// the executed dynamic SQL and outside an accounted assignment, skips the whole routine.
    /// </remarks>
    public static class TSqlSingleTruncateDynamicExecutions
    {
        /// <summary>
        /// Leading marker of a variable name; its first character is also what
        /// NormalizeVariableName trims.
        /// </summary>
        private const string VariablePrefix = "@";
        /// <summary>
        /// The only SET operator text RecordAssignment accepts; compound operators such as += make
        /// the statement unaccounted.
        /// </summary>
        private const string PlainAssignmentOperator = "=";

        /// <summary>
        /// Finds the dynamic executions with a single truncate statement in the
        /// <paramref name="body"/>.
        /// </summary>
        /// <param name="body">the routine body to analyze.</param>
        /// <returns>the nodes of the dynamic executions.</returns>
        public static HashSet<ICompound> Find(TSqlRoutineBody body)
        {
            // Nodes are compared by reference, so two textually equal executions are reported
            // separately.
            var result = new HashSet<ICompound>(ReferenceEqualityComparer.Instance);
            var collector = new FlowCollector();
            // The walk starts with an empty path, outside any loop, with nothing yet accounted.
            collector.Visit(body, [], isInsideLoop: false, isAccounted: false);
            // Only variables that have at least one recorded assignment are checked here; a
            // variable that is referenced but never assigned does not stop the search.
            if (collector.HasGoto || collector.Assignments.Keys.Any(collector.UnaccountedVariables.Contains))
                return result;

            foreach (var execution in collector.Executions)
            {
                if (execution.IsInsideLoop)
                    continue;
                // Executions whose body is the sp_executesql form are skipped, even when their
                // text is a single truncate.
                if (execution.Node is SqlExecute { ExecuteBody: TSqlExecuteSpExecSqlBody })
                    continue;
                if (!IsSingleTruncateInEveryBranch(execution.Expression))
                    continue;
                // Every recorded assignment of every variable is checked, not only those of
                // variables that appear in this execution's expression.
                if (!collector.Assignments.Values.All(facts => RunOnPath(facts, execution)))
                    continue;
                result.Add(execution.Node);
            }
            return result;
        }

        /// <summary>
        /// True when each assignment either comes later in the walk than the execution or lies
        /// outside loops on a path that encloses the execution's path. For example, a DECLARE at
        /// the top level (empty path) followed by an EXEC inside IF branch 0 passes. An assignment
        /// inside that IF branch followed by an EXEC after the IF fails, because its one-segment
        /// path is longer than the EXEC's empty path.
        /// </summary>
        private static bool RunOnPath(
            List<VariableAssignmentFact> facts,
            DynamicExecutionFact execution)
        {
            // Positions come from the one counter shared by assignments and executions, so
            // comparing them gives their order in the walk.
            return facts.All(fact =>
                fact.Position > execution.Position ||
                !fact.IsInsideLoop && IsPathPrefix(fact.Path, execution.Path));
        }

        private static bool IsSingleTruncateInEveryBranch(SqlExpr expression)
        {
            // A non-block expression, or a block with no branches, is rejected.
            if (expression is not SqlDynamicSqlBlockExpr { Branches: { Count: > 0 } } block)
                return false;
            foreach (var branch in block.Branches)
            {
                if (branch is not TSqlsUnit unit)
                    return false;

                // Statements from all batches of the branch are flattened so that a truncate split
                // across batches, or joined by other statements, is caught.
                var statements = unit.Batches
                    .SelectMany(batch => batch.Statements)
                    .Where(statement => statement is TSqlsStat or not TSqlsEmptyStat)
                    .ToList();
                // After empty statements are dropped, exactly one statement must remain, and it
                // must wrap a TRUNCATE TABLE; for example, 'TRUNCATE TABLE t;' followed by an
                // empty statement still passes.
                if (statements is not [TSqlsStat { Statement: SqlTruncateTableStatement }])
                    return false;
            }
            return true;
        }

        private static string NormalizeVariableName(ISqlName name)
        {
            return name.GetName(NameFormat.Unescaped).TrimStart(VariablePrefix[0]);
        }

        private static bool IsVariable(ISqlName name)
        {
            return name.GetName(NameFormat.Unescaped).StartsWith(VariablePrefix, StringComparison.Ordinal);
        }

        /// <summary>
        /// An empty prefix encloses every path. Each segment must name the same container object
        /// and the same branch index, so two different IF branches never match.
        /// </summary>
        private static bool IsPathPrefix(
            List<FlowPathSegment> prefix,
            List<FlowPathSegment> path)
        {
            if (prefix.Count > path.Count)
                return false;
            for (var index = 0; index < prefix.Count; index++)
            {
                if (!ReferenceEquals(prefix[index].Container, path[index].Container) ||
                    prefix[index].Branch != path[index].Branch)
                    return false;
            }
            return true;
        }

        private static List<FlowPathSegment> Append(
            List<FlowPathSegment> path,
            ICompound container,
            int branch)
        {
            // Builds a new list instead of adding to the caller's, so sibling branches and the
            // paths stored in earlier facts are not changed.
            return [.. path, new FlowPathSegment(container, branch)];
        }

        /// <summary>
        /// Branch is 0 for an IF's first block, a TRY block or a loop body, 1 to n for ELSE IF
        /// blocks or a CATCH block, and -1 for ELSE.
        /// </summary>
        private readonly record struct FlowPathSegment(ICompound Container, int Branch);

        private sealed record VariableAssignmentFact(
            int Position,
            List<FlowPathSegment> Path,
            bool IsInsideLoop);

        private sealed record DynamicExecutionFact(
            ICompound Node,
            SqlExpr Expression,
            int Position,
            List<FlowPathSegment> Path,
            bool IsInsideLoop);

        private sealed class FlowCollector
        {
            /// <summary>
            /// Incremented only when a fact is recorded, so positions are dense over assignments
            /// and executions together.
            /// </summary>
            private int position;

            public Dictionary<string, List<VariableAssignmentFact>> Assignments { get; } =
                new(StringComparer.OrdinalIgnoreCase);
            public HashSet<string> UnaccountedVariables { get; } =
                new(StringComparer.OrdinalIgnoreCase);
            public List<DynamicExecutionFact> Executions { get; } = [];
            public bool HasGoto { get; private set; }
            /// <summary>
            /// Expressions passed to recorded executions; when the walk reaches one of them, its
            /// whole subtree counts as accounted.
            /// </summary>
            private readonly HashSet<ICompound> executedTexts = new(ReferenceEqualityComparer.Instance);

            public void Visit(
                ICompound node,
                List<FlowPathSegment> path,
                bool isInsideLoop,
                bool isAccounted)
            {
                // The accounted flag is passed down to children, so once set it covers the entire
                // subtree.
                if (executedTexts.Contains(node))
                    isAccounted = true;
                if (node is SqlGoto)
                    HasGoto = true;
                // Any variable name reached outside an accounted subtree is noted, including ones
                // in conditions, queries or unrecognized assignment forms.
                if (node is ISqlName name &&
                    IsVariable(name) &&
                    !isAccounted)
                    UnaccountedVariables.Add(NormalizeVariableName(name));

                switch (node)
                {
                    case SqlBaseIf ifStatement:
                        // Returning here means only the IF's branch statements are walked, not its
                        // other children such as the condition.
                        VisitIf(ifStatement, path, isInsideLoop, isAccounted);
                        return;
                    // The try and catch statements are treated as mutually exclusive branches.
                    case TSqlTryCatchStatement tryCatchStatement:
                        VisitStatements(
                            tryCatchStatement.TryStatement,
                            Append(path, tryCatchStatement, branch: 0),
                            isInsideLoop,
                            isAccounted);
                        VisitStatements(
                            tryCatchStatement.CatchStatement,
                            Append(path, tryCatchStatement, branch: 1),
                            isInsideLoop,
                            isAccounted);
                        // Other children of the TRY/CATCH node are not walked.
                        return;
                    case ISqlLoopStatement:
                        // No return: the loop's children are walked below with the extra segment
                        // and the loop flag set.
                        path = Append(path, node, branch: 0);
                        isInsideLoop = true;
                        break;
                    case ISqlVariableAssignment assignment:
                        // A recognized assignment marks its own subtree as accounted, so its
                        // target name and the variables in its value, such as @t in SET @cmd =
                        // 'TRUNCATE TABLE ' + @t, are not counted as unaccounted.
                        isAccounted = RecordAssignment(assignment, path, isInsideLoop) || isAccounted;
                        break;
                    case ISqlDynamicSqlExecution execution:
                        if (execution.GetDynamicSqlExpression() is SqlExpr expression)
                        {
                            // The expression is added before the children loop runs, so the flag
                            // at the top of Visit applies when the walk reaches it.
                            executedTexts.Add(expression);
                            Executions.Add(new DynamicExecutionFact(
                                node, expression, position++, path, isInsideLoop));
                        }
                        break;
                }

                foreach (var child in node.Children(false))
                {
                    if (child is not null)
                        Visit(child, path, isInsideLoop, isAccounted);
                }
            }

            private bool RecordAssignment(
                ISqlVariableAssignment assignment,
                List<FlowPathSegment> path,
                bool isInsideLoop)
            {
                // DECLARE always counts as plain. SET counts only with no operator or '='. Any
                // other assignment form is treated as unrecognized.
                var hasOnlyPlainOperator = assignment is SqlLocalVariableDeclare
                    ? true
                    : assignment is TSqlSetLocalVariableStatement setStatement &&
                      (!setStatement.Operator.HasValue ||
                       setStatement.Operator.Value.Text == PlainAssignmentOperator);
                var names = assignment.GetAssignedVariableNames().ToArray();
                var values = assignment.GetAssignedValues().ToArray();
                // Multi-variable declarations, compound operators and multiple values are
                // unrecognized, so their names stay unaccounted.
                if (!hasOnlyPlainOperator || names.Length != 1 || values.Length > 1)
                    return false;

                // A declaration without an initial value records no assignment.
                if (values.Length == 1)
                {
                    var name = NormalizeVariableName(names[0]);
                    if (!Assignments.TryGetValue(name, out var facts))
                    {
                        facts = [];
                        Assignments[name] = facts;
                    }
                    facts.Add(new VariableAssignmentFact(position++, path, isInsideLoop));
                }
                // A bare declaration returns true, so its name is accounted even though no fact is
                // added.
                return true;
            }

            private void VisitStatements(
                IEnumerable<ISqlStatement?>? statements,
                List<FlowPathSegment> path,
                bool isInsideLoop,
                bool isAccounted)
            {
                // Absent blocks, such as a missing CATCH, are skipped, and so are null entries in
                // the list.
                if (statements is null)
                    return;
                foreach (var statement in statements)
                {
                    if (statement is not null)
                        Visit(statement, path, isInsideLoop, isAccounted);
                }
            }

            private void VisitIf(
                SqlBaseIf ifStatement,
                List<FlowPathSegment> path,
                bool isInsideLoop,
                bool isAccounted)
            {
                // Each block gets its own segment on the same IF node, so assignments in one block
                // never enclose executions in another.
                VisitStatements(ifStatement.Statements, Append(path, ifStatement, 0), isInsideLoop, isAccounted);
                if (ifStatement.ElseIf is not null)
                {
                    for (var index = 0; index < ifStatement.ElseIf.Count; index++)
                    {
                        VisitStatements(ifStatement.ElseIf[index].Statements,
                            Append(path, ifStatement, index + 1), isInsideLoop, isAccounted);
                    }
                }
                // ELSE uses index -1, so it cannot collide with the IF block (0) or the ELSE IF
                // blocks (1 and up).
                if (ifStatement.Else.HasValue)
                {
                    VisitStatements(ifStatement.Else.Value.Statements,
                        Append(path, ifStatement, -1), isInsideLoop, isAccounted);
                }
            }
        }
    }
}
