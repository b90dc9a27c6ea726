/*
 * Rewrites an INSERT whose source is an EXEC of dynamic SQL (sp_executesql or EXEC(string)) into
 * one Snowflake-script statement, usually an EXECUTE IMMEDIATE that carries the whole INSERT as
 * N'…' text. The three hooks must run in order on the same node: BeforeChildren (Prepare) inspects
 * the untranslated tree, AfterChildren works on the translated tree, and ReplaceNode emits the
 * result. They share state only through three context members: the PendingStaticDynamicSqlInsert
 * and PendingDisclosedDynamicSqlInsert flags and the PreparedNativeDynamicSqlInsert result.
 * ReplaceNode consumes the prepared result and resets all three for the next statement.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Assessment.Models;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow;
using Miberia.Snow.TSqlToSnow.Procedure;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.TSqlToSnow.Insert;

/// <summary>
/// Lowers functionally-static <c>INSERT … EXEC sp_executesql</c> sources after the normal
/// INSERT expression tree has translated and recovered their <c>N'…'</c> payload.
/// </summary>
[Export(typeof(ITSqlsStatHandler))]
public class TSqlDynamicSqlInsertExecuteHandler : ITSqlsStatHandler
{
    /// <summary>
    /// Shared emitter singletons used to build the immediate EXECUTE body and the replacement
    /// statement wrapper.
    /// </summary>
    private static readonly SqlEmit Sql = SqlEmit.Instance;
    private static readonly TSqlsEmit TSqls = TSqlsEmit.Instance;
    /// <summary>
    /// FindExecuteIndex checks these forms in list order and returns the first one found, not the
    /// one at the earliest position, so sp_executesql forms win over EXEC( forms.
    /// </summary>
    private static readonly string[] ExecuteForms =
    [
        "EXECUTE sp_executesql",
        "EXEC sp_executesql",
        "EXECUTE (",
        "EXEC(",
        "EXEC (",
    ];
    /// <summary>
    /// The rendered INSERT may already show this form after translation, so the AfterChildren
    /// search and TryLowerRenderedStaticPayload both recognise it.
    /// </summary>
    private const string ExecuteImmediateForm = "EXECUTE IMMEDIATE";

    public PriorityLevel SCPriority => PriorityLevel.Highest;
    public bool AutoPreserveComment { get; set; }

    public bool IsApplicable(TSqlsStat node, TSqlToSnowContext context) => CanHandle(node, context);

    /// <summary>
    /// Applies only when migrating to Snowflake script, after dynamic-SQL analysis, to an INSERT
    /// with an EXEC source whose origin's first string argument is not a bare literal; beyond that,
    /// any one of four payload shapes is enough.
    /// </summary>
    internal static bool CanHandle(TSqlsStat node, TSqlToSnowContext context)
    {
        if (!context.ShouldMigrateToSnowScript ||
            !Decorations.WasAnalyzedForDynamicSql(context) ||
            node.Statement is not SqlInsertStatement insert)
        {
            return false;
        }
        var execute = GetExecute(insert);
        if (execute is null || HasDirectLiteralSource(node, context))
        {
            return false;
        }

        return HasNativeSpExecuteSqlActual(execute)
            || TSqlRuntimeDynamicSqlNativeLowering.HasTemplate(execute, context)
            || HasStaticLiteralAssembly(execute, context)
            || HasRecoveredStaticStructure(execute, context);
    }

    private static bool HasNativeSpExecuteSqlActual(SqlExecute execute)
    {
        // Parameters are the SQL text, the parameter definition, then the values, so only
        // positions from index 2 on are values; e.g. EXEC sp_executesql @s, N'@p int', 5 has an
        // unnamed third argument and returns true.
        if (execute.ExecuteBody is TSqlExecuteSpExecSqlBody { Parameters.Count: > 2 } body)
        {
            return body.Parameters.Skip(2).OfType<TSqlExecuteProcedureArg>().Any(argument =>
                !argument.Name.HasValue || argument.Value is SqlNLiteralExpr);
        }
        return false;
    }

    private static bool HasDirectLiteralSource(TSqlsStat node, TSqlToSnowContext context)
    {
        // Looks for the untranslated counterpart of the statement and uses the live node when none
        // is found.
        var origin = OriginNodeLocator.FindOriginCounterpart(
            node,
            context.CurrentItem.SourceBuilder,
            context.CurrentFileLocator) as TSqlsStat ?? node;
        if (origin.Statement is SqlInsertStatement { } insert
            && GetExecute(insert) is { } execute
            && execute.ExecuteBody is TSqlExecuteStringBody { Argument: { } arguments }
            && arguments.First is TSqlExecuteProcedureArg { Value: ISqlLiteral })
        {
            return true;
        }
        return false;
    }

    public void BeforeChildren(TSqlsStat node, TSqlToSnowContext context) => Prepare(node, context);

    /// <summary>
    /// Runs in three stages; the first two can set the prepared lowering, and a result from them
    /// blocks the static stage below.
    /// </summary>
    public void AfterChildren(TSqlsStat node, TSqlToSnowContext context)
    {
        // Set by Prepare when the nvarchar split can only be known at run time; the flag is
        // cleared once read, and the statement is restored and tagged with an EWI instead of being
        // lowered.
        if (context.PendingDisclosedDynamicSqlInsert)
        {
            context.PendingDisclosedDynamicSqlInsert = false;
            if (node.Statement is SqlInsertStatement insert
                && GetExecute(insert) is { } execute)
            {
                context.PreparedNativeDynamicSqlInsert = Disclose(insert, execute, context);
                return;
            }
        }
        // When Prepare already produced a lowering, re-lower sp_executesql from the translated
        // children so that the INSERT prefix reflects translated names.
        if (context.PreparedNativeDynamicSqlInsert is not null
            && node.Statement is SqlInsertStatement statement
            && GetExecute(statement) is { } liveExecute
            && liveExecute.ExecuteBody is TSqlExecuteSpExecSqlBody { Parameters.Count: > 2 } body)
        {
            RelowerTranslatedPayload(statement, liveExecute, body, context);
        }

        // The static path is used only when Prepare flagged it and neither earlier stage produced
        // a lowering.
        if (!context.PendingStaticDynamicSqlInsert ||
            context.PreparedNativeDynamicSqlInsert is not null ||
            node.Statement is not SqlInsertStatement liveInsert ||
            GetExecute(liveInsert) is not { } liveDynamicSql)
        {
            return;
        }
        context.PendingStaticDynamicSqlInsert = false;

        // Propagate INSERT targets and payload literals through ordinary expression rendering,
        // then replace only the proven finite dynamic-SQL body.
        var rendered = CommonUtils.PrettyPrint(liveInsert, context.CurrentFileLocator, true);
        // Unlike ExecuteForms, this search skips the sp_executesql forms and also accepts EXECUTE
        // IMMEDIATE, which translation may already have produced.
        var executeIndex = rendered.IndexOf("EXECUTE (", StringComparison.OrdinalIgnoreCase);
        if (executeIndex < 0) executeIndex = rendered.IndexOf("EXEC(", StringComparison.OrdinalIgnoreCase);
        if (executeIndex < 0) executeIndex = rendered.IndexOf("EXEC (", StringComparison.OrdinalIgnoreCase);
        if (executeIndex < 0)
        {
            executeIndex = rendered.IndexOf(ExecuteImmediateForm, StringComparison.OrdinalIgnoreCase);
        }
        // A strict > 0 rejects an EXEC at position 0, because there is no INSERT prefix to keep;
        // sourceWasValidated is true because Prepare set the flag only after checking the payload
        // shape.
        if (executeIndex > 0 &&
            TryLowerRenderedStaticPayload(
                liveDynamicSql, rendered, executeIndex, context, out var lowering, sourceWasValidated: true))
        {
            context.PreparedNativeDynamicSqlInsert = lowering;
        }
    }

    public void EnterNode(TSqlsStat node, TSqlToSnowContext context) { }

    public void ExitNode(TSqlsStat node, TSqlToSnowContext context) { }

    public bool ReplaceNode(TSqlsStat node, TSqlToSnowContext context, out ITSqlsStatement[] result)
        => TryReplace(node, context, out result);

    private static void RelowerTranslatedPayload(
        SqlInsertStatement insert,
        SqlExecute execute,
        TSqlExecuteSpExecSqlBody body,
        TSqlToSnowContext context)
    {
        // Parameter 0 of sp_executesql is the SQL payload itself.
        if (body.Parameters[0] is not TSqlExecuteProcedureArg payload)
        {
            return;
        }
        var rendered = CommonUtils.PrettyPrint(insert, context.CurrentFileLocator, true);
        var executeIndex = FindExecuteIndex(rendered);
        // The prefix passed to the lowering is the rendered text before the EXEC keyword, for
        // example "INSERT INTO t ".
        if (executeIndex <= 0 ||
            !TSqlSpExecuteSqlNativeLowering.TryLowerInputBindings(
                execute, body, payload.Value, context, out var lowering, out var disclosure,
                rendered[..executeIndex]) ||
            lowering is null)
        {
            return;
        }
        // A runtime disclosure leaves the previously prepared lowering in place.
        if (disclosure == TSqlNvarcharSplitDisclosure.Runtime)
        {
            return;
        }
        // A split that is known from a static literal is kept but wrapped with a comment that
        // discloses it.
        if (disclosure == TSqlNvarcharSplitDisclosure.StaticLiteral)
        {
            lowering = TSqlUnrepresentableSplitComment.Disclose(lowering, context);
        }
        context.PreparedNativeDynamicSqlInsert = lowering;
    }

    /// <summary>
    /// Returns -1 when none of the forms occurs, which callers treat the same as 0 through their
    /// &gt; 0 checks.
    /// </summary>
    private static int FindExecuteIndex(string rendered)
    {
        foreach (var form in ExecuteForms)
        {
            int index = rendered.IndexOf(form, StringComparison.OrdinalIgnoreCase);
            if (index >= 0)
            {
                return index;
            }
        }
        return -1;
    }

    /// <summary>
    /// Runs before children translate, so every check here sees the source-shaped tree.
    /// </summary>
    private static void Prepare(TSqlsStat node, TSqlToSnowContext context)
    {
        if (!context.ShouldMigrateToSnowScript ||
            node.Statement is not SqlInsertStatement insert ||
            GetExecute(insert) is not { } execute)
        {
            return;
        }

        if (execute.ExecuteBody is TSqlExecuteSpExecSqlBody)
        {
            TSqlDecorations.MarkSpExecuteSqlNestedInInsertExec(execute, context.ItemInstance);
        }

        // Computed before translation changes the payload; AfterChildren reads it later.
        context.PendingStaticDynamicSqlInsert =
            HasStaticLiteralAssembly(execute, context)
            || HasRecoveredStaticStructure(execute, context);

        var rendered = CommonUtils.PrettyPrint(insert, context.CurrentFileLocator, true);
        var executeIndex = rendered.IndexOf("EXECUTE sp_executesql", StringComparison.OrdinalIgnoreCase);
        if (executeIndex < 0)
        {
            executeIndex = rendered.IndexOf("EXEC sp_executesql", StringComparison.OrdinalIgnoreCase);
        }
        if (executeIndex < 0)
        {
            executeIndex = rendered.IndexOf("EXECUTE (", StringComparison.OrdinalIgnoreCase);
        }
        if (executeIndex < 0)
        {
            executeIndex = rendered.IndexOf("EXEC(", StringComparison.OrdinalIgnoreCase);
        }
        if (executeIndex < 0)
        {
            executeIndex = rendered.IndexOf("EXEC (", StringComparison.OrdinalIgnoreCase);
        }
        // Runtime template lowering takes precedence; when it succeeds, none of the sp_executesql
        // paths below run.
        if (executeIndex > 0 && TSqlRuntimeDynamicSqlNativeLowering.TryLower(
            execute, context, out var nativeLowering, rendered[..executeIndex]))
        {
            context.PreparedNativeDynamicSqlInsert = nativeLowering;
            return;
        }
        if (execute.ExecuteBody is not TSqlExecuteSpExecSqlBody { Parameters.Count: > 2 } body)
        {
            return;
        }
        // A runtime-only split cannot be lowered now; AfterChildren handles it through Disclose.
        if (TSqlSpExecuteSqlNativeLowering.SplitDisclosureFor(execute, body, context)
            == TSqlNvarcharSplitDisclosure.Runtime)
        {
            context.PendingDisclosedDynamicSqlInsert = true;
            return;
        }
        if (executeIndex > 0 && body.Parameters[0] is TSqlExecuteProcedureArg payload)
        {
            // The binding lowering can report a runtime disclosure even when the earlier
            // SplitDisclosureFor check did not, so that case is deferred as well.
            var lowered = TSqlSpExecuteSqlNativeLowering.TryLowerInputBindings(
                execute, body, payload.Value, context, out var liveInsertLowering, out var liveDisclosure,
                rendered[..executeIndex]);
            if (liveDisclosure == TSqlNvarcharSplitDisclosure.Runtime)
            {
                context.PendingDisclosedDynamicSqlInsert = true;
                return;
            }
            if (lowered && liveInsertLowering is not null)
            {
                if (liveDisclosure == TSqlNvarcharSplitDisclosure.StaticLiteral)
                {
                    liveInsertLowering = TSqlUnrepresentableSplitComment.Disclose(
                        liveInsertLowering, context);
                }
                context.PreparedNativeDynamicSqlInsert = liveInsertLowering;
                return;
            }
        }

        // Last resort: a constant payload recovered from EXEC(string) becomes an immediate
        // EXECUTE.
        if (executeIndex > 0 && TryLowerRecoveredStaticPayload(
            execute, rendered[..executeIndex], context, out var lowering))
        {
            context.PreparedNativeDynamicSqlInsert = lowering;
        }
    }

    private static bool TryReplace(
        TSqlsStat node,
        TSqlToSnowContext context,
        out ITSqlsStatement[] result)
    {
        // Assigned first so the out value is an empty array on every false return.
        result = [];
        if (!context.ShouldMigrateToSnowScript ||
            context.PreparedNativeDynamicSqlInsert is not IScriptTopLevelElement prepared)
        {
            return false;
        }
        // All shared state is cleared before emitting, so a later INSERT cannot pick up this
        // statement's flags or result.
        context.PreparedNativeDynamicSqlInsert = null;
        context.PendingStaticDynamicSqlInsert = false;
        context.PendingDisclosedDynamicSqlInsert = false;
        // Only a restored or disclosed INSERT still holds its EXEC; lowered results are a bare
        // SqlExecute and skip the EWI cleanup.
        if (prepared is SqlInsertStatement prepairedInsert
            && GetExecute(prepairedInsert) is { } prepairedExecute)
        {
            bool foundDynamicSqlEwi = false;
            // Restoring and disclosing can attach the dynamic-SQL marker more than once; every
            // later duplicate is removed while other issue types are kept.
            prepairedExecute.GetDecorationEwis(context.ItemInstance)?.RemoveAll(ewi =>
            {
                // Keep only the first dynamic-SQL marker.
                if (ewi.IssueName != IssueName.TSQLDynamicSQLWillNotBeExecuted)
                {
                    return false;
                }
                if (!foundDynamicSqlEwi)
                {
                    foundDynamicSqlEwi = true;
                    return false;
                }
                return true;
            });
        }
        // The prepared element becomes the only replacement statement, with the default
        // termination.
        result = [TSqls.Stat(prepared, TSqls.StatementTermination(default(StatementTerminationEnum)))];
        return true;
    }

    /// <summary>
    /// Walks INSERT → body → INTO body → INSERT-EXEC source and returns null for any other shape.
    /// </summary>
    private static SqlExecute? GetExecute(IScriptTopLevelElement statement)
        => statement is SqlInsertStatement
        {
            Body: TSqlInsertBodyStatement
            {
                IntoBody: TSqlInsertIntoBodyStatement
                {
                    InsertBody: { Value: TSqlInsertIntoExecute { Execute: var execute } },
                },
            },
        } ? execute : null;

    private static SqlInsertStatement Disclose(
        SqlInsertStatement insert,
        SqlExecute execute,
        TSqlToSnowContext context)
    {
        // The restored source INSERT is preferred, and the EWI goes on its EXEC; otherwise the
        // live EXEC is tagged and the translated INSERT is returned unchanged.
        if (TSqlSpExecuteSqlSourceRestorer.TryRestoreInsertStatementArgument(
            insert, context, out var restored, out var sourceExecute)
            && sourceExecute is not null)
        {
            context.EwiProcessor.AddEwiDecoration(sourceExecute, context, IssueName.TSQLDynamicSQLWillNotBeExecuted);
            return restored;
        }
        context.EwiProcessor.AddEwiDecoration(execute, context, IssueName.TSQLDynamicSQLWillNotBeExecuted);
        return insert;
    }

    private static bool HasRecoveredStaticStructure(SqlExecute execute, TSqlToSnowContext context)
    {
        // Requires EXEC(string) whose resolved body is not a plain name (such as a variable) and
        // whose text was recovered.
        if (execute.ExecuteBody is not TSqlExecuteStringBody
            || GetResolvedDynamicSqlBody(execute) is not { } body
            || body is ISqlName
            || body.DynamicSqlTextNotRecovered(context.ItemInstance))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Lowers a constant payload into a direct immediate EXECUTE carrying N'…'.
    /// </summary>
    public static bool TryLowerRecoveredStaticPayload(
        SqlExecute execute,
        string statementPrefix,
        TSqlToSnowContext context,
        out SqlExecute lowering)
    {
        // The out value falls back to the unchanged execute on every false return.
        lowering = execute;
        if (GetResolvedDynamicSqlBody(execute) is not { } body ||
            !TryReadLiteralPayload(body, context, out var sql))
        {
            return false;
        }
        // Unrecovered text is still accepted when the original payload was a pure literal
        // concatenation.
        if (body.DynamicSqlTextNotRecovered(context.ItemInstance) &&
            !HasStaticLiteralAssembly(execute, context))
        {
            return false;
        }
        // E.g. prefix "INSERT INTO t " with payload text SELECT 1; gives INSERT INTO t SELECT 1,
        // after which single quotes are doubled so the text nests inside the N string.
        sql = statementPrefix.Trim() + " " + LiteralEmitterUtils.RemoveQuotes(sql).Trim().TrimEnd(';');
        var immediateBody = Sql.ExecuteBodyExpr(
            Sql.LiteralExpr(Sql.NlString(sql.Replace("'", "''"))));
        lowering = execute.Copy(Sql.ExecuteImmediate(), immediateBody, context);
        // The copy now carries translated text, so its not-translated warnings no longer apply.
        lowering.GetDecorationEwis(context.ItemInstance)?.RemoveAll(ewi => ewi.IssueName == IssueName.DynamicSqlNotTranslated);
        return true;
    }

    /// <summary>True only when the live payload preserves the original's literal assembly.</summary>
    public static bool HasStaticLiteralAssembly(SqlExecute execute, TSqlToSnowContext context)
    {
        // Falls back from the decorated original, to the origin counterpart, to the execute
        // itself.
        var originalExecute = TSqlDecorations.GetOriginalDynamicSqlExecute(execute, context.ItemInstance);
        originalExecute ??= OriginNodeLocator.FindOriginCounterpart(execute, context) as SqlExecute;
        originalExecute ??= execute;
        // Requires a + expression, so a lone literal returns false; N'SELECT ' + N'1' passes, but
        // N'SELECT ' + @x fails because a leaf is not a literal.
        return originalExecute.ExecuteBody is TSqlExecuteStringBody
            {
                Argument.First: TSqlExecuteProcedureArg { Value: SqlPlus assembly },
            } && IsStaticLiteralAssembly(assembly);
    }

    /// <summary>
    /// Recurses through both sides of every +, so each leaf must be a literal.
    /// </summary>
    private static bool IsStaticLiteralAssembly(SqlExpr expression)
        => expression is ISqlLiteral ||
           (expression is SqlPlus { Left: var left, Right: var right } &&
            IsStaticLiteralAssembly(left) && IsStaticLiteralAssembly(right));

    /// <summary>
    /// Lowers a rendered INSERT whose EXECUTE carries a static literal payload
    /// into an immediate EXECUTE of the whole statement.
    /// </summary>
    public static bool TryLowerRenderedStaticPayload(
        SqlExecute execute,
        string renderedInsert,
        int executeIndex,
        TSqlToSnowContext context,
        out SqlExecute lowering,
        bool sourceWasValidated = false)
    {
        lowering = execute;
        if (!sourceWasValidated && !HasStaticLiteralAssembly(execute, context))
        {
            return false;
        }
        string bodyText;
        // When translation already rendered EXECUTE IMMEDIATE, the body is everything after it,
        // with trailing semicolons removed.
        if (renderedInsert.AsSpan(executeIndex)
            .StartsWith(ExecuteImmediateForm, StringComparison.OrdinalIgnoreCase))
        {
            bodyText = renderedInsert[(executeIndex + ExecuteImmediateForm.Length)..]
                .Trim()
                .TrimEnd(';')
                .Trim();
        }
        else
        {
            // The body lies between the first '(' after the keyword and the last ')' in the text;
            // e.g. "INSERT INTO t EXEC (N'SELECT 1')" gives N'SELECT 1'.
            var open = renderedInsert.IndexOf('(', executeIndex);
            var close = renderedInsert.LastIndexOf(')');
            if (open < 0 || close <= open)
            {
                return false;
            }
            bodyText = renderedInsert[(open + 1)..close].Trim();
        }

        // Three characters is the shortest N-prefixed quoted text, N''.
        if (bodyText.Length >= 3)
        {
            // Strip the rendered N prefix so the immediate EXECUTE carries a plain quoted text.
            var first = bodyText[0];
            if (first is 'N' or 'n' && bodyText[1] == '\'' && bodyText[^1] == '\'')
            {
                bodyText = bodyText[1..];
            }
        }

        // Anything that is not a single quoted string after the prefix strip, such as a variable,
        // is rejected.
        if (bodyText.Length < 2 || bodyText[0] != '\'' || bodyText[^1] != '\'')
        {
            return false;
        }

        var sql = renderedInsert[..executeIndex].Trim()
                  + " " + LiteralEmitterUtils.RemoveQuotes(bodyText).Trim().TrimEnd(';');
        var immediateBody = Sql.ExecuteBodyExpr(
            Sql.LiteralExpr(Sql.NlString(sql.Replace("'", "''"))));
        lowering = execute.Copy(Sql.ExecuteImmediate(), immediateBody, context);
        lowering.GetDecorationEwis(context.ItemInstance)?.RemoveAll(ewi => ewi.IssueName == IssueName.DynamicSqlNotTranslated);
        return true;
    }

    private static bool TryReadLiteralPayload(
        SqlExpr expression,
        TSqlToSnowContext context,
        out string sql)
    {
        // A literal yields its raw text directly; any other expression is pretty-printed and
        // accepted only when it begins and ends with a quote.
        if (expression is ISqlLiteral literal)
        {
            sql = literal.GetLiteral(LiteralFormat.Raw);
            return true;
        }
        sql = CommonUtils.PrettyPrint(expression, context.CurrentFileLocator, true).Trim();
        return sql.Length >= 2 && sql[0] == '\'' && sql[^1] == '\'';
    }

    /// <summary>
    /// Resolves the dynamic SQL of an EXECUTE, either through its dynamic SQL expression
    /// or through its first string argument.
    /// </summary>
    public static SqlExpr? GetResolvedDynamicSqlBody(SqlExecute execute)
        => execute is ISqlDynamicSqlExecution dynamic
           && dynamic.GetDynamicSqlExpression()?.ToBodyExpr() is { } statementBody
            ? statementBody
            : execute.ExecuteBody is TSqlExecuteStringBody
            {
                Argument.First: TSqlExecuteProcedureArg { Value: { } body },
            }
                ? body
                : null;

    /// <summary>
    /// Public parameterless constructor through which the exported handler is created during MEF
    /// composition.
    /// </summary>
    public TSqlDynamicSqlInsertExecuteHandler() { }
}
