/*
 * Tracks dynamic SQL that is built from string literals and a few quoting or casting forms of
 * variables, and rewrites EXEC or sp_executesql calls on that SQL into Snowflake EXECUTE IMMEDIATE
 * statements with USING bindings. The Observe methods record per-variable state in the context as
 * statements are visited: static string values, identifier aliases created by QUOTENAME, and
 * templates holding SQL text with ? placeholders plus the names to bind. TryLower looks up or
 * builds the template for the executed argument and may first refresh it from a back-propagated
 * converted expression. It then splits the template into statements, hands out bindings in order
 * and wraps the result in an IF that requires every bound variable to be non-null. Any shape the
 * patterns do not match returns false and leaves the original execute in place, so the Observe
 * calls must see assignments in source order before the execute that uses them.
 */
using System.Text.RegularExpressions;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Zenletia.Common.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Procedure;

/// <summary>
/// Lowers narrow statically-built T-SQL dynamic SQL into bound native Snowflake SQL. Anything not
/// proven safe stays on the Snowflake runtime helper path.
/// </summary>
public static class TSqlRuntimeDynamicSqlNativeLowering
{
    /// <summary>
    /// Sql builds the generic nodes (null predicates, USING items, string literals); Sf builds the
    /// Snowflake statement and IF nodes.
    /// </summary>
    private static readonly SqlEmit Sql = SqlEmit.Instance;
    private static readonly SfEmit Sf = SfEmit.Instance;
    private static readonly Regex QuotenamePattern = new(
        @"^(?:QUOTENAME|(?:[\p{L}_][\p{L}\p{N}_$#@]*\.)*QUOTENAME_UDF)\s*\(\s*([@:][\p{L}_][\p{L}\p{N}_$#@]*)\s*\)$",
        RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);
    private static readonly Regex CastPattern = new(
        @"^CAST\s*\(\s*([@:][\p{L}_][\p{L}\p{N}_$#@]*)\s+AS\s+N?(?:VAR)?CHAR\s*\(\s*\d+\s*\)\s*\)$",
        RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);
    private static readonly Regex QuoteEscapePattern = new(
        @"^REPLACE\s*\(\s*([@:][\p{L}_][\p{L}\p{N}_$#@]*)\s*,\s*N?''''\s*,\s*N?''''''\s*\)$",
        RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);
    /// <summary>
    /// Matches a segment that is nothing but a single @ or : variable.
    /// </summary>
    private static readonly Regex VariablePattern = new(
        @"^([@:][\p{L}_][\p{L}\p{N}_$#@]*)$",
        RegexOptions.Compiled | RegexOptions.CultureInvariant);
    /// <summary>
    /// Used to collapse whitespace runs to one space, both for the statement prefix and for
    /// comparing comment-only statements.
    /// </summary>
    private static readonly Regex WhitespacePattern = new(@"\s+", RegexOptions.Compiled | RegexOptions.CultureInvariant);

    /// <summary>
    /// Records DECLARE initializers at top level only. Inside a procedure or function it returns
    /// before touching any state.
    /// </summary>
    public static void ObserveDeclarations(SqlDeclareStatement statement, TSqlToSnowContext context)
    {
        if (context.IsInsideProcedure || context.IsInsideFunction ||
            statement.Value is not { HasValue: true, Value: SqlDeclarationItemCommaList list })
        {
            return;
        }

        foreach (var declaration in list.List)
        {
            if (declaration is not TSqlLocalVariableDeclare local)
            {
                continue;
            }

            // Only the first name of the declaration is used, and NormalizeName removes the
            // prefix, so "@Sql" is stored as "Sql".
            var name = NormalizeName(local.VariablesNames.Names.First.GetName(NameFormat.Source));
            if (!local.AssignExpression.HasValue)
            {
                context.NativeDynamicSqlStaticStrings.Remove(name);
                continue;
            }

            // A declaration without a readable literal removes any earlier entry for the same
            // name, so a later read cannot see a stale value.
            if (TryReadStaticString(local.AssignExpression.Value.Value, context, out var value))
            {
                context.NativeDynamicSqlStaticStrings[name] = value;
            }
            else
            {
                context.NativeDynamicSqlStaticStrings.Remove(name);
            }

            var declaredText = CommonUtils.PrettyPrint(
                local.AssignExpression.Value.Value,
                context.CurrentFileLocator).Trim();
            // DECLARE @q = QUOTENAME(@t) makes q an alias of t, which TryBuildTemplate later binds
            // through IDENTIFIER(?).
            if (QuotenamePattern.Match(declaredText) is { Success: true } quotenameDeclaration)
            {
                context.NativeDynamicSqlIdentifierAliases[name] =
                    NormalizeName(quotenameDeclaration.Groups[1].Value);
            }
        }
    }

    public static void ObserveAssignment(
        TSqlSetLocalVariableStatement assignment,
        string targetName,
        TSqlToSnowContext context)
    {
        // Every assignment to the target invalidates the templates that bind it.
        DropTemplatesBinding(targetName, context);

        // SET without an expression only clears the static string at top level; the earlier
        // template drop still applies.
        if (!assignment.Expr.HasValue)
        {
            if (!context.IsInsideProcedure && !context.IsInsideFunction)
            {
                context.NativeDynamicSqlStaticStrings.Remove(targetName);
            }

            return;
        }

        if (!context.IsInsideProcedure && !context.IsInsideFunction)
        {
            if (TryReadStaticString(assignment.Expr.Value, context, out var value))
            {
                context.NativeDynamicSqlStaticStrings[targetName] = value;
            }
            else
            {
                context.NativeDynamicSqlStaticStrings.Remove(targetName);
            }
        }

        // The regexes and splitters work on this printed text, not on the tree, so what they
        // accept depends on how PrettyPrint formats the expression.
        var text = CommonUtils.PrettyPrint(
            assignment.Expr.Value,
            context.CurrentFileLocator).Trim();
        var quotename = QuotenamePattern.Match(text);
        if (quotename.Success)
        {
            // QUOTENAME(@name) makes the target an identifier alias of the quoted variable, which
            // is later bound natively through IDENTIFIER(?).
            context.NativeDynamicSqlIdentifierAliases[targetName] =
                NormalizeName(quotename.Groups[1].Value);
            context.NativeDynamicSqlTemplates.Remove(targetName);
            return;
        }

        // Any non-QUOTENAME assignment ends an alias that the target may have held.
        context.NativeDynamicSqlIdentifierAliases.Remove(targetName);

        // A template that binds its own target, such as SET @s = 'x' + QUOTENAME(@s), is rejected:
        // at execution the bound value would be the newly built string, not the value that was
        // concatenated.
        if (!TryBuildTemplate(text, context, out var template) ||
            template.Bindings.Contains(targetName, StringComparer.OrdinalIgnoreCase))
        {
            context.NativeDynamicSqlTemplates.Remove(targetName);
            return;
        }

        // The back-propagation ID lets TryReadConvertedText later find the converted form of this
        // right-hand side.
        context.NativeDynamicSqlTemplates[targetName] = template with
        {
            BackPropId = Decorations.GetBackPropId(assignment.Expr.Value, context.ItemInstance)
        };
    }

    /// <summary>
    /// Keeps a lowering derived from the converted RHS in lockstep when an earlier compilation step
    /// changes that expression.
    /// </summary>
    public static void ObserveConvertedAssignment(
        TSqlSetLocalVariableStatement assignment,
        string targetName,
        SqlExpr converted,
        TSqlToSnowContext context)
    {
        // Nothing to do when the target has no template, or when the converted expression is the
        // same object as the original.
        if (!context.NativeDynamicSqlTemplates.TryGetValue(targetName, out var source) ||
            assignment.Expr.HasValue && ReferenceEquals(converted, assignment.Expr.Value))
        {
            return;
        }

        if (assignment.Expr.HasValue &&
            assignment.Expr.Value is { } originalExpression &&
            TSqlDecorations.IsDynamicSqlScriptingBlock(originalExpression, context.ItemInstance))
        {
            // Scripting blocks are not interpreted as native DML statements.
            context.NativeDynamicSqlTemplates.Remove(targetName);
            return;
        }

        // TryBuildConvertedTemplate only accepts the converted text if it yields exactly the same
        // binding list in the same order.
        var text = CommonUtils.PrettyPrint(converted, context.CurrentFileLocator).Trim();
        if (!TryBuildConvertedTemplate(source, text, context, out var lowered))
        {
            // The converted RHS no longer has a shape this lowering can prove.
            context.NativeDynamicSqlTemplates.Remove(targetName);
            return;
        }

        context.NativeDynamicSqlTemplates[targetName] = lowered;
    }

    /// <summary>
    /// Drops every template that binds the given variable, since its value has changed.
    /// </summary>
    private static void DropTemplatesBinding(string variableName, TSqlToSnowContext context)
    {
        // Keys are copied into a list first so the dictionary is not changed while it is being
        // enumerated; the name match ignores case.
        foreach (var entry in context.NativeDynamicSqlTemplates
            .Where(entry => entry.Value.Bindings.Contains(variableName, StringComparer.OrdinalIgnoreCase))
            .Select(entry => entry.Key)
            .ToList())
        {
            context.NativeDynamicSqlTemplates.Remove(entry);
        }
    }

    /// <summary>
    /// Rebuilds the template from the converted RHS text, requiring the same bindings as the source
    /// template. The backpropagation ID is cleared on the returned template.
    /// </summary>
    private static bool TryBuildConvertedTemplate(
        TSqlNativeDynamicSqlTemplate source,
        string convertedText,
        TSqlToSnowContext context,
        out TSqlNativeDynamicSqlTemplate template)
    {
        // Defaults to the source so that a failing call still hands back the unchanged template.
        template = source;
        if (!TryBuildTemplate(convertedText, context, out var candidate) ||
            !candidate.Bindings.SequenceEqual(source.Bindings, StringComparer.OrdinalIgnoreCase))
        {
            return false;
        }

        // SourceSql keeps the earliest SQL across repeated conversions, and SelectStatementsToRun
        // checks comment-only statements against it. A BackPropId of 0 stops TryReadConvertedText
        // from looking this template up again.
        template = source with
        {
            Sql = candidate.Sql,
            BackPropId = 0,
            SourceSql = source.SourceSql ?? source.Sql
        };
        return true;
    }

    /// <summary>
    /// Gets a string from a literal node, or from printed text wrapped in quotes with an optional N
    /// prefix. For example, N'abc' is reduced to 'abc' and then unquoted by RemoveQuotes.
    /// </summary>
    private static bool TryReadStaticString(
        ICompound expression,
        TSqlToSnowContext context,
        out string value)
    {
        if (expression is ISqlLiteral literal)
        {
            value = literal.GetLiteral(LiteralFormat.Unquoted);
            return true;
        }

        var text = CommonUtils.PrettyPrint(expression, context.CurrentFileLocator).Trim();
        if (text.Length >= 3 && text[0] is 'N' or 'n' && text[1] == '\'' && text[^1] == '\'')
        {
            text = text[1..];
        }

        if (text.Length >= 2 && text[0] == '\'' && text[^1] == '\'')
        {
            value = LiteralEmitterUtils.RemoveQuotes(text);
            return true;
        }

        value = string.Empty;
        return false;
    }

    /// <summary>
    /// This only checks that a template can be found or built; TryLower can still fail on
    /// placeholder counts or comment checks.
    /// </summary>
    public static bool HasTemplate(SqlExecute execute, TSqlToSnowContext context)
    {
        return TryGetTemplate(execute, context, out _, out _);
    }

    /// <summary>
    /// Counts a lowering that runs only comments as a failure and returns the original execute.
    /// </summary>
    public static bool TryLower(
        SqlExecute execute,
        TSqlToSnowContext context,
        out ISqlStatement result,
        string statementPrefix = "")
    {
        if (TryLower(execute, context, out var lowered, out var runsOnlyComments, statementPrefix) &&
            !runsOnlyComments)
        {
            result = lowered;
            return true;
        }

        result = execute;
        return false;
    }

    public static bool TryLower(
        SqlExecute execute,
        TSqlToSnowContext context,
        out ISqlStatement result,
        out bool runsOnlyComments,
        string statementPrefix = "")
    {
        result = execute;
        runsOnlyComments = false;
        if (!TryGetTemplate(execute, context, out var sourceVariable, out var template))
        {
            return false;
        }

        // Trailing semicolons are removed so that they do not produce an empty final statement or
        // spoil the SELECT ? comparison.
        var sql = template.Sql.Trim().TrimEnd(';').Trim();
        // With a prefix such as "INSERT INTO  t\n", a bare SELECT ? becomes "INSERT INTO t VALUES
        // (?)".
        if (!string.IsNullOrWhiteSpace(statementPrefix) && (
            string.Equals(sql, "SELECT ?", StringComparison.OrdinalIgnoreCase) ||
            string.Equals(sql, "SELECT '?'", StringComparison.OrdinalIgnoreCase)))
        {
            sql = $"{WhitespacePattern.Replace(statementPrefix.Trim(), " ")} VALUES (?)";
        }
        else
        {
            // Unquotes quoted placeholders. 'WHERE n = ''' + CAST(@n AS VARCHAR(10)) + '''' builds
            // "WHERE n = '?'", which becomes "WHERE n = ?". Only a quote-?-quote sequence with
            // nothing else inside is changed.
            sql = sql.Replace("'?'", "?", StringComparison.Ordinal);
        }

        var lowerings = new List<(ISqlStatement Statement, string Text, bool HasExecutableText, bool HasEmbeddedComment)>();
        var bindingOffset = 0;
        // Bindings are handed out in order, one per ? in each statement, counting ? in comments
        // and strings too. "DELETE FROM IDENTIFIER(?); SELECT ?" with bindings [t, v] gives [t] to
        // the first statement and [v] to the second.
        foreach (var statement in SplitStatements(sql))
        {
            var placeholders = statement.Count(character => character == '?');
            if (bindingOffset + placeholders > template.Bindings.Count)
            {
                return false;
            }

            var commentedPlaceholders = CountCommentedPlaceholders(statement, out var hasExecutableText);
            if (hasExecutableText && commentedPlaceholders > 0)
            {
                // Placeholders inside comments of an executable statement cannot be bound safely;
                // such sites stay on the Snowflake runtime helper.
                return false;
            }

            var bindings = template.Bindings.Skip(bindingOffset).Take(placeholders).ToList();
            bindingOffset += placeholders;
            lowerings.Add((Sf.Stat(
                CreateExecute(execute, statement, bindings, context), true), statement, hasExecutableText, commentedPlaceholders > 0));
        }

        // Fails unless at least one statement is selected and every binding was consumed exactly
        // by the placeholders.
        var statements = SelectStatementsToRun(lowerings, template, out runsOnlyComments);
        if (statements.Count == 0 || bindingOffset != template.Bindings.Count)
        {
            return false;
        }

        // Builds one IS NOT NULL test per distinct binding, joined by AND, so bindings [t, t, v]
        // give t IS NOT NULL AND v IS NOT NULL. This matches T-SQL, where concatenating a NULL
        // gives a NULL string and nothing runs.
        SqlExpr? condition = null;
        foreach (var binding in template.Bindings.Distinct(StringComparer.OrdinalIgnoreCase))
        {
            var notNull = Sql.NullPredicate(
                Sql.SingleNameExpr((SqlIdent)binding),
                Sql.NullPredicateIsNotNull(Sql.NotKeyword()));
            condition = condition is null ? notNull : Sql.And(condition, notNull);
        }

        // A template with no bindings has no guard and is rejected.
        if (condition is null)
        {
            return false;
        }

        result = Sf.IfStatement(condition, Sequence.Create<ISqlStatement>(statements));
        if (runsOnlyComments)
        {
            // A comment-only dynamic string consumes no variables.
            return true;
        }

        // Records the executed variable and any alias variables used in the template as consumed
        // in the context.
        if (!string.IsNullOrEmpty(sourceVariable))
        {
            context.ConsumedNativeDynamicSqlVariables.Add(sourceVariable);
        }

        foreach (var assemblyVariable in template.AssemblyVariables)
        {
            context.ConsumedNativeDynamicSqlVariables.Add(assemblyVariable);
        }

        return true;
    }

    /// <summary>
    /// Selects the statements to run. Executable statements always run; comment-only statements
    /// run only when they match a comment-only statement of the source template and there are no
    /// more of them than the source has. When nothing is executable, all statements are returned.
    /// </summary>
    private static List<ISqlStatement> SelectStatementsToRun(
        IReadOnlyList<(ISqlStatement Statement, string Text, bool HasExecutableText, bool HasEmbeddedComment)> lowerings,
        TSqlNativeDynamicSqlTemplate template,
        out bool runsOnlyComments)
    {
        runsOnlyComments = !lowerings.Any(lowering => lowering.HasExecutableText);
        if (runsOnlyComments)
        {
            return lowerings.Select(lowering => lowering.Statement).ToList();
        }

        // Each comment-only statement of the source SQL is a slot. A matching lowered statement
        // removes its slot, so each slot is used at most once; the match is on normalized text.
        var commentOnlySlots = GetCommentOnlyStatements(template.SourceSql ?? template.Sql);
        var commentsFit = lowerings.Count(lowering => !lowering.HasExecutableText) <= commentOnlySlots.Count;

        var result = new List<ISqlStatement>();
        foreach (var lowering in lowerings)
        {
            // Comment-only statements that have placeholders inside their comments are always left
            // out.
            if (lowering.HasExecutableText ||
                commentsFit && !lowering.HasEmbeddedComment &&
                commentOnlySlots.Remove(NormalizeStatementText(lowering.Text)))
            {
                result.Add(lowering.Statement);
            }
        }

        return result;
    }

    /// <summary>
    /// Returns the normalized statements of the given SQL that hold nothing but comments.
    /// </summary>
    private static List<string> GetCommentOnlyStatements(string sql)
    {
        var result = new List<string>();
        foreach (var statement in SplitStatements(sql))
        {
            _ = CountCommentedPlaceholders(statement, out var hasExecutableText);
            if (!hasExecutableText)
            {
                result.Add(NormalizeStatementText(statement));
            }
        }

        return result;
    }

    /// <summary>
    /// Trims the statement and collapses whitespace runs, so "-- a\n  b" and "-- a b" compare
    /// equal.
    /// </summary>
    private static string NormalizeStatementText(string statement)
        => WhitespacePattern.Replace(statement.Trim(), " ");

    private static bool TryBuildTemplate(
        string expression,
        TSqlToSnowContext context,
        out TSqlNativeDynamicSqlTemplate template)
    {
        var builder = new System.Text.StringBuilder();
        var bindings = new List<string>();
        var sourceVariables = new List<string>();
        var usedDynamicDeclaration = false;

        foreach (var segment in SplitConcatenation(expression))
        {
            var text = segment.Trim();
            if (TryReadLiteral(text, out var value))
            {
                builder.Append(value);
                continue;
            }

            var match = QuotenamePattern.Match(text);
            if (match.Success)
            {
                builder.Append("IDENTIFIER(?)");
                bindings.Add(NormalizeName(match.Groups[1].Value));
                usedDynamicDeclaration = true;
                continue;
            }

            match = CastPattern.Match(text);
            if (match.Success)
            {
                // A cast to a character type becomes an ordinary text binding.
                builder.Append('?');
                bindings.Add(NormalizeName(match.Groups[1].Value));
                usedDynamicDeclaration = true;
                continue;
            }

            match = QuoteEscapePattern.Match(text);
            if (match.Success)
            {
                // REPLACE(@value, '''', '''''') only doubles quotes for literal text. Snowflake
                // binds the runtime string value directly, so the variable is bound as is.
                builder.Append('?');
                bindings.Add(NormalizeName(match.Groups[1].Value));
                usedDynamicDeclaration = true;
                continue;
            }

            // If @q was set to QUOTENAME(@t), the segment @q binds t, and q is recorded as a
            // source variable.
            match = VariablePattern.Match(text);
            if (match.Success &&
                context.NativeDynamicSqlIdentifierAliases.TryGetValue(
                    NormalizeName(match.Groups[1].Value),
                    out var alias))
            {
                builder.Append("IDENTIFIER(?)");
                bindings.Add(alias);
                sourceVariables.Add(NormalizeName(match.Groups[1].Value));
                usedDynamicDeclaration = true;
                continue;
            }

            // Any other segment, such as an unaliased variable or some other function call, fails
            // the whole template.
            template = new TSqlNativeDynamicSqlTemplate(string.Empty, [], [], 0, null);
            return false;
        }

        // A template made only of literals has nothing to bind and is rejected.
        if (!usedDynamicDeclaration || bindings.Count == 0)
        {
            template = new TSqlNativeDynamicSqlTemplate(string.Empty, [], [], 0, null);
            return false;
        }

        template = new TSqlNativeDynamicSqlTemplate(builder.ToString(), bindings, sourceVariables, 0, null);
        return true;
    }

    /// <summary>
    /// Takes the first argument of EXEC(...) or the first parameter of sp_executesql. A variable
    /// name looks up its stored template; any other expression is printed and built into a template
    /// directly.
    /// </summary>
    private static bool TryGetTemplate(
        SqlExecute execute,
        TSqlToSnowContext context,
        out string sourceVariable,
        out TSqlNativeDynamicSqlTemplate template)
    {
        sourceVariable = string.Empty;
        SqlExpr? argument = null;
        if (execute.ExecuteBody is TSqlExecuteStringBody body &&
            body.Argument.First is TSqlExecuteProcedureArg direct)
        {
            argument = direct.Value;
        }
        else if (execute.ExecuteBody is TSqlExecuteSpExecSqlBody procedure &&
            procedure.Parameters is { Count: > 0 } &&
            procedure.Parameters[0] is TSqlExecuteProcedureArg spArg)
        {
            argument = spArg.Value;
        }

        if (argument is not ISqlName name)
        {
            // An inline expression has no source variable, so TryLower records nothing as consumed
            // from it.
            var text = CommonUtils.PrettyPrint(argument, context.CurrentFileLocator).Trim();
            sourceVariable = string.Empty;
            return TryBuildTemplate(text, context, out template);
        }

        sourceVariable = NormalizeName(name.GetName(NameFormat.Source));
        if (!context.NativeDynamicSqlTemplates.TryGetValue(sourceVariable, out var sourceTemplate))
        {
            template = new TSqlNativeDynamicSqlTemplate(string.Empty, [], [], 0, null);
            return false;
        }

        // A stored template may be refreshed from the converted right-hand side before use.
        return TryReadConvertedText(sourceTemplate, context, out template);
    }

    /// <summary>
    /// Returns the source unchanged, with success, when there is no back-propagation ID or no entry
    /// in the table; otherwise it rebuilds the template from the converted text.
    /// </summary>
    private static bool TryReadConvertedText(
        TSqlNativeDynamicSqlTemplate source,
        TSqlToSnowContext context,
        out TSqlNativeDynamicSqlTemplate template)
    {
        template = source;
        if (source.BackPropId == 0 ||
            context.CurrentItem.SourceBuilder?.Origin?.Root is not ICompound declarationRoot ||
            Decorations.GetBackPropTable(declarationRoot, context.ItemInstance) is not { } table ||
            !table.TryGetValue(source.BackPropId, out var converted))
        {
            return true;
        }

        var text = CommonUtils.PrettyPrint(converted, context.CurrentFileLocator).Trim();
        return TryBuildConvertedTemplate(source, text, context, out template);
    }

    /// <summary>
    /// Wraps one statement as EXECUTE IMMEDIATE on a string literal, with a USING list that holds
    /// the bindings in placeholder order.
    /// </summary>
    private static SqlExecute CreateExecute(
        SqlExecute source,
        string statement,
        IReadOnlyList<string> bindings,
        TSqlToSnowContext context)
    {
        var options = new List<SqlExecuteBodyOption>();
        if (bindings.Count > 0)
        {
            var usingItems = bindings
                .Select(binding => Sql.UsingItem(Sql.SingleNameExpr((SqlIdent)binding)))
                .ToArray();
            options.Add(Sql.ExecuteBodyUsing(Sql.Using(true, usingItems.ToSeq<ISqlUsingItem, SqlComma>(), true)));
        }

        // Single quotes are doubled so the statement can be embedded as a string literal; for
        // example, a = 'x' is embedded as a = ''x''.
        var expression = Sql.LiteralExpr(Sql.NlString(statement.Trim().Replace("'", "''")));
        return source.Copy(
            Sql.ExecuteImmediate(),
            Sql.ExecuteBodyExpr(expression, options),
            context);
    }

    private static IEnumerable<string> SplitConcatenation(string expression)
    {
        var segmentStart = 0;
        var depth = 0;
        var inString = false;
        for (var index = 0; index < expression.Length; index++)
        {
            if (expression[index] == '\'')
            {
                // A doubled quote inside a string is an escaped quote and does not end the string.
                if (inString && index + 1 < expression.Length && expression[index + 1] == '\'')
                {
                    index++;
                    continue;
                }

                inString = !inString;
                continue;
            }

            if (inString)
            {
                continue;
            }

            if (expression[index] == '(')
            {
                depth++;
                continue;
            }

            if (expression[index] == ')')
            {
                depth--;
                continue;
            }

            if (depth == 0 &&
                (expression[index] == '+' ||
                (expression[index] == '|' && index + 1 < expression.Length && expression[index + 1] == '|')))
            {
                yield return expression[segmentStart..index];
                if (expression[index] == '|')
                {
                    index++;
                }

                segmentStart = index + 1;
            }
        }

        yield return expression[segmentStart..];
    }

    /// <summary>
    /// Splits on semicolons outside single-quoted strings and drops empty pieces, so "a;;b;" yields
    /// "a" and "b". Double quotes and comments are not tracked here.
    /// </summary>
    private static IEnumerable<string> SplitStatements(string sql)
    {
        var segmentStart = 0;
        var inString = false;
        for (var index = 0; index < sql.Length; index++)
        {
            if (sql[index] == '\'')
            {
                if (inString && index + 1 < sql.Length && sql[index + 1] == '\'')
                {
                    index++;
                    continue;
                }

                inString = !inString;
                continue;
            }

            if (sql[index] == ';' && !inString)
            {
                var statement = sql[segmentStart..index].Trim();
                if (!string.IsNullOrWhiteSpace(statement))
                {
                    yield return statement;
                }

                segmentStart = index + 1;
            }
        }

        var last = sql[segmentStart..].Trim();
        if (!string.IsNullOrWhiteSpace(last))
        {
            yield return last;
        }
    }

    /// <summary>
    /// Counts the placeholders inside comments and reports whether the statement has any text
    /// outside comments.
    /// </summary>
    private static int CountCommentedPlaceholders(string statement, out bool hasExecutableText)
    {
        hasExecutableText = false;
        var commented = 0;
        var index = 0;
        while (index < statement.Length)
        {
            char character = statement[index];
            // A line comment runs up to the next newline, or to the end of the statement.
            if (character is '-' && index + 1 < statement.Length && statement[index + 1] == '-')
            {
                var end = statement.IndexOf('\n', index);
                if (end < 0)
                {
                    end = statement.Length;
                }

                commented += statement[index..end].Count(commentCharacter => commentCharacter == '?');
                index = end;
                continue;
            }

            if (character is '/' && index + 1 < statement.Length && statement[index + 1] == '*')
            {
                var end = statement.IndexOf("*/", index + 2, StringComparison.Ordinal);
                end = end < 0 ? statement.Length : end + 2;
                commented += statement[index..end].Count(commentCharacter => commentCharacter == '?');
                index = end;
                continue;
            }

            // Quoted text counts as executable and is skipped whole, so -- or ? inside it is not
            // treated as a comment. For example, "-- drop ?\nSELECT 1" returns 1 and reports
            // executable text.
            if (character is '"' or '\'')
            {
                hasExecutableText = true;
                index = SkipQuoted(statement, index);
                continue;
            }

            hasExecutableText |= !char.IsWhiteSpace(character);
            index++;
        }

        return commented;
    }

    /// <summary>
    /// Returns the index just past the closing quote, treating a doubled quote as escaped; from
    /// index 0 of "'it''s' x" it returns 7, and an unterminated quote returns the length.
    /// </summary>
    private static int SkipQuoted(string text, int start)
    {
        var quote = text[start];
        var index = start + 1;
        while (index < text.Length)
        {
            if (text[index] != quote)
            {
                index++;
            }
            else if (index + 1 < text.Length && text[index + 1] == quote)
            {
                index += 2;
            }
            else
            {
                return index + 1;
            }
        }

        return text.Length;
    }

    /// <summary>
    /// Accepts an optional N prefix and outer single quotes, and collapses doubled quotes, so
    /// N'it''s' yields it's.
    /// </summary>
    private static bool TryReadLiteral(string text, out string value)
    {
        var prefix = text.Length > 0 && text[0] is 'N' or 'n' ? 1 : 0;
        if (text.Length - prefix < 2 || text[prefix] != '\'' || text[^1] != '\'')
        {
            value = string.Empty;
            return false;
        }

        value = text[(prefix + 1)..^1].Replace("''", "'");
        return true;
    }

    private static string NormalizeName(string name) => name.Trim().TrimStart('@', ':');
}
