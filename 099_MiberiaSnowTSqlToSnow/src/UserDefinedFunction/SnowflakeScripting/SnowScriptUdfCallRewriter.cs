/*
 * Rewrites a list of Snowflake Scripting statements so that expressions calling recognized UDF
 * helpers are evaluated through SELECT <expr> INTO <variable> rather than inline. Rewrite walks
 * the list, and RewriteStatement sends each unwrapped statement to a handler for assignment, CASE,
 * RETURN, IF or WHILE. The handlers call Rewrite again for nested branch and loop bodies. Helper
 * variables get their names from the context's name generator and are appended to
 * ctx.SnowScriptProcedureDeclarations, so rewriting changes the context as a side effect. A null
 * from MakeQueryBlockSafe, or from a handler, leaves the original statement in place, and Rewrite
 * returns null when nothing changed.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.UserDefinedFunction.SnowflakeScripting;

public static class SnowScriptUdfCallRewriter
{
    private static SqlEmit Sql => SqlEmit.Instance;
    private static SfEmit Sf => SfEmit.Instance;

    /// <summary>
    /// Returns a new sequence when any statement was replaced or expanded, otherwise null, so
    /// callers can write Rewrite(x) ?? x. With no UdfManager in the context, IsUdfCall is always
    /// false and every statement comes back unchanged.
    /// </summary>
    public static Sequence<ISqlStatement>? Rewrite(Sequence<ISqlStatement> statements, TSqlToSnowContext ctx)
    {
        if (ctx.ShouldEmitInlineSqlUdfBody && IsSingleReturnBody(statements))
        {
            // A single-RETURN SQL UDF inlines as a SQL body, so there is no DECLARE section to place the
            // rewrite's helper variables in. Decline (null) to keep today's rendering verbatim.
            return null;
        }

        var result = new List<ISqlStatement>();
        var changed = false;

        // Each statement can become several, for example a RETURN becomes a SELECT INTO followed
        // by a new RETURN, so results are flattened into one list in order.
        foreach (var statement in statements)
        {
            var rewritten = RewriteStatement(statement, ctx).ToList();
            // A statement counts as unchanged only when its handler yields exactly one element
            // that is the same object; handlers return the original statement (via ?? statement)
            // when they decline, so such statements do not set the flag.
            if (rewritten.Count != 1 || !ReferenceEquals(rewritten[0], statement))
            {
                changed = true;
            }
            result.AddRange(rewritten);
        }

        return changed ? Sequence.Create<ISqlStatement>(result) : null;
    }

    /// <summary>True when the body is exactly one bare RETURN &lt;expression&gt; statement.</summary>
    private static bool IsSingleReturnBody(Sequence<ISqlStatement> statements)
    {
        if (statements.Count != 1)
        {
            return false;
        }

        // Statements may arrive wrapped with a terminator; the check is made on the wrapped
        // statement.
        var body = statements[0] is ISqlStatementWithTermination withTermination
            ? withTermination.GetStatement()
            : statements[0];
        return body is SqlReturnStatement { ReturnValue.HasValue: true };
    }

    private static IEnumerable<ISqlStatement> RewriteStatement(ISqlStatement statement, TSqlToSnowContext ctx)
    {
        // Dispatch uses the unwrapped statement, but fallbacks yield the original wrapped
        // statement so reference equality in Rewrite still holds.
        var inner = statement is ISqlStatementWithTermination withTermination
            ? withTermination.GetStatement()
            : statement;

        switch (inner)
        {
            case SfAssignStat assign:
                // Assignments are not pre-filtered here; RewriteAssignment checks for a UDF call
                // itself and returns null otherwise.
                yield return RewriteAssignment(assign, ctx) ?? statement;
                break;

            // Case order matters: a CASE with a UDF in a WHEN condition goes to
            // RewriteCaseStatement and, if that declines, stays as is without trying the
            // branch-only rewrite below.
            case SqlCaseStatement caseStat when CaseStatementHasUdfCondition(caseStat, ctx):
                yield return RewriteCaseStatement(caseStat, ctx) ?? statement;
                break;

            // Reached when UDF calls appear elsewhere in the CASE, such as in branch bodies or the
            // value being matched, so only the bodies are rewritten.
            case SqlCaseStatement caseStat when NodeContainsUdfCall(caseStat, ctx):
                yield return RewriteCaseStatementBranches(caseStat, ctx) ?? statement;
                break;

            case SqlReturnStatement returnStat when NodeContainsUdfCall(returnStat, ctx):
                foreach (var sub in RewriteReturn(returnStat, ctx))
                {
                    yield return sub;
                }
                break;

            case SqlBaseIf ifStat when NodeContainsUdfCall(ifStat, ctx):
                foreach (var sub in RewriteIf(ifStat, ctx))
                {
                    yield return sub;
                }
                break;

            case SqlWhile whileStat when NodeContainsUdfCall(whileStat, ctx):
                yield return RewriteWhile(whileStat, ctx);
                break;

            default:
                yield return statement;
                break;
        }
    }

    /// <summary>
    /// Handles only one variable assigned one value that contains a UDF call, e.g. x := F_UDF(1)
    /// becomes SELECT &lt;safe form&gt; INTO x; multi-target assignments are left alone.
    /// </summary>
    private static ISqlStatement? RewriteAssignment(SfAssignStat assign, TSqlToSnowContext ctx)
    {
        var values = assign.GetAssignedValues().ToList();
        var names  = assign.GetAssignedVariableNames().ToList();

        if (values.Count != 1 || names.Count != 1 || !ContainsUdfCall(values[0], ctx))
        {
            return null;
        }

        var safe = MakeQueryBlockSafe(values[0], ctx);
        return safe is null ? null : BuildSelectInto(safe, names[0].GetName(NameFormat.Source));
    }

    /// <summary>
    /// When the returned expression can be made safe, emits SELECT &lt;safe&gt; INTO &lt;temp&gt;
    /// and then RETURN :&lt;temp&gt;. The fallback yields a new wrapper object, so Rewrite counts
    /// the statement as changed even when its content is the same.
    /// </summary>
    private static IEnumerable<ISqlStatement> RewriteReturn(SqlReturnStatement returnStat, TSqlToSnowContext ctx)
    {
        var wrapped = Wrap(returnStat);

        // Only return values that are SqlExpr are handled; any other value, or none, takes the
        // fallback.
        if (returnStat.ReturnValue.GetValueOrDefault() is SqlExpr expr)
        {
            var safe = MakeQueryBlockSafe(expr, ctx);
            if (safe is not null)
            {
                // The temp name comes from the UDF name, e.g. DBO.GET_TAX_UDF gives GET_TAX_RESULT
                // before the name generator is applied; its type is BOOLEAN or VARIANT per
                // GetReturnTempDataType.
                var tempName = DeclareTempVar(ctx, GetHelperResultName(safe, ctx), GetReturnTempDataType(ctx));
                yield return BuildSelectInto(safe, tempName);
                yield return Wrap(returnStat.Copy(
                    returnValue: Option.New<ISqlReturnValue>(VarRef(tempName))));
                yield break;
            }
        }

        yield return wrapped;
    }

    /// <summary>
    /// Keeps every WHEN condition and the CASE structure, and replaces only the WHEN and ELSE
    /// bodies that Rewrite changed; returns null when no body changed.
    /// </summary>
    private static ISqlStatement? RewriteCaseStatementBranches(SqlCaseStatement caseStat, TSqlToSnowContext ctx)
    {
        var newWhenCases = new List<SqlCaseWhenStatement>();
        var changed = false;

        foreach (var when in caseStat.WhenCases)
        {
            var rewrittenBody = Rewrite(when.Stats, ctx);
            if (rewrittenBody is null)
            {
                newWhenCases.Add(when);
            }
            else
            {
                changed = true;
                newWhenCases.Add(when.Copy(stats: rewrittenBody));
            }
        }

        var newElseCase = caseStat.ElseCase;
        if (caseStat.ElseCase.GetValueOrDefault() is { } elseCase)
        {
            var rewrittenElse = Rewrite(elseCase.Stats, ctx);
            if (rewrittenElse is not null)
            {
                changed = true;
                newElseCase = Option.New<SqlCaseElseStatement>(elseCase.Copy(rewrittenElse));
            }
        }

        if (!changed)
        {
            return null;
        }

        return Wrap(caseStat.Copy(
            whenCases: Sequence.Create(newWhenCases),
            elseCase: newElseCase));
    }

    private static bool CaseStatementHasUdfCondition(SqlCaseStatement caseStat, TSqlToSnowContext ctx)
    {
        // Only WHEN conditions are inspected, not the CASE's value to match.
        return caseStat.WhenCases.Any(when => when.CaseExpr.Any(cond => ContainsUdfCall(cond, ctx)));
    }

    /// <summary>
    /// Turns a CASE statement whose branches each assign the same variable into one CASE expression
    /// assigned by SELECT INTO. For example, CASE WHEN F_UDF(a) THEN x := 1; WHEN b THEN x := 2;
    /// END CASE becomes SELECT CASE WHEN F_UDF(a) THEN 1 WHEN b THEN 2 ELSE :x END INTO x. Any
    /// branch that breaks the pattern makes it return null.
    /// </summary>
    private static ISqlStatement? RewriteCaseStatement(SqlCaseStatement caseStat, TSqlToSnowContext ctx)
    {
        // All branches must assign to the same variable for the conversion to be meaningful.
        string? commonVarName = null;
        var caseOptions = new List<SqlCaseOption>();

        foreach (var when in caseStat.WhenCases)
        {
            // A WHEN with more than one condition expression, or a body that is not exactly one
            // single-value assignment, cancels the conversion.
            if (when.CaseExpr.Count != 1 || !TryGetSingleAssignment(when.Stats, out var varName, out var value))
            {
                return null;
            }
            // The first WHEN fixes the target variable; every later branch must match it by its
            // source-format name.
            commonVarName ??= varName;
            if (varName != commonVarName)
            {
                return null;
            }
            caseOptions.Add(Sql.CaseWhen(when.CaseExpr[0], value!));
        }

        if (caseStat.ElseCase.GetValueOrDefault() is { } elseCase)
        {
            // If there are no WHEN cases, commonVarName is still null here, so any ELSE assignment
            // fails this comparison.
            if (!TryGetSingleAssignment(elseCase.Stats, out var elseVarName, out var elseValue) || elseVarName != commonVarName)
            {
                return null;
            }
            caseOptions.Add(Sql.CaseElse(elseValue!));
        }

        // Only reached with no WHEN cases and no ELSE.
        if (commonVarName is null)
        {
            return null;
        }

        // Without an ELSE, a CASE with no matching WHEN keeps the variable's current value.
        if (!caseStat.ElseCase.HasValue)
        {
            caseOptions.Add(Sql.CaseElse(VarRef(commonVarName)));
        }

        // The match value is passed on unchanged, so a simple CASE keeps its operand and a
        // searched CASE passes the absent value.
        var valueToMatch = caseStat.ValueToMatch.GetValueOrDefault();
        var caseExpr = Sql.CaseExpr(valueToMatch, Sequence.Create(caseOptions));

        var safe = MakeQueryBlockSafe(caseExpr, ctx);
        return safe is null ? null : BuildSelectInto(safe, commonVarName);
    }

    /// <summary>
    /// On false, name is the empty string and value is null; callers read them only after a true
    /// result.
    /// </summary>
    private static bool TryGetSingleAssignment(
        Sequence<ISqlStatement> stats,
        out string name,
        [System.Diagnostics.CodeAnalysis.NotNullWhen(true)] out SqlExpr? value)
    {
        name  = string.Empty;
        value = null;

        if (stats.Count != 1)
        {
            return false;
        }

        var inner = stats[0] is ISqlStatementWithTermination withTerm ? withTerm.GetStatement() : stats[0];
        if (inner is SfAssignStat assign)
        {
            var vals  = assign.GetAssignedValues().ToList();
            var names = assign.GetAssignedVariableNames().ToList();
            if (vals.Count == 1 && names.Count == 1)
            {
                name  = names[0].GetName(NameFormat.Source);
                value = vals[0];
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Branch bodies are rewritten before the condition, so their helper declarations are added to
    /// the context first. The ELSE IF part is passed on unchanged.
    /// </summary>
    private static IEnumerable<ISqlStatement> RewriteIf(SqlBaseIf ifStat, TSqlToSnowContext ctx)
    {
        var rewrittenStatements = Rewrite(ifStat.Statements, ctx) ?? ifStat.Statements;
        var elseIf = ifStat.ElseIf;
        var elseStat = RewriteElse(ifStat, ctx);

        // With no UDF in the condition, only the bodies change, e.g. IF (a > 0) keeps its
        // condition and gets the rewritten branches.
        if (!ContainsUdfCall(ifStat.ConditionalExpression, ctx))
        {
            // Condition has no UDF but branches contain UDF calls: preserve the IF structure,
            // only replacing the branch statements with their transitively-rewritten versions.
            yield return Wrap(Sf.IfStatement(ifStat.ConditionalExpression, rewrittenStatements, elseIf, elseStat));
            yield break;
        }

        // Condition contains UDF call: evaluate it in SELECT INTO, then branch on the temp variable.
        var safe = MakeQueryBlockSafe(ifStat.ConditionalExpression, ctx);
        if (safe is null)
        {
            yield return Wrap(Sf.IfStatement(ifStat.ConditionalExpression, rewrittenStatements, elseIf, elseStat));
            yield break;
        }

        // The condition result is always BOOLEAN; IF F_UDF(a) THEN ... becomes SELECT <safe> INTO
        // <temp>; IF :<temp> THEN ....
        var tempName = DeclareTempVar(ctx, "UDF_CALL_RESULT", Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Boolean)));

        yield return BuildSelectInto(safe, tempName);

        var tempIfStat = Sf.IfStatement(VarRef(tempName), rewrittenStatements, elseIf, elseStat);
        yield return Wrap(tempIfStat);
    }

    /// <summary>
    /// Returns null when there is no ELSE, the original clause when its statements did not change,
    /// and otherwise a copy with the rewritten statements.
    /// </summary>
    private static SqlElse? RewriteElse(SqlBaseIf ifStat, TSqlToSnowContext ctx)
    {
        if (ifStat.Else.GetValueOrDefault() is not { } elseClause)
        {
            return null;
        }
        var rewrittenElseStatements = Rewrite(elseClause.Statements, ctx);
        if (rewrittenElseStatements is null)
        {
            return elseClause;
        }
        return elseClause.Copy(rewrittenElseStatements);
    }

    /// <summary>
    /// A loop condition must be evaluated again on each iteration, so it cannot be computed once
    /// before the loop; it is evaluated at the top of an endless loop instead. The body is
    /// rewritten first in every path.
    /// </summary>
    private static ISqlStatement RewriteWhile(SqlWhile whileStat, TSqlToSnowContext ctx)
    {
        var rewrittenStatements = Rewrite(whileStat.Body.Statements, ctx) ?? whileStat.Body.Statements;

        // Unwrap the outermost parentheses that T-SQL always wraps around a WHILE condition.
        var condition = UnwrapCondition(whileStat.Condition);

        // The fallback paths keep the original, still-parenthesized condition; only the evaluated
        // form uses the unwrapped one.
        if (!ContainsUdfCall(condition, ctx))
        {
            // No UDF in condition, but body statements may have been rewritten.
            return Wrap(Sql.While(whileStat.Condition, Sql.LoopBody(rewrittenStatements, end_: true)));
        }

        var safe = MakeQueryBlockSafe(condition, ctx);
        if (safe is null)
        {
            return Wrap(Sql.While(whileStat.Condition, Sql.LoopBody(rewrittenStatements, end_: true)));
        }

        // Replace with:
        //   WHILE (TRUE)
        //   BEGIN
        //       SELECT <condition_safe> INTO :UDF_CALL_RESULT;
        //       IF (NOT :UDF_CALL_RESULT) THEN BREAK; END IF;
        //       <original body statements>
        //   END LOOP;
        var tempName = DeclareTempVar(ctx, "UDF_CALL_RESULT", Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Boolean)));

        // Evaluation and the break check come before the original body so the first iteration also
        // tests the condition, as the original WHILE did.
        var evalStat  = BuildSelectInto(safe, tempName);
        var breakStat = Wrap(Sql.FlowInterruptionStatement(FlowInterruptionAction.Break));
        var ifStat    = Wrap(Sf.IfStatement(Sql.Not(VarRef(tempName)), Sequence.Create<ISqlStatement>(breakStat)));

        var bodyStatements = new List<ISqlStatement> { evalStat, ifStat };
        bodyStatements.AddRange(rewrittenStatements);
        var body = Sql.LoopBody(Sequence.Create<ISqlStatement>(bodyStatements), end_: true);

        var trueConditionValue = Sql.LiteralExpr(Sql.Literal(true));
        var trueConditionParen = Sql.ParenthesizedBooleanValueExpression(trueConditionValue);
        return Wrap(Sql.While(trueConditionParen, body));
    }

    /// <summary>
    /// Unwrap any outermost parenthesized-expression wrappers from a WHILE condition so
    /// that <c>(NOT :UDF_CALL_RESULT)</c> is not doubly-parenthesized.
    /// </summary>
    private static SqlExpr UnwrapCondition(SqlExpr condition)
    {
        // Removes only one layer of parentheses; a parenthesized form holding several expressions
        // is kept whole.
        return condition switch
        {
            SqlParenthesizedExpr { Expr.Count: 1 } pe         => pe.Expr[0],
            SqlParenthesizedBooleanValueExpression pbve        => pbve.BooleanValueExpression,
            _                                                  => condition
        };
    }

    /// <summary>
    /// A null result means the expression cannot be rewritten into a query block; every caller then
    /// keeps the original statement or condition.
    /// </summary>
    private static SqlExpr? MakeQueryBlockSafe(SqlExpr expr, TSqlToSnowContext ctx) =>
        SnowScriptUdfQueryBlockSafety.MakeQueryBlockSafe(expr, fn => IsUdfCall(fn, ctx), ctx);

    /// <summary>
    /// Builds a one-column SELECT with only an INTO clause naming the bare variable (no colon),
    /// wrapped with a semicolon.
    /// </summary>
    private static ISqlStatement BuildSelectInto(SqlExpr safe, string intoVariableName)
    {
        var selectListBuilder = new SequenceBuilder<SqlExpr, SqlComma>();
        selectListBuilder.Add(safe);

        var intoClause  = Sql.Into(Sequence.Create<SqlArgumentBase, SqlComma>(
            Sql.Argument(Sql.SingleNameExpr(intoVariableName))));
        var selectBody  = Sql.SelectBody(
            columns:     selectListBuilder.Build(),
            selectBodyClauses:    Sequence.Create<SqlSelectBodyClause>(intoClause));

        return Wrap(Sql.Select(selectBody));
    }

    /// <summary>
    /// Builds the host-parameter form used to read a variable inside expressions, as in
    /// :UDF_CALL_RESULT.
    /// </summary>
    private static SqlExpr VarRef(string name) =>
        Sql.HostParameterName(Sql.SingleNameExpr(name));

    /// <summary>
    /// Every statement this rewriter creates passes through here, which adds a terminating
    /// semicolon.
    /// </summary>
    private static ISqlStatement Wrap(ISqlStatement inner) =>
        Sf.Stat(inner, semicolon: true);

    /// <summary>
    /// The generated name is used as a format string, with baseName substituted at {0}. Each call
    /// adds a new declaration even for a repeated base name, so distinct names depend on the
    /// generator.
    /// </summary>
    private static string DeclareTempVar(TSqlToSnowContext ctx, string baseName, SqlDataType dataType)
    {
        var tempName = string.Format(ctx.NameGenerator.GenerateName(), baseName);

        // The declaration list is created on first use.
        ctx.SnowScriptProcedureDeclarations ??= [];
        var dataTypeAttribute = Sql.DataTypeAttribute(dataType);
        var nameList = Sql.NameList(Sequence.Create<SqlName, SqlComma>(Sql.SimpleName(tempName)));
        var localVarDecl = Sql.LocalVariableDeclare(nameList, dataTypeAttribute);
        ctx.SnowScriptProcedureDeclarations.Add(Sql.DeclarationItemWithSemiColon(localVarDecl));
        return tempName;
    }

    private static string GetHelperResultName(SqlExpr expr, TSqlToSnowContext ctx)
    {
        // Uses the expression itself when it is a UDF call, otherwise the first UDF call among its
        // descendants.
        var udfCall = expr as SqlFunctionExpr is { } direct && IsUdfCall(direct, ctx)
            ? direct
            : expr.Descendants(false)
                  .OfType<SqlFunctionExpr>()
                  .FirstOrDefault(fn => IsUdfCall(fn, ctx));
        var functionName = udfCall is null ? null : FunctionArgumentUtils.GetFunctionName(udfCall);

        if (string.IsNullOrEmpty(functionName))
        {
            return "UDF_CALL_RESULT";
        }

        // Drops any schema prefix, e.g. DBO.GET_TAX_UDF becomes GET_TAX_UDF.
        var trimmed = functionName.Contains('.') ? functionName[(functionName.LastIndexOf('.') + 1)..] : functionName;
        if (trimmed.EndsWith("_UDF", StringComparison.OrdinalIgnoreCase))
        {
            // Removes the four-character _UDF suffix, in any letter case, e.g. GET_TAX_UDF becomes
            // GET_TAX.
            trimmed = trimmed[..^4];
        }

        return trimmed + "_RESULT";
    }

    private static SqlDataType GetReturnTempDataType(TSqlToSnowContext ctx)
    {
        // Without a function pattern or return type, the temp falls back to VARIANT.
        var returnType = ctx.FunctionPattern?.ReturnType;
        return returnType?.Value == SqlType.Boolean
            ? Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Boolean))
            : Sql.VariantType();
    }

    private static bool NodeContainsUdfCall(ICompound node, TSqlToSnowContext ctx)
    {
        // Used for whole statements, where the node itself is never a function call.
        return node.Descendants(false).OfType<SqlFunctionExpr>().Any(fn => IsUdfCall(fn, ctx));
    }

    private static bool ContainsUdfCall(SqlExpr expr, TSqlToSnowContext ctx)
    {
        // Checks the expression itself first so that a bare call such as F_UDF(x) matches.
        if (expr is SqlFunctionExpr fn && IsUdfCall(fn, ctx))
        {
            return true;
        }
        return expr.Descendants(false).OfType<SqlFunctionExpr>().Any(fn => IsUdfCall(fn, ctx));
    }

    private static bool IsUdfCall(SqlFunctionExpr fn, TSqlToSnowContext ctx)
    {
        var name = FunctionArgumentUtils.GetFunctionName(fn);
        if (string.IsNullOrEmpty(name) || ctx.UdfManager is null)
        {
            return false;
        }

        // Extract bare name (strip schema prefix if present) for matching.
        var bareName = name.Contains('.') ? name[(name.LastIndexOf('.') + 1)..] : name;
        // Both the qualified and bare names are tried, e.g. DBO.X_UDF and then X_UDF, so a helper
        // registered under either form matches.
        return ctx.UdfManager.IsSnowConvertUdfHelper(name) || ctx.UdfManager.IsSnowConvertUdfHelper(bareName);
    }
}
