/*
 * Converts T-SQL statements that check @@ERROR after a data-changing statement or procedure call
 * into Snowflake Scripting exception blocks. A match is an anchor statement, followed by an IF on
 * @@ERROR, a capture of @@ERROR into a variable, or a capture followed by an IF on that variable.
 * TryMatchGuard decides whether a position matches, and the Build methods emit BEGIN ... EXCEPTION
 * WHEN OTHER THEN ... END in its place. A success test (IF @@ERROR = 0) needs a boolean failure
 * flag, which is declared once in the procedure or anonymous block declarations from the context.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Procedure.SnowScript.Utils;

public static class TSqlErrorGuardShape
{
    /// <summary>
    /// Compared against a literal's raw text, so only the exact token 0 counts as "no error"; 00 or
    /// 0.0 do not.
    /// </summary>
    const string NoError = "0";
    /// <summary>
    /// Statements claimed by each match shape: anchor plus IF, anchor plus capture plus IF, and
    /// anchor plus capture alone.
    /// </summary>
    const int DirectCount = 2;
    const int CapturedCount = 3;
    const int CaptureOnlyCount = 2;
    const string FailureFlag = "ERROR_GUARD_FAILED";

    static SqlEmit Sql => SqlEmit.Instance;

    static SfEmit Sf => SfEmit.Instance;

    public static bool HoldsErrorGuard(IEnumerable<ISqlStatement> statements, TSqlToSnowContext context)
    {
        var list = statements.ToList();
        // Lazy, so the whole-list scan for non-zero comparisons only runs when a capture-only
        // match needs it.
        var nonZeroComparedNames = new Lazy<HashSet<string>>(() => CollectNonZeroComparedNames(list));
        var insideLoop = IsInsideLoop(context);
        // Stops one short of the end because every match needs an anchor plus at least one
        // following statement.
        for (var index = 0; index + 1 < list.Count; index++)
        {
            if (TryMatchGuard(list, index, nonZeroComparedNames, context, insideLoop, out _))
            {
                return true;
            }
        }

        return false;
    }

    public static List<ISqlStatement>? Rewrite(IEnumerable<ISqlStatement> source, TSqlToSnowContext context)
    {
        // Loop nesting comes from the context's parent chain here, while RewriteStatementSequence
        // lets the caller also force it.
        return Rewrite(source, context, IsInsideLoop(context));
    }

    public static Sequence<ISqlStatement> RewriteStatementSequence(
        Sequence<ISqlStatement> statements,
        TSqlToSnowContext context,
        bool insideLoop = false)
    {
        // Returns the sequence untouched while forward goto skip labels are pending in the
        // context.
        if (context.GotoForwardSkipLabels is { Count: > 0 })
        {
            return statements;
        }

        var rewritten = Rewrite(statements, context, insideLoop || IsInsideLoop(context));
        // A null result means nothing matched, so the original sequence object is kept.
        return rewritten is null
            ? statements
            : Sequence.Create(rewritten.ToArray());
    }

    static List<ISqlStatement>? Rewrite(IEnumerable<ISqlStatement> source, TSqlToSnowContext context, bool insideLoop)
    {
        var statements = source.ToList();
        var result = new List<ISqlStatement>();
        var rewrote = false;
        var nonZeroComparedNames = new Lazy<HashSet<string>>(() => CollectNonZeroComparedNames(statements));
        for (var index = 0; index < statements.Count; index++)
        {
            if (TryMatchGuard(statements, index, nonZeroComparedNames, context, insideLoop, out var match))
            {
                result.Add(BuildGuardedBlock(statements[index], match, context));
                // Skips the statements the match absorbed, e.g. a capture-plus-guard match at
                // index 4 sets index to 6, and the loop increment resumes at 7.
                index += match.ClaimedCount - 1;
                rewrote = true;
                continue;
            }

            // Unmatched statements are copied through, with a terminating semicolon ensured.
            result.Add(TSqlStatementTermination.EnsureSemicolon(statements[index], context.ItemInstance));
        }

        return rewrote ? result : null;
    }

    static bool TryMatchGuard(
        IReadOnlyList<ISqlStatement> list,
        int index,
        Lazy<HashSet<string>> nonZeroComparedNames,
        TSqlToSnowContext context,
        bool insideLoop,
        [NotNullWhen(true)] out GuardMatch? match)
    {
        match = null;
        if (index + 1 >= list.Count || !IsAnchor(list[index], context.ItemInstance))
        {
            return false;
        }

        if (IsErrorGuard(list[index + 1], operand => IsErrorGlobal(operand, context), out var guard, out var failureTest))
        {
            // A direct guard needs the anchor at index 0 or a guard body that returns, and no
            // enclosing TRY/CATCH or XACT_ABORT ON. It also needs no statement that yields rows,
            // and a success test additionally needs a scope where the failure flag can be
            // declared.
            if (!IsClaimablePlacement(index, guard) || (!failureTest && !HasFailureFlagScope(context)) ||
                !RunsCaptureAfterFailure(context) ||
                !DeliversNoRows(list[index], null, guard, context, insideLoop))
            {
                return false;
            }

            match = new GuardMatch(guard, failureTest, null);
            return true;
        }

        // Accumulating captures (SET @e = @e + @@ERROR) are refused inside loops. Captures with a
        // row count or accumulation also need a plain DML anchor, not a procedure call.
        if (!TryGetErrorCapture(list[index + 1], context, out var capture) ||
            !RunsCaptureAfterFailure(context) ||
            capture.Accumulated is not null && insideLoop ||
            (capture.RowCount is not null || capture.Accumulated is not null) && !IsAnchor(list[index], context.ItemInstance, false))
        {
            return false;
        }

        // A guard on the captured variable must be a failure test such as IF @e <> 0, and an
        // accumulating capture never takes a guard.
        if (capture.Accumulated is null && index + 2 < list.Count &&
            IsErrorGuard(list[index + 2], operand => ReadsCapture(operand, capture.Name), out guard, out failureTest) &&
            failureTest && IsClaimablePlacement(index, guard) && DeliversNoRows(list[index], list[index + 1], guard, context, insideLoop))
        {
            match = new GuardMatch(guard, failureTest, capture);
            return true;
        }

        // A lone capture must come from a form marked StandsAlone, and its variable must never be
        // compared with anything but 0 in these statements.
        if (!capture.StandsAlone || nonZeroComparedNames.Value.Contains(capture.Name) ||
            !DeliversNoRows(list[index], list[index + 1], null, context, insideLoop))
        {
            return false;
        }

        match = new GuardMatch(null, true, capture);
        return true;
    }

    /// <summary>
    /// False when any parent is a TRY/CATCH, or any parent sets XACT_ABORT ON.
    /// </summary>
    static bool RunsCaptureAfterFailure(TSqlToSnowContext context)
    {
        var parents = context.GetParents();
        if (parents.HasOfType<TSqlTryCatchStatement>(context))
        {
            return false;
        }

        return !parents.Any(context.ItemInstance, static (instance, parent) => parent.SetsXactAbortOn(instance));
    }

    static HashSet<string> CollectNonZeroComparedNames(IReadOnlyList<ISqlStatement> list)
    {
        var names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var statement in list)
        {
            foreach (var comparison in statement?.DescendentCompounds().OfType<SqlComparisonOperation>() ?? [])
            {
                AddNonZeroComparedName(Unparenthesize(comparison.Left), Unparenthesize(comparison.Right), names);
                AddNonZeroComparedName(Unparenthesize(comparison.Right), Unparenthesize(comparison.Left), names);
            }
        }

        return names;
    }

    static void AddNonZeroComparedName(SqlExpr variable, SqlExpr other, HashSet<string> names)
    {
        if (variable is SqlHostParameterName name && !IsNoError(other))
        {
            names.Add(name.GetName(NameFormat.None));
        }
    }

    static ISqlStatement BuildGuardedBlock(ISqlStatement anchor, GuardMatch match, TSqlToSnowContext context)
    {
        var block = BuildGuardedBlockFor(anchor, match, context);
        // Only blocks built around a procedure call or EXECUTE anchor get the
        // conditional-error-check issue; plain DML anchors are emitted without it.
        if (block != anchor && !IsAnchor(anchor, context.ItemInstance, false))
        {
            context.EwiProcessor.AddEwiDecoration(block, context, IssueName.ConditionalStatementWithErrorCheck);
        }

        return block;
    }

    /// <summary>
    /// The anchor always opens the guarded part; the guard body, with any capture-failure
    /// assignments first, becomes the handler or the flag-gated branch.
    /// </summary>
    static ISqlStatement BuildGuardedBlockFor(ISqlStatement anchor, GuardMatch match, TSqlToSnowContext context)
    {
        var instance = context.ItemInstance;
        List<ISqlStatement> guarded = [TSqlStatementTermination.EnsureSemicolon(anchor, instance)];
        if (match.Guard is null)
        {
            if (match.Capture is { } body)
            {
                guarded.AddRange(CaptureSucceeded(body));
                return WrapExceptionBlock(guarded, CaptureFailed(body, context));
            }

            return TSqlStatementTermination.EnsureSemicolon(anchor, instance);
        }

        // Guard body statements are copied with semicolons, after flattening a single plain nested
        // BEGIN ... END.
        var body2 = Terminate(CheckedBody(match.Guard), instance);
        if (match.Capture is { } capture)
        {
            guarded.AddRange(CaptureSucceeded(capture));
            // Failure assignments go before the guard body, so the variable holds the error code
            // when that body runs.
            body2.InsertRange(0, CaptureFailed(capture, context));
        }

        if (match.FailureTest)
        {
            // A failure test like IF @@ERROR <> 0 RETURN 1 becomes BEGIN anchor; EXCEPTION WHEN
            // OTHER THEN RETURN 1; END. The handler is kept non-empty.
            return WrapExceptionBlock(guarded, EmptyBranchGuard.EnsureNonEmpty(body2, instance));
        }

        return BuildSuccessGuardedBlock(guarded, body2, context);
    }

    /// <summary>
    /// On success, the row count variable gets SQLROWCOUNT, and a plain error variable gets 0; an
    /// accumulated variable keeps its running total.
    /// </summary>
    static List<ISqlStatement> CaptureSucceeded(ErrorCapture capture)
    {
        var success = new List<ISqlStatement>();
        if (capture.RowCount is not null)
        {
            success.Add(AssignCapture(capture.RowCount, Sql.SingleNameExpr(Sql.Ident("SQLROWCOUNT"))));
        }

        if (capture.Accumulated is null)
        {
            success.Add(AssignCapture(capture.Error, Sql.LiteralExpr(0)));
        }

        return success;
    }

    /// <summary>
    /// On failure, the error variable gets the bound SQLCODE, added to the accumulated operand when
    /// accumulating, and any row count variable gets 0.
    /// </summary>
    static List<ISqlStatement> CaptureFailed(ErrorCapture capture, TSqlToSnowContext context)
    {
        SqlExpr captured = CapturedErrorNumber(context);
        if (capture.Accumulated is not null)
        {
            captured = Sql.Plus(capture.Accumulated, captured);
        }

        List<ISqlStatement> failure = [AssignCapture(capture.Error, captured)];
        if (capture.RowCount is not null)
        {
            failure.Add(AssignCapture(capture.RowCount, Sql.LiteralExpr(0)));
        }

        return failure;
    }

    static ISqlStatement AssignCapture(ISqlSetTarget capture, SqlExpr value)
    {
        return Sf.Stat(Sf.AssignStat(capture, value), true);
    }

    static SqlExpr CapturedErrorNumber(TSqlToSnowContext context)
    {
        // The error number is decorated in place with a result-access issue.
        SqlExpr number = TSqlErrorHandlerBinding.Name("SQLCODE", context);
        context.EwiProcessor.AddEwiDecoration(number, context, IssueName.ResultAccessVariable, CommentPos.InPlace, ["ERROR NUMBER"]);
        return number;
    }

    /// <summary>
    /// Emits a compound of: flag := false, the anchor inside an exception block whose handler sets
    /// the flag true, then IF NOT :flag THEN body. The body therefore runs only when the anchor did
    /// not raise.
    /// </summary>
    static ISqlStatement BuildSuccessGuardedBlock(List<ISqlStatement> guarded, List<ISqlStatement> body, TSqlToSnowContext context)
    {
        EnsureFailureFlagDeclared(context);
        List<ISqlStatement> handled = [MarkFailure()];
        var exceptionBlock = WrapExceptionBlock(guarded, handled);
        ISqlStatement skip = Sf.Stat(Sf.IfStatement(
            Sql.Not(Sql.HostParameterName(Sql.SingleNameExpr(Sql.Ident(FailureFlag)))),
            Sequence.Create(body.ToArray())), true);
        return Sf.Stat(Sf.CompoundStat(null, Sequence.Create(ResetFailure(), exceptionBlock, skip)), true);
    }

    /// <summary>
    /// The flag can only be declared in an anonymous block or a procedure, and never inside dynamic
    /// SQL.
    /// </summary>
    static bool HasFailureFlagScope(TSqlToSnowContext context)
    {
        return !context.IsInsideDynamicSqlBlock && (context.BatchToAnonymousBlock || context.IsInsideProcedure);
    }

    static List<SqlDeclarationItemWithSemiColon> FailureFlagDeclarations(TSqlToSnowContext context)
    {
        // Creates the target declaration list on first use, choosing anonymous block declarations
        // over procedure declarations when both could apply.
        return context.BatchToAnonymousBlock
            ? context.AnonymousBlockDeclarations ??= []
            : context.SnowScriptProcedureDeclarations ??= [];
    }

    static void EnsureFailureFlagDeclared(TSqlToSnowContext context)
    {
        var declarations = FailureFlagDeclarations(context);
        // Scans existing declarations so several success-test rewrites in one routine share a
        // single flag declaration.
        foreach (var declaration in declarations)
        {
            if (declaration.Item is SqlLocalVariableDeclare declare &&
                declare.GetAssignedVariableNames().Any(name => name.Names.Contains(FailureFlag)))
            {
                return;
            }
        }

        declarations.Add(Sql.DeclarationItemWithSemiColon(DeclareFailureFlag()));
    }

    /// <summary>
    /// Declares the flag as BOOLEAN with a default of false.
    /// </summary>
    static SqlLocalVariableDeclare DeclareFailureFlag()
    {
        var assign = Sql.LocalVariableAssignExpression(
            Sql.AssignEqual(Sql.AssignOperator(AssignOperators.Equal)),
            Sql.LiteralExpr(false));
        return Sql.LocalVariableDeclare(
            Sql.NameList(new SqlName[] { Sql.SimpleName(Sql.Ident(FailureFlag)) }),
            Sql.DataTypeAttribute(Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Boolean), null)),
            assign);
    }

    static ISqlStatement MarkFailure()
    {
        return Sf.Stat(Sf.AssignStat(Sql.SimpleName(Sql.Ident(FailureFlag)), Sql.LiteralExpr(true)), true);
    }

    static ISqlStatement ResetFailure()
    {
        return Sf.Stat(Sf.AssignStat(Sql.SimpleName(Sql.Ident(FailureFlag)), Sql.LiteralExpr(false)), true);
    }

    /// <summary>
    /// Builds BEGIN guarded EXCEPTION WHEN OTHER THEN handled END, with one handler catching every
    /// exception.
    /// </summary>
    static ISqlStatement WrapExceptionBlock(List<ISqlStatement> guarded, List<ISqlStatement> handled)
    {
        SqlExceptionHandler handler = Sql.ExceptionHandler(
            true,
            Sequence.Create<SqlExceptionCondition, SqlComma>(Sf.ExceptionOther()),
            true,
            Sequence.Create(handled.ToArray()));
        List<SqlExceptionHandler> handlers = [handler];
        SqlExceptionHandlerSection section = Sql.ExceptionHandlerSection(
            DeclareOrExceptionKeyword.Exception,
            null,
            false,
            Sequence.Create(handlers.ToArray()));
        return Sf.Stat(Sf.CompoundStat(null, Sequence.Create(guarded.ToArray()), section), true);
    }

    /// <summary>
    /// Flattens IF ... BEGIN x; y; END to x; y only when that block has no exception section, end
    /// label or DECLARE section and is non-empty.
    /// </summary>
    static Sequence<ISqlStatement> CheckedBody(SqlBaseIf guard)
    {
        if (guard.Statements.Count == 1 &&
            GetStatement(guard.Statements[0]) is SqlCompoundStat { Exception: { HasValue: false }, EndLabelName: { HasValue: false } } nested &&
            nested is not SfCompoundStat { DeclareSection.HasValue: true } &&
            nested.Statements.Count > 0)
        {
            return nested.Statements;
        }

        return guard.Statements;
    }

    /// <summary>
    /// Anchors after the first statement are only claimed when the guard body leaves the routine.
    /// </summary>
    static bool IsClaimablePlacement(int anchorIndex, SqlBaseIf guard)
    {
        return anchorIndex == 0 || LeavesRoutine(guard.Statements);
    }

    /// <summary>
    /// Follows the last statement down through nested blocks without exception sections, and
    /// returns true only if a RETURN ends the chain; an empty body gives false.
    /// </summary>
    static bool LeavesRoutine(IEnumerable<ISqlStatement> body)
    {
        IEnumerable<ISqlStatement> current = body;
        while (true)
        {
            ISqlStatement? last = current.LastOrDefault();
            if (last is null)
            {
                return false;
            }

            if (GetStatement(last) is SqlReturnStatement)
            {
                return true;
            }

            if (GetStatement(last) is not SqlCompoundStat { Exception: { HasValue: false } } nested)
            {
                return false;
            }

            current = nested.Statements;
        }
    }

    static bool DeliversNoRows(ISqlStatement anchor, ISqlStatement? capture, SqlBaseIf? guard, TSqlToSnowContext context, bool insideLoop)
    {
        var instance = context.ItemInstance;
        // EXECUTE statements that return values count as row sources only outside loops.
        var capturesExecutes = !insideLoop;
        return !CarriesRowSource(anchor, instance, capturesExecutes) &&
               (capture is null || !CarriesRowSource(capture, instance, capturesExecutes)) &&
               (guard is null || !CarriesRowSource(guard, instance, capturesExecutes));
    }

    /// <summary>
    /// Checks the node itself and then every descendant compound.
    /// </summary>
    static bool CarriesRowSource(IAst statement, IDecorable instance, bool capturesExecutes)
    {
        if (IsRowSource(statement, instance, capturesExecutes))
        {
            return true;
        }

        return statement is ICompound compound &&
               compound.DescendentCompounds().Any(node => IsRowSource(node, instance, capturesExecutes));
    }

    static bool IsRowSource(IAst node, IDecorable instance, bool capturesExecutes)
    {
        // A set query counts only if it is marked as declaring a result set.
        return node is ISqlSetQuery and
        { } setQuery
            ? setQuery.GetShouldDeclareResultset(instance)
            : node is SqlExecute execute && capturesExecutes && execute.IsExecuteWithReturnValues(instance);
    }

    static bool IsInsideLoop(TSqlToSnowContext context)
    {
        return context.GetParents().HasOfType<ISqlLoopStatement>(context);
    }

    /// <summary>
    /// Accepts the statement itself, or a plain BEGIN ... END (no exception section, no end label)
    /// wrapping exactly one anchor.
    /// </summary>
    static bool IsAnchor(ISqlStatement statement, IDecorable instance, bool allowProcedureCalls = true)
    {
        var inner = GetStatement(statement);
        if (IsSingleAnchor(inner, instance, allowProcedureCalls))
        {
            return true;
        }

        return inner is SqlCompoundStat { Exception: { HasValue: false }, EndLabelName: { HasValue: false } } block &&
               block.Statements.Count == 1 &&
               IsSingleAnchor(GetStatement(block.Statements[0]), instance, allowProcedureCalls);
    }

    static bool IsSingleAnchor(ISqlStatement statement, IDecorable instance, bool allowProcedureCalls)
    {
        // DML always qualifies. CALLs and EXECUTEs qualify only when procedure calls are allowed,
        // CALLs only without a conflicting return contract, and EXECUTEs only of a named module,
        // never an @-variable name or dynamic SQL.
        return statement switch
        {
            ISqlTransactionalDml => true,
            SqlCall call => allowProcedureCalls && !call.HasConflictingProcedureCallReturnContract(instance),
            SqlExecute { ExecuteBody: TSqlExecuteBody { ModuleName.Name: not TSqlAtName } and not ISqlDynamicSqlPart } => allowProcedureCalls,
            _ => false,
        };
    }

    static bool IsErrorGuard(
        ISqlStatement statement,
        Func<SqlExpr, bool> isErrorOperand,
        [NotNullWhen(true)] out SqlBaseIf? guard,
        out bool failureTest)
    {
        guard = null;
        failureTest = false;
        // Accepts only an IF with no ELSE or ELSE IF, a non-empty body, and a comparison as its
        // unparenthesized condition.
        if (GetStatement(statement) is not SqlBaseIf candidate ||
            candidate.Else.HasValue ||
            candidate.ElseIf is not { Count: 0 } ||
            candidate.Statements.Count == 0 ||
            Unparenthesize(candidate.ConditionalExpression) is not SqlEvaluationOperation comparison)
        {
            return false;
        }

        switch (comparison)
        {
            // <> and != match with the error operand on either side, e.g. 0 <> @@ERROR.
            case SqlNotEq:
            case SqlDifferent:
                if (!IsErrorTest(comparison.Left, comparison.Right, isErrorOperand) &&
                    !IsErrorTest(comparison.Right, comparison.Left, isErrorOperand))
                {
                    return false;
                }

                failureTest = true;
                break;
            // > matches only with the error operand on the left (@@ERROR > 0); 0 < @@ERROR is not
            // accepted.
            case SqlGt:
                if (!IsErrorTest(comparison.Left, comparison.Right, isErrorOperand))
                {
                    return false;
                }

                failureTest = true;
                break;
            // = marks a success test, so failureTest becomes false and the success-flag block is
            // used.
            case SqlEql:
                if (IsErrorTest(comparison.Left, comparison.Right, isErrorOperand) ||
                    IsErrorTest(comparison.Right, comparison.Left, isErrorOperand))
                {
                    failureTest = false;
                    break;
                }

                return false;
            default:
                return false;
        }

        guard = candidate;
        return true;
    }

    static bool IsErrorTest(SqlExpr error, SqlExpr code, Func<SqlExpr, bool> isErrorOperand)
    {
        return isErrorOperand(Unparenthesize(error)) && IsNoError(Unparenthesize(code));
    }

    static bool IsNoError(SqlExpr expression)
    {
        return expression is SqlLiteralExpr literal && literal.Literal.Text.Equals(NoError);
    }

    static SqlExpr Unparenthesize(SqlExpr expression)
    {
        SqlExpr current = expression;
        while (true)
        {
            if (current is SqlParenthesizedExpr { Expr.Count: 1 } parenthesized)
            {
                current = parenthesized.Expr.First;
                continue;
            }

            if (current is SqlParenthesizedBooleanValueExpression booleanParenthesized)
            {
                current = booleanParenthesized.BooleanValueExpression;
                continue;
            }

            return current;
        }
    }

    /// <summary>
    /// Requires an @-name bound to the error variable that is also a session global.
    /// </summary>
    static bool IsErrorGlobal(SqlExpr expression, TSqlToSnowContext context)
    {
        return expression is TSqlAtNameExpr atName &&
               TSqlToSSAtNameBinding.IsError(atName) &&
               TSqlSystemVariableUtils.IsSessionGlobal(atName, context);
    }

    static bool TryGetErrorCapture(ISqlStatement statement, TSqlToSnowContext context, [NotNullWhen(true)] out ErrorCapture? capture)
    {
        var inner = GetStatement(statement);
        // SET @e = @@ERROR yields a capture that cannot stand alone and needs a following guard.
        // SET @e = @e + @@ERROR goes through AccumulatedCapture, and SELECT ... INTO goes through
        // SelectCapture.
        capture = inner switch
        {
            SfAssignStat { Name: SqlSimpleName name, Expr: SqlExpr value } when IsErrorGlobal(value, context) =>
                new ErrorCapture(name, name.GetName(), null, StandsAlone: false),
            SfAssignStat { Name: SqlSimpleName name, Expr: SqlExpr value } =>
                AccumulatedCapture(name, name.GetName(), value, context),
            SqlSelect select => SelectCapture(select, context),
            _ => null,
        };
        // A capture with a null or empty target name is rejected.
        return capture is not null && !string.IsNullOrEmpty(capture.Name);
    }

    static ErrorCapture? SelectCapture(SqlSelect select, TSqlToSnowContext context)
    {
        var body = select.SelectBody;
        // Accepts only a SELECT without start options, with one or two columns, and a single INTO
        // clause with one target per column.
        if (body.StartOptions.Count != 0 ||
            body.Columns.Count is not (>= 1 and <= CaptureOnlyCount) ||
            body.SelectBodyClauses.Count != 1 ||
            body.SelectBodyClauses[0] is not SqlInto into ||
            into.Arguments.Count != body.Columns.Count)
        {
            return null;
        }

        SqlExprName? error = null;
        SqlExprName? rowCount = null;
        for (var index = 0; index < body.Columns.Count; index++)
        {
            // Each INTO target must be a host-parameter variable, otherwise the whole select is
            // rejected.
            if (into.Arguments[index].ToRegularArgument()?.Expr is not SqlHostParameterName { Identifier: SqlExprName target })
            {
                return null;
            }

            var column = body.Columns[index];
            // A single non-@@ERROR column can only be an accumulation like @e + @@ERROR into @e.
            if (body.Columns.Count == 1 && !IsErrorGlobal(column, context))
            {
                return AccumulatedCapture(target, target.GetName(), column, context);
            }

            // Each role is filled at most once: the first @@ERROR column is the error and the
            // first SQLROWCOUNT column is the row count; any other column rejects the select.
            if (error is null && IsErrorGlobal(column, context))
            {
                error = target;
                continue;
            }

            if (rowCount is null && IsRowCount(column))
            {
                rowCount = target;
                continue;
            }

            return null;
        }

        if (error is null)
        {
            return null;
        }

        var errorName = error.GetName();
        // The row count must go to a variable distinct from the error variable (case-insensitive)
        // and typed as a wide integer.
        if (rowCount is not null && (rowCount.GetName().Equals(errorName, StringComparison.OrdinalIgnoreCase) || !HoldsWideInteger(rowCount.GetName(), context)))
        {
            return null;
        }

        return new ErrorCapture(error, errorName, rowCount, StandsAlone: true);
    }

    static ErrorCapture? AccumulatedCapture(ISqlSetTarget variable, string name, SqlExpr value, TSqlToSnowContext context)
    {
        // Requires a + expression and a DECIMAL, INT or BIGINT variable, then accepts @e + @@ERROR
        // or @@ERROR + @e. Accumulated keeps the variable operand.
        if (Unparenthesize(value) is not SqlPlus plus || !HoldsWideInteger(name, context))
        {
            return null;
        }

        var left = Unparenthesize(plus.Left);
        var right = Unparenthesize(plus.Right);
        return ReadsCapture(left, name) && IsErrorGlobal(right, context)
            ? new ErrorCapture(variable, name, null, StandsAlone: true, Accumulated: left)
            : ReadsCapture(right, name) && IsErrorGlobal(left, context)
                ? new ErrorCapture(variable, name, null, StandsAlone: true, Accumulated: right)
                : null;
    }

    static bool HoldsWideInteger(string variableName, TSqlToSnowContext context)
    {
        // Symbols are looked up under the T-SQL @ form, trying local variables first and then
        // parameters.
        var scope = "@" + variableName;
        var type = context.SymbolResolver.GetSymbol<ILocalVariableSymbol>(scope)?.Type
            ?? context.SymbolResolver.GetSymbol<IParameterSymbol>(scope)?.Type;
        return type is { Value: SqlType.Decimal or SqlType.Int or SqlType.Bigint };
    }

    /// <summary>
    /// Matches a bare name SQLROWCOUNT, ignoring case.
    /// </summary>
    static bool IsRowCount(SqlExpr column)
    {
        return column is SqlSingleNameExpr and { } name && name.GetName().Equals("SQLROWCOUNT", StringComparison.OrdinalIgnoreCase);
    }

    static bool ReadsCapture(SqlExpr operand, string captureName)
    {
        return operand is SqlHostParameterName parameter && parameter.GetName(NameFormat.None).Equals(captureName, StringComparison.OrdinalIgnoreCase);
    }

    static List<ISqlStatement> Terminate(IEnumerable<ISqlStatement> statements, IDecorable instance)
    {
        return statements.Select(statement => TSqlStatementTermination.EnsureSemicolon(statement, instance)).ToList();
    }

    /// <summary>
    /// Unwraps terminated statements so type checks see the inner statement.
    /// </summary>
    static ISqlStatement GetStatement(ISqlStatement statement)
    {
        return statement is ISqlStatementWithTermination withTermination
            ? withTermination.GetStatement()
            : statement;
    }

    sealed record GuardMatch(SqlBaseIf? Guard, bool FailureTest, ErrorCapture? Capture)
    {
        /// <summary>
        /// Two statements when there is no capture or no guard, three when both are present.
        /// </summary>
        public int ClaimedCount => Capture is null ? DirectCount : Guard is null ? CaptureOnlyCount : CapturedCount;
    }

    /// <summary>
    /// StandsAlone marks forms usable without a following guard; Accumulated holds the variable
    /// operand of a running-total capture.
    /// </summary>
    sealed record ErrorCapture(ISqlSetTarget Error, string Name, ISqlSetTarget? RowCount, bool StandsAlone, SqlExpr? Accumulated = null);
}
