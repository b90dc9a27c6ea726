/*
 * Turns a T-SQL sp_executesql call into Snowflake Scripting statements. It declares bind variables
 * from the parameter list, runs EXECUTE IMMEDIATE with a USING list, and copies OUTPUT values back
 * to the caller's variables. Statement text that is fully known goes through
 * TryLowerInputBindings. Text with runtime pieces or several branches is first planned by
 * TryPlanRuntimeStatement, and TryLowerRuntimeStatement then emits it from that plan. Both paths
 * parse the declaration string, match actual arguments to declarations, and replace parameter
 * references with placeholders whose order of appearance fixes the USING order. Hand-written
 * scanners respect quotes, bracketed names and comments, and several steps read or update state on
 * the shared TSqlToSnowContext.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Common.Contracts;
using Miberia.Snow.Constants;
using Miberia.Snow.Common;
using Miberia.Snow.Common.DynamicSql.Markers;
using Miberia.Snow.Common.DynamicSql.Tree;
using Miberia.SnowFlake.Script.Ast;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;
using Miberia.Snow.TSqlToSnow.Utilities;

namespace Miberia.Snow.TSqlToSnow.Procedure;

/// <summary>
/// Lowers a proven <c>sp_executesql</c> string variable to an ANSI EXECUTE IMMEDIATE.
/// </summary>
public static class TSqlSpExecuteSqlNativeLowering
{
    /// <summary>
    /// Shared ANSI emitter used to build every generic SQL node below.
    /// </summary>
    private static readonly Miberia.AnsiSql.AST.SqlEmit Sql =
        Miberia.AnsiSql.AST.SqlEmit.Instance;
    /// <summary>
    /// Shared Snowflake emitter for the nodes that are specific to the Snowflake target: scripting
    /// statements, RESULTSET and cursor declarations, and lambdas.
    /// </summary>
    private static readonly Miberia.SnowFlake.Sql.Ast.SfEmit Sf =
        Miberia.SnowFlake.Sql.Ast.SfEmit.Instance;
    /// <summary>
    /// Matches one whole runtime piece: an opening UNRESOLVED marker comment, the lazily matched
    /// text after it, and the nearest closing UNRESOLVED marker. Singleline lets the piece span
    /// line breaks.
    /// </summary>
    private static readonly Regex RuntimePiecePattern = new(
        @"/\*<<UNRESOLVED:[^*]*\*/.*?/\*>>UNRESOLVED:[^*]*\*/",
        RegexOptions.Singleline | RegexOptions.Compiled | RegexOptions.CultureInvariant);
    /// <summary>
    /// Matches any single opening (&lt;&lt;) or closing (&gt;&gt;) marker comment, so it can strip
    /// markers while keeping the text between them.
    /// </summary>
    private static readonly Regex MarkerPattern = new(
        @"/\*(?:<<|>>)[^*]*\*/",
        RegexOptions.Compiled | RegexOptions.CultureInvariant);
    /// <summary>
    /// Captures the digits after '#' in an opening marker whose tag starts with '@'.
    /// AbsorbsEveryAssignment checks these ids against the recorded assignment ids.
    /// </summary>
    private static readonly Regex NamedMarkerIdPattern = new(
        @"/\*<<@[^*#~]*#(\d+)",
        RegexOptions.Compiled | RegexOptions.CultureInvariant);
    private static readonly Regex SimpleParameterNamePattern = new(
        @"^@[A-Za-z_][A-Za-z0-9_]*$",
        RegexOptions.Compiled | RegexOptions.CultureInvariant);
    /// <summary>
    /// Any statement text that still holds this opening cannot be lowered statically; the runtime
    /// planning path handles it instead.
    /// </summary>
    private const string UnresolvedMarkerOpening = "/*<<UNRESOLVED:";

    private const string SmalldatetimeTypeName = "SMALLDATETIME";

    /// <summary>
    /// Type families the lowering can declare and coerce. A successful TryParseType never returns
    /// Unsupported.
    /// </summary>
    public enum ParameterKind
    {
        Unsupported,
        Integer,
        Decimal,
        Money,
        Date,
        SmallDatetime,
        Varchar,
        Nvarchar,
        Char
    }

    /// <summary>
    /// One parsed entry of the declaration string. Precision and Scale matter only for Decimal.
    /// Width is a length for the string kinds, and 0 means no truncation is applied. IsOutput is
    /// set when the item ends in " OUTPUT".
    /// </summary>
    public sealed record ParameterDeclaration(
        string Name,
        string DeclaredType,
        ParameterKind Kind,
        int Precision,
        int Scale,
        int Width,
        bool IsOutput);

    /// <summary>
    /// Lowering plan handed from the planning step to TryLowerRuntimeStatement. Occurrences lists
    /// the declaration index of each placeholder in order of appearance. OutputColumnNames runs
    /// parallel to OutputTargets. NumberedBinds selects :n placeholders over '?', and ReturnsRows
    /// sends the execution into a captured result set.
    /// </summary>
    public sealed record RuntimeStatementPlan(
        IReadOnlyList<ParameterDeclaration> Declarations,
        IReadOnlyList<int> OutputTargets,
        IReadOnlyList<int> Occurrences,
        IReadOnlyList<string> OutputColumnNames,
        bool IsSingleRow,
        bool NumberedBinds = false,
        bool ReturnsRows = false);

    /// <summary>
    /// VariableName appends the declaration index to this prefix, so declaration 2 binds through
    /// __SSC_EXEC_BIND_2.
    /// </summary>
    public const string BindVariablePrefix = "__SSC_EXEC_BIND_";
    /// <summary>
    /// Stands in for a runtime piece while the planning step scans the text, so that FindWord can
    /// locate where the piece sits relative to FROM.
    /// </summary>
    private const string RuntimePiecePlaceholder = "__SSC_RUNTIME_PIECE";
    /// <summary>
    /// Holds the runtime statement text after parameter names are replaced at run time; only one is
    /// declared per lowered call.
    /// </summary>
    private const string RuntimeStatementVariable = "__SSC_EXEC_SQL_0";
    private const string QuoteSplitPieceName = "__SSC_SQL_PIECE";
    private const string QuoteSplitIndexName = "__SSC_SQL_IDX";
    private const string MaxWidthKeyword = "MAX";
    private const string ParameterNameEndPattern =
        @"([^A-Za-z0-9_@#$]|$)";
    /// <summary>
    /// Replacement for the positional form: a '?' followed by a back-reference to the captured end
    /// character, so the character after the name survives the replacement.
    /// </summary>
    private const string PositionalPlaceholderReplacement = "?\\\\1";

    /// <summary>
    /// Builds a numbered placeholder replacement that keeps the captured character that ends
    /// the parameter name.
    /// </summary>
    private static string NumberedPlaceholderReplacement(int index)
    {
        // Placeholders are 1-based. Declaration 0 becomes ":1" followed by the back-reference to
        // the captured end character.
        return $":{index + 1}\\\\1";
    }

    /// <summary>
    /// Lowers an <c>sp_executesql</c> call with statically known statement text and parameter
    /// declarations to bind variables, EXECUTE IMMEDIATE statements and output copies.
    /// </summary>
    public static bool TryLowerInputBindings(
        SqlExecute execute,
        TSqlExecuteSpExecSqlBody body,
        SqlExpr sqlExpression,
        TSqlToSnowContext context,
        out ICompound replacement,
        out TSqlNvarcharSplitDisclosure splitDisclosure,
        string statementPrefix = "")
    {
        replacement = null;
        splitDisclosure = TSqlNvarcharSplitDisclosure.None;
        // Bails out unless there are at least the statement, the declaration string and one
        // actual, and the declaration argument is a plain procedure argument. Multi-branch
        // statement text, in this node or in the original node, is left to
        // TryPlanBranchedStatement.
        if (body.Parameters.Count < 3 ||
            body.Parameters[1] is not TSqlExecuteProcedureArg optionsArgument ||
            HasOneTextPerPath(sqlExpression) ||
            (context.OriginalNode is SqlExecute { ExecuteBody: TSqlExecuteSpExecSqlBody
                { Parameters.Count: > 0 } sourceBody } &&
              sourceBody.Parameters[0] is TSqlExecuteProcedureArg sourceSql &&
              HasOneTextPerPath(sourceSql.Value)))
        {
            return false;
        }

        // Falls back to the statement text recorded in decorations when the expression cannot be
        // read as a string. The assignment inside the condition leaves sql null on failure.
        if (!TryReadString(sqlExpression, context, out var sql) &&
            (sql = GetStaticText(execute, context, parameters: false)) == null)
        {
            return false;
        }

        // Text that still has an unresolved runtime piece is not fully known, so the static path
        // refuses it.
        if (sql.Contains(UnresolvedMarkerOpening, StringComparison.Ordinal))
        {
            return false;
        }

        // Only resolved markers remain at this point. Removing them leaves the plain SQL that the
        // scanners below expect.
        sql = MarkerPattern.Replace(sql, string.Empty);

        if (!TryReadString(optionsArgument.Value, context, out var declarationText) &&
            (declarationText = GetStaticText(execute, context, parameters: true)) == null)
        {
            return false;
        }

        // The prefix is joined with a space before splitting, so it becomes part of the first
        // statement piece unless it ends in a semicolon.
        if (!string.IsNullOrWhiteSpace(statementPrefix))
        {
            sql = statementPrefix.Trim() + " " + sql;
        }

        // An empty list means either no declarations or at least one item that ParseDeclarations
        // rejected; both end the lowering.
        var declarations = ParseDeclarations(declarationText);
        if (declarations.Count == 0)
        {
            return false;
        }

        // Every declaration must receive exactly one actual, whether by name or by position.
        if (!TryAssociateActuals(body, declarations, out var actuals))
        {
            return false;
        }

        // Must run before the statements are built, because the final copies assign to the caller
        // variables that this step may declare.
        EnsureOuterOutputVariables(execute, body, declarations, actuals, sql, context);

        var statements = new List<ISqlStatement>();
        for (var index = 0; index < declarations.Count; index++)
        {
            var declaration = declarations[index];
            if (!actuals.TryGetValue(index, out var actual))
            {
                return false;
            }
            // Each declaration gets its own bind variable named by index. The initializer passes
            // through the same type coercion that T-SQL applies when it binds the argument, and
            // the strongest split disclosure seen across all initializers is kept.
            var name = VariableName(index);
            var initializer = CoerceInitializer(declaration,
                NormalizeActual(actual.Value), out var disclosure);
            splitDisclosure = Strongest(splitDisclosure, disclosure);
            statements.Add(CreateDeclaration(name, declaration, initializer));
        }

        // A BEGIN/END wrapper and trailing semicolons are removed first, so that "BEGIN SELECT 1;
        // END" yields the single piece "SELECT 1".
        var pieces = SplitSqlStatements(TrimBlock(sql)).ToList();
        if (pieces.Count == 0)
        {
            return false;
        }

        // captureIndex numbers each cursor capture so the generated result set, cursor and record
        // names stay unique within the compound. capturedOutputs remembers which OUTPUT parameters
        // already have a capture.
        var captureIndex = 0;
        var capturedOutputs = new HashSet<int>();
        foreach (var piece in pieces)
        {
            var executable = piece;
            // Three target-extraction strategies run in order: a SELECT that assigns in every
            // projection, a single SET or SELECT assignment, then an INTO list.
            // TryExtractOutputTargets always returns true, so a piece with no assignment still
            // passes with an empty or implicit target list.
            if (!TryExtractSelectAssignmentTargets(executable, declarations, out executable,
                    out var outputTargets) &&
                !TryExtractAssignmentTarget(executable, declarations, out executable,
                    out outputTargets) &&
                !TryExtractOutputTargets(executable, declarations, out executable,
                    out outputTargets))
            {
                return false;
            }

            // Replaces the declared names with '?' and records, in order, which declaration each
            // placeholder binds.
            if (!TryRewriteSql(executable, declarations, out var rewrittenSql, out var occurrences))
            {
                return false;
            }

            // A later single-row SELECT without explicit targets fills the first OUTPUT
            // parameter that has not been captured yet.
            if (outputTargets.Count == 0 && captureIndex > 0 &&
                FindWord(rewrittenSql, "SELECT", 0) == 0 && IsSingleRowOutput(rewrittenSql))
            {
                var remaining = declarations
                    .Select((declaration, index) => (declaration, index))
                    .FirstOrDefault(pair => pair.declaration.IsOutput &&
                        !capturedOutputs.Contains(pair.index));
                if (remaining.declaration != null)
                {
                    outputTargets.Add(remaining.index);
                }
            }

            // The USING list is built from occurrences, so a name used twice is bound twice in the
            // same positions.
            var executeSql = CreateExecute(execute, rewrittenSql, occurrences, context);
            // A piece with no targets only runs, and its results are discarded.
            if (outputTargets.Count == 0)
            {
                statements.Add(Sf.Stat(executeSql, true));
            }
            else
            {
                capturedOutputs.UnionWith(outputTargets);
                // The projection count must equal the target count; otherwise the values cannot be
                // mapped to targets, and the whole lowering is abandoned.
                if (!TryGetOutputColumnNames(
                        rewrittenSql, outputTargets.Count, out var columns))
                {
                    return false;
                }
                // The row shape is judged on the rewritten SQL. captureIndex is post-incremented
                // so the next capture gets new names.
                AppendOutputCapture(statements, executeSql, outputTargets,
                    columns, IsSingleRowOutput(rewrittenSql), captureIndex++);
            }
        }

        // OUTPUT bind variables are coerced again after execution, so a value assigned inside the
        // dynamic SQL is truncated or rounded to the declared type, as T-SQL would store it.
        foreach (var outputIndex in declarations.Select((declaration, index) => (declaration, index))
                     .Where(pair => pair.declaration.IsOutput)
                     .Select(pair => pair.index))
        {
            var result = Sql.SingleNameExpr((SqlIdent)VariableName(outputIndex));
            var value = CoerceInitializer(declarations[outputIndex], result,
                out var disclosure);
            splitDisclosure = Strongest(splitDisclosure, disclosure);
            statements.Add(Sf.Stat(Sf.AssignStat(result, value), true));
        }

        // Copies each OUTPUT actual back to the caller's variable with its prefix stripped.
        // Actuals that are not plain variables receive no copy.
        foreach (var argument in body.Parameters.Skip(2).OfType<TSqlExecuteProcedureArg>())
        {
            if (argument.Output.HasValue && argument.Value is ISqlName variable)
            {
                // Finds the declaration index bound to this argument by reference equality.
                // TryAssociateActuals placed every argument in actuals, so First finds a match.
                var index = actuals.First(pair => pair.Value == argument).Key;
                var user = Sql.SingleNameExpr((SqlIdent)
                    variable.GetName(NameFormat.DefaultFormat)
                        .TrimStart('@', ':'));
                statements.Add(Sf.Stat(
                    Sf.AssignStat(user, Sql.SingleNameExpr((SqlIdent)VariableName(index))),
                    true));
            }
        }

        // All declarations, executions and copies are wrapped in one compound statement that
        // replaces the original call.
        replacement = Sf.CompoundStat(statements: Sequence.Create(statements.ToArray()));
        return true;
    }

    /// <summary>
    /// Lowers an <c>sp_executesql</c> call on a runtime statement variable to an EXECUTE
    /// IMMEDIATE guarded by a not-null test, following a previously computed plan.
    /// </summary>
    public static bool TryLowerRuntimeStatement(
        SqlExecute execute,
        TSqlExecuteSpExecSqlBody body,
        SqlExpr statementExpression,
        RuntimeStatementPlan plan,
        TSqlToSnowContext context,
        [NotNullWhen(true)] out ISqlStatement replacement)
    {
        replacement = null;
        // The runtime path needs the statement to be a variable, because the text is read from it
        // at run time.
        if (statementExpression is not ISqlName runtime ||
            !TryAssociateActuals(body, plan.Declarations, out var actuals))
        {
            return false;
        }

        // Normalized name of the statement variable, used both as the source text and in the
        // not-null guard.
        var variable = TSqlStraightLineStringTracker.NormalizeName(runtime);
        var statements = new List<ISqlStatement>();
        // Bind variables are declared exactly as in the static path. actuals is indexed directly
        // because TryAssociateActuals guarantees one entry per declaration.
        for (var index = 0; index < plan.Declarations.Count; index++)
        {
            var declaration = plan.Declarations[index];
            var initializer = CoerceInitializer(declaration,
                NormalizeActual(actuals[index].Value), out _);
            statements.Add(CreateDeclaration(VariableName(index), declaration, initializer));
        }

        // Without occurrences the statement variable is executed as it stands, with no USING list.
        SqlExpr executable = Sql.HostParameterName(Sql.SingleNameExpr((SqlIdent)variable));
        var executeOptions = new List<SqlExecuteBodyOption>();
        // When parameters are referenced, a copy of the text with the names replaced at run time
        // is executed instead of the variable itself.
        if (plan.Occurrences.Count > 0)
        {
            var rewritten = RewriteBindNamesOutsideQuotes(
                Sql.HostParameterName(Sql.SingleNameExpr((SqlIdent)variable)),
                plan);
            // Declares __SSC_EXEC_SQL_0 as VARCHAR and initializes it with the expression that
            // replaces the names outside quotes.
            statements.Add(Sf.Stat(Sf.InlineDeclaration(Sql.LocalVariableDeclare(
                Sql.NameList(new System.Collections.Generic.List<SqlName>
                    { Sql.SimpleName((SqlIdent)RuntimeStatementVariable) }),
                Sql.DataTypeAttribute(Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Varchar))),
                Sql.LocalVariableAssignExpression(Sql.AssignEqual(
                    Sql.AssignOperator(AssignOperators.Equal)),
                    rewritten))), true));
            executable = Sql.HostParameterName(Sql.SingleNameExpr(
                (SqlIdent)RuntimeStatementVariable));

            // USING follows plan.Occurrences, matching the order in which the placeholders appear
            // in the rewritten text.
            executeOptions.Add(Sql.ExecuteBodyUsing(Sql.Using(true,
                plan.Occurrences.Select(index =>
                    Sql.UsingItem(Sql.SingleNameExpr((SqlIdent)
                        VariableName(index)))).ToArray())));
        }
        // The copy keeps the source node's context while swapping in EXECUTE IMMEDIATE and the
        // chosen body.
        var lowered = execute.Copy(Sql.ExecuteImmediate(),
            Sql.ExecuteBodyExpr(executable, executeOptions), context);
        // Three outcomes: rows are captured into a RESULTSET for the caller, numbered-bind
        // branches simply run, and the remaining plans capture OUTPUT values through a cursor at
        // capture index 0.
        if (plan.ReturnsRows)
        {
            statements.Add(Sf.Stat(CaptureResultSet(lowered, context), true));
        }
        else if (plan.NumberedBinds)
        {
            statements.Add(Sf.Stat(lowered, true));
        }
        else
        {
            AppendOutputCapture(statements, lowered, plan.OutputTargets, plan.OutputColumnNames,
                plan.IsSingleRow, 0);
        }

        // Caller copies are made only for OUTPUT actuals marked OUTPUT that are variables and can
        // be set. Each bind value is first coerced to the declared type, then assigned to the
        // caller target.
        foreach (var outputIndex in plan.Declarations
                     .Select((declaration, index) => (declaration, index))
                     .Where(pair => pair.declaration.IsOutput).Select(pair => pair.index))
        {
            if (!actuals[outputIndex].Output.HasValue ||
                actuals[outputIndex].Value is not ISqlName)
            {
                continue;
            }
            var target = NormalizeActual(actuals[outputIndex].Value) as ISqlSetTarget;
            if (target == null)
            {
                continue;
            }
            var result = Sql.SingleNameExpr((SqlIdent)VariableName(outputIndex));
            var value = CoerceInitializer(plan.Declarations[outputIndex], result,
                out _);
            statements.Add(Sf.Stat(Sf.AssignStat(result, value), true));
            statements.Add(Sf.Stat(Sf.AssignStat(target, result), true));
        }

        // The whole block runs only when the statement variable is not null. With a null variable
        // nothing executes, and no caller variable is touched.
        replacement = Sf.IfStatement(Sql.NullPredicate(Sql.HostParameterName(
                Sql.SingleNameExpr((SqlIdent)variable)),
            Sql.NullPredicateIsNotNull(
                Sql.NotKeyword())),
            Sequence.Create<ISqlStatement>(
                Sf.Stat(Sf.CompoundStat(statements: Sequence.Create(statements.ToArray())), true)));
        return true;
    }

    /// <summary>
    /// Plans the lowering of an <c>sp_executesql</c> call whose statement text is only partly
    /// known before run time, or whose text is a set of branches.
    /// </summary>
    public static bool TryPlanRuntimeStatement(
        SqlExecute execute,
        TSqlExecuteSpExecSqlBody body,
        TSqlToSnowContext context,
        [NotNullWhen(true)] out RuntimeStatementPlan plan)
    {
        plan = null;
        // Runtime lowering is limited to procedural objects and to batches turned into anonymous
        // blocks, and it needs the same three-argument shape as the static path.
        if (!context.IsInsideProceduralObject && !context.BatchToAnonymousBlock ||
            body.Parameters.Count < 3 ||
            body.Parameters[1] is not TSqlExecuteProcedureArg optionsArgument)
        {
            return false;
        }

        // Recorded text containing "--" is refused. Its runtime pieces and placeholders are
        // handled in a single line of text, and a line comment could hide whatever follows it.
        var statement = GetStaticText(execute, context, parameters: false);
        if (statement == null || statement.Contains("--", StringComparison.Ordinal))
        {
            return false;
        }
        // Without an unresolved marker, the text can only be a set of known branches.
        if (!statement.Contains(UnresolvedMarkerOpening, StringComparison.Ordinal))
        {
            return TryPlanBranchedStatement(execute, body, optionsArgument, context, out plan);
        }
        // Text with a runtime piece is planned only inside a procedural object, not in an
        // anonymous batch block.
        if (!context.IsInsideProceduralObject)
        {
            return false;
        }
        // The declaration string may come from the literal, from recorded static parameters, or
        // from the routine parameter definition that was recorded for the call.
        if (!TryReadString(optionsArgument.Value, context, out var declarationText) &&
            (declarationText = GetStaticText(execute, context, parameters: true)
                ?? GetRoutineParameterDefinition(execute, context)) == null)
        {
            return false;
        }

        // Every OUTPUT declaration must be bound to a variable actual, because the lowered code
        // assigns the result back to it by name.
        var declarations = ParseDeclarations(declarationText);
        if (declarations.Count == 0 ||
            !TryAssociateActuals(body, declarations, out var actuals) ||
            declarations.Where((declaration, index) => declaration.IsOutput &&
                    actuals[index].Value is not ISqlName)
                .Any())
        {
            return false;
        }

        // Any initializer that truncates an NVARCHAR value, whether its split is known statically
        // or only at run time, stops planning.
        var splitDisclosure = SplitDisclosureFor(execute, body, context);
        if (splitDisclosure != TSqlNvarcharSplitDisclosure.None)
        {
            return false;
        }

        // Each runtime piece is collapsed to the placeholder, padded with spaces so it cannot
        // merge with the words around it.
        var disclosed = RuntimePiecePattern.Replace(statement, " " + RuntimePiecePlaceholder + " ");
        disclosed = MarkerPattern.Replace(disclosed, string.Empty);
        // The text must hold one statement once runtime pieces are collapsed, with no unresolved
        // marker left unpaired.
        var pieces = SplitSqlStatements(TrimBlock(disclosed)).ToList();
        if (pieces.Count != 1 || pieces[0].Contains(UnresolvedMarkerOpening, StringComparison.Ordinal))
        {
            return false;
        }

        // The only accepted form is a SELECT whose every projection assigns an OUTPUT parameter.
        if (!TryExtractSelectAssignmentTargets(pieces[0], declarations, out var source,
                out var outputTargets))
        {
            return false;
        }
        // The runtime piece must come after the FROM keyword of the assigning SELECT.
        var fromIndex = FindWord(source, "FROM", 0);
        // A runtime piece before FROM would sit in the projection list. Requiring it after FROM
        // keeps the projections, and hence the output column names, static.
        var runtimeIndex = source.IndexOf(RuntimePiecePlaceholder, StringComparison.Ordinal);
        if (fromIndex < 0 || runtimeIndex < fromIndex)
        {
            return false;
        }

        // occurrences gives the USING order that the runtime regex replacement must reproduce.
        if (!TryRewriteSql(source, declarations, out var rewritten, out var occurrences))
        {
            return false;
        }

        // Every referenced input must be a simple, non-output parameter whose references
        // were all rewritten to placeholders.
        foreach (var input in occurrences.Distinct())
        {
            // CountParameterReferences also counts names inside quotes and comments, while
            // TryRewriteSql skips them. A mismatch means some reference would not become a
            // placeholder at run time, so planning fails.
            var declaration = declarations[input];
            if (declaration.IsOutput || !SimpleParameterNamePattern.IsMatch(declaration.Name) ||
                CountParameterReferences(source, declaration) != occurrences.Count(
                    occurrence => occurrence == input))
            {
                return false;
            }
        }

        // Column names are read from the rewritten SELECT. The multi-row cursor loop reads the
        // record fields by these names.
        if (!TryGetOutputColumnNames(rewritten, outputTargets.Count, out var columnNames))
        {
            return false;
        }
        // Single-row status is judged on the rewritten text. NumberedBinds and ReturnsRows keep
        // their default false.
        plan = new RuntimeStatementPlan(declarations, outputTargets, occurrences, columnNames,
            IsSingleRowOutput(rewritten));
        return true;
    }

    /// <summary>
    /// Plans a branched dynamic statement: every branch must be a single statement whose
    /// named assignments were all recorded, and every parameter must be a simple input.
    /// </summary>
    private static bool TryPlanBranchedStatement(
        SqlExecute execute,
        TSqlExecuteSpExecSqlBody body,
        TSqlExecuteProcedureArg declarationArgument,
        TSqlToSnowContext context,
        [NotNullWhen(true)] out RuntimeStatementPlan plan)
    {
        plan = null;
        // Needs a statement argument with more than one branch and a readable declaration string,
        // which may also come from the recorded routine parameter definition.
        if (body.Parameters[0] is not TSqlExecuteProcedureArg
                { Value: SqlDynamicSqlBlockExpr { Branches.Count: > 1 } set } ||
            !TryReadString(declarationArgument.Value, context, out var declarationText) &&
                (declarationText = GetStaticText(execute, context, parameters: true)
                    ?? GetRoutineParameterDefinition(execute, context)) == null)
        {
            return false;
        }

        // Branched plans accept only simple input parameters. They bind by number, so no OUTPUT
        // copying is planned.
        var declarations = ParseDeclarations(declarationText);
        if (declarations.Count == 0 ||
            declarations.Any(declaration => declaration.IsOutput ||
                !SimpleParameterNamePattern.IsMatch(declaration.Name)) ||
            !TryAssociateActuals(body, declarations, out var actuals) ||
            SplitDisclosureFor(execute, body, context) != TSqlNvarcharSplitDisclosure.None)
        {
            return false;
        }

        // Counts branches that return a result set, so the end of the method can require that
        // either all branches do or none does.
        var dynamicQueries = 0;
        foreach (var branch in set.Branches)
        {
            // Each branch must be readable, fully resolved, and free of named assignments that
            // were not recorded as back-propagated.
            if (!TSqlDynamicSqlBranchSource.TryRead(branch, context.CurrentFileLocator, out var branchText) ||
                branchText.Contains(UnresolvedMarkerOpening, StringComparison.Ordinal) ||
                !AbsorbsEveryAssignment(branchText, context))
            {
                return false;
            }

            // Markers are stripped before splitting, and each branch must hold exactly one
            // statement.
            var pieces = SplitSqlStatements(TrimBlock(MarkerPattern.Replace(branchText, string.Empty))).ToList();
            if (pieces.Count != 1)
            {
                return false;
            }
            // A branch classified as a result-set query is counted. Any other branch that still
            // starts with SELECT or WITH is refused, because its rows would have nowhere to go.
            if (IsResultSetQueryBranch(branch))
            {
                dynamicQueries++;
            }
            else if (FindWord(pieces[0], "SELECT", 0) == 0 || FindWord(pieces[0], "WITH", 0) == 0)
            {
                return false;
            }
            // The rewritten text is used only for checks. At run time the names are replaced by
            // RewriteBindNamesOutsideQuotes.
            if (!TryRewriteSql(pieces[0], declarations, out var rewritten, out var branchOccurrences))
            {
                return false;
            }
            // For each declaration, references counted anywhere in the text must match the
            // placeholders produced outside quotes and comments.
            for (var index = 0; index < declarations.Count; index++)
            {
                if (CountParameterReferences(pieces[0], declarations[index]) !=
                    branchOccurrences.Count(occurrence => occurrence == index))
                {
                    return false;
                }
            }
        }
        // Either every branch is a result-set query or none is.
        var returnsRows = dynamicQueries > 0;
        // Rows from a mix of query and non-query branches are refused, as are rows that cannot
        // reach the caller.
        if (returnsRows &&
            (dynamicQueries != set.Branches.Count || !DeliversRowsToCaller(context)))
        {
            return false;
        }
        // Occurrences is 0..n-1, once each, so with NumberedBinds the placeholder :k always means
        // declaration k-1 and USING lists every bind variable in declaration order. For @a and @b
        // the USING list is BIND_0, BIND_1.
        plan = new RuntimeStatementPlan(declarations, Array.Empty<int>(),
            Enumerable.Range(0, declarations.Count).ToList(), Array.Empty<string>(), false,
            true, returnsRows);
        return true;
    }

    /// <summary>
    /// Looks for a batch, either the branch itself or its first batch child, that holds one
    /// statement whose body is a set query the helper can classify as returning a result set.
    /// </summary>
    private static bool IsResultSetQueryBranch(ICompound branch)
    {
        var nested = branch as TSqlsBatch ?? branch.Children(false)
            .OfType<TSqlsBatch>().FirstOrDefault();
        var statements = nested?.Statements;
        if (statements is not { Count: 1 } ||
            statements[0] is not TSqlsStat { Statement: ISqlSetQuery query })
        {
            return false;
        }
        return TSqlResultSetQueryHelper.CanClassify(query) &&
            TSqlResultSetQueryHelper.IsResultSetQuery(query);
    }

    private static bool DeliversRowsToCaller(TSqlToSnowContext context)
    {
        // Inside a procedure, rows reach the caller only when migrating to Snowflake Scripting
        // within CREATE PROCEDURE, at a top-level or deliverable nested site, where this execution
        // is the routine's only row source.
        var parents = context.GetParents();
        if (context.IsInsideProceduralObject)
        {
            return context.ShouldMigrateToSnowScript &&
                parents.FirstOfType<SqlCreateProcedure>(context) != null &&
                TSqlDynamicSqlExecuteSite.Classify(parents, context, out _) is
                        DynamicSqlExecuteSite.RoutineTopLevel or
                        DynamicSqlExecuteSite.DeliverableNested &&
                TSqlDynamicSqlExecuteSite.IsOnlyRowSourceOfRoutine(parents, context,
                    context.ItemInstance, out _);
        }
        // In a batch turned into an anonymous block, the call must be a direct statement of the
        // batch.
        if (!context.BatchToAnonymousBlock ||
            context.Parent is not TSqlsStat parentStatement)
        {
            return false;
        }
        // A batch that already produces procedure result sets would compete with the dynamic rows.
        var batch = parents.FirstOfType<TSqlsBatch>(context);
        if (batch == null || TSqlDecorations.GetProcedureResultsetCount(
                batch, context.ItemInstance) > 0)
        {
            return false;
        }
        // Rows pass only when this is the batch's single dynamic execution, no competing row
        // source is recorded, and it is the last statement of the batch that has a body.
        var facts = TSqlDecorations.GetRoutineRowSourceFacts(batch, context.ItemInstance);
        return facts is { DynamicSqlExecutionCount: 1,
                CompetingRowSourceWhenDynamicSqlIsCapture: null } &&
            batch.Statements.OfType<TSqlsStat>().LastOrDefault(candidate =>
                candidate.Statement != null) == parentStatement;
    }

    /// <summary>
    /// Assigns the executed statement, wrapped as a subquery, to a RESULTSET named for the
    /// enclosing kind of block, and records the capture on the context for later steps.
    /// </summary>
    private static Miberia.SnowFlake.Sql.Ast.SfAssignStat CaptureResultSet(
        SqlExecute execute, TSqlToSnowContext context)
    {
        var resultSetName = "BlockResultSet";
        // Inside a procedure, the nested capture count is increased and the result set is marked
        // as conditionally assigned. In a batch, only the batch capture flag is set.
        if (context.IsInsideProceduralObject)
        {
            resultSetName = "ProcedureResultSet";
            context.NestedCapturedResultSetCount++;
            context.ResultSetAssignedConditionally = true;
        }
        else
        {
            context.BatchDynamicSqlResultSetCaptured = true;
        }
        return Sf.AssignStat(
            Sql.SimpleName((SqlIdent)resultSetName),
            Sql.SubQuery(execute, true, true));
    }

    /// <summary>
    /// Whether the statement argument is a dynamic SQL block with more than one branch.
    /// </summary>
    private static bool HasOneTextPerPath(SqlExpr statement)
    {
        // Returns true only for a dynamic SQL block expression with two or more branches. A
        // single-branch block or any other expression gives false.
        return statement is SqlDynamicSqlBlockExpr
        {
            Branches.Count: > 1
        };
    }

    /// <summary>
    /// Whether every named assignment marker in the branch refers to a recorded
    /// back-propagated assignment.
    /// </summary>
    private static bool AbsorbsEveryAssignment(string branchSql, TSqlToSnowContext context)
    {
        // Returns false when an id does not parse as an int or is missing from the context's
        // back-propagated assignment ids. A branch with no named markers passes.
        foreach (System.Text.RegularExpressions.Match match in NamedMarkerIdPattern.Matches(branchSql))
        {
            if (!int.TryParse(match.Groups[1].Value, System.Globalization.NumberStyles.None,
                    System.Globalization.CultureInfo.InvariantCulture, out var id) ||
                !context.BackPropAssignmentIds.Contains(id))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Reads the routine parameter definition recorded for the call, trying the node itself,
    /// the original node, the preserved dynamic SQL call and the origin counterpart.
    /// </summary>
    private static string GetRoutineParameterDefinition(SqlExecute execute, TSqlToSnowContext context)
    {
        // Tries each source in turn and returns the first non-null definition; a candidate that is
        // not a SqlExecute yields null and the chain continues.
        return ReadRoutineParameterDefinition(execute, context) ??
            ReadRoutineParameterDefinition(context.OriginalNode, context) ??
            ReadRoutineParameterDefinition(TSqlDecorations.GetOriginalDynamicSqlExecute(
                execute, context.ItemInstance), context) ??
            ReadRoutineParameterDefinition(OriginNodeLocator.FindOriginCounterpart(
                execute, context), context);
    }

    /// <summary>
    /// Only a SqlExecute can carry the decoration, so any other node, including null, yields null.
    /// </summary>
    private static string ReadRoutineParameterDefinition(IAst candidate, TSqlToSnowContext context)
    {
        return candidate is SqlExecute execute
            ? TSqlDecorations.GetSpExecuteSqlRoutineParameterDefinition(execute, context.ItemInstance)
            : null;
    }

    /// <summary>
    /// Counts the @-prefixed references to a declared parameter in the statement text.
    /// </summary>
    private static int CountParameterReferences(string sql, ParameterDeclaration declaration)
    {
        // Scans raw text without skipping quotes or comments, which is what lets the planners
        // detect references that TryRewriteSql left untouched.
        var count = 0;
        for (var index = 0; index < sql.Length; index++)
        {
            // An '@' preceded by a name character continues another token rather than starting a
            // parameter, so it is skipped.
            if (sql[index] != '@' || index > 0 && DynamicSqlBlockMarker.IsNamePart(sql[index - 1]))
            {
                continue;
            }
            // The token runs from the '@' to the end of the name. In "@p,@q", for @p, the first
            // token is "@p" and is counted.
            var end = ReadParameterEnd(sql, index + 1);
            if (SameParameterName(declaration.Name, sql[index..end]))
            {
                count++;
            }
            // The loop jumps past the token, and the ++ of the for statement then lands on the
            // character after it.
            index = end - 1;
        }
        return count;
    }

    /// <summary>
    /// Reports the strongest NVARCHAR split disclosure that initializing the bind variables would
    /// cause. Any shape it cannot read, or any missing actual, reports None.
    /// </summary>
    public static TSqlNvarcharSplitDisclosure SplitDisclosureFor(SqlExecute execute,
        TSqlExecuteSpExecSqlBody body, TSqlToSnowContext context)
    {
        if (body.Parameters.Count < 3 ||
            body.Parameters[1] is not TSqlExecuteProcedureArg declarationArgument ||
            !TryReadString(declarationArgument.Value, context, out var declarationText) &&
            (declarationText = GetStaticText(execute, context, parameters: true)) == null)
        {
            return TSqlNvarcharSplitDisclosure.None;
        }
        var declarations = ParseDeclarations(declarationText);
        if (declarations.Count == 0 ||
            !TryAssociateActuals(body, declarations, out var actuals))
        {
            return TSqlNvarcharSplitDisclosure.None;
        }

        // Initializers are built only for their disclosure; the expressions themselves are
        // discarded.
        var disclosure = TSqlNvarcharSplitDisclosure.None;
        for (var index = 0; index < declarations.Count; index++)
        {
            if (!actuals.TryGetValue(index, out var actual))
            {
                return TSqlNvarcharSplitDisclosure.None;
            }
            CoerceInitializer(declarations[index], NormalizeActual(actual.Value),
                out var itemDisclosure);
            disclosure = Strongest(disclosure, itemDisclosure);
        }
        return disclosure;
    }

    /// <summary>
    /// Keeps the larger enum value, so a disclosure can only grow as items are combined.
    /// </summary>
    private static TSqlNvarcharSplitDisclosure Strongest(
        TSqlNvarcharSplitDisclosure current, TSqlNvarcharSplitDisclosure candidate) =>
        candidate > current ? candidate : current;

    /// <summary>
    /// Returns recorded static statement text, or parameter text when parameters is true. It tries
    /// the node, the original node, the preserved dynamic SQL call and the origin counterpart, and
    /// takes the first non-null result.
    /// </summary>
    private static string GetStaticText(
        SqlExecute execute, TSqlToSnowContext context, bool parameters)
    {
        var retained = GetStoredStaticText(execute, context, parameters);
        if (retained != null)
        {
            return retained;
        }

        if (context.OriginalNode is SqlExecute origin)
        {
            retained = GetStoredStaticText(origin, context, parameters);
            if (retained != null)
            {
                return retained;
            }
        }

        if (TSqlDecorations.GetOriginalDynamicSqlExecute(execute, context.ItemInstance) is
                { } preserved)
        {
            retained = GetStoredStaticText(preserved, context, parameters);
            if (retained != null)
            {
                return retained;
            }
        }

        return OriginNodeLocator.FindOriginCounterpart(execute, context) is SqlExecute
            counterpart
                ? GetStoredStaticText(counterpart, context, parameters)
                : null;
    }

    /// <summary>
    /// The flag selects which decoration is read: the parameter string or the statement text.
    /// </summary>
    private static string GetStoredStaticText(
        SqlExecute execute, TSqlToSnowContext context, bool parameters) => parameters
            ? TSqlDecorations.GetStaticSpExecuteSqlParameters(execute, context.ItemInstance)
            : TSqlDecorations.GetStaticSpExecuteSqlText(execute, context.ItemInstance);

    /// <summary>
    /// Captures the output values of an executed statement through a result set and a cursor,
    /// fetching a single row or looping over all rows.
    /// </summary>
    private static void AppendOutputCapture(
        List<ISqlStatement> statements,
        SqlExecute execute,
        IReadOnlyList<int> outputTargets,
        IReadOnlyList<string> outputColumnNames,
        bool isSingleRow,
        int captureIndex)
    {
        // captureIndex keeps these names unique when one lowered call captures several statements.
        var resultSet = Sql.SimpleName((SqlIdent)$"__SSC_EXEC_RESULT_{captureIndex}");
        var cursor = Sql.SimpleName((SqlIdent)$"__SSC_EXEC_CURSOR_{captureIndex}");
        // The executed statement becomes the query of a RESULTSET, which the cursor below then
        // reads.
        var resultSetDeclaration = Sf.ResultsetDeclaration(
            resultSet, Sf.ColonAssign(), Sql.NestedQuery(execute, null, null, null));
        statements.Add(Sf.Stat(Sf.InlineDeclaration(resultSetDeclaration), true));

        var cursorDeclaration = Sf.CursorDeclaration(
            cursor, Sql.CursorSetQueryOrName(resultSet));
        statements.Add(Sf.Stat(Sf.InlineDeclaration(cursorDeclaration), true));
        // Single-row outputs open the cursor, fetch once into the bind variables in target order,
        // and close it.
        if (isSingleRow)
        {
            statements.Add(Sf.Stat(Sql.OpenStatement(cursor), true));
            var fetch = Sql.FetchStatement(Sql.FetchName(cursor), null,
                Sql.FetchStatementInto(Sql.Into(outputTargets.Select(index =>
                        Sql.Argument(Sql.SingleNameExpr((SqlIdent)
                            VariableName(index)), true, default))
                    .Cast<SqlArgumentBase>().ToList())));
            statements.Add(Sf.Stat(fetch, true));
            statements.Add(Sf.Stat(Sql.CloseStatement(Sql.CloseStatementName(cursor)), true));
            return;
        }

        // With several rows, a FOR loop over the cursor assigns each record field to its bind
        // variable, so the values of the last row remain after the loop.
        var recordName = $"__SSC_EXEC_RECORD_{captureIndex}";
        var assignments = new List<ISqlStatement>();
        for (var index = 0; index < outputTargets.Count; index++)
        {
            var source = Sql.SingleNameExpr((SqlIdent)(
                recordName + "." + outputColumnNames[index]));
            assignments.Add(Sf.Stat(
                Sf.AssignStat(Sql.SingleNameExpr((SqlIdent)
                    VariableName(outputTargets[index])), source), true));
        }

        // The loop variable is the record name, and the assignments read record.column using names
        // from TryGetOutputColumnNames.
        var loop = Sql.ForStatement(AsInKeyword.In,
            Sf.ForCursorBody(cursor), Sql.ForDoLoopBody(assignments, true),
            Sql.NameList(new SqlName[] { Sql.SimpleName((SqlIdent)recordName) }));
        statements.Add(Sf.Stat(loop, true));
    }

    private static SqlExecute CreateExecute(
        SqlExecute source, string sql, IReadOnlyList<int> occurrences, TSqlToSnowContext context)
    {
        // The USING list is in occurrence order. For occurrences [0,1,0] it binds BIND_0, BIND_1,
        // BIND_0 to the three '?' marks.
        var options = new List<SqlExecuteBodyOption>();
        if (occurrences.Count > 0)
        {
            var usingItems = occurrences.Select(index =>
                    Sql.UsingItem(Sql.SingleNameExpr((SqlIdent)VariableName(index))))
                .ToList();
            options.Add(Sql.ExecuteBodyUsing(Sql.Using(true, usingItems.ToArray())));
        }

        // Surrounding whitespace and trailing semicolons are removed and single quotes are
        // doubled, so the SQL can be embedded in a string literal.
        var body = Sql.ExecuteBodyExpr(Sql.LiteralExpr(Sql.NlString(
                sql.Trim().TrimEnd(';').Replace("'", "''"))), options);

        return source.Copy(Sql.ExecuteImmediate(), body, context);
    }

    /// <summary>
    /// Strips the @ or : prefix from a variable actual; any other expression is kept.
    /// </summary>
    private static SqlExpr NormalizeActual(SqlExpr value) =>
        value is ISqlName variable
            ? Sql.SingleNameExpr((SqlIdent)
                variable.GetName(NameFormat.DefaultFormat).TrimStart('@', ':'))
            : value;

    /// <summary>
    /// OUTPUT actuals for an EXEC sp_executesql often have no outer declaration outside a
    /// procedure, so the peeled assignment would be invalid. Add the missing declaration
    /// once, before the statement uses the variable.
    /// </summary>
    private static void EnsureOuterOutputVariables(
        SqlExecute execute,
        TSqlExecuteSpExecSqlBody body,
        IReadOnlyList<ParameterDeclaration> declarations,
        IReadOnlyDictionary<int, TSqlExecuteProcedureArg> actuals,
        string sourceSql,
        TSqlToSnowContext context)
    {
        // Handles each actual marked OUTPUT that is a plain variable; other actuals are skipped.
        foreach (var argument in body.Parameters.Skip(2).OfType<TSqlExecuteProcedureArg>())
        {
            if (!argument.Output.HasValue || argument.Value is not ISqlName variableName)
            {
                continue;
            }
            var name = variableName.GetName(NameFormat.DefaultFormat).TrimStart('@', ':');
            // Every such name is recorded, even inside procedures or when already declared, before
            // any of the skips below.
            context.NativeDynamicSqlOutputVariables.Add(name);
            // Procedures and variables already declared in the anonymous block need no new
            // declaration.
            if (context.IsInsideProceduralObject || HasOuterDeclaration(context, name))
            {
                continue;
            }

            // A declaration is added only when the decoration records an outer declaration for
            // this name.
            var annotations =
                TSqlDecorations.GetSpExecuteSqlOuterDeclarations(execute, context.ItemInstance);
            if (annotations == null || !annotations.TryGetValue(name, out var local))
            {
                continue;
            }

            var actual = actuals.First(pair => pair.Value == argument);
            // When the dynamic SQL overwrites the parameter without reading it, a missing or
            // non-literal initializer does not matter.
            var outputIsUnused =
                OutputIncomingValueIsUnused(sourceSql, declarations[actual.Key]);
            SqlLocalVariableAssignExpression assignment = null;
            // A literal initializer is carried into the new declaration; a non-literal one is
            // dropped only when the incoming value is unused.
            if (local != null && local.AssignExpression.HasValue)
            {
                var initializer = local.AssignExpression.Value.Value;
                if (initializer is SqlLiteralExpr)
                {
                    assignment = Sql.LocalVariableAssignExpression(
                        Sql.AssignEqual(Sql.AssignOperator(AssignOperators.Equal)), initializer);
                }
                else if (!outputIsUnused)
                {
                    // A non-literal initializer whose value the dynamic SQL reads cannot be
                    // reproduced, so no declaration is added.
                    continue;
                }
            }
            else if (!outputIsUnused)
            {
                continue;
            }

            // The type comes from the sp_executesql declaration of the parameter, not from the
            // outer variable, and the declaration is appended to the anonymous block list, which
            // is created on first use.
            var declaration = Sql.LocalVariableDeclare(
                Sql.NameList(new SqlName[] { Sql.SimpleName((SqlIdent)name) }),
                Sql.DataTypeAttribute(CreateDataType(declarations[actual.Key])),
                assignment);
            (context.AnonymousBlockDeclarations ??= []).Add(
                Sql.DeclarationItemWithSemiColon(declaration));
        }
    }

    private static bool OutputIncomingValueIsUnused(string sql, ParameterDeclaration declaration)
    {
        // The first piece that assigns the parameter decides. "SET @n = 5" has no reference on the
        // right and counts as unused, while "SET @n = @n + 1" has one and does not.
        foreach (var piece in SplitSqlStatements(TrimBlock(sql)))
        {
            if (TryExtractAssignmentTarget(piece, [declaration], out var executable,
                    out var targets) && targets.Count == 1)
            {
                // The right side arrives as "SELECT expr", and any placeholder in it means the
                // incoming value is read.
                TryRewriteSql(executable, [declaration], out _, out var occurrences);
                return occurrences.Count == 0;
            }
        }
        // When no piece assigns the parameter, its incoming value is treated as used.
        return false;
    }

    private static bool HasOuterDeclaration(TSqlToSnowContext context, string name)
    {
        // Searches each declaration and its descendants, comparing names without prefix and
        // ignoring case.
        return context.AnonymousBlockDeclarations != null &&
               context.AnonymousBlockDeclarations
                   .SelectMany(declaration => declaration.Descendants(false).Prepend(declaration))
                   .OfType<SqlLocalVariableDeclare>()
                   .Any(declaration => declaration.VariablesNames.Names.Any(variable =>
                       string.Equals(variable.GetName(NameFormat.DefaultFormat).TrimStart('@', ':'),
                           name, StringComparison.OrdinalIgnoreCase)));
    }

    private static string TrimBlock(string sql)
    {
        var trimmed = sql.Trim();
        var hadBegin = false;
        // BEGIN is removed only as a whole word, either alone or followed by a character that
        // cannot continue a name.
        if (trimmed.StartsWith("BEGIN", StringComparison.OrdinalIgnoreCase) &&
            (trimmed.Length == 5 || !DynamicSqlBlockMarker.IsNamePart(trimmed[5])))
        {
            trimmed = trimmed[5..].TrimStart();
            hadBegin = true;
        }

        // Trailing semicolons are dropped before END is checked, so "BEGIN SELECT 1; END;" reaches
        // "SELECT 1; END".
        trimmed = trimmed.TrimEnd().TrimEnd(';').TrimEnd();
        // END is removed only when BEGIN was, and only as a whole word, so "BEGIN SELECT 1; END"
        // yields "SELECT 1".
        if (hadBegin && trimmed.EndsWith("END", StringComparison.OrdinalIgnoreCase) &&
            (trimmed.Length == 3 || !DynamicSqlBlockMarker.IsNamePart(trimmed[^4])))
        {
            trimmed = trimmed[..^3].TrimEnd().TrimEnd(';');
        }
        return trimmed;
    }

    /// <summary>
    /// Removes an INTO list of OUTPUT parameters from the statement and records them as
    /// targets.
    /// </summary>
    private static bool TryExtractOutputTargets(
        string sql,
        IReadOnlyList<ParameterDeclaration> declarations,
        out string executableSql,
        out List<int> outputTargets)
    {
        // The text is returned unchanged unless a target list is actually consumed.
        executableSql = sql;
        outputTargets = [];
        // INTO is found anywhere as a word. If the word after it is not an '@' or ':' name, as in
        // INSERT INTO t, the method returns with no targets.
        var intoIndex = FindWord(sql, "INTO", 0);
        if (intoIndex < 0)
        {
            // Without INTO, a SELECT without FROM fills the only OUTPUT parameter.
            var declaredAssignments = declarations
                .Select((declaration, index) => (declaration, index))
                .Where(pair => pair.declaration.IsOutput).Select(pair => pair.index).ToList();
            if (declaredAssignments.Count == 1 &&
                FindWord(sql, "SELECT", 0) >= 0 && FindWord(sql, "FROM", 0) < 0)
            {
                outputTargets.Add(declaredAssignments[0]);
            }
            return true;
        }

        // Reads a comma-separated list of declared OUTPUT names after INTO and stops at the first
        // token that does not qualify.
        var cursor = intoIndex + "INTO".Length;
        while (cursor < sql.Length)
        {
            while (cursor < sql.Length && char.IsWhiteSpace(sql[cursor]))
            {
                cursor++;
            }
            // A token without a prefix ends the scan early, keeping only the targets collected so
            // far, and the SQL is left unchanged.
            if (cursor >= sql.Length || sql[cursor] is not ':' and not '@')
            {
                return true;
            }

            // The token includes its prefix, and FindDeclaration strips the prefix when comparing.
            var tokenEnd = ReadParameterEnd(sql, cursor + 1);
            var targetIndex = FindDeclaration(declarations, sql[cursor..tokenEnd]);
            // Names that are undeclared or not OUTPUT stop the scan, and the SQL is returned
            // unchanged.
            if (targetIndex < 0 || !declarations[targetIndex].IsOutput)
            {
                return true;
            }

            outputTargets.Add(targetIndex);
            cursor = tokenEnd;
            while (cursor < sql.Length && char.IsWhiteSpace(sql[cursor]))
            {
                cursor++;
            }

            // Whitespace after the last target has been skipped, so the removal covers it too.
            if (cursor >= sql.Length || sql[cursor] != ',')
            {
                break;
            }

            cursor++;
        }

        // For "SELECT COUNT(*) INTO :n FROM t", the span from INTO up to FROM is removed, giving
        // "SELECT COUNT(*) FROM t" with the target n.
        if (outputTargets.Count > 0)
        {
            executableSql = sql.Remove(intoIndex, cursor - intoIndex);
        }
        return true;
    }

    /// <summary>
    /// Treats a query as single-row when it has no FROM, or when it has no GROUP and contains an
    /// aggregate call. "SELECT COUNT(*) FROM t" counts as single-row, "SELECT a FROM t" does not.
    /// </summary>
    private static bool IsSingleRowOutput(string sql)
    {
        return FindWord(sql, "FROM", 0) < 0 ||
               FindWord(sql, "GROUP", 0) < 0 &&
               (sql.Contains("MAX(", StringComparison.OrdinalIgnoreCase) ||
               sql.Contains("MIN(", StringComparison.OrdinalIgnoreCase) ||
               sql.Contains("COUNT(", StringComparison.OrdinalIgnoreCase) ||
               sql.Contains("SUM(", StringComparison.OrdinalIgnoreCase) ||
               sql.Contains("AVG(", StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// Finds a case-insensitive whole-word match from start, without regard to quotes or comments.
    /// In "SELECT x FROM t", FROM is found at 9, while FROMAGE would not match.
    /// </summary>
    private static int FindWord(string text, string word, int start)
    {
        for (var index = start; index <= text.Length - word.Length; index++)
        {
            if (text.AsSpan(index, word.Length).Equals(word, StringComparison.OrdinalIgnoreCase))
            {
                var beforeOk = index == 0 || !DynamicSqlBlockMarker.IsNamePart(text[index - 1]);
                var afterIndex = index + word.Length;
                var afterOk = afterIndex == text.Length ||
                              !DynamicSqlBlockMarker.IsNamePart(text[afterIndex]);
                if (beforeOk && afterOk)
                {
                    return index;
                }
            }
        }
        return -1;
    }

    /// <summary>
    /// Reads the string value of an expression. It sets value to an empty string and returns false
    /// when none of the readings succeed.
    /// </summary>
    internal static bool TryReadString(SqlExpr expression, TSqlToSnowContext context, out string value)
    {
        value = null;
        // A literal has its N prefix and enclosing quotes removed. For N'ab', the result is ab.
        if (expression is SqlLiteralExpr { Literal: var literal })
        {
            var text = literal.Text;
            if (text.Length >= 3 && text[0] is 'N' or 'n' && text[1] == '\'' &&
                text[^1] == '\'')
            {
                text = text[1..];
            }
            value = LiteralEmitterUtils.RemoveQuotes(text);
            return true;
        }
        // A variable whose static text was recorded earlier is resolved by its name.
        if (expression is ISqlName dynamicVariable &&
            context.NativeDynamicSqlStaticStrings.TryGetValue(
                dynamicVariable.GetName(NameFormat.DefaultFormat).TrimStart('@', ':'),
                out value))
        {
            return true;
        }

        // Other expressions are pretty-printed. The printed text may be an encoded branch source
        // or a quoted string.
        var text2 = CommonUtils.PrettyPrint(expression, context.CurrentFileLocator).Trim();
        if (TSqlDynamicSqlBranchSource.TryDecode(text2, out var decodedBranch))
        {
            value = decodedBranch;
            return true;
        }
        // The N prefix is removed first so the quote test below also accepts N'...'.
        if (text2.Length >= 3 && text2[0] is 'N' or 'n' && text2[1] == '\'' &&
            text2[^1] == '\'')
        {
            text2 = text2[1..];
        }
        if (text2.Length >= 2 && text2[0] == '\'' && text2[^1] == '\'')
        {
            value = LiteralEmitterUtils.RemoveQuotes(text2);
            return true;
        }
        value = string.Empty;
        return false;
    }

    private static string VariableName(int index) => BindVariablePrefix + index;

    private static string ParameterSearchPattern(string declaredName) =>
        "@" + declaredName.TrimStart('@') + ParameterNameEndPattern;

    /// <summary>
    /// Turns a SET or SELECT assignment to an OUTPUT parameter into a SELECT of the assigned
    /// expression.
    /// </summary>
    private static bool TryExtractAssignmentTarget(
        string sql,
        IReadOnlyList<ParameterDeclaration> declarations,
        out string executableSql,
        out List<int> outputTargets)
    {
        executableSql = sql;
        outputTargets = [];
        // Accepts "[SELECT|SET] @n = expr" with an optional ":" before "=" and rewrites it to
        // "SELECT expr". "SET @n = 5" yields "SELECT 5" with target n.
        var cursor = 0;
        // Either keyword is optional. A failed ConsumeWord still skips the leading whitespace.
        if (!ConsumeWord(sql, ref cursor, "SELECT"))
        {
            ConsumeWord(sql, ref cursor, "SET");
        }

        SkipWhitespace(sql, ref cursor);
        // The target token includes its prefix, if any, which FindDeclaration then strips.
        var targetStart = cursor;
        if (cursor < sql.Length && sql[cursor] is ':' or '@')
        {
            cursor++;
        }
        if (cursor >= sql.Length || !DynamicSqlBlockMarker.IsNameStart(sql[cursor]))
        {
            return false;
        }
        cursor++;
        while (cursor < sql.Length && DynamicSqlBlockMarker.IsNamePart(sql[cursor]))
        {
            cursor++;
        }

        var target = FindDeclaration(declarations, sql[targetStart..cursor]);
        SkipWhitespace(sql, ref cursor);
        // An optional ':' lets ":=" pass as well as "=".
        if (cursor < sql.Length && sql[cursor] == ':')
        {
            cursor++;
        }
        // The name must be a declared OUTPUT parameter; anything else makes the piece fall through
        // to the next strategy.
        if (cursor >= sql.Length || sql[cursor] != '=' || target < 0 ||
            !declarations[target].IsOutput)
        {
            return false;
        }

        cursor++;
        outputTargets.Add(target);
        // The rest of the piece, including any FROM or WHERE, becomes the projected expression.
        executableSql = "SELECT " + sql[cursor..].Trim();
        return true;
    }

    /// <summary>
    /// Accepts <c>SELECT @n = part, @s = text [FROM ...]</c> where every projection assigns an
    /// OUTPUT parameter, and returns the SELECT without the assignments.
    /// </summary>
    private static bool TryExtractSelectAssignmentTargets(
        string sql,
        IReadOnlyList<ParameterDeclaration> declarations,
        out string executableSql,
        out List<int> outputTargets)
    {
        executableSql = sql;
        outputTargets = [];
        // SELECT must be the first word. Any leading text other than whitespace rejects the piece.
        var selectIndex = FindWord(sql, "SELECT", 0);
        if (selectIndex < 0 || !string.IsNullOrWhiteSpace(sql[..selectIndex]))
        {
            return false;
        }

        // FROM is searched only after SELECT, and it ends the projection list. Without FROM, the
        // list runs to the end of the text.
        var fromIndex = FindWord(sql, "FROM", selectIndex + "SELECT".Length);
        var projectionEnd = fromIndex >= 0 ? fromIndex : sql.Length;
        // Projections are split only at top-level commas, so "@n = COALESCE(a, b)" stays whole.
        var projections = SplitTopLevel(sql[(selectIndex + "SELECT".Length)..projectionEnd],
            ',').ToList();
        var terms = new List<string>();
        foreach (var projection in projections)
        {
            var cursor = 0;
            SkipWhitespace(projection, ref cursor);
            var targetStart = cursor;
            // Each projection must be "name = expr" with a declared OUTPUT name, so one plain
            // column rejects the whole SELECT.
            if (cursor < projection.Length && projection[cursor] is ':' or '@')
            {
                cursor++;
            }
            if (cursor >= projection.Length || !DynamicSqlBlockMarker.IsNameStart(projection[cursor]))
            {
                return false;
            }
            cursor++;
            while (cursor < projection.Length && DynamicSqlBlockMarker.IsNamePart(projection[cursor]))
            {
                cursor++;
            }

            var target = FindDeclaration(declarations, projection[targetStart..cursor]);
            SkipWhitespace(projection, ref cursor);
            if (cursor >= projection.Length || projection[cursor] != '=' || target < 0 ||
                !declarations[target].IsOutput)
            {
                return false;
            }

            outputTargets.Add(target);
            terms.Add(projection[(cursor + 1)..].Trim());
        }

        var suffix = string.Empty;
        if (fromIndex >= 0)
        {
            suffix = " " + sql[fromIndex..].Trim();
        }
        // "SELECT @n = COUNT(*), @s = MAX(x) FROM t" becomes "SELECT COUNT(*), MAX(x) FROM t" with
        // targets [n, s].
        executableSql = "SELECT " + string.Join(", ", terms) + suffix;
        return outputTargets.Count > 0;
    }

    /// <summary>
    /// Reads the projected column names in order; a projection without a name gets
    /// <c>COLUMNn</c>. Returns <c>false</c> when the count differs from the expected one.
    /// </summary>
    private static bool TryGetOutputColumnNames(
        string sql, int expectedCount, out List<string> columnNames)
    {
        columnNames = [];
        var selectIndex = FindWord(sql, "SELECT", 0);
        if (selectIndex < 0)
        {
            return false;
        }

        var fromIndex = FindWord(sql, "FROM", selectIndex + "SELECT".Length);
        var projectionEnd = fromIndex >= 0 ? fromIndex : sql.Length;
        // The projections are split exactly as in TryExtractSelectAssignmentTargets, so the counts
        // line up with the targets.
        var projections = SplitTopLevel(sql[(selectIndex + "SELECT".Length)..projectionEnd], ',').ToList();
        if (projections.Count != expectedCount)
        {
            return false;
        }

        for (var index = 0; index < projections.Count; index++)
        {
            var projection = projections[index].Trim();
            // An alias after the last " AS " is used only when no ')' follows it, so an AS inside
            // CAST(x AS INT) is not taken. "SUM(v) AS total" gives total.
            var aliasIndex = projection.LastIndexOf(" AS ", StringComparison.OrdinalIgnoreCase);
            if (aliasIndex >= 0 && projection.IndexOf(')', aliasIndex) < 0)
            {
                projection = projection[(aliasIndex + 4)..].Trim();
            }

            // Trailing characters that are not name characters are trimmed, then the last run of
            // name characters is taken as the candidate column name.
            var end = projection.Length;
            while (end > 0 && !DynamicSqlBlockMarker.IsNamePart(projection[end - 1]))
            {
                end--;
            }
            var start = end;
            while (start > 0 && DynamicSqlBlockMarker.IsNamePart(projection[start - 1]))
            {
                start--;
            }

            // The run counts as a name only when it starts the projection or follows '.' or '"',
            // and ends it or precedes '"'. "t.col" and "\"col\"" both pass.
            var isName = (start == 0 || projection[start - 1] is '.' or '"') &&
                (end == projection.Length || projection[end] == '"');
            // The cursor loop needs real field names, so an expression without a name is accepted
            // only for single-row output, which fetches by position.
            if (start < end && !isName && !IsSingleRowOutput(sql))
            {
                return false;
            }

            // A projection with no name characters at all gets a positional name, such as COLUMN2
            // for the second one.
            columnNames.Add(start == end ? $"COLUMN{index + 1}" : projection[start..end]);
        }
        return true;
    }

    /// <summary>
    /// Splits at the separator only outside quotes and parentheses. "a, f(b, c), 'x,y'" gives three
    /// parts.
    /// </summary>
    private static IEnumerable<string> SplitTopLevel(string text, char separator)
    {
        var start = 0;
        var depth = 0;
        var quote = '\0';
        for (var index = 0; index < text.Length; index++)
        {
            // A doubled quote inside a quoted run is an escaped quote and does not end the run.
            if (quote != '\0')
            {
                if (text[index] != quote)
                {
                    continue;
                }
                if (index + 1 < text.Length && text[index + 1] == quote)
                {
                    index++;
                }
                else
                {
                    quote = '\0';
                }
                continue;
            }

            switch (text[index])
            {
                case '\'' or '"':
                    quote = text[index];
                    break;
                case '(':
                    depth++;
                    break;
                case ')':
                    depth--;
                    break;
                // A bare comma at depth zero ends a part. The final part is yielded after the
                // loop, so an empty text gives one empty part.
                case var value when value == separator && depth == 0:
                    yield return text[start..index];
                    start = index + 1;
                    break;
            }
        }

        yield return text[start..];
    }

    /// <summary>
    /// Skips whitespace, then matches the word only as a whole word. The cursor advances past the
    /// word only on success, though whitespace is consumed either way.
    /// </summary>
    private static bool ConsumeWord(string text, ref int cursor, string word)
    {
        SkipWhitespace(text, ref cursor);
        if (cursor + word.Length > text.Length ||
            !text.AsSpan(cursor, word.Length).Equals(word, StringComparison.OrdinalIgnoreCase) ||
            (cursor + word.Length < text.Length && DynamicSqlBlockMarker.IsNamePart(text[cursor + word.Length])))
        {
            return false;
        }
        cursor += word.Length;
        return true;
    }

    private static void SkipWhitespace(string text, ref int cursor)
    {
        while (cursor < text.Length && char.IsWhiteSpace(text[cursor]))
        {
            cursor++;
        }
    }

    /// <summary>
    /// Splits SQL text at top-level semicolons, ignoring those inside quotes, bracketed
    /// identifiers and comments.
    /// </summary>
    public static IEnumerable<string> SplitSqlStatements(string sql)
    {
        // "SELECT 'a;b'; SELECT 2" splits into "SELECT 'a;b'" and "SELECT 2". Pieces that are
        // empty or only whitespace are dropped.
        var start = 0;
        var blockDepth = 0;
        var quote = '\0';
        for (var index = 0; index < sql.Length; index++)
        {
            // A quote is closed by the same character, or by ']' for a bracket. A doubled closing
            // character is an escape.
            if (quote != '\0')
            {
                if (sql[index] != quote)
                {
                    continue;
                }
                if (index + 1 < sql.Length && sql[index + 1] == quote)
                {
                    index++;
                }
                else
                {
                    quote = '\0';
                }
                continue;
            }

            // Block comments nest; depth counts each opener and closer until the outer comment
            // ends.
            if (blockDepth > 0)
            {
                if (index + 1 < sql.Length && sql[index] == '/' && sql[index + 1] == '*')
                {
                    blockDepth++;
                    index++;
                }
                else if (index + 1 < sql.Length && sql[index] == '*' && sql[index + 1] == '/')
                {
                    blockDepth--;
                    index++;
                }
                continue;
            }

            switch (sql[index])
            {
                case '\'' or '"':
                    quote = sql[index];
                    break;
                // A bracketed identifier is tracked as a quote that ends at ']'.
                case '[':
                    quote = ']';
                    break;
                case '/' when index + 1 < sql.Length && sql[index + 1] == '*':
                    blockDepth = 1;
                    index++;
                    break;
                // A line comment skips to its newline; the newline itself is then passed by the ++
                // of the for loop.
                case '-' when index + 1 < sql.Length && sql[index + 1] == '-':
                    var end = sql.IndexOf('\n', index + 2);
                    index = end < 0 ? sql.Length : end;
                    break;
                case ';':
                    var statement = sql[start..index].Trim();
                    if (!string.IsNullOrWhiteSpace(statement))
                    {
                        yield return statement;
                    }
                    start = index + 1;
                    break;
            }
        }

        var trailing = sql[start..].Trim();
        if (!string.IsNullOrWhiteSpace(trailing))
        {
            yield return trailing;
        }
    }

    internal static bool TryRewriteSql(
        string sql,
        IReadOnlyList<ParameterDeclaration> declarations,
        out string rewritten,
        out List<int> occurrences)
    {
        var builder = new System.Text.StringBuilder(sql.Length);
        occurrences = [];
        var index = 0;
        while (index < sql.Length)
        {
            // An N prefix on a string literal is dropped, and the string is then copied as a plain
            // literal.
            if (sql[index] is 'N' or 'n' && index + 1 < sql.Length && sql[index + 1] == '\'')
            {
                index++;
                CopyQuoted(sql, ref index, builder, '\'');
                continue;
            }

            switch (sql[index])
            {
                case '\'':
                    CopyQuoted(sql, ref index, builder, '\'');
                    continue;
                case '"':
                    CopyQuoted(sql, ref index, builder, '"');
                    continue;
                // [name] is copied as "name", so bracketed identifiers become double-quoted ones.
                case '[':
                    CopyBracketIdentifier(sql, ref index, builder);
                    continue;
                case '-' when index + 1 < sql.Length && sql[index + 1] == '-':
                    CopyLineComment(sql, ref index, builder);
                    continue;
                case '/' when index + 1 < sql.Length && sql[index + 1] == '*':
                    CopyBlockComment(sql, ref index, builder);
                    continue;
                // An undeclared '@' or ':' token is not replaced, and falls through to be copied
                // below.
                case ':' or '@':
                    var tokenEnd = ReadParameterEnd(sql, index + 1);
                    var token = sql[index..tokenEnd];
                    var declarationIndex = FindDeclaration(declarations, token);
                    if (declarationIndex >= 0)
                    {
                        // Bind in order of appearance, including a repeated name. Matching
                        // syntax without a declaration is left as it is.
                        builder.Append('?');
                        occurrences.Add(declarationIndex);
                        index = tokenEnd;
                        continue;
                    }
                    break;
            }

            // Whole names are copied at once, so a parameter-like text inside a longer name is
            // never matched, and only whole-word LEN and ISNULL are renamed.
            if (DynamicSqlBlockMarker.IsNameStart(sql[index]))
            {
                var nameEnd = index + 1;
                while (nameEnd < sql.Length && DynamicSqlBlockMarker.IsNamePart(sql[nameEnd]))
                {
                    nameEnd++;
                }
                var name = sql[index..nameEnd];
                builder.Append(name.Equals("LEN", StringComparison.OrdinalIgnoreCase)
                    ? "LENGTH"
                    : name.Equals("ISNULL", StringComparison.OrdinalIgnoreCase)
                        ? "IFNULL" : name);
                index = nameEnd;
                continue;
            }

            builder.Append(sql[index]);
            index++;
        }

        rewritten = builder.ToString();
        // Returns true after every copy; callers still test the result.
        return true;
    }

    /// <summary>
    /// Returns the first declaration whose name matches the token, or -1.
    /// </summary>
    private static int FindDeclaration(IReadOnlyList<ParameterDeclaration> declarations, string token)
    {
        for (var index = 0; index < declarations.Count; index++)
        {
            if (SameParameterName(declarations[index].Name, token))
            {
                return index;
            }
        }
        return -1;
    }

    private static bool SameParameterName(string left, string right)
    {
        var leftName = left.TrimStart('@', ':');
        var rightName = right.TrimStart('@', ':');
        // Names are compared without leading '@' or ':' and ignoring case. The second comparison
        // also ignores '@' inside the name.
        return string.Equals(leftName, rightName, StringComparison.OrdinalIgnoreCase) ||
               string.Equals(leftName.Replace("@", string.Empty), rightName.Replace("@", string.Empty),
                   StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Returns the index just past the run of name characters that starts at index.
    /// </summary>
    private static int ReadParameterEnd(string sql, int index)
    {
        while (index < sql.Length && DynamicSqlBlockMarker.IsNamePart(sql[index]))
        {
            index++;
        }
        return index;
    }

    /// <summary>
    /// Copies a quoted run, including both quotes, and keeps doubled quotes as escapes. Inside a
    /// double-quoted run, "]]" is written as a single ']'.
    /// </summary>
    private static void CopyQuoted(string sql, ref int index, System.Text.StringBuilder builder, char quote)
    {
        builder.Append(quote);
        index++;
        while (index < sql.Length)
        {
            if (quote == '"' && sql[index] == ']' && index + 1 < sql.Length && sql[index + 1] == ']')
            {
                builder.Append(']');
                index += 2;
                continue;
            }

            builder.Append(sql[index]);
            if (sql[index] != quote)
            {
                index++;
                continue;
            }

            if (index + 1 < sql.Length && sql[index + 1] == quote)
            {
                builder.Append(sql[index + 1]);
                index += 2;
            }
            else
            {
                index++;
                return;
            }
        }
    }

    /// <summary>
    /// Turns [a]]b] into "a]b": the opening bracket becomes a double quote, "]]" becomes ']', and
    /// the closing bracket becomes a double quote.
    /// </summary>
    private static void CopyBracketIdentifier(string sql, ref int index, System.Text.StringBuilder builder)
    {
        builder.Append('"');
        index++;
        while (index < sql.Length)
        {
            if (sql[index] == ']' && index + 1 < sql.Length && sql[index + 1] == ']')
            {
                builder.Append(']');
                index += 2;
            }
            else if (sql[index] == ']')
            {
                builder.Append('"');
                index++;
                return;
            }
            else
            {
                builder.Append(sql[index++]);
            }
        }
    }

    /// <summary>
    /// Copies through the newline that ends the comment, or to the end of the text.
    /// </summary>
    private static void CopyLineComment(string sql, ref int index, System.Text.StringBuilder builder)
    {
        while (index < sql.Length)
        {
            var character = sql[index++];
            builder.Append(character);
            if (character == '\n')
            {
                return;
            }
        }
    }

    /// <summary>
    /// Copies a nested block comment whole and leaves index just after its final closer.
    /// </summary>
    private static void CopyBlockComment(string sql, ref int index, System.Text.StringBuilder builder)
    {
        var depth = 1;
        builder.Append("/*");
        index += 2;
        while (index < sql.Length && depth > 0)
        {
            if (index + 1 < sql.Length && sql[index] == '/' && sql[index + 1] == '*')
            {
                // Inner openers and closers are split with a space, so only the outermost pair
                // remains a comment delimiter in the copied text.
                builder.Append("/ *");
                depth++;
                index += 2;
            }
            else if (index + 1 < sql.Length && sql[index] == '*' && sql[index + 1] == '/')
            {
                depth--;
                builder.Append(depth == 0 ? "*/" : "* /");
                index += 2;
            }
            else
            {
                builder.Append(sql[index++]);
            }
        }
    }

    /// <summary>
    /// Declares a bind variable of the declared type, initialized with the coerced actual.
    /// </summary>
    public static Miberia.SnowFlake.Sql.Ast.SfStat CreateDeclaration(
        string name, ParameterDeclaration declaration, SqlExpr initializer)
    {
        var assignment = Sql.LocalVariableAssignExpression(
            Sql.AssignEqual(Sql.AssignOperator(AssignOperators.Equal)), initializer);
        var variable = Sql.LocalVariableDeclare(
            Sql.NameList(new List<SqlName> { Sql.SimpleName((SqlIdent)name) }),
            Sql.DataTypeAttribute(CreateDataType(declaration)),
            assignment);
        return Sf.Stat(Sf.InlineDeclaration(variable), true);
    }

    /// <summary>
    /// Maps a declaration to its target type: DECIMAL(p,s) to NUMBER(p,s), MONEY to NUMBER(19,4),
    /// integers to NUMBER(38,0), DATE to DATE, and SMALLDATETIME to TIMESTAMP_NTZ(0).
    /// </summary>
    public static SqlDataType CreateDataType(ParameterDeclaration declaration)
    {
        if (declaration.Kind == ParameterKind.Decimal)
        {
            return Sf.NumberType(Sql.DataTypeSize(
                Sql.LiteralPrecision((SqlLiteral)declaration.Precision), true,
                Sql.LiteralPrecision((SqlLiteral)declaration.Scale), null));
        }
        if (declaration.Kind == ParameterKind.Money)
        {
            return Sf.NumberType(Sql.DataTypeSize(
                Sql.LiteralPrecision((SqlLiteral)19), true,
                Sql.LiteralPrecision((SqlLiteral)4), null));
        }
        if (declaration.Kind == ParameterKind.Integer)
        {
            return Sf.NumberType(Sql.DataTypeSize(
                Sql.LiteralPrecision((SqlLiteral)38), true,
                Sql.LiteralPrecision((SqlLiteral)0), null));
        }
        if (declaration.Kind == ParameterKind.Date)
        {
            return Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.DATE), null);
        }
        if (declaration.Kind == ParameterKind.SmallDatetime)
        {
            return Sql.DateTimeType(Sql.TimestampNTZ(Sql.DataTypeSize(
                Sql.LiteralPrecision((SqlLiteral)0), null, null, null)));
        }
        // Every string kind, and any other kind, is declared as VARCHAR without a length;
        // CoerceInitializer enforces the declared width instead.
        return Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Varchar), null);
    }

    public static SqlExpr CoerceInitializer(
        ParameterDeclaration declaration,
        SqlExpr value,
        out TSqlNvarcharSplitDisclosure splitDisclosure)
    {
        splitDisclosure = TSqlNvarcharSplitDisclosure.None;
        // Integer parameters drop any fraction through TRUNC, so a value of 3.7 binds as 3.
        if (declaration.Kind == ParameterKind.Integer)
        {
            return Call("TRUNC", value);
        }
        // Adding 30 seconds and then truncating to the minute rounds to the nearest minute.
        // 10:15:29 becomes 10:15, and 10:15:30 becomes 10:16.
        if (declaration.Kind == ParameterKind.SmallDatetime)
        {
            var shifted = Call("DATEADD",
                Sql.SingleNameExpr((SqlIdent)"SECOND"),
                Sql.SignedNumericLiteral((SqlLiteral)30, null),
                Call("TO_TIMESTAMP_NTZ", value));
            return Call("DATE_TRUNC", Sql.SingleNameExpr((SqlIdent)"MINUTE"), shifted);
        }
        // Non-string kinds, and strings without a positive width (including MAX), pass through
        // unchanged.
        if (declaration.Kind is not (ParameterKind.Varchar or ParameterKind.Nvarchar or ParameterKind.Char) ||
            declaration.Width <= 0)
        {
            return value;
        }

        var width = declaration.Width;
        // An NVARCHAR width counts UTF-16 units. For a literal, it is converted to the number of
        // whole code points that fit; any other value cannot be checked, so its disclosure is
        // Runtime.
        if (declaration.Kind == ParameterKind.Nvarchar)
        {
            if (value is ISqlLiteral literal)
            {
                var text = literal.GetLiteral(LiteralFormat.Raw);
                if (text.Length >= 3 && text[0] is 'N' or 'n' && text[1] == '\'' &&
                    text[^1] == '\'')
                {
                    text = text[1..];
                }
                var unquoted = LiteralEmitterUtils.RemoveQuotes(text);
                // When the width would cut a surrogate pair, the pair is left out and the
                // disclosure is StaticLiteral.
                width = CountCompleteCharacters(unquoted, declaration.Width, out var splitSurrogate);
                if (splitSurrogate)
                {
                    splitDisclosure = TSqlNvarcharSplitDisclosure.StaticLiteral;
                }
                // An N literal is replaced by a plain literal holding its unquoted text.
                if (value is SqlNLiteralExpr)
                {
                    value = Sql.LiteralExpr(Sql.Literal(unquoted));
                }
            }
            else
            {
                splitDisclosure = TSqlNvarcharSplitDisclosure.Runtime;
            }
        }

        // Truncates to the computed width. VARCHAR(5) applied to 'abcdefg' yields 'abcde'.
        var left = Call("LEFT", value, Sql.SignedNumericLiteral((SqlLiteral)width, null));
        // CHAR values are also padded with spaces to the declared width. CHAR(5) applied to 'ab'
        // yields 'ab' plus three spaces.
        if (declaration.Kind == ParameterKind.Char)
        {
            return Call("RPAD", left,
                Sql.SignedNumericLiteral((SqlLiteral)declaration.Width, null),
                Sql.LiteralExpr(Sql.Literal(" ")));
        }
        return left;
    }

    /// <summary>
    /// Walks the text in UTF-16 units up to the width, taking a surrogate pair as two units, and
    /// returns how many code points fit. For width 3, "ab" followed by one pair stops after "ab",
    /// returns 2, and sets splitSurrogate.
    /// </summary>
    private static int CountCompleteCharacters(string value, int utf16Width, out bool splitSurrogate)
    {
        splitSurrogate = false;
        var units = 0;
        var index = 0;
        while (index < value.Length && units < utf16Width)
        {
            var length = char.IsHighSurrogate(value[index]) && index + 1 < value.Length &&
                char.IsLowSurrogate(value[index + 1])
                    ? 2
                    : 1;
            if (units + length > utf16Width)
            {
                splitSurrogate = true;
                break;
            }
            units += length;
            index += length;
        }
        return value[..index].EnumerateRunes().Count();
    }

    /// <summary>
    /// Builds a call of the named function with the given arguments in order.
    /// </summary>
    private static SqlFunctionExpr Call(string functionName, params SqlExpr[] arguments)
    {
        var argumentList = arguments
            .Select(argument => Sql.Argument(argument, null, default))
            .Cast<SqlArgumentBase>()
            .ToList();
        return Sql.FunctionExpr(Sql.SingleNameExpr((SqlIdent)functionName),
            Sql.ArgumentList(Sequence.Create<SqlArgumentBase, SqlComma>(argumentList, null, false)));
    }

    public static bool TryAssociateActuals(
        TSqlExecuteSpExecSqlBody body,
        IReadOnlyList<ParameterDeclaration> declarations,
        out Dictionary<int, TSqlExecuteProcedureArg> actuals)
    {
        actuals = new Dictionary<int, TSqlExecuteProcedureArg>();
        var position = 0;
        foreach (var argument in body.Parameters.Skip(2).OfType<TSqlExecuteProcedureArg>())
        {
            int index;
            // A named actual must match exactly one declaration.
            if (argument.Name.HasValue)
            {
                var name = argument.Name.Value.GetName(NameFormat.ExactFormat);
                var matches = new List<int>();
                for (var candidate = 0; candidate < declarations.Count; candidate++)
                {
                    if (SameParameterName(declarations[candidate].Name, name))
                    {
                        matches.Add(candidate);
                    }
                }
                if (matches.Count != 1)
                {
                    return false;
                }
                index = matches[0];
            }
            else
            {
                // Positional actuals skip indices already taken by earlier named ones.
                while (actuals.ContainsKey(position))
                {
                    position++;
                }
                index = position++;
            }

            // Extra actuals, and a second actual for the same declaration, fail the association.
            if (index < 0 || index >= declarations.Count || actuals.ContainsKey(index))
            {
                return false;
            }
            actuals[index] = argument;
        }
        // Fewer actuals than declarations also fails, so parameters with defaults cannot be left
        // out.
        return actuals.Count == declarations.Count;
    }

    public static List<ParameterDeclaration> ParseDeclarations(string text, bool acceptsMaxWidth = false)
    {
        var declarations = new List<ParameterDeclaration>();
        foreach (var part in SplitDeclarations(text))
        {
            var item = part.Trim();
            var nameEnd = item.IndexOfAny([' ', '\t', '\r', '\n']);
            // Each item needs an '@' name of at least two characters followed by whitespace, so an
            // item with no type also fails.
            if (nameEnd <= 1 || item[0] != '@')
            {
                return [];
            }

            var name = item[..nameEnd];
            var declaredType = item[(nameEnd + 1)..].Trim();
            // Only the " OUTPUT" suffix of seven characters is removed from the type; other
            // spellings stay in the type text and fail parsing.
            if (declaredType.EndsWith(" OUTPUT", StringComparison.OrdinalIgnoreCase))
            {
                declaredType = declaredType[..^7].TrimEnd();
            }
            if (!TryParseType(declaredType, acceptsMaxWidth, out var kind, out var precision,
                    out var scale, out var width))
            {
                return [];
            }
            // The declared type text is kept as written, without the OUTPUT suffix.
            declarations.Add(new ParameterDeclaration(name, declaredType, kind, precision, scale,
                width, item.EndsWith(" OUTPUT", StringComparison.OrdinalIgnoreCase)));
        }
        return declarations;
    }

    private static IEnumerable<string> SplitDeclarations(string text)
    {
        var start = 0;
        var depth = 0;
        for (var index = 0; index < text.Length; index++)
        {
            switch (text[index])
            {
                case '(':
                    depth++;
                    break;
                case ')':
                    depth--;
                    break;
                case ',' when depth == 0:
                    yield return text[start..index];
                    start = index + 1;
                    break;
            }
        }

        yield return text[start..];
    }

    private static bool TryParseType(
        string text,
        bool acceptsMaxWidth,
        out ParameterKind kind,
        out int precision,
        out int scale,
        out int width)
    {
        kind = ParameterKind.Unsupported;
        // Defaults when the type gives no size: precision 38 and scale 0, with width 0 meaning no
        // truncation.
        precision = 38;
        scale = 0;
        width = 0;
        var open = text.IndexOf('(');
        var typeName = (open >= 0 ? text[..open] : text).Trim();
        var arguments = Array.Empty<int>();
        var isMaxWidth = false;
        if (open >= 0)
        {
            var close = text.LastIndexOf(')');
            if (close <= open)
            {
                return false;
            }
            var parts = text[(open + 1)..close].Split(',', StringSplitOptions.None);
            arguments = new int[parts.Length];
            for (var index = 0; index < parts.Length; index++)
            {
                var part = parts[index].Trim();
                // MAX is accepted only when the caller allows it and it is the only size argument;
                // the width then stays 0.
                if (acceptsMaxWidth && parts.Length == 1 &&
                    part.Equals(MaxWidthKeyword, StringComparison.OrdinalIgnoreCase))
                {
                    isMaxWidth = true;
                }
                else if (!int.TryParse(part, out arguments[index]))
                {
                    return false;
                }
            }
        }

        if (typeName.Equals("INT", StringComparison.OrdinalIgnoreCase) ||
            typeName.Equals("INTEGER", StringComparison.OrdinalIgnoreCase) ||
            typeName.Equals("BIGINT", StringComparison.OrdinalIgnoreCase) ||
            typeName.Equals("SMALLINT", StringComparison.OrdinalIgnoreCase) ||
            typeName.Equals("TINYINT", StringComparison.OrdinalIgnoreCase))
        {
            kind = ParameterKind.Integer;
        }
        else if (typeName.Equals("DECIMAL", StringComparison.OrdinalIgnoreCase) ||
                 typeName.Equals("NUMERIC", StringComparison.OrdinalIgnoreCase))
        {
            kind = ParameterKind.Decimal;
            // DECIMAL and NUMERIC default to precision 18 and scale 0 when no size is given.
            precision = 18;
            scale = 0;
            if (arguments.Length > 0)
            {
                precision = arguments[0];
            }
            if (arguments.Length > 1)
            {
                scale = arguments[1];
            }
        }
        else if (typeName.Equals("MONEY", StringComparison.OrdinalIgnoreCase))
        {
            kind = ParameterKind.Money;
        }
        else if (typeName.Equals("DATE", StringComparison.OrdinalIgnoreCase))
        {
            kind = ParameterKind.Date;
        }
        else if (typeName.Equals(SmalldatetimeTypeName, StringComparison.OrdinalIgnoreCase))
        {
            kind = ParameterKind.SmallDatetime;
        }
        else if (typeName.Equals("NVARCHAR", StringComparison.OrdinalIgnoreCase) ||
                 typeName.Equals("NCHAR", StringComparison.OrdinalIgnoreCase))
        {
            kind = ParameterKind.Nvarchar;
            if (arguments.Length > 0)
            {
                width = arguments[0];
            }
        }
        else if (typeName.Equals("VARCHAR", StringComparison.OrdinalIgnoreCase))
        {
            kind = ParameterKind.Varchar;
            if (arguments.Length > 0)
            {
                width = arguments[0];
            }
        }
        else if (typeName.Equals("CHAR", StringComparison.OrdinalIgnoreCase))
        {
            kind = ParameterKind.Char;
            // CHAR without a size has width 1.
            width = 1;
            if (arguments.Length > 0)
            {
                width = arguments[0];
            }
        }

        // MAX is rejected for any kind other than VARCHAR or NVARCHAR.
        if (isMaxWidth && kind is not (ParameterKind.Varchar or ParameterKind.Nvarchar))
        {
            return false;
        }
        return kind != ParameterKind.Unsupported;
    }

    /// <summary>
    /// Builds an expression that replaces the declared parameter names with placeholders in
    /// the unquoted pieces of a runtime statement text, splitting the text at single quotes.
    /// </summary>
    private static SqlExpr RewriteBindNamesOutsideQuotes(
        SqlExpr statementText, RuntimeStatementPlan plan)
    {
        // Element and index names for the lambda that rewrites each piece of the split text.
        var piece = Sql.SingleNameExpr((SqlIdent)QuoteSplitPieceName);
        var index = Sql.SingleNameExpr((SqlIdent)QuoteSplitIndexName);
        SqlExpr restored = piece;
        // Each distinct parameter adds one more REGEXP_REPLACE around the piece. Start position 1,
        // occurrence 0 and flag 'i' replace every match, ignoring case.
        foreach (var parameter in plan.Occurrences.Distinct())
        {
            var replacement = PositionalPlaceholderReplacement;
            if (plan.NumberedBinds)
            {
                replacement = NumberedPlaceholderReplacement(parameter);
            }
            restored = Call("REGEXP_REPLACE",
                restored,
                Sql.LiteralExpr(Sql.NlString(ParameterSearchPattern(
                    plan.Declarations[parameter].Name))),
                Sql.LiteralExpr(Sql.NlString(replacement)),
                Sql.LiteralExpr(Sql.Literal(1)),
                Sql.LiteralExpr(Sql.Literal(0)),
                Sql.LiteralExpr(Sql.NlString("i")));
        }

        // CHR(39) is the single quote used to split the statement text and to join it again.
        var quote = Call("CHR", Sql.LiteralExpr(Sql.Literal(39)));
        // Splitting at quotes makes even indices fall outside string literals. "a = @p AND b =
        // '@p'" splits into "a = @p AND b = ", "@p" and an empty piece, and only index 0 is
        // rewritten. A doubled quote adds an empty piece, so the parity still holds.
        var lower = Sql.Eql(Call("MOD", index, Sql.LiteralExpr(Sql.Literal(2))),
            Sql.LiteralExpr(Sql.Literal(0)));
        // Pieces at odd indices, which are inside quotes, are returned unchanged.
        var restoringLambda = Sf.LambdaArrowExpression(
            Sequence.Create<SqlExpr, SqlComma>(piece, index),
            Call("IFF", lower, restored, piece));
        // Rejoining with the same quote character restores the original quoting around the
        // rewritten pieces.
        var joined = Call("ARRAY_TO_STRING", Call("TRANSFORM",
            Call("SPLIT", statementText, quote), restoringLambda), quote);
        // The expression is wrapped as a scalar subquery so that it can initialize the statement
        // variable.
        return Sql.SubQuery(Sql.Select(Sql.SelectBody(null,
                Sequence.Create<SqlExpr, SqlComma>(joined), null)),
            true, true);
    }
}
