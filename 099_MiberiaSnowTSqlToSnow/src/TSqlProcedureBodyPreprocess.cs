/*
 * Counts and marks the result sets a T-SQL routine body returns, and records the decorations that
 * later conversion steps read. On entry it resets the per-routine state on the shared context. It
 * then reviews the top-level statements, summing plain SELECTs, taking the largest count among IF
 * arms, and treating goto-shaped if/else sections as one result set each. It also records capture
 * candidates, sp_executesql definitions, goto claims and dynamic-callee marks. After the children
 * are visited, it builds row-source facts, settles the final count, plans runtime-assembled SQL,
 * publishes goto and try-exit data, and clears the context flags so the next routine starts clean.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Assessment;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.TSqlToSnow.Procedure;
using Miberia.Snow.TSqlToSnow.Procedure.SnowScript.Utils;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Sql.Ast;
using Miberia.Snow.TSqlToSnow.Utils.TSqlRoutineBodyHelper;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Pre-processes TSqlRoutineBody nodes to mark result sets.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlProcedureBodyPreprocess : BaseSearchAstDelegate<TSqlRoutineBody, TSqlPreProcessContext>
{
    /// <summary>
    /// Resolves the procedure an EXEC runs, following synonyms. It is used both to test whether a
    /// callee delivers no rows and to test whether it returns a single result set.
    /// </summary>
    readonly Synonyms.ITSqlSynonymTransformerManager synonymTransformer;

    /// <summary>
    /// MEF builds this delegate and supplies the synonym manager through this constructor.
    /// </summary>
    [ImportingConstructor]
    public TSqlProcedureBodyPreprocess(Synonyms.ITSqlSynonymTransformerManager synonymTransformer)
    {
        this.synonymTransformer = synonymTransformer;
    }

    /// <summary>
    /// Runs after the body's children have been visited, so the counters filled during
    /// EnterNodeLogic are complete by the time they are read here.
    /// </summary>
    protected override void AfterChildren(TSqlRoutineBody node, TSqlPreProcessContext ctx)
    {
        // Holds dynamic executions that were admitted as non-query only because of a keyword,
        // paired with that keyword. They are decorated later, and only in one specific case.
        List<(ICompound, string)> assumedNonQueryExecutions = [];
        // The census calls DeliversNoRows for each dynamic execution it finds. The lambda captures
        // the list above, so any keyword-based admissions collect there as a side effect.
        var rowSourceFacts = TSqlRoutineRowSourceCensus.ComputeFacts(
            node,
            ctx.ItemInstance,
            execution => DeliversNoRows(execution, ctx, assumedNonQueryExecutions));

        // This count may exclude the extra result sets coming from IF arms that hold several
        // SELECTs; see CountRoutineResultSets.
        var resultSetCount = CountRoutineResultSets(rowSourceFacts, ctx);
        TSqlDecorations.MarkProcedureResultsetCount(node, ctx.ItemInstance, resultSetCount);
        TSqlDecorations.SetRoutineRowSourceFacts(node, ctx.ItemInstance, rowSourceFacts);
        // Must run before the resets below, because it reads ResultSetCount and
        // ResultSetMarkedInIfArm.
        DiscloseAssumedNonQueryExecutions(assumedNonQueryExecutions, ctx);

        // Only procedures are planned; a function body has no SqlCreateProcedure ancestor and
        // skips this step.
        var createProcedure = ctx.GetParents().FirstOfType<SqlCreateProcedure>(ctx);
        if (createProcedure is not null)
        {
            // Dynamic SQL counts as the sole row source only when three things hold: no SELECT
            // result set was counted, exactly one dynamic execution exists, and nothing competes
            // with it when it is captured.
            bool dynamicSqlIsOnlyRowSource = resultSetCount == 0
                && rowSourceFacts.DynamicSqlExecutionCount == 1
                && rowSourceFacts.CompetingRowSourceWhenDynamicSqlIsCapture is null;
            TSqlRuntimeAssembledSqlPlanner.Plan(node, createProcedure, dynamicSqlIsOnlyRowSource, ctx);
        }

        // These counters were set in EnterNodeLogic; clearing them keeps them from leaking into
        // the next routine.
        ctx.SequentialIfArmExtraResultSetCount = 0;
        ctx.ResultSetMarkedInIfArm = false;

        TSqlDecorations.SetCursorVariablesUsedAsOutputParameters(node, ctx.CursorVariablesUsedAsOutParameters, ctx.ItemInstance);

        // Takes the jump record and clears it on the context, so a later routine cannot reuse this
        // routine's jumps.
        var gotoJumps = ctx.RoutineGotoJumps;
        ctx.RoutineGotoJumps = null;

        if (ctx.ProcedureHasGoto)
        {
            TSqlDecorations.SetIsProcedureWithGoto(node, ctx.ItemInstance);

            // Try-exit label candidates are stored only when at least one try list was found. Each
            // candidate is the label list of one try list.
            var tryLists = TSqlTryExitLabelShape.CollectTryLists(gotoJumps);
            if (tryLists.Count > 0)
            {
                TSqlDecorations.SetTryExitLabelCandidates(
                    node,
                    new TSqlTryExitLabelCandidateSet(tryLists.Select(tryList => tryList.Item2.Labels.ToList()).ToList()),
                    ctx.ItemInstance);
            }

            // Declarations named by the try lists get their initializers run where they are
            // declared.
            foreach (var declare in TSqlTryExitLabelShape.InitializedDeclarationsToRunInPlace(tryLists))
            {
                TSqlDeclareInitializerDecorations.SetInitializerRunsInPlace(declare, ctx.ItemInstance);
            }
        }
        ctx.ProcedureHasGoto = false;

        ctx.ProcedureBodyOpenedTransaction = false;

        base.AfterChildren(node, ctx);
    }

    /// <summary>
    /// Resets every per-routine field before ReviewStatements runs, because ReviewStatements adds
    /// to ResultSetCount and the IF-arm counters.
    /// </summary>
    protected override void EnterNodeLogic(TSqlRoutineBody node, TSqlPreProcessContext ctx)
    {
        // Keys compare without regard to case, so @Cur and @CUR share one entry. AfterChildren
        // reads this map back.
        ctx.CursorVariablesUsedAsOutParameters = new Dictionary<string, List<TSqlExecuteBody>>(StringComparer.OrdinalIgnoreCase);
        ctx.ProcedureHasGoto = false;
        ctx.RoutineGotoJumps = new TSqlTryExitLabelJumpRecord();
        ctx.ProcedureBodyOpenedTransaction = false;
        ctx.SequentialIfArmExtraResultSetCount = 0;
        ctx.ResultSetMarkedInIfArm = false;
        ReviewStatements(node, ctx);

        // In a function body, declarations that a forward goto jumps over have their initializers
        // run in place.
        if (ctx.Parent is SqlCreateFunction)
        {
            var functionGotoClaim = TSqlForwardGotoSkipShape.CollectFunctionBody(node);
            TSqlDecorations.SetFunctionGotoClaim(node, ctx.ItemInstance, functionGotoClaim);
            foreach (var declare in functionGotoClaim.JumpedDeclarations)
            {
                TSqlDeclareInitializerDecorations.SetInitializerRunsInPlace(declare, ctx.ItemInstance);
            }
        }

        if (ctx.Parent is SqlCreateProcedure createProcedure)
        {
            bool hasExplicitScalarReturn = TSqlDynamicProcedureCallUtilities.HasExplicitScalarReturn(createProcedure, ctx.SymbolResolver);
            if (hasExplicitScalarReturn)
            {
                TSqlDecorations.MarkProcedureExplicitScalarReturn(node, ctx.ItemInstance);
            }
            // A literal dynamic callee is marked as a dynamic procedure callee. A
            // nested literal dynamic procedure execute without an explicit scalar
            // RETURN is marked only when it has an external procedure context.
            if (TSqlDynamicProcedureCallUtilities.IsLiteralDynamicCallee(createProcedure, ctx.SymbolResolver)
                || (!hasExplicitScalarReturn
                    && TSqlDynamicProcedureCallUtilities.HasNestedLiteralDynamicProcedureExecute(createProcedure, ctx.SymbolResolver)
                    && TSqlDynamicProcedureCallUtilities.HasExternalProcedureContext(createProcedure, ctx.SymbolResolver)))
            {
                TSqlDecorations.MarkDynamicProcedureCallee(node, ctx.ItemInstance);
            }
        }
    }

    /// <summary>
    /// When a competing row source exists without the dynamic-SQL exemption, the extra sets from
    /// multi-SELECT IF arms are taken off. Example: one top-level SELECT plus an IF arm with two
    /// SELECTs gives ResultSetCount 3 and extra 1, so this returns 2.
    /// </summary>
    static int CountRoutineResultSets(TSqlRoutineRowSourceFacts rowSourceFacts, TSqlPreProcessContext ctx)
    {
        if (rowSourceFacts.CompetingRowSourceWithoutDynamicSqlExemption is not null)
        {
            return ctx.ResultSetCount - ctx.SequentialIfArmExtraResultSetCount;
        }

        return ctx.ResultSetCount;
    }

    static void DiscloseAssumedNonQueryExecutions(
        List<(ICompound, string)> assumedNonQueryExecutions,
        TSqlPreProcessContext ctx)
    {
        // Keyword-admitted executions are decorated only when the routine has exactly one result
        // set and that set was marked inside an IF arm. In every other case the list is ignored.
        if (ctx.ResultSetCount != 1 || !ctx.ResultSetMarkedInIfArm)
        {
            return;
        }

        foreach (var (execution, keyword) in assumedNonQueryExecutions)
        {
            TSqlDecorations.SetAssumedNonQueryDynamicSqlKeyword(execution, keyword, ctx.ItemInstance);
        }
    }

    /// <summary>
    /// Predicate handed to the census. An EXEC of a procedure delivers no rows when it is already
    /// marked as a captured result set, or when callee analysis finds the resolved procedure
    /// row-free. Any other dynamic execution delivers no rows only if the classifier admits it.
    /// </summary>
    bool DeliversNoRows(
        ISqlDynamicSqlExecution execution,
        TSqlPreProcessContext ctx,
        List<(ICompound, string)> assumedNonQueryExecutions)
    {
        if (execution is SqlExecute { ExecuteBody: TSqlExecuteBody body } execute)
        {
            return TSqlDecorations.IsCapturedProcedureResultSet(execute, ctx.ItemInstance)
                || TSqlCalleeRowDeliveryAnalyzer.IsRowFree(
                    synonymTransformer.ResolveExecutedProcedure(body, ctx.SymbolResolver),
                    name => ResolveProcedureName(name, ctx.SymbolResolver),
                    new IdentifierNameComparer(ctx.SymbolResolver.KeyFactory));
        }

        if (!TSqlNonQueryDynamicExecutionClassifier.IsAdmitted(execution, out var keyword))
        {
            return false;
        }

        if (keyword is not null)
        {
            // Only executions admitted on the strength of a keyword are remembered for disclosure.
            assumedNonQueryExecutions.Add((execution, keyword));
        }

        return true;
    }

    /// <summary>
    /// Looks up any overload with this name first, and falls back to resolving the name through a
    /// synonym.
    /// </summary>
    IProcedureSymbol? ResolveProcedureName(string name, IAnsiSymbolResolver resolver)
        => resolver.GetAnyOverload<IProcedureSymbol>(name)
            ?? synonymTransformer.ResolveProcedureThroughSynonym(name, resolver);

    void ReviewStatements(TSqlRoutineBody node, TSqlPreProcessContext ctx)
    {
        var statements = node.GetStatementsIgnoringEmptyStatements();
        // A null statement list means there is nothing to count or mark.
        if (statements is null) return;

        IEnumerable<ISqlStatement> reviewedStatements = statements;
        var declaredBodyBlock = TSqlRoutineBodyHelper.GetDeclaredBodyBlock(node);
        if (declaredBodyBlock is not null)
        {
            // The last top-level statement is replaced by the statements of the declared body
            // block. Example: [A, B, block{C, D}] becomes [A, B, C, D], so the block's SELECTs are
            // counted at top level.
            reviewedStatements = reviewedStatements.SkipLast(1).Concat(declaredBodyBlock.Statements).ToList();
        }

        var knownStrings = TSqlStraightLineStringTracker.Create();
        List<SqlExecute> dynamicSqlCaptureCandidates = [];
        var resultSetsOfThisScope = 0;
        // Registration uses the original top-level statements, not the flattened list.
        foreach (var st in statements)
        {
            ctx.WaitForDelayAnalysis?.RegisterTopLevelStatement(st);
        }

        var ifElseSectionClaim = TSqlForwardGotoSkipClaim.None;
        if (ctx.Parent is SqlCreateProcedure)
        {
            // Only procedures are searched for row-returning if/else sections shaped by goto.
            ifElseSectionClaim = TSqlForwardGotoSkipShape.CollectRowReturningIfElseSections(node);
        }

        if (!ifElseSectionClaim.IsEmpty)
        {
            // When such sections exist, this path replaces the loop below. The sp_executesql
            // recording and the captured-result marking are then skipped.
            MarkIfElseSectionResultSets(reviewedStatements.ToList(), ifElseSectionClaim, ctx, dynamicSqlCaptureCandidates);
            return;
        }

        foreach (var st in reviewedStatements)
        {
            // For a plain SELECT this adds 1. For an IF it adds the capture-candidate count,
            // because the IF's result sets are added to ctx inside TryMarkIfAsResultSet.
            resultSetsOfThisScope += TryMarkAsResultSet(st, ctx, dynamicSqlCaptureCandidates);
            // Each statement is marked before it is observed, so it sees only string values
            // defined by earlier statements.
            RecordSpExecuteSqlParameterDefinition(st, knownStrings, ctx);
        }

        // When the procedure's single result set comes from captured
        // executions, those executions are marked as captured result sets.
        if (ctx.Parent is SqlCreateProcedure && ctx.ResultSetCount == 1 && resultSetsOfThisScope == 1)
        {
            foreach (var execute in dynamicSqlCaptureCandidates)
            {
                TSqlDecorations.MarkCapturedProcedureResultSet(execute, ctx.ItemInstance);
            }
        }
    }

    /// <summary>
    /// A statement outside any claimed section is marked normally. A claimed section adds at most
    /// one result set however many SELECTs it holds, its join section is then marked normally, and
    /// the loop resumes after the section.
    /// </summary>
    void MarkIfElseSectionResultSets(
        List<ISqlStatement> statements,
        TSqlForwardGotoSkipClaim claim,
        TSqlPreProcessContext ctx,
        List<SqlExecute> dynamicSqlCaptureCandidates)
    {
        for (var index = 0; index < statements.Count; index++)
        {
            if (!TSqlGotoIfElseSectionShape.TryRead(statements, index, out var section)
                || !claim.IsIfElseSection(section.ThenLabelName))
            {
                TryMarkAsResultSet(statements[index], ctx, dynamicSqlCaptureCandidates);
            }
            else
            {
                var sectionHasResultSet = false;
                foreach (var statement in section.Guarded.Concat(section.ThenSection.Statements).Concat(section.ElseStatements))
                {
                    // TryMarkConditionalBodyAsResultSet does not change ctx.ResultSetCount, so the
                    // section is counted once below.
                    var (resultSetCount, _) = TryMarkConditionalBodyAsResultSet(statement, ctx, dynamicSqlCaptureCandidates);
                    sectionHasResultSet |= resultSetCount > 0;
                }

                if (sectionHasResultSet)
                {
                    ctx.ResultSetCount++;
                }

                foreach (var statement in section.JoinSection?.Statements ?? Sequence<ISqlStatement>.Empty)
                {
                    TryMarkAsResultSet(statement, ctx, dynamicSqlCaptureCandidates);
                }

                // The loop's increment moves to LastIndex + 1, the first statement after the
                // section.
                index = section.LastIndex;
            }
        }
    }

    /// <summary>
    /// Records on an <c>EXEC sp_executesql</c> the straight-line definition of
    /// the SQL text it runs, when that definition is known, and then lets the
    /// tracker observe the statement.
    /// </summary>
    static void RecordSpExecuteSqlParameterDefinition(
        ISqlStatement statement,
        Dictionary<string, string> knownStrings,
        TSqlPreProcessContext ctx)
    {
        // Unwraps the TSqlStat wrapper so the tracker and the EXEC test see the bare statement.
        var innerStatement = statement is TSqlStat stat ? stat.Stat : statement;
        // Needs at least two arguments, with the second being a name or literal whose normalized
        // name already has a tracked value.
        if (innerStatement is SqlExecute execute
            && execute.ExecuteBody is TSqlExecuteSpExecSqlBody spExecSql
            && spExecSql.Parameters.Count > 1
            && spExecSql.Parameters[1] is TSqlExecuteProcedureArg { Value: ISqlName nameOrLiteral }
            && knownStrings.TryGetValue(TSqlStraightLineStringTracker.NormalizeName(nameOrLiteral), out var fold))
        {
            TSqlDecorations.SetSpExecuteSqlRoutineParameterDefinition(execute, fold, ctx.ItemInstance);
        }
        // Observing happens after the lookup, so a statement never reads its own assignment.
        TSqlStraightLineStringTracker.Observe(innerStatement, knownStrings, ctx.CurrentFileLocator);
    }

    int TryMarkAsResultSet(
        ISqlStatement statement,
        TSqlPreProcessContext ctx,
        List<SqlExecute> dynamicSqlCaptureCandidates)
    {
        // An IF returns its capture-candidate count; its result sets are added inside.
        if (statement is TSqlStat { Stat: SqlBaseIf ifNode })
        {
            return TryMarkIfAsResultSet(ifNode, ctx, dynamicSqlCaptureCandidates);
        }

        // Anything that is not a query statement contributes nothing.
        if (statement is not TSqlStat { Stat: ISqlSetQuery queryNode })
        {
            return 0;
        }

        var select = GetSelectToValidate(queryNode);
        if (select is null || ShouldSkipSelect(select))
        {
            return 0;
        }

        // A top-level SELECT that passes validation counts once toward the routine.
        ctx.ResultSetCount++;
        TSqlDecorations.MarkShouldDeclareResultset(queryNode, ctx.ItemInstance);
        return 1;
    }

    int TryMarkIfAsResultSet(
        SqlBaseIf ifNode,
        TSqlPreProcessContext ctx,
        List<SqlExecute> dynamicSqlCaptureCandidates)
    {
        // Only one arm runs, so the arm with the most result sets decides. Example: arms with 2
        // and 1 SELECTs add 2 to ResultSetCount and 1 to the extra count.
        var (branchMaximumResultSetCount, directCaptureCandidateCount)
            = MarkBranchQueries(ifNode, ctx, dynamicSqlCaptureCandidates);
        ctx.ResultSetCount += branchMaximumResultSetCount;
        ctx.ResultSetMarkedInIfArm |= branchMaximumResultSetCount > 0;
        if (branchMaximumResultSetCount > 1)
        {
            ctx.SequentialIfArmExtraResultSetCount += branchMaximumResultSetCount - 1;
        }
        return directCaptureCandidateCount;
    }

    (int BranchMaximumResultSetCount, int DirectCaptureCandidateCount) MarkBranchQueries(
        SqlBaseIf ifNode,
        TSqlPreProcessContext ctx,
        List<SqlExecute> dynamicSqlCaptureCandidates)
    {
        // Both values are maxima over the arms, not sums.
        var branchMaximumResultSetCount = 0;
        var directCaptureCandidateCount = 0;

        foreach (var statements in GetAllArms(ifNode))
        {
            var (resultSetCount, captureCandidateCount)
                = MarkArm(statements, ctx, dynamicSqlCaptureCandidates);
            branchMaximumResultSetCount = Math.Max(branchMaximumResultSetCount, resultSetCount);
            directCaptureCandidateCount = Math.Max(directCaptureCandidateCount, captureCandidateCount);
        }

        return (branchMaximumResultSetCount, directCaptureCandidateCount);
    }

    (int ResultSetCount, int CaptureCandidateCount) MarkArm(
        IEnumerable<ISqlStatement>? statements,
        TSqlPreProcessContext ctx,
        List<SqlExecute> dynamicSqlCaptureCandidates)
    {
        // A capture-candidate arm counts as one candidate and no result set, and its statements
        // are not marked.
        var captureCandidate = GetCaptureCandidate(statements, ctx);
        if (captureCandidate is not null)
        {
            dynamicSqlCaptureCandidates.Add(captureCandidate);
            return (ResultSetCount: 0, CaptureCandidateCount: 1);
        }

        return MarkSequenceAsResultSets(statements, ctx, dynamicSqlCaptureCandidates);
    }

    /// <summary>
    /// A branch whose only statement is an <c>EXEC</c> of a procedure that
    /// returns a single result set can deliver the caller's result directly.
    /// </summary>
    SqlExecute? GetCaptureCandidate(
        IEnumerable<ISqlStatement>? statements,
        TSqlPreProcessContext ctx)
    {
        SqlExecute? execute = null;
        // Accepts an arm with one statement, either a bare EXEC or a BEGIN/END block holding only
        // an EXEC.
        if (statements?.ToList() is [TSqlStat { Stat: var single }])
        {
            execute = single switch
            {
                SqlCompoundStat { Statements: [TSqlStat { Stat: SqlExecute nested }] } => nested,
                SqlExecute direct => direct,
                _ => null
            };
        }

        // To qualify, the statement must be inside a procedure. The EXEC must have no
        // return-status variable, no WITH clause, no variable module name, no numbered-procedure
        // version and no OUTPUT arguments, and the resolved callee must return a single result
        // set.
        if (ctx.Parent is SqlCreateProcedure
            && execute?.ExecuteBody is TSqlExecuteBody body
            && !body.ReturnStatusName.HasValue
            && !body.WithClause.HasValue
            && body.ModuleName.Name is not TSqlAtName
            && !TSqlNumberedProcedure.TryGetRenamedVersion(body.ModuleName, out _)
            && body.Parameters.All(parameter => parameter is TSqlExecuteProcedureArg { Output.HasValue: false })
            && TSqlCalleeRowDeliveryAnalyzer.ReturnsSingleResultSet(
                synonymTransformer.ResolveExecutedProcedure(body, ctx.SymbolResolver)))
        {
            return execute;
        }

        return null;
    }

    /// <summary>
    /// Yields the IF arm, then each ELSE IF arm, then the ELSE arm if it exists. A missing ELSE
    /// adds no arm.
    /// </summary>
    static IEnumerable<IEnumerable<ISqlStatement>> GetAllArms(SqlBaseIf ifNode)
    {
        yield return ifNode.Statements;

        if (ifNode.ElseIf != null)
        {
            foreach (var elseifBlock in ifNode.ElseIf)
            {
                yield return elseifBlock.Statements;
            }
        }

        if (ifNode.Else.HasValue)
        {
            yield return ifNode.Else.Value.Statements;
        }
    }

    (int ResultSetCount, int CaptureCandidateCount) MarkSequenceAsResultSets(
        IEnumerable<ISqlStatement>? statements,
        TSqlPreProcessContext ctx,
        List<SqlExecute> dynamicSqlCaptureCandidates)
    {
        // Within one sequence the counts add up, unlike across arms, where the maximum is taken.
        var resultSetCount = 0;
        var captureCandidateCount = 0;

        if (statements is null) return (resultSetCount, captureCandidateCount);

        foreach (var statement in statements)
        {
            var (statementResultSetCount, statementCaptureCandidateCount)
                = TryMarkConditionalBodyAsResultSet(statement, ctx, dynamicSqlCaptureCandidates);
            resultSetCount += statementResultSetCount;
            captureCandidateCount += statementCaptureCandidateCount;
        }

        return (resultSetCount, captureCandidateCount);
    }

    (int ResultSetCount, int CaptureCandidateCount) TryMarkConditionalBodyAsResultSet(
        ISqlStatement conditionalBody,
        TSqlPreProcessContext ctx,
        List<SqlExecute> dynamicSqlCaptureCandidates)
    {
        // A statement not wrapped in TSqlStat contributes nothing.
        if (conditionalBody is not TSqlStat innerStatement)
        {
            return (ResultSetCount: 0, CaptureCandidateCount: 0);
        }

        // A marked query counts as one result set and one candidate, a compound block recurses
        // over its statements, and a nested IF takes the maximum over its arms.
        switch (innerStatement.Stat)
        {
            // Try to get the ISqlSetQuery from the inner statement:
            case ISqlSetQuery queryNode
                when TryMarkQueryAsResultSet(queryNode, ctx):
                return (ResultSetCount: 1, CaptureCandidateCount: 1);

            // Try to get SqlCompoundStat from the inner statement:
            case SqlCompoundStat compoundStat:
                return MarkSequenceAsResultSets(compoundStat.Statements, ctx, dynamicSqlCaptureCandidates);

            // Not a Select. Then it might be an IF
            case SqlBaseIf ifNode:
                return MarkBranchQueries(ifNode, ctx, dynamicSqlCaptureCandidates);
        }
        
        return (ResultSetCount: 0, CaptureCandidateCount: 0);
    }

    /// <summary>
    /// Tries to mark a query node as a result set provider.
    /// </summary>
    /// <param name="queryNode">The ISqlSetQuery to check.</param>
    /// <param name="ctx">The context.</param>
    /// <returns>True if it is a valid result set, False otherwise.</returns>
    static bool TryMarkQueryAsResultSet(ISqlSetQuery queryNode, TSqlPreProcessContext ctx)
    {
        // Marks the query only; callers add it to their counts.
        var select = GetSelectToValidate(queryNode);
        if (select is null || ShouldSkipSelect(select))
        {
            return false;
        }

        TSqlDecorations.MarkShouldDeclareResultset(queryNode, ctx.ItemInstance);
        return true;
    }

    /// <summary>
    /// Validation rules live in TSqlResultSetQueryHelper so that top-level and conditional marking
    /// share them.
    /// </summary>
    static SqlSelect? GetSelectToValidate(ISqlSetQuery queryNode)
        => TSqlResultSetQueryHelper.GetSelectToValidate(queryNode);

    static bool ShouldSkipSelect(SqlSelect select)
        => TSqlResultSetQueryHelper.ShouldSkipSelect(select);

}
