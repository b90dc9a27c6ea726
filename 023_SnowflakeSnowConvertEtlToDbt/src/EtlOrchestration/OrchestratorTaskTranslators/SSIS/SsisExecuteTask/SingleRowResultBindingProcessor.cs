/*
 * Rewrites translated SSIS Execute SQL task code so that single-row result bindings land in
 * Snowflake variables. Where it can, it adds an INTO clause to the query that produces the result;
 * otherwise it builds new SELECT ... INTO statements. The in-place path walks the statement list
 * with BatchResultBinder and carries a PathState through IF branches, blocks and loops, checking
 * that every path binds the result before the batch ends. It returns null on anything it can't
 * follow. If some path may already have bound a result, a second pass adds a v_result_pending flag
 * so that later queries bind only while the flag is still TRUE, and early RETURNs become BREAKs
 * inside a LOOP that runs once. The other public helpers build standalone statements: a SELECT
 * INTO with LIMIT 1 for named and positional bindings, a CREATE OR REPLACE TABLE for row sets, and
 * a RESULT_SCAN(LAST_QUERY_ID()) source for dynamic SQL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;
using Snowflake.SnowConvert.Constants;
using LiteralKind = Miberia.AnsiSql.AST.LiteralKind;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis.Enums;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators.SSIS.SsisExecuteTask;

/// <summary>
/// Stateless helpers; the only state that outlives a call is the ResultArrayVariableDeclared flag
/// kept on the translation context.
/// </summary>
public static class SingleRowResultBindingProcessor
{
    /// <summary>
    /// Name of the ARRAY variable for positional bindings, and the prefix of its per-slot VARIANT
    /// variables (v_result_array_0, v_result_array_1, ...).
    /// </summary>
    private const string ResultArrayVariableName = "v_result_array";
    /// <summary>
    /// Assignment targets with this name, or starting with it, mark a statement that yields the
    /// batch result; the same prefix also marks declarations that are removed once binding
    /// succeeds.
    /// </summary>
    private const string BlockResultSetName = "BlockResultSet";
    /// <summary>
    /// BOOLEAN flag that starts TRUE and is set FALSE after the first query on a path binds, so
    /// that later queries skip binding.
    /// </summary>
    private const string ResultPendingVariableName = "v_result_pending";
    private static SqlEmit Sql => SqlEmit.Instance;
    private static SfEmit Sf => SfEmit.Instance;

    /// <summary>
    /// Binds in place when possible and returns the rewritten root; if any binding could not be
    /// placed, it returns the unchanged root passed through issueAdder with SSC_EWI_SF_0001.
    /// </summary>
    public static IAst ProcessResultBindingsWithIssueHandling<TTask>(
        IAst astRoot,
        IReadOnlyList<EtlResultBindingReference> resultBindings,
        TTask task,
        Func<SqlCompound, IssueName, TTask, IAst> issueAdder)
    {
        var (processedRoot, boundAll) = TryProcessResultBindings(astRoot, resultBindings);
        // With no bindings, boundAll is false but there is nothing to report, so the root comes
        // back untouched and without an issue.
        if (!boundAll && resultBindings.Count > 0)
        {
            return issueAdder((SqlCompound)processedRoot, Issues.SSC_EWI_SF_0001, task);
        }

        return processedRoot;
    }

    /// <summary>
    /// Returns the original root and false whenever binding is not possible, so callers never
    /// receive a partial rewrite.
    /// </summary>
    private static (IAst Root, bool BoundAll) TryProcessResultBindings(
        IAst astRoot,
        IReadOnlyList<EtlResultBindingReference> resultBindings)
    {
        // Only an SfCompoundStat without an EXCEPTION section is handled; a handler could change
        // which statements run, which the path tracking does not model.
        if (resultBindings.Count == 0 ||
            astRoot is not SfCompoundStat rootCompound ||
            rootCompound.Exception.HasValue)
        {
            return (astRoot, false);
        }

        // The root block is allowed to declare the v_result_pending guard, unlike lists bound
        // through TryBindStatementList.
        var statements = BindBatch(rootCompound.Statements.ToList(), resultBindings, true);
        if (statements is null)
        {
            return (astRoot, false);
        }

        // After binding, no statement refers to the result-set variables any more, so their
        // declarations in the root DECLARE section are dropped.
        return (RemoveRootResultSetDeclarations(rootCompound.Copy(statements: Sequence.Create(statements.ToArray()))),
            true);
    }

    /// <summary>
    /// Binds a bare statement list with no enclosing block; because no guard variable can be
    /// declared here, any batch that would need one yields null.
    /// </summary>
    public static List<ISqlStatement>? TryBindStatementList(
        IReadOnlyList<ISqlStatement> statements,
        IReadOnlyList<EtlResultBindingReference> resultBindings)
    {
        return resultBindings.Count == 0 ? null : BindBatch(statements, resultBindings, false);
    }

    /// <summary>
    /// Returns the rewritten statements, or null if the bindings can't be proven to be set on every
    /// path.
    /// </summary>
    private static List<ISqlStatement>? BindBatch(
        IReadOnlyList<ISqlStatement> statements,
        IReadOnlyList<EtlResultBindingReference> resultBindings,
        bool canDeclareGuard)
    {
        // Any OUTPUT clause anywhere in the batch makes binding give up before any rewriting is
        // done.
        if (statements.Any(statement => ContainsNode<SqlOutputClause>(statement)))
        {
            return null;
        }

        // The first pass runs without guard assignments; it only learns whether a guard is needed
        // once it reaches a second result query on an already-bound path.
        var binder = new BatchResultBinder(resultBindings, false);
        var result = binder.BindBatch(statements);
        if (result is not null && binder.NeedsGuard)
        {
            if (!canDeclareGuard)
            {
                return null;
            }

            // The batch is rebound from scratch with guardResults set, so that the first bound
            // query on each path also clears v_result_pending, not just the guarded ones seen
            // after it.
            binder = new BatchResultBinder(resultBindings, true);
            result = binder.BindBatch(statements);
            // The declaration goes first so the flag exists, set to TRUE, before any IF reads it.
            result?.Insert(0, CreateResultPendingDeclaration());
        }

        // A leftover reference to BlockResultSet* or return_arr means some use of the result set
        // was not rewritten, and dropping its declaration would break the code.
        if (result is null || result.Any(ReferencesBatchResultSet))
        {
            return null;
        }

        if (!binder.ExitsEarly)
        {
            return result;
        }

        // The trailing BREAK makes the LOOP run exactly once, and each BREAK that replaced a
        // RETURN jumps to the same point after it, which reproduces the early exit.
        result.Add(Break());
        return [
            Sf.Stat(
                Sql.Loop(Sql.LoopBody(
                    Sequence.Create(result.ToArray()),
                    true)),
                true)
        ];
    }

    /// <summary>
    /// Summarises every control path reaching a point: MayBeUnbound means some path has not yet
    /// bound the result; MayBeBound means some path already has.
    /// </summary>
    private readonly record struct PathState(bool MayBeUnbound, bool MayBeBound)
    {
        public bool MayBeUnbound { get; init; } = MayBeUnbound;

        public bool MayBeBound { get; init; } = MayBeBound;

        /// <summary>
        /// Entry state: nothing has been bound yet.
        /// </summary>
        public static PathState Start => new(true, false);

        public static PathState Bound => new(false, true);

        /// <summary>
        /// A path that left through a RETURN-turned-BREAK, which adds nothing when merged with
        /// other branches.
        /// </summary>
        public static PathState Ended => new(false, false);

        /// <summary>
        /// Merges the states of alternative branches, e.g. Bound.Or(Start) gives (true, true):
        /// bound on one path and pending on another.
        /// </summary>
        public PathState Or(PathState other) =>
            new(MayBeUnbound || other.MayBeUnbound, MayBeBound || other.MayBeBound);
    }

    /// <summary>
    /// Holds the bindings and, through guardResults, decides whether bound queries also emit the
    /// v_result_pending clear; each pass uses a fresh instance so the flags start false.
    /// </summary>
    private sealed class BatchResultBinder(IReadOnlyList<EtlResultBindingReference> resultBindings, bool guardResults)
    {
        /// <summary>
        /// Set when a result query is reached while some path may already be bound, so the guard
        /// declaration and a second pass are required.
        /// </summary>
        public bool NeedsGuard { get; private set; }

        /// <summary>
        /// Set when a RETURN was turned into a BREAK, so BindBatch must wrap the batch in a LOOP.
        /// </summary>
        public bool ExitsEarly { get; private set; }

        public List<ISqlStatement>? BindBatch(IReadOnlyList<ISqlStatement> statements)
        {
            var state = PathState.Start;
            var result = BindStatements(statements, ref state, true, false);
            // If any path can reach the end of the batch still unbound, the binding is not
            // guaranteed and the whole batch is rejected.
            return state.MayBeUnbound ? null : result;
        }

        /// <summary>
        /// Rewrites a statement list in order and threads state through it; isBatch marks the top
        /// level, where the final RETURN of the result set may be dropped, and inLoop rejects
        /// result queries and RETURNs.
        /// </summary>
        private List<ISqlStatement>? BindStatements(
            IReadOnlyList<ISqlStatement> statements,
            ref PathState state,
            bool isBatch,
            bool inLoop)
        {
            var result = new List<ISqlStatement>();
            for (var statementIndex = 0; statementIndex < statements.Count; statementIndex++)
            {
                var statement = statements[statementIndex];
                var innerStatement = UnwrapStatement(statement);
                // statementsConsumed is 3 for the BlockResultSet variable / CREATE TABLE /
                // return_arr pattern and 1 otherwise.
                if (TryGetResultQuery(statements, statementIndex, out var query, out var statementsConsumed))
                {
                    // Inside a loop body the query could run several times, so binding is refused.
                    var resultStatements = inLoop ? null : BindResult(statement, innerStatement, query, ref state);
                    if (resultStatements is null)
                    {
                        return null;
                    }

                    result.AddRange(resultStatements);
                    // Skips the extra statements of a multi-statement pattern, e.g. 3 consumed
                    // moves the index 2 further on top of the loop's own increment.
                    statementIndex += statementsConsumed - 1;
                    continue;
                }

                if (innerStatement is SqlReturnStatement)
                {
                    // A last top-level RETURN that returns the result set is simply dropped,
                    // because binding replaces it; every other RETURN becomes an early exit.
                    if (!isBatch || statementIndex != statements.Count - 1 || !ReferencesBatchResultSet(innerStatement))
                    {
                        // An early exit is allowed only outside loops and only once the result is
                        // bound on every incoming path; otherwise the exiting path would leave the
                        // variables unset.
                        if (inLoop || state.MayBeUnbound)
                        {
                            return null;
                        }

                        ExitsEarly = true;
                        state = PathState.Ended;
                        result.Add(Break());
                    }

                    continue;
                }

                // Non-result statements either recurse into their nested bodies or are kept as
                // they are; null from any nested part fails the whole list.
                var boundNested = BindNested(statement, innerStatement, ref state, inLoop);
                if (boundNested is null)
                {
                    return null;
                }

                result.Add(boundNested);
            }

            return result;
        }

        private ISqlStatement? BindNested(
            ISqlStatement statement,
            ISqlStatement inner,
            ref PathState state,
            bool inLoop)
        {
            // Control-flow statements are handled only in the specific shapes below; any other
            // kind is rejected.
            switch (inner)
            {
                case SqlBaseIf ifStatement:
                {
                    var boundIf = BindIf(ifStatement, ref state, inLoop);
                    return boundIf is null ? null : Rewrap(statement, inner, boundIf);
                }
                // A nested block without an exception handler shares the current path state, since
                // its statements run in line with the outer ones.
                case SqlCompoundStat { Exception.HasValue: false } block:
                {
                    var boundStatements = BindStatements(block.Statements.ToList(), ref state, false, inLoop);
                    return boundStatements is null ? null : Rewrap(statement, inner, CopyBlock(block, boundStatements));
                }
                // Loop bodies are only checked, not rewritten: they must contain neither result
                // queries nor RETURNs, and the loop statement is returned unchanged.
                case SqlWhile { Body: { } whileBody }:
                    return CheckLoopBody(statement, whileBody.Statements.ToList(), state);
                case SqlLoop { Body: { } loopBody }:
                    return CheckLoopBody(statement, loopBody.Statements.ToList(), state);
                // Catches blocks with handlers, loops without a body and any other control-flow or
                // block statement that the cases above did not match.
                case SqlCompoundStat or
                    SqlWhile or
                    SqlLoop or
                    ISqlControlOfFlowStatement or
                    ISqlStatementBlock:
                    return null;
                // A call or EXECUTE before the result is bound on every path is rejected; once the
                // result is bound everywhere, calls pass through unchanged.
                case SqlCall or SqlExecute when state.MayBeUnbound:
                    return null;
            }

            return statement;
        }

        /// <summary>
        /// state is taken by value, so the check leaves the caller's path state unchanged and a
        /// loop counts as neither binding nor ending a path.
        /// </summary>
        private ISqlStatement? CheckLoopBody(ISqlStatement statement, IReadOnlyList<ISqlStatement> body, PathState state) =>
            BindStatements(body, ref state, false, true) is null ? null : statement;

        /// <summary>
        /// Binds each branch from the same incoming state and merges the resulting states into the
        /// state after the IF.
        /// </summary>
        private SqlBaseIf? BindIf(SqlBaseIf ifStatement, ref PathState state, bool inLoop)
        {
            var inputState = state;
            var outputState = inputState;
            var boundStatements = BindStatements(ifStatement.Statements.ToList(), ref outputState, false, inLoop);
            if (boundStatements is null)
            {
                return null;
            }

            // The change flags use reference identity, so an untouched IF keeps its original node
            // instead of being copied.
            var changed = !IsSameStatements(boundStatements, ifStatement.Statements);
            var boundElseIf = new List<SqlElseIf>();
            foreach (var elseIf in ifStatement.ElseIf)
            {
                // Every ELSEIF and ELSE starts again from the state before the IF, not from the
                // state left by an earlier branch.
                var branchState = inputState;
                var boundElseIfStatements = BindStatements(elseIf.Statements.ToList(), ref branchState, false, inLoop);
                if (boundElseIfStatements is null)
                {
                    return null;
                }

                outputState = outputState.Or(branchState);
                changed |= !IsSameStatements(boundElseIfStatements, elseIf.Statements);
                boundElseIf.Add(CopyElseIf(elseIf, boundElseIfStatements));
            }

            var boundElse = ifStatement.Else;
            if (ifStatement.Else is { HasValue: true } elseBranch)
            {
                var branchState = inputState;
                var boundElseStatements = BindStatements(elseBranch.Value.Statements.ToList(), ref branchState,
                    false, inLoop);
                if (boundElseStatements is null)
                {
                    return null;
                }

                outputState = outputState.Or(branchState);
                changed |= !IsSameStatements(boundElseStatements, elseBranch.Value.Statements);
                boundElse = elseBranch.Value.Copy(Sequence.Create(boundElseStatements.ToArray()));
            }
            else
            {
                // With no ELSE, control can skip every branch, so the incoming state also reaches
                // the end; e.g. IF that binds, merged with Start, gives (true, true).
                outputState = outputState.Or(inputState);
            }

            state = outputState;
            return changed
                ? ifStatement.Copy(statements: Sequence.Create(boundStatements.ToArray()),
                    elseIf: Sequence.Create(boundElseIf.ToArray()), @else: boundElse)
                : ifStatement;
        }

        /// <summary>
        /// Produces the replacement statements for one result query, or null if its columns can't
        /// be matched to the bindings.
        /// </summary>
        private IEnumerable<ISqlStatement>? BindResult(
            ISqlStatement statement,
            ISqlStatement inner,
            ISqlQuery query,
            ref PathState state)
        {
            var innerWasQuery = ReferenceEquals(inner, query);
            // Already bound on every path: the later query keeps running but captures nothing;
            // when it came from an assignment or the three-statement pattern, only the query
            // itself is kept.
            if (!state.MayBeUnbound)
            {
                if (innerWasQuery)
                {
                    return [statement];
                }

                return [Sf.Stat(query)];
            }

            // BindQuery needs every binding to resolve to a column; any miss fails the batch.
            var boundQuery = BindQuery(query, resultBindings);
            if (boundQuery is null)
            {
                return null;
            }

            ISqlStatement boundStatement = Sf.Stat(boundQuery);
            // When the query was the inner statement of a wrapper, the wrapper is kept and only
            // the innermost node is replaced.
            if (innerWasQuery && !ReferenceEquals(statement, inner))
            {
                boundStatement = Rewrap(statement, inner, boundQuery);
            }

            // Example: IF c THEN SELECT a; END IF; SELECT b. After the IF the state is (true,
            // true), so SELECT b is wrapped in IF (:v_result_pending) and binds only when the IF
            // branch did not.
            var hadState = state.MayBeBound;
            state = PathState.Bound;
            if (hadState)
            {
                NeedsGuard = true;
                return [
                    Sf.Stat(Sf.IfStatement(
                        Sql.HostParameterName(Sql.SingleNameExpr(ResultPendingVariableName)),
                        Sequence.Create(
                            boundStatement,
                            ClearResultPending())))
                ];
            }

            // In the second pass the first binding on a path clears the flag so that later guarded
            // queries skip binding.
            if (guardResults)
            {
                return [boundStatement, ClearResultPending()];
            }

            return [boundStatement];
        }
    }

    /// <summary>
    /// Replaces inner with reboundInner through any chain of SfStat and TSqlStat wrappers; it
    /// returns the original statement when nothing changed, so reference comparisons upstream still
    /// work.
    /// </summary>
    private static ISqlStatement Rewrap(ISqlStatement statement, ISqlStatement inner, ISqlStatement reboundInner) =>
        ReferenceEquals(reboundInner, inner) ? statement : statement switch
        {
            SfStat sfStatement => sfStatement.Copy(stat: Rewrap(sfStatement.Stat, inner, reboundInner)),
            TSqlStat tsqlStatement => tsqlStatement.Copy(stat: Rewrap(tsqlStatement.Stat, inner, reboundInner)),
            _ => reboundInner
        };

    /// <summary>
    /// The Snowflake block type has its own Copy overload, so the type is checked before copying.
    /// </summary>
    private static SqlCompoundStat CopyBlock(SqlCompoundStat block, List<ISqlStatement> statements) =>
        IsSameStatements(statements, block.Statements)
            ? block
            : block is SfCompoundStat sfBlock
                ? sfBlock.Copy(statements: Sequence.Create(statements.ToArray()))
                : block.Copy(Sequence.Create(statements.ToArray()));

    private static SqlElseIf CopyElseIf(SqlElseIf elseIf, List<ISqlStatement> statements) =>
        IsSameStatements(statements, elseIf.Statements)
            ? elseIf
            : elseIf is SfElseIf sfElseIf
                ? sfElseIf.Copy(statements: Sequence.Create(statements.ToArray()))
                : elseIf.Copy(statements: Sequence.Create(statements.ToArray()));

    /// <summary>
    /// Compares node identity, not structure; it means "the binder returned the same nodes".
    /// </summary>
    private static bool IsSameStatements(List<ISqlStatement> bound, IEnumerable<ISqlStatement> original) =>
        bound.SequenceEqual(original, ReferenceEqualityComparer.Instance);

    private static ISqlStatement Break() =>
        Sf.Stat(Sql.FlowInterruptionStatement(FlowInterruptionAction.Break));

    /// <summary>
    /// Declares v_result_pending as BOOLEAN with initial value TRUE.
    /// </summary>
    private static ISqlStatement CreateResultPendingDeclaration() =>
        Sf.Stat(Sf.InlineDeclaration(Sql.LocalVariableDeclare(
            Sql.NameList(new SqlName[] { Sql.SimpleName(ResultPendingVariableName) }),
            Sql.DataTypeAttribute(Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Boolean))),
            Sql.LocalVariableAssignExpression(
                Sql.AssignEqual(Sql.AssignOperator(AssignOperators.Equal)),
                Sql.LiteralExpr(Sql.Literal("TRUE", LiteralKind.Boolean))))));

    private static ISqlStatement ClearResultPending() =>
        Sf.Stat(Sf.AssignStat(
            Sql.SimpleName(ResultPendingVariableName),
            Sql.LiteralExpr(Sql.Literal("FALSE", LiteralKind.Boolean))));

    /// <summary>
    /// Strips nested SfStat and TSqlStat wrappers to reach the real statement; a wrapper with a
    /// null Stat is itself returned.
    /// </summary>
    private static ISqlStatement UnwrapStatement(ISqlStatement statement) => statement switch
    {
        SfStat sfStatement => sfStatement.Stat is { } innerStatement ? UnwrapStatement(innerStatement) : statement,
        TSqlStat tsqlStatement => tsqlStatement.Stat is { } innerStatement ? UnwrapStatement(innerStatement) : statement,
        _ => statement
    };

    /// <summary>
    /// Recognises, at index, the three statement shapes that produce the batch result and returns
    /// the query plus how many statements it spans.
    /// </summary>
    private static bool TryGetResultQuery(
        IReadOnlyList<ISqlStatement> statements,
        int index,
        [System.Diagnostics.CodeAnalysis.NotNullWhen(true)] out ISqlQuery? query,
        out int length)
    {
        var statement = UnwrapStatement(statements[index]);
        length = 1;
        query = null;
        // Shape 1: BlockResultSet := (SELECT ...); the select inside the assignment is the result
        // query.
        if (statement is SfAssignStat { Expr: SqlSelectExpr { Select: { } selectQuery } } assignment &&
            GetAssignedName(assignment) == BlockResultSetName)
        {
            query = selectQuery;
            return true;
        }

        // Shape 2: a bare query without INTO, per IsBareResultQuery.
        if (IsBareResultQuery(statement) && statement is ISqlQuery bareQuery)
        {
            query = bareQuery;
            return true;
        }

        // Shape 3: BlockResultSet* variable assignment, then CREATE TABLE :same-name AS (query),
        // then an assignment to return_arr; the CREATE's subquery is the result query and all
        // three statements are consumed.
        if (index + 2 < statements.Count &&
            statement is SfAssignStat { } tableNameAssignment &&
            GetAssignedName(tableNameAssignment) is { } variableName &&
            variableName.StartsWith(BlockResultSetName, StringComparison.Ordinal) &&
            UnwrapStatement(statements[index + 1]) is SqlCreateTable
            {
                TableName: SfIdentifierName
                {
                    Argument: SqlSingleNameExpr tableName
                },
                TableContentsSource.Value: SqlAsSubqueryClause
                {
                    TableSubquery.QueryExpression: { } createQuery
                }
            } &&
            tableName.GetName().TrimStart(':') == variableName &&
            UnwrapStatement(statements[index + 2]) is SfAssignStat proxyAssignment &&
            GetAssignedName(proxyAssignment) == "return_arr")
        {
            query = createQuery;
            length = 3;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Null when the assignment target is not a plain SqlName.
    /// </summary>
    private static string? GetAssignedName(SfAssignStat assignment) =>
        (assignment.Name as SqlName)?.GetName();

    /// <summary>
    /// Prefix match on BlockResultSet (so BlockResultSet1 counts too) or the exact name return_arr.
    /// </summary>
    private static bool IsResultSetVariableName(string? name) =>
        name is not null && (name.StartsWith(BlockResultSetName, StringComparison.Ordinal) || name == "return_arr");

    /// <summary>
    /// Looks at both reads (with host-variable colons trimmed) and assignment targets.
    /// </summary>
    public static bool ReferencesBatchResultSet(IAst node) =>
        ContainsNode<SqlSingleNameExpr>(node, name => IsResultSetVariableName(name.GetName().TrimStart(':'))) ||
        ContainsNode<SfAssignStat>(node, assignment => IsResultSetVariableName(GetAssignedName(assignment)));

    /// <summary>
    /// Visits the whole tree in post-order; with no predicate, any node of type TNode counts.
    /// </summary>
    private static bool ContainsNode<TNode>(IAst node, Func<TNode, bool>? predicate = null)
        where TNode : class, IAst
    {
        var found = false;
        var searcher = new Searcher();
        searcher.Spec = Spec.New<TNode>(candidate =>
        {
            // The flag is OR-ed, so once a match is found it stays true even though the search
            // does not stop early.
            found |= predicate is null || predicate(candidate);
        });
        searcher.Execute(node, Traversal.PostOrder);
        return found;
    }

    private static bool IsBareResultQuery(ISqlStatement statement) =>
        statement switch
        {
            // Snowflake SELECT INTO captures a result, so INTO is not itself a result query.
            SqlSelect { SelectBody.IntoClause: null } => true,
            SqlSetOperation setOperation => !setOperation.TryGetIntoClause(out _),
            SqlWithCte { Statement: ISqlStatement query } => IsBareResultQuery(query),
            _ => false
        };

    /// <summary>
    /// Turns query into a SELECT ... INTO the bound variables, or returns null when a binding
    /// doesn't resolve to a column.
    /// </summary>
    private static ISqlQuery? BindQuery(
        ISqlQuery query,
        IReadOnlyList<EtlResultBindingReference> resultBindings)
    {
        // Column names and positions come from the leftmost branch, e.g. the first SELECT of a
        // UNION or the body of a CTE query.
        var leftQuery = GetLeftmostSelect(query);
        if (leftQuery is null)
        {
            return null;
        }

        var columns = leftQuery.SelectBody.Columns.ToList();
        // With a star column, positional bindings may point past the listed columns, because the
        // real column count is unknown.
        var hasStarColumn = columns.Any(IsStarColumn);
        var columnIndexes = new List<int>();
        foreach (var binding in resultBindings)
        {
            var columnIndex = FindBoundColumnIndex(binding, columns, hasStarColumn);
            if (columnIndex < 0)
            {
                return null;
            }

            columnIndexes.Add(columnIndex);
        }

        var targets = resultBindings
            .Select(CreateIntoTarget)
            .ToList();

        // Fast path: a plain SELECT whose bindings cover each listed column exactly once. E.g.
        // columns (a, b) with bindings b→X and a→Y give indexes [1, 0]; sorted they equal [0, 1],
        // so INTO is added directly. A duplicate such as [0, 0] fails the check.
        if (query is SqlSelect directSelect &&
            !hasStarColumn &&
            columnIndexes.Count == columns.Count &&
            columnIndexes.Order().SequenceEqual(Enumerable.Range(0, columns.Count)))
        {
            // Orders the targets by column index; in the example above (1, X), (0, Y) becomes INTO
            // :Y, :X.
            SqlArgument[] orderedTargets = [.. columnIndexes.Zip(targets).OrderBy(pair => pair.Item1).Select(pair => pair.Item2)];
            return InsertIntoClause(directSelect, orderedTargets);
        }

        // General path: select the bound columns from the query as a derived table, in binding
        // order.
        var arrayElements = new List<SqlExpr>();
        for (var index = 0; index < resultBindings.Count; index++)
        {
            SqlExpr? columnReference;
            if (IsIndexBasedBinding(resultBindings[index].ResultName))
            {
                // Positional bindings use Snowflake's $n column reference, which counts from 1;
                // binding "0" becomes $1.
                columnReference = Sql.SingleNameExpr($"${columnIndexes[index] + 1}");
            }
            else
            {
                columnReference = GetColumnNameNode(columns[columnIndexes[index]]);
            }

            if (columnReference is null)
            {
                return null;
            }

            arrayElements.Add(columnReference);
        }

        var sourceQuery = query;
        var needsFinalLimit = true;
        // If the query sorts but does not limit, LIMIT 1 is added next to the ORDER BY, so the
        // single row is taken from the sorted rows and the outer LIMIT is skipped.
        if (HasOrderBy(query) && !HasRowLimit(query))
        {
            sourceQuery = AddLimitAfterOrderBy(query);
            if (sourceQuery is null)
            {
                return null;
            }

            needsFinalLimit = false;
        }

        // Builds SELECT <elements> INTO <targets> FROM (<source>) LIMIT 1.
        List<SqlSelectBodyClause> selectBodyClauses =
        [
            Sql.Into(targets.ToArray()),
            Sql.FromClause(true, new SqlFromElement[] { Sql.DerivedTableFactor(Sql.SubQuery(sourceQuery, true, true)) }),
        ];

        if (needsFinalLimit)
        {
            selectBodyClauses.Add(Sql.LimitClause(Sql.LiteralExpr(1)));
        }

        return Sql.Select(
            Sql.SelectBody(
                selectBodyClauses: Sequence.Create(selectBodyClauses.ToArray()),
                columns: Sequence.Create<SqlExpr, SqlComma>(arrayElements)));
    }

    /// <summary>
    /// Descends through set operations and WITH to the first plain SELECT; returns null for any
    /// other query shape.
    /// </summary>
    private static SqlSelect? GetLeftmostSelect(ISqlStatement statement) => statement switch
    {
        SqlSelect select => select,
        SqlSetOperation setOperation => GetLeftmostBranch(setOperation.Left),
        SqlWithCte { Statement: var innerStatement } => GetLeftmostSelect(innerStatement),
        _ => null
    };

    /// <summary>
    /// Unlike GetLeftmostSelect, it also looks inside parenthesised and nested queries, but not
    /// inside a CTE.
    /// </summary>
    private static SqlSelect? GetLeftmostBranch(ISqlStatement statement) => statement switch
    {
        SqlSelect select => select,
        SqlSetOperation setOperation => GetLeftmostBranch(setOperation.Left),
        TSqlParenthesizedSelect parenthesized => GetLeftmostBranch(parenthesized.SetQuery),
        SqlNestedQuery nestedQuery => GetLeftmostBranch(nestedQuery.Select),
        _ => null
    };

    /// <summary>
    /// Returns the column position for a binding, or -1 when none matches.
    /// </summary>
    private static int FindBoundColumnIndex(EtlResultBindingReference binding, List<SqlExpr> columns,
        bool hasStarColumn)
    {
        if (IsIndexBasedBinding(binding.ResultName))
        {
            var index = int.Parse(binding.ResultName, System.Globalization.CultureInfo.InvariantCulture);
            // E.g. "2" against columns (a, b) without a star gives -1; with a star column, 2 is
            // accepted.
            return index >= 0 && (index < columns.Count || hasStarColumn) ? index : -1;
        }

        // Names match case-insensitively, after trimming spaces from the binding name and double
        // quotes from the column name; the first matching column wins.
        var resultName = binding.ResultName.Trim();
        return columns.FindIndex(column =>
        {
            var columnName = GetColumnNameNode(column)?.GetName().Trim('"');
            return columnName is not null && columnName.Equals(resultName, StringComparison.OrdinalIgnoreCase);
        });
    }

    /// <summary>
    /// Returns the name a column is exposed under, or null for star columns and unaliased
    /// expressions.
    /// </summary>
    private static SqlExprName? GetColumnNameNode(SqlExpr column)
    {
        if (IsStarColumn(column))
        {
            return null;
        }

        switch (column)
        {
            // An alias wins over the expression under it.
            case SqlExprAlias { Alias: { Value: { } alias } }:
                return alias.Name.ToNameExpr();
            // For t.col only the last part, col, is used.
            case SqlQualifiedNameExprBase qualifiedName:
                return qualifiedName.GetRightPart() is SqlExpr right ? GetColumnNameNode(right) : null;
            case SqlSingleNameExpr { Name: { } name }:
                return Sql.SingleNameExpr(name);
            case TSqlSingleNameExpr { Name: { } name }:
                return Sql.SingleNameExpr(name);
            default:
                return null;
        }
    }

    /// <summary>
    /// Also detects qualified stars such as t.* through their right part.
    /// </summary>
    private static bool IsStarColumn(SqlExpr column) => column switch
    {
        SqlQualifiedNameExprBase qualifiedName => qualifiedName.GetRightPart() is SqlExpr right && IsStarColumn(right),
        ISqlSelectAllColumns { HasAsterisk: true } => true,
        _ => false
    };

    /// <summary>
    /// Host-variable reference to the bound variable, prefixed with a colon.
    /// </summary>
    private static SqlArgument CreateIntoTarget(EtlResultBindingReference binding) =>
        Sql.Argument(Sql.SingleNameExpr(":" + binding.ReferencedVariable.ConstantReference));

    private static SqlSelect InsertIntoClause(SqlSelect select, SqlArgument[] targets)
    {
        var selectBodyClauses = select.SelectBody.SelectBodyClauses.ToBuilder();
        // INTO is placed first among the select-body clauses, before FROM and the rest.
        selectBodyClauses.Insert(0, Sql.Into(targets));
        var selectBody = select.SelectBody.Copy(selectBodyClauses: selectBodyClauses.Build());

        return select.Copy(selectBody);
    }

    /// <summary>
    /// For set operations, the ORDER BY may sit on the operation itself or on its last branch.
    /// </summary>
    private static bool HasOrderBy(ISqlQuery query) => query switch
    {
        SqlSelect select => select.SelectBody.OrderByClause is not null || select.OrderBy.HasValue,
        SqlSetOperation setOperation =>
            setOperation.OrderBy.HasValue ||
            GetLastBranch(setOperation) is { } lastBranch && HasOrderBy(lastBranch),
        SqlWithCte { Statement: ISqlQuery innerQuery } => HasOrderBy(innerQuery),
        _ => false
    };

    /// <summary>
    /// Counts TOP, LIMIT and FETCH FIRST, in the body or on the statement, as row limits.
    /// </summary>
    private static bool HasRowLimit(ISqlQuery query) => query switch
    {
        SqlSelect select =>
            select.SelectBody.StartOptions.Any(option => option is SfTop or TSqlTopClause) ||
            select.SelectBody.LimitClause is not null ||
            select.SelectBody.FecthFirstClause is not null ||
            select.FetchFirstClause.HasValue,
        SqlSetOperation setOperation =>
            setOperation.FetchFirstClause.HasValue ||
            GetLastBranch(setOperation) is { } lastBranch && HasRowLimit(lastBranch),
        SqlWithCte { Statement: ISqlQuery innerQuery } => HasRowLimit(innerQuery),
        _ => false
    };

    /// <summary>
    /// Null unless the last part of the set operation is a plain SELECT.
    /// </summary>
    private static SqlSelect? GetLastBranch(SqlSetOperation setOperation) =>
        setOperation.Parts.LastOrDefault() is SqlSetOperationPart
        {
            Query: SqlSelect lastSelect
        }
            ? lastSelect
            : null;

    /// <summary>
    /// Adds LIMIT 1 right after an existing ORDER BY; returns null for shapes it can't edit, which
    /// makes BindQuery fail.
    /// </summary>
    private static ISqlQuery? AddLimitAfterOrderBy(ISqlQuery query)
    {
        switch (query)
        {
            // An ORDER BY held outside the select body is not edited.
            case SqlSelect { OrderBy.HasValue: true }:
                return null;
            // The LIMIT is appended after the existing body clauses, so it follows the ORDER BY.
            case SqlSelect { SelectBody.OrderByClause: not null } select:
                var selectBodyClauses = select.SelectBody.SelectBodyClauses.ToBuilder();
                selectBodyClauses.Add(Sql.LimitClause(Sql.LiteralExpr(1)));
                return select.Copy(selectBody: select.SelectBody.Copy(selectBodyClauses: selectBodyClauses.Build()));
            case SqlSetOperation { OrderBy.HasValue: true }:
                return null;
        }

        // For a set operation the sort belongs to its last branch, so that branch is rebuilt with
        // the limit and put back in place of the old part.
        if (query is SqlSetOperation setOperation &&
            setOperation.Parts.LastOrDefault() is SqlSetOperationPart
            {
                Query: SqlSelect lastSelect
            } lastPart)
        {
            var lastSelectWithLimit = AddLimitAfterOrderBy(lastSelect) as SqlSelect;
            if (lastSelectWithLimit is null)
            {
                return null;
            }

            var parts = setOperation.Parts.ToBuilder();
            parts.Remove(lastPart);
            parts.Add(lastPart.Copy(query: lastSelectWithLimit));
            return setOperation.Copy(parts: parts.Build());
        }

        return null;
    }

    private static SfCompoundStat RemoveRootResultSetDeclarations(SfCompoundStat rootCompound)
    {
        if (rootCompound.DeclareSection.Value?.Value.Value is not SqlDeclarationItemList rootDeclarations)
        {
            return rootCompound;
        }

        // A local-variable declaration is dropped as a whole if any one of its names is a
        // result-set name.
        var keptDeclarations = rootDeclarations.List.Where(item => !DeclaresResultSetVariable(item)).ToArray();
        if (keptDeclarations.Length == 0)
        {
            // Removes the DECLARE section entirely when nothing is left in it.
            return rootCompound.Copy(declareSection: Option<SqlDeclareStatement>.Empty);
        }

        IAst replaced = rootCompound;
        var replacer = new ReplaceSearcher();
        // Only the list that is the same instance as the root's is replaced; other declaration
        // lists found by the traversal are returned as they are.
        replacer.Spec = RSpec<ReplaceState>.New<SqlDeclarationItemList, SqlDeclarationItemList>(declarationList =>
            ReferenceEquals(declarationList, rootDeclarations)
                ? declarationList.Copy(Sequence.Create(keptDeclarations))
                : declarationList);
        replacer.Execute(ref replaced, Traversal.PostOrder);

        return replaced is SfCompoundStat updatedRoot ? updatedRoot : rootCompound;
    }

    /// <summary>
    /// Matches RESULTSET declarations and plain local-variable declarations by name.
    /// </summary>
    private static bool DeclaresResultSetVariable(SqlDeclarationItemWithSemiColon declaration) =>
        declaration.Item switch
        {
            SfResultsetDeclaration resultSetDeclaration =>
                IsResultSetVariableName(resultSetDeclaration.Name.GetName()),
            SqlLocalVariableDeclare localVariable =>
                localVariable.VariablesNames.Names.Any(name => IsResultSetVariableName(name.GetName())),
            _ => false
        };

    /// <summary>
    /// A non-empty result name that parses as an integer is positional, e.g. "0"; anything else is
    /// matched by column name.
    /// </summary>
    public static bool IsIndexBasedBinding(string resultName) =>
        !string.IsNullOrEmpty(resultName) && int.TryParse(resultName, out _);

    /// <summary>
    /// For row-set results, materialises the query as CREATE OR REPLACE TABLE public.&lt;name&gt;
    /// AS (query); non-query statements come back with SSC_EWI_SF_0001.
    /// </summary>
    public static ISqlStatement CreateResultsTableStatement(
        string resultsTableName,
        ISqlStatement originalQueryStatement,
        Func<ISqlStatement, IssueName, ISqlStatement> addNonQueryIssue)
    {
        var tableName = Sql.DotName(
            Sql.SimpleName("public"),
            Sql.SimpleName(resultsTableName));
        // Only one SfStat wrapper is removed before the query check.
        var queryStatement = originalQueryStatement is SfStat { Stat: { } innerQuery }
            ? innerQuery
            : originalQueryStatement;

        if (queryStatement is ISqlDml dml and ISqlQuery originalQuery)
        {
            var createView = Sql.CreateTableStart(
                Sql.OrReplace());
            var subquery = Sql.AsSubqueryClause(
                Sql.SubQuery(originalQuery));
            var createTable = Sql.CreateTable(createView, tableName,
                null,
                subquery);

            return Sf.Stat(createTable);
        }

        return addNonQueryIssue(Sf.Stat(queryStatement), Issues.SSC_EWI_SF_0001);
    }

    /// <summary>
    /// Builds WITH original_query AS (query) SELECT name1, ... INTO :var1, ... FROM original_query
    /// LIMIT 1; result names are used as column names exactly as given.
    /// </summary>
    public static ISqlStatement CreateSingleRowWithNameOnlyBindings(
        ISqlQuery originalQuery,
        List<EtlResultBindingReference> namedBindings)
    {
        var originalQueryName = Sql.SimpleName("original_query");

        var originalQueryCte = Sql.CommonTableExpression(
            originalQueryName,
            originalQuery,
            null,
            null,
            true);

        var selectColumns = new List<SqlExpr>();
        var intoTargets = new List<SqlArgumentBase>();

        foreach (var binding in namedBindings)
        {
            var resultName = binding.ResultName;
            var variableName = binding.ReferencedVariable.ConstantReference;

            selectColumns.Add(Sql.SingleNameExpr(resultName));

            intoTargets.Add(Sql.Argument(Sql.SingleNameExpr(":" + variableName)));
        }

        var sourceTable = Sql.TableOrQueryFactor(originalQueryName);

        var into = Sql.Into(intoTargets.ToArray());

        var from = Sql.FromClause(true, new SqlFromElement[] { sourceTable });
        var limit = Sql.LimitClause(
            Sql.LiteralExpr(1));

        var selectBody = Sql.SelectBody(
            columns: [..selectColumns],
            selectBodyClauses: [into, from, limit]);

        var select = Sql.Select(selectBody);

        var withCte = Sql.WithCte(
            select,
            null,
            [originalQueryCte]);

        return Sf.Stat(withCte);
    }

    /// <summary>
    /// Emits the statements that bind a single row when some bindings are positional; if none are,
    /// it delegates to the name-only form.
    /// </summary>
    public static IEnumerable<ISqlStatement> CreateSingleRowWithIndexBindings(
        ISqlQuery originalQuery,
        IReadOnlyList<EtlResultBindingReference> allBindings,
        IOrchestratorTaskTranslationContext context,
        SqlTableFactor? directTableRef = null)
    {
        // Positional bindings are sorted by numeric index, so the last one holds the highest
        // index.
        var indexBindings = allBindings
            .Where(b => IsIndexBasedBinding(b.ResultName))
            .OrderBy(b => int.Parse(b.ResultName, System.Globalization.CultureInfo.InvariantCulture))
            .ToList();

        var namedBindings = allBindings
            .Where(b => !IsIndexBasedBinding(b.ResultName))
            .ToList();

        if (indexBindings.Count == 0)
        {
            yield return CreateSingleRowWithNameOnlyBindings(originalQuery, namedBindings);
            yield break;
        }

        // The ARRAY variable is declared once per translation context; later tasks reuse it.
        if (!context.ResultArrayVariableDeclared)
        {
            yield return Sf.Stat(Sf.InlineDeclaration(
                Sql.LocalVariableDeclare(
                    Sql.NameList(new SqlName[] { Sql.SimpleName(ResultArrayVariableName) }),
                    Sql.DataTypeAttribute(
                        Sf.ArrayType())))
            );

            context.ResultArrayVariableDeclared = true;
        }

        // One slot exists for every index up to the highest, e.g. bindings "0" and "2" give 3
        // slots v_result_array_0 to _2, including unbound index 1.
        var slotCount = int.Parse(indexBindings[^1].ResultName, System.Globalization.CultureInfo.InvariantCulture) + 1;
        var slotNames = Enumerable.Range(0, slotCount)
            .Select(index => $"{ResultArrayVariableName}_{index}")
            .ToList();

        foreach (var slotName in slotNames)
        {
            yield return Sf.Stat(Sf.InlineDeclaration(
                Sql.LocalVariableDeclare(
                    Sql.NameList(new SqlName[] { Sql.SimpleName(slotName) }),
                    Sql.DataTypeAttribute(
                        Sql.VariantType()))));
        }

        // Slot i receives column $(i+1); named bindings follow, selected by name.
        var selectColumns = Enumerable.Range(1, slotCount)
            .Select(index => Sql.SingleNameExpr($"${index}"))
            .Cast<SqlExpr>()
            .ToList();

        var intoArgs = slotNames
            .Select(slotName => Sql.Argument(Sql.SingleNameExpr(":" + slotName)))
            .Cast<SqlArgumentBase>()
            .ToList();

        foreach (var binding in namedBindings)
        {
            var resultName = binding.ResultName;
            var variableName = binding.ReferencedVariable.ConstantReference;

            selectColumns.Add(Sql.SingleNameExpr(resultName));
            intoArgs.Add(Sql.Argument(Sql.SingleNameExpr(":" + variableName)));
        }

        ISqlQuery selectStatement;

        // With a direct table reference the rows are read from it directly; otherwise the query is
        // wrapped in an original_query CTE.
        if (directTableRef is { })
        {
            selectStatement = Sql.Select(
                Sql.SelectBody(columns: [..selectColumns],
                    selectBodyClauses:
                    [
                        Sql.Into(intoArgs.ToArray()),
                        Sql.FromClause(true, new SqlFromElement[] { directTableRef }),
                        Sql.LimitClause(Sql.LiteralExpr(1))
                    ]));
        }
        else
        {
            selectStatement = Sql.Select(
                Sql.SelectBody(
                    columns: [..selectColumns],
                    selectBodyClauses:
                    [
                        Sql.Into(intoArgs.ToArray()),
                        Sql.FromClause(
                            true,
                            new SqlFromElement[] { Sql.TableOrQueryFactor(
                                Sql.SimpleName("original_query")) }),
                        Sql.LimitClause(
                            Sql.LiteralExpr(1))
                    ])
            );

            selectStatement = Sql.WithCte(selectStatement, null, [
                Sql.CommonTableExpression(
                    Sql.SimpleName("original_query"),
                    originalQuery,
                    null,
                    null,
                    true)
            ]);
        }

        yield return Sql.StatementWithTermination(selectStatement, true);

        // Each array element is IFF(null test on the slot, PARSE_JSON('null'), slot).
        var assignValues = slotNames
            .Select(slotName =>
            {
                var slotRef = Sql.SingleNameExpr(":" + slotName);
                var parseJsonExpr = Sql.FunctionExpr(
                    Sql.SingleNameExpr("PARSE_JSON"),
                    Sql.ArgumentList(
                        Sql.Argument(Sql.LiteralExpr(Sql.Literal("'null'", LiteralKind.String)))));
                var arrayElementExpr = Sql.FunctionExpr(
                    Sql.SingleNameExpr("IFF"),
                    Sql.ArgumentList(
                        Sql.Argument(Sql.NullPredicate(slotRef, Sql.NullPredicateIsNotNull())),
                        Sql.Argument(parseJsonExpr),
                        Sql.Argument(slotRef)));

                return Sql.Argument(arrayElementExpr);
            })
            .ToArray();

        // The slots are collected into v_result_array with ARRAY_CONSTRUCT, in slot order.
        yield return Sql.StatementWithTermination(Sql.LocalVariableDeclare(
            Sql.NameList(new SqlName[] { Sql.SimpleName(ResultArrayVariableName) }),
            assignExpression: Sql.LocalVariableAssignExpression(
                Sql.AssignEqual(Sql.AssignOperator(AssignOperators.Equal)),
                Sql.FunctionExpr(
                    Sql.SingleNameExpr("ARRAY_CONSTRUCT"),
                    Sql.ArgumentList(assignValues)))), true);

        // Each positional binding's variable is then declared from its array element, e.g. binding
        // "2" reads :v_result_array[2].
        foreach (var binding in indexBindings)
        {
            var varName = binding.ReferencedVariable.ConstantReference;
            var bindingIndex = int.Parse(binding.ResultName, System.Globalization.CultureInfo.InvariantCulture);

            var arrayAccess = Sql.ArrayAccess(
                Sql.SingleNameExpr(":" + ResultArrayVariableName),
                Sql.DimsExpr(Sql.LiteralExpr(bindingIndex)));

            var initValue = Sql.LocalVariableAssignExpression(
                Sql.AssignEqual(Sql.AssignOperator(AssignOperators.Equal)),
                arrayAccess);

            var varDecl = Sql.LocalVariableDeclare(
                Sql.NameList(new SqlName[] { Sql.SimpleName(varName ?? "") }),
                assignExpression: initValue);

            yield return Sql.StatementWithTermination(varDecl, true);
        }
    }

    /// <summary>
    /// Builds result bindings for dynamic SQL by reading the previous query's result through SELECT
    /// * FROM TABLE(RESULT_SCAN(LAST_QUERY_ID())).
    /// </summary>
    public static IEnumerable<ISqlStatement> CreateResultBindingStatementsForDynamicSql(
        SsisExecuteSqlTask task,
        IOrchestratorTaskTranslationContext context,
        Func<ISqlStatement, IssueName, ISqlStatement> addNonQueryIssue)
    {
        var lastQueryIdFunc = Sql.FunctionExpr(
            Sql.SingleNameExpr("LAST_QUERY_ID"),
            Sql.ArgumentList());

        var resultScanFunc = Sql.FunctionExpr(
            Sql.SingleNameExpr("RESULT_SCAN"),
            Sql.ArgumentList(
                Sql.Argument(lastQueryIdFunc)));

        var tableFuncExpr = Sql.FunctionExpr(
            Sql.SingleNameExpr("TABLE"),
            Sql.ArgumentList(
                Sql.Argument(resultScanFunc)));

        var tableFactor = Sql.TableOrQueryFactorExpression(
            tableFuncExpr);

        var selectQuery = Sql.Select(
            Sql.SelectBody(
                columns:
                [
                    Sql.SingleNameExpr("*")
                ],
                selectBodyClauses:
                [
                    Sql.FromClause(
                        true,
                        new SqlFromElement[] { tableFactor })
                ]));

        // SingleRow passes the table factor as a direct reference, so positional binding skips the
        // CTE; if all bindings are named, the name-only form still wraps selectQuery in a CTE.
        // Rowset writes a table named from SC_RS_ plus the task name, and any other type yields an
        // empty query.
        var statements = task.ResultSetType switch
        {
            SsisResultSetType.SingleRow =>
                CreateSingleRowWithIndexBindings(
                    selectQuery,
                    task.ResultBindings.ToList(),
                    context,
                    tableFactor).ToList(),
            SsisResultSetType.Rowset =>
            [
                CreateResultsTableStatement(
                    SsisNameUtilities.SanitizeName("SC_RS_" + task.Name),
                    selectQuery,
                    addNonQueryIssue)
            ],
            _ =>
            [
                Sf.Stat(Sf.EmptyQuery())
            ],
        };

        return statements;
    }
}
