/*
 * Translates an SSIS Execute SQL task into the Snowflake statements of an orchestration task.
 * CreateTaskSqlStatement picks a single path in fixed order: full-replace suppression plans, a SQL
 * source variable with a constant value, a converted dynamic SQL expression, a failed dynamic
 * conversion, or the task's static command. The static path runs the command through the SQL
 * processor, binds parameter markers and @names to variable expressions, renames the RAISERROR
 * helper, splits the result into statements and applies result bindings. The variable and dynamic
 * paths build EXECUTE IMMEDIATE with USING arguments. Issues go onto the first statement, and
 * assessment details go to the context's builder, which is shared with other tasks just as the
 * dynamic_sql declaration flag is.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.Tools.PrettyPrinter;
using Miberia.Common.Text;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis.FullReplace;
using SnowFlake.Common.Script.Ast;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators.SSIS.SsisExecuteTask;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Miberia.SnowFlake.Sql.Ast;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis.Enums;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators.SSIS;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using System.IO;
using System.Linq;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators.SSIS;

/// <summary>
/// Exported under the "SsisToDbt" contract. The generic base ties this translator to
/// SsisExecuteSqlTask and supplies AddTaskIssue, GetExpressionForVariableReference and the event
/// handler helpers used below.
/// </summary>
[Export("SsisToDbt", typeof(IOrchestratorTaskTranslator))]
public class SsisExecuteSqlTaskTranslator : SsisExecutableToSfTaskTranslator<SsisExecuteSqlTask, IOrchestratorTaskTranslationContext>
{
    /// <summary>
    /// CreateDynamicSqlStatement declares this local once per context and reassigns it after that.
    /// The EXECUTE body there spells ":dynamic_sql" out separately, so a rename must change both
    /// places together.
    /// </summary>
    private const string DynamicSqlVariableName = "dynamic_sql";

    /// <summary>
    /// Supplies both the full transformation pipeline used on static SQL and the semantics-free
    /// parse used to locate parameter markers in the untransformed command.
    /// </summary>
    private readonly IEtlSqlProcessor sqlProcessor;
    /// <summary>
    /// Turns INSERT...OUTPUT into an INSERT plus a single-row SELECT. Both
    /// TryRewriteInsertOutputBatch and CreateSingleRowResultBinding consult it.
    /// </summary>
    private readonly IInsertOutputToSelectConverter insertOutputConverter;
    /// <summary>
    /// Written to only in the catch block of CreateTaskSqlStatement.
    /// </summary>
    private readonly ILogger logger;

    /// <summary>
    /// Composed by MEF. The two imports tagged "SsisToDbt" pick the SSIS-to-dbt emitter and
    /// embedded-task converter, and five of the dependencies are forwarded unchanged to the base
    /// class.
    /// </summary>
    [ImportingConstructor]
    public SsisExecuteSqlTaskTranslator(
        IEtlSqlProcessor sqlProcessor,
        IIssueCommentGenerator issueCommentGenerator,
        [Import("SsisToDbt")] ISfCreateTaskEmitter createTaskEmitter,
        ITaskVariableWrapperService variableWrapperService,
        [Import("SsisToDbt")] IEmbeddedOrchestrationTasksConverter embeddedTasksConverter,
        ISfCreateProcedureEmitter createProcedureEmitter,
        IInsertOutputToSelectConverter insertOutputConverter,
        ILogger logger) : base(issueCommentGenerator, createTaskEmitter, variableWrapperService, embeddedTasksConverter, createProcedureEmitter)
    {
        this.sqlProcessor = sqlProcessor;
        this.insertOutputConverter = insertOutputConverter;
        this.logger = logger;
    }

    /// <summary>
    /// Always returns at least the statements of one path. A thrown exception is turned into a
    /// single commented fallback statement, so callers never see the exception itself.
    /// </summary>
    protected override IReadOnlyCollection<ISqlStatement> CreateTaskSqlStatement(
        SsisExecuteSqlTask task,
        IOrchestratorTaskTranslationContext context)
    {
        IEnumerable<ISqlStatement> statements;
        try
        {
            // Both reports run before any translation, so the result-set type and
            // property-expression details reach the assessment even when the translation then
            // throws.
            ReportPropertyExpressions(task, context);
            ReportResultSetType(task, context);

            // Statements suppressed by the full-replace index take precedence over every other path.
            IEnumerable<ISqlStatement>? suppressedStatements = null;
            // Suppression applies only when the orchestration context is the SSIS kind and carries
            // a full-replace index. Any other context goes straight to the source-based branches.
            if (context.OrchestrationContext is ISsisOrchestrationConversionContext ssisContext &&
                ssisContext.FullReplaceIndex is { } fullReplaceIndex)
            {
                // Plans are looked up by the task's FullName. An empty or null list leaves
                // suppressedStatements null, and the normal branches run.
                var plans = fullReplaceIndex.PromotedSuppressions(task.FullName);
                if (plans is { Count: > 0 })
                {
                    suppressedStatements = CreateSuppressedStatements(task, context, plans);
                    // This call follows CreateSuppressedStatements, so if building the statements
                    // throws, the suppression is never marked consumed and the catch fallback is
                    // emitted instead.
                    fullReplaceIndex.MarkSuppressionConsumed(task.FullName);
                }
            }

            // The branch order is the precedence. A constant-valued source variable is tested
            // before DynamicSqlConversion, so such a task never reaches the dynamic paths even
            // when a conversion result exists.
            if (suppressedStatements is not null)
            {
                statements = suppressedStatements;
            }
            else if (task.SqlSourceVariable is { ReferencedVariable.HasExpression: false })
            {
                // Static variable case: SqlStatementSource = @constant (no expression on the variable)
                statements = CreateStaticSqlVariableStatement(task, context);
            }
            else if (task.DynamicSqlConversion?.IsSuccess == true)
            {
                // Dynamic SQL case - SqlSourceType == Variable with convertible expression
                ReportDynamicSqlIssues(task, context);
                // ReportDynamicSqlIssues runs first, so the conversion's issues are registered
                // even if building the EXECUTE IMMEDIATE then throws.
                statements = CreateDynamicSqlStatement(task, context);
            }
            else if (task.DynamicSqlConversion is { IsSuccess: false })
            {
                // Dynamic SQL conversion failed - fallback to comment
                var statement = CreateFallbackStatementForDynamicSql(task, context);
                // The failed-conversion path yields exactly one statement, holding the original
                // SQL as comments.
                statements = [statement];
            }
            else
            {
                // Static SQL case
                statements = CreateStaticSqlStatement(task, context);
            }
        }
        catch (System.Exception exception)
        {
            // Any unexpected failure produces a fallback statement instead of throwing
            var sqlPreview = string.IsNullOrEmpty(task.SqlCommand)
                ? "(empty)"
                : task.SqlCommand.Substring(0, System.Math.Min(100, task.SqlCommand.Length));
            
            // Only the first 100 characters of the command are logged. For a 250-character command
            // that is characters 0 to 99, and an empty or null command logs "(empty)".
            logger.LogError(exception, "Exception while translating Execute SQL Task: {TaskName}. SQL: {SqlCommand}", 
                task.FullName, sqlPreview);
            
            // The fallback statement carries the exception message and the original SQL lines, so
            // the task still produces output.
            var statement = CreateFallbackStatement(task, context, exception);
            statements = [statement];
        }
        // Event handler tasks are processed once, after every translation path.
        ProcessEventHandlerTasks(task.EventHandlerTasks, context, task);
        // The list is materialized so the first statement can be replaced in place. This also
        // forces any lazily built sequence to run here, outside the try block.
        var statementList = statements.ToList();
        // The extraction-failure issue is attached once, to the first statement, and only when
        // there is a statement to carry it.
        if (task.VariableReferenceExtractionFailed && statementList.Count > 0)
        {
            statementList[0] = AddTaskIssueToStatement(statementList[0], IssueName.VariableReferenceExtractionFailed, task, context);
        }
        // Read-only view over the final list, including any issue added just above.
        return statementList.AsReadOnly();
    }

    /// <summary>
    /// Only the first plan's BatchStatements is read as the batch, and every plan's StatementIndex
    /// is removed from it. For a three-statement batch with plans at indices 0 and 2, only
    /// statement 1 is promoted and translated. Each plan then adds its own issue.
    /// </summary>
    private List<ISqlStatement> CreateSuppressedStatements(
        SsisExecuteSqlTask task,
        IOrchestratorTaskTranslationContext context,
        IReadOnlyList<SsisEmptyingStatementSuppressionPlan> plans)
    {
        // Remove every establishing statement identified by the suppression plans.
        var establishingIndices = plans.Select(plan => plan.StatementIndex).ToHashSet();
        // Holds the raw SQL text of the statements that survive suppression, in batch order.
        var promotedStatements = new List<string>();
        // When the first plan has no batch statements, nothing is promoted and the null-statement
        // branch below is taken.
        if (plans[0].BatchStatements is { } payloadStatements)
        {
            // Indices are positions in the batch list, so a plan index outside 0..Count-1 simply
            // removes nothing.
            for (var i = 0; i < payloadStatements.Count; i++)
            {
                if (!establishingIndices.Contains(i))
                {
                    promotedStatements.Add(payloadStatements[i]);
                }
            }
        }

        // Never empty after the if/else below, which the issue loop relies on because it indexes
        // result[0].
        var result = new List<ISqlStatement>();
        // If suppression removed every statement, a null statement is still emitted so the
        // suppression issues have somewhere to live.
        if (promotedStatements.Count == 0)
        {
            // Nothing is left to run: a null statement carries the issues.
            result.Add(Sf.Stat(Sql.NullStatement(), semicolon: true));
        }
        else
        {
            // The survivors are joined with newlines and sent through the full static path via
            // queryOverride. They therefore get parameter binding, the RAISERROR rename and result
            // bindings just like the task's own command.
            result.AddRange(CreateStaticSqlStatement(task, context, string.Join(Environment.NewLine, promotedStatements)));
        }

        // One EmptyingControlTableSuppressed issue is added to the first statement for each plan.
        // Two plans naming the same table therefore produce two issues.
        foreach (var plan in plans)
        {
            // Each issue carries the plan's operation name, table name and side-effect warning as
            // its parameters.
            result[0] = AddTaskIssue(
                result[0],
                IssueName.EmptyingControlTableSuppressed,
                task,
                context,
                plan.OperationDisplayName,
                plan.TableDisplayName,
                plan.SideEffectWarning);
        }

        return result;
    }

    /// <summary>
    /// Handles SqlSourceType == Variable where the variable has a static constant value (no expression).
    /// Executes the variable's value through EXECUTE IMMEDIATE.
    /// </summary>
    private IEnumerable<ISqlStatement> CreateStaticSqlVariableStatement(SsisExecuteSqlTask task, IOrchestratorTaskTranslationContext context)
    {
        // The null-forgiving operator relies on the caller's pattern match, which already proved
        // SqlSourceVariable non-null and its variable free of an expression.
        var variableReference = task.SqlSourceVariable!.ReferencedVariable.ConstantReference;
        // The variable's constant reference becomes the expression whose value is the SQL text to
        // execute.
        var sqlSourceExpr = GetExpressionForVariableReference(variableReference, task, context);
        // ToList runs the lazy iterator now, so its exceptions surface inside the caller's try
        // block.
        return CreateExecuteImmediateStatement(task, context, sqlSourceExpr).ToList();
    }

    /// <summary>
    /// queryOverride is set only by the suppression path. Otherwise the sanitized command is the
    /// input.
    /// </summary>
    private IEnumerable<ISqlStatement> CreateStaticSqlStatement(SsisExecuteSqlTask task, IOrchestratorTaskTranslationContext context, string? queryOverride = null)
    {
        // The same text is later reparsed to find marker positions, so the override and the
        // transformation must use an identical string.
        var sqlCommandToUse = queryOverride ?? task.SqlCommandSanitized;
        
        // Run the SQL transformation pipeline on the command.
        var lineageId = context.GetLineageIdForTask(task);
        // Returns the transformed AST builder together with the (issue, parameters) pairs raised
        // during transformation. The task's lineage id is passed to the processor with the
        // command.
        var (transformedSource, transformationErrors) = sqlProcessor.TransformSqlQuery(sqlCommandToUse, context.FileName, task.DatabaseName, lineageId);
        var parameterBindings = task.ParameterBindings;
        // Bind the parameters first, then unqualify the RAISERROR helper.
        var (bindingsReplaced, hasUnboundPositionalMarker) = ReplaceParameterBindings(transformedSource, parameterBindings, sqlCommandToUse, task, context);
        // The helper rename runs on the root after binding. Binding replaces the root, so
        // reversing the order would lose nothing but would rename in a tree that is then
        // overwritten.
        bindingsReplaced.Root = UnqualifyRaiserrorHelper(bindingsReplaced.Root);
        transformedSource = bindingsReplaced;
        
       // Materialized because the unbound-marker issue below replaces the first element.
       var statements = ExtractAllStatements(transformedSource, task, context).ToList();
        // The ParameterBindingNotSupported issue goes on the first statement only, even when the
        // unbound marker sits in a later one.
        if (hasUnboundPositionalMarker && statements.Count > 0)
        {
            statements[0] = AddTaskIssueToStatement(statements[0], IssueName.ParameterBindingNotSupported, task, context);
        }
        // Every transformation issue except EwiTransactSqlStatementNotSupported is registered at
        // once. That one is withheld until the batch result-set check below.
        var transformEWIs = transformationErrors.Where(ewi => ewi.Item1 != IssueName.EwiTransactSqlStatementNotSupported);
        foreach (var (issueName, parameters) in transformEWIs)
        {
            context.OrchestratorAssessmentBuilder.RegisterEwi(task.FullName, issueName, parameters);
        }

        // When the task has result bindings, the binding path runs; otherwise only the
        // unsupported-property-expression check is applied.
        var transformedStatements = task.ResultBindings.Count > 0
            ? CreateStatementWithResultBindings(statements, task, context)
            : ReportUnsupportedPropertyExpressionsOnList(task, context, statements);
        // The withheld not-supported issues are registered only when some final statement
        // references the batch result set.
        if (transformedStatements.Any(SingleRowResultBindingProcessor.ReferencesBatchResultSet))
        {
            foreach (var (issueName, parameters) in transformationErrors.Where(ewi => ewi.Item1 == IssueName.EwiTransactSqlStatementNotSupported))
            {
                context.OrchestratorAssessmentBuilder.RegisterEwi(task.FullName, issueName, parameters);
            }
        }
        // This sequence may already have been wrapped with an EwiSsisExpressionNotSupported issue.
        return transformedStatements;
    }

    /// <summary>
    /// Tries, in order: the INSERT...OUTPUT rewrite, per-ResultSetType handling of a single
    /// statement, single-row binding on the last of several statements, and finally one compound
    /// statement carrying ResultBindingNotSupported.
    /// </summary>
    private IEnumerable<ISqlStatement> CreateStatementWithResultBindings(
        IEnumerable<ISqlStatement> extractedStatements,
        SsisExecuteSqlTask task,
        IOrchestratorTaskTranslationContext context)
    {
        // Materialized because TryRewriteInsertOutputBatch needs list indexing and splicing.
        var statementList = extractedStatements.ToList();
        // INSERT-with-OUTPUT (Snowflake has no `INSERT...OUTPUT`): rewrite onto
        // INSERT + single-row SELECT of the output columns, which the SingleRow
        // binding path below then assigns to the bound variables.
        if (TryRewriteInsertOutputBatch(statementList, task, out var rewrittenStatements))
        {
            return ReportUnsupportedPropertyExpressionsOnList(task, context, rewrittenStatements);
        }

        // Only a one-statement batch is handled per result-set type. Rowset, None and Xml with two
        // or more statements fall through to the compound fallback.
        if (statementList.Count == 1)
        {
            // Kept as is so the Rowset, None and Xml arms can annotate the statement directly.
            var originalQueryStatement = statementList[0];
            // For Rowset, the query is materialized into a results table named from "SC_RS_" plus
            // the task name. A task named Load yields SanitizeName("SC_RS_Load"). The None and Xml
            // arms keep the query and only attach an issue.
            var statementWithoutResultBindings = task.ResultSetType switch
            {
                SsisResultSetType.SingleRow => CreateSingleRowResultBinding(originalQueryStatement, task, context),
                SsisResultSetType.Rowset => [SingleRowResultBindingProcessor.CreateResultsTableStatement(SsisNameUtilities.SanitizeName("SC_RS_" + task.Name), originalQueryStatement, (statement, issue) =>
                AddTaskIssueToStatement(statement, issue, task, context))],
                SsisResultSetType.None => [AddTaskIssueToStatement(originalQueryStatement, IssueName.ResultBindingNotSupported, task, context)],
                SsisResultSetType.Xml => [AddTaskIssueToStatement(originalQueryStatement, IssueName.XmlConversionToStringNoSupported, task, context)],
                // No SsisResultSetType handles the ResultSetType being unrecognized, so it is not possible to test.
                _ => [originalQueryStatement]
            };
            // Every single-statement outcome still gets the property-expression check.
            return ReportUnsupportedPropertyExpressionsOnList(task, context, statementWithoutResultBindings.ToList());
        }

        // SingleRow tasks with multiple statements: try to bind on the LAST statement.
        // SQL Server semantics: SSIS captures the last resultset packet and discards earlier ones.
        // Other result set types (Rowset/None/Xml) still don't support multi-statement.
        if (task.ResultSetType == SsisResultSetType.SingleRow)
        {
            // A null result means the last statement could not be bound, and the compound fallback
            // below applies.
            var boundMultiStatement = SingleRowResultBindingProcessor.TryBindStatementList(statementList, task.ResultBindings);
            if (boundMultiStatement is not null)
            {
                // The bound list also goes through the property-expression check.
                return ReportUnsupportedPropertyExpressionsOnList(task, context, boundMultiStatement);
            }
        }

        // Fallback: 2+ statements that couldn't be single-row bound — add issue.
        var compoundStatement = Sf.Stat(Sql.CompoundStat(statementList), semicolon: true);
        // All statements are wrapped in one compound, so a single ResultBindingNotSupported issue
        // covers the whole batch.
        return [AddTaskIssue(compoundStatement, IssueName.ResultBindingNotSupported, task, context)];
    }

    /// <summary>
    /// Precondition: the statement must be a SqlCompound at run time, otherwise the cast throws.
    /// The issue itself is added by the base class's AddTaskIssue.
    /// </summary>
    private ISqlStatement AddTaskIssueToStatement(ISqlStatement statement, IssueName issue, SsisExecuteSqlTask task, IOrchestratorTaskTranslationContext context)
    {
        // The cast back to ISqlStatement assumes AddTaskIssue returns the same kind of node it
        // received.
        return (ISqlStatement)AddTaskIssue((SqlCompound)statement, issue, task, context);
    }

    /// <summary>
    /// Each issue collected by the dynamic SQL conversion is registered under the task's FullName.
    /// A null conversion registers nothing.
    /// </summary>
    private static void ReportDynamicSqlIssues(SsisExecuteSqlTask task, IOrchestratorTaskTranslationContext context)
    {
        if (task.DynamicSqlConversion == null)
        {
            return;
        }

        foreach (var issue in task.DynamicSqlConversion.Issues)
        {
            context.OrchestratorAssessmentBuilder.RegisterEwi(task.FullName, issue);
        }
    }

    /// <summary>
    /// The result is an empty query carrying VariableDynamicSQLNotManualNeeds, with each nonblank
    /// line of the original command attached before it as a "-- " comment.
    /// </summary>
    private ISqlStatement CreateFallbackStatementForDynamicSql(SsisExecuteSqlTask task, IOrchestratorTaskTranslationContext context)
    {
        // When dynamic SQL conversion fails, create a statement with issue marker
        // The actual SQL cannot be automatically converted and requires manual review
       SfEmptyQuery fallbackStatement = Sf.EmptyQuery();
        // The issue is attached before the SQL lines are added as comments.
        var commentedStatement = AddTaskIssue(fallbackStatement, IssueName.VariableDynamicSQLNotManualNeeds, task, context);
        
        // Splitting on both CR and LF with RemoveEmptyEntries means CRLF endings do not produce
        // empty lines. Lines made only of whitespace are dropped by the check below.
        var sqlLines = task.SqlCommand.Split(['\r', '\n'], StringSplitOptions.RemoveEmptyEntries);
        
        SfEmptyQuery result = commentedStatement;
        foreach (var line in sqlLines)
        {
            if (!string.IsNullOrWhiteSpace(line))
            {
                // Each line is trimmed, so the original indentation is not kept in the comments.
                result = result.AddCommentInPosition(CommentPos.Before, $"-- {line.Trim()}", Sql, null);
            }
        }
        
        // Wrapped as a statement with a terminating semicolon, like every other path's output.
        return Sf.Stat(result, semicolon: true);
    }

    /// <summary>
    /// The entry is recorded under the task's short Name rather than FullName, with the key
    /// "resultSetType". It is skipped for None.
    /// </summary>
    private static void ReportResultSetType(SsisExecuteSqlTask task, IOrchestratorTaskTranslationContext context)
    {
        // Report the SSIS ResultSet type ONLY when it is NOT None.
        if (task.ResultSetType == SsisResultSetType.None)
            return;

        // The enum name is stored as text, for example "SingleRow".
        context.OrchestratorAssessmentBuilder.RegisterAdditionalInfo(task.Name, "resultSetType", task.ResultSetType.ToString());
    }

    /// <summary>
    /// Records the names of every property overridden by an SSIS expression, under the key
    /// "overriddenByExpr". Nothing is recorded when there are none.
    /// </summary>
    private static void ReportPropertyExpressions(
        SsisExecuteSqlTask task,
        IOrchestratorTaskTranslationContext context)
    {
        // Nothing is recorded when the task has no property expressions.
        if (task.PropertyExpressions.Count == 0) return;
        context.OrchestratorAssessmentBuilder.RegisterAdditionalInfo(
            task.Name, "overriddenByExpr",
            task.PropertyExpressions.Keys.ToList());
    }

    /// <summary>
    /// Extends the base registration so each event handler task is also listed in the assessment
    /// before translation begins.
    /// </summary>
    protected override void RegisterInitialAssessmentDetails(
        SsisExecuteSqlTask task,
        IOrchestratorTaskTranslationContext context)
    {
        base.RegisterInitialAssessmentDetails(task, context);
        // Register the event handler tasks in the assessment.
        RegisterEventHandlersInAssessment(task.EventHandlerTasks, context, task);
    }

    /// <summary>
    /// Order: no bindings returns the statement unchanged; then the INSERT...OUTPUT converter is
    /// tried on the raw SqlCommand. Otherwise the SfStat wrapper is peeled off; non-queries go to
    /// the issue-handling processor; queries are bound by name or by index.
    /// </summary>
    private IEnumerable<ISqlStatement> CreateSingleRowResultBinding(ISqlStatement originalQueryStatement, SsisExecuteSqlTask task, IOrchestratorTaskTranslationContext context) {
        var resultBindings = task.ResultBindings;
        if (resultBindings.Count == 0)
        {
            return [originalQueryStatement];
        }

        // Only the raw SqlCommand is offered here. TryRewriteInsertOutputBatch also tries the
        // sanitized text.
        if (insertOutputConverter.TryConvert(task.SqlCommand, originalQueryStatement, resultBindings, task.ParameterBindings, out var converted))
        {
            return converted;
        }

        // Unwrap the statement wrapper so that binding extraction can reach the actual query.
        var queryStatement = originalQueryStatement;
        // The wrapper is removed so the processor sees the query node itself rather than the
        // statement shell.
        if (queryStatement is SfStat sfStat)
        {
            queryStatement = sfStat.Stat;
        }

        // Non-query statements are handed to the processor with a callback that attaches issues,
        // then rewrapped with a semicolon.
        if (queryStatement is not ISqlQuery queryWithBinding)
        {
            queryStatement = (ISqlStatement)SingleRowResultBindingProcessor.ProcessResultBindingsWithIssueHandling(queryStatement, resultBindings, task, (compound, issueName, t) =>
                AddTaskIssue(compound, issueName, t, context));
            return [Sf.Stat(queryStatement, semicolon: true)];
        }

        // A single index-based binding sends the whole binding list, name-based entries included,
        // down the index path. nameOnlyBindings is used only when no binding is index-based.
        var hasIndexBasedBinding = resultBindings.Any(binding => SingleRowResultBindingProcessor.IsIndexBasedBinding(binding.ResultName));
        var nameOnlyBindings = resultBindings
            .Where(binding => !SingleRowResultBindingProcessor.IsIndexBasedBinding(binding.ResultName))
            .ToList();

        if (!hasIndexBasedBinding)
        {
            // Here every binding is name-based, so the filtered list equals the full list.
            var convertedStatement = SingleRowResultBindingProcessor.CreateSingleRowWithNameOnlyBindings(queryWithBinding, nameOnlyBindings);
            return [convertedStatement];
        }

        // The index path may produce several statements and receives the context, so it can
        // resolve variables itself.
        return SingleRowResultBindingProcessor.CreateSingleRowWithIndexBindings(queryWithBinding, resultBindings, context).ToList();
    }

    /// <summary>
    /// Handles three root shapes: a single statement, a script unit with SQL statements, or
    /// anything else. Anything else is printed whole into one comment on an empty query. Each
    /// statement is rewrapped, keeping its commented-out state.
    /// </summary>
    private IEnumerable<ISqlStatement> ExtractAllStatements(
        AstSourceBuilder transformedSource,
        SsisExecuteSqlTask task,
        IOrchestratorTaskTranslationContext context)
    {
        var root = transformedSource.Root;
        // A single-statement root yields exactly one result.
        if (root is ISqlStatement directStatement)
        {
            // The commented-out state is read from the builder's decorations.
            yield return RewrapPreservingCommentOut(directStatement, transformedSource, IsCommentedOut(transformedSource, directStatement));

            yield break;
        }

        // A script unit whose statements yield no SQL, for example only empty queries, falls
        // through to the printed fallback below.
        if (root is IScriptUnit scriptUnit)
        {
            var scriptStatements = scriptUnit.GetStatements();
            var extractedStatements = ExtractSqlStatementsFromScriptStats(scriptStatements, transformedSource);
            
            if (extractedStatements.Count > 0)
            {
                foreach (var (statement, commentedOut) in extractedStatements)
                {
                    yield return RewrapPreservingCommentOut(statement, transformedSource, commentedOut);
                }

                yield break;
            }
        }

        // The whole transformed source is printed and trimmed into a single "-- Transformed SQL:"
        // comment, so nothing in it is executed.
        var fallbackSql = GetTransformedSqlAsString(transformedSource);
        var commentedStatement = Sf.EmptyQuery()
            .AddCommentInPosition(CommentPos.Before, $"-- Transformed SQL: {fallbackSql}", Sql, null);
        yield return commentedStatement;
    }

    /// <summary>
    /// Results list all terminated statements first, then unterminated ones, whatever their
    /// original interleaving. Empty queries are skipped in both passes.
    /// </summary>
    private List<(ICompound Statement, bool CommentedOut)> ExtractSqlStatementsFromScriptStats(
        IEnumerable<IScriptStat> scriptStatements,
        IDecorable decorable)
    {
        // Each entry pairs the node to print or wrap with whether it is commented out.
        var sqlStatements = new List<(ICompound Statement, bool CommentedOut)>();

        // First pass: collect statements with explicit termination and check if they have an associated node
        var statementsWithTermination = scriptStatements.OfType<IScriptStatWithTermination>();
        foreach (var stmtWithTermination in statementsWithTermination)
        {
            // The terminator is looked through to reach the inner statement.
            var innerStatement = stmtWithTermination.GetStat();
            if (innerStatement is ISqlStatement sqlStatement && innerStatement is not SfEmptyQuery)
            {
                ICompound statementToUse = sqlStatement;
                var commentedOut = IsCommentedOut(decorable, sqlStatement);
                // When the terminated wrapper itself is commented out, the wrapper replaces the
                // inner statement so its full text, terminator included, is preserved. Entries
                // that are not commented out therefore always hold an ISqlStatement.
                if (stmtWithTermination is ICompound wrapper && IsCommentedOut(decorable, wrapper))
                {
                    statementToUse = wrapper;
                    commentedOut = true;
                }

                sqlStatements.Add((statementToUse, commentedOut));
            }
        }

        // Second pass: collect SQL statements that don't have explicit termination
        var standaloneStatements = scriptStatements.OfType<ISqlStatement>().Where(stmt => stmt is not SfEmptyQuery).ToList();
        foreach (var stmt in standaloneStatements)
        {
            // Unterminated statements are added only once, judged by reference identity against
            // those already collected.
            if (stmt is not IScriptStatWithTermination && !sqlStatements.Any(existing => ReferenceEquals(existing.Statement, stmt)))
            {
                sqlStatements.Add((stmt, IsCommentedOut(decorable, stmt)));
            }
        }

        return sqlStatements;
    }

    /// <summary>
    /// A live statement is wrapped with a semicolon. A commented-out one is printed, and each
    /// nonblank trimmed line is prefixed with "--" if it lacks one, so "SELECT 1;" becomes
    /// "--SELECT 1;". The lines are attached before an empty query that is itself marked commented
    /// out.
    /// </summary>
    private ISqlStatement RewrapPreservingCommentOut(
        ICompound statement,
        IDecorable decorable,
        bool commentedOut)
    {
        if (!commentedOut)
        {
            // The cast holds because only commented-out entries can hold a non-statement wrapper.
            return Sf.Stat((ISqlStatement)statement, semicolon: true);
        }

        // The node is printed with the decorations so its existing comment markers appear in the
        // text.
        var rawText = PrintNode(statement, decorable);
        SfEmptyQuery preservedStatement = Sf.EmptyQuery();
        var lines = rawText.Split(['\r', '\n'], StringSplitOptions.RemoveEmptyEntries);
        foreach (var rawLine in lines)
        {
            var line = rawLine.Trim();
            if (line.Length == 0)
            {
                continue;
            }

            // Lines that already begin with "--" are kept as they are, so they are not
            // double-prefixed.
            if (!line.StartsWith("--", StringComparison.Ordinal))
            {
                line = "--" + line;
            }

            preservedStatement = preservedStatement.AddCommentInPosition(
                CommentPos.Before,
                line,
                Sql, null);
        }

        // The empty carrier is itself marked commented out in the decorations, so it is emitted
        // only as comments.
        PrettyPrinter.CommentOut(decorable, preservedStatement);
        return preservedStatement;
    }

    /// <summary>
    /// Commented-out state comes from the decoration store, not from the node.
    /// </summary>
    private static bool IsCommentedOut(IDecorable decorable, ICompound node)
    {
        return Miberia.Snow.Common.Decorations.IsCommented(node, decorable);
    }

    /// <summary>
    /// Prints a node with spaced options and the given decorations. The writer is disposed after
    /// its text is read.
    /// </summary>
    private static string PrintNode(ICompound node, IDecorated? decorated)
    {
        using var textWriter = new StringWriter();
        SqlPrettyPrinter.Instance.Print(node, textWriter, PrettyPrinterOptions.Spaced(), decorated);
        return textWriter.ToString();
    }

    /// <summary>
    /// Rewrites a task's INSERT...OUTPUT statement.
    /// Returns true when the <paramref name="statements"/> list was rewritten
    /// (the INSERT + single-row SELECT of the output columns replaces it).
    /// </summary>
    /// <remarks>
    /// Only single-row binding tasks qualify.
    /// </remarks>
    private bool TryRewriteInsertOutputBatch(List<ISqlStatement> statements, SsisExecuteSqlTask task, out List<ISqlStatement> rewritten)
    {
        // rewritten defaults to the input list, so on false callers can keep using it unchanged.
        rewritten = statements;
        if (task.ResultSetType != SsisResultSetType.SingleRow || statements.Count == 0)
        {
            return false;
        }

        // The converter always receives the first statement together with the command text. In a
        // multi-statement batch its output is spliced in at the first statement containing an
        // INSERT, which need not be index 0.
        var first = statements[0];
        // The original command is tried first, then the sanitized one.
        if (!insertOutputConverter.TryConvert(task.SqlCommand, first, task.ResultBindings, task.ParameterBindings, out var converted)
            && !insertOutputConverter.TryConvert(task.SqlCommandSanitized, first, task.ResultBindings, task.ParameterBindings, out converted))
        {
            return false;
        }

        // Materialized so the converter's output can be returned directly or spliced in.
        var converterResult = converted.ToList();
        if (statements.Count == 1)
        {
            rewritten = converterResult;
            return true;
        }

        // With [DECLARE, INSERT...OUTPUT, SELECT], the INSERT is found at index 1 and the result
        // becomes DECLARE, the converted statements, then SELECT.
        var insertOutputIndex = statements.FindIndex(ContainsInsertStatement);
        // If no statement contains an INSERT, the conversion is discarded and false is returned.
        if (insertOutputIndex < 0)
        {
            return false;
        }

        // Copied so the caller's original list is not modified by the splice.
        rewritten = new List<ISqlStatement>(statements);
        rewritten.RemoveAt(insertOutputIndex);
        rewritten.InsertRange(insertOutputIndex, converterResult);
        return true;
    }

    /// <summary>
    /// Walks the whole tree, so an INSERT nested inside a block or compound counts too.
    /// </summary>
    private static bool ContainsInsertStatement(ISqlStatement statement)
    {
        var found = false;
        Searcher searcher = new();
        searcher.Spec = Spec.New<SqlInsertStatement>(_ => found = true);
        searcher.Execute(statement);
        return found;
    }

    /// <summary>
    /// Replaces every function call whose printed name contains both "AIM_DB" and "RAISERROR_UDF"
    /// with PUBLIC.RAISERROR_UDF, keeping its argument list. All other functions are left as they
    /// are.
    /// </summary>
    private Compound UnqualifyRaiserrorHelper(Compound root)
    {
        ReplaceSearcher searcher = new();
        searcher.Spec = RSpec.New<SqlFunctionExpr, SqlExpr>(function => IsAimDbRaiserror(function)
            ? Sql.FunctionExpr(PublicRaiserrorName(), function.ArgumentList)
            : function);
        // Passed by reference because the replacement may swap out the root node itself.
        searcher.Execute(ref root);
        return root;
    }

    /// <summary>
    /// Matching is done on the printed name text, ignoring case, so any qualification that contains
    /// both substrings matches.
    /// </summary>
    private static bool IsAimDbRaiserror(SqlFunctionExpr function)
    {
        using var textWriter = new StringWriter();
        // The name alone is printed with a 200-character line limit and no decorations.
        SqlPrettyPrinter.Instance.Print(function.Name, textWriter, PrettyPrinterOptions.Spaced(maxLineLength: 200), null, default);
        var printed = textWriter.ToString();

        return printed.Contains("AIM_DB", StringComparison.OrdinalIgnoreCase) &&
               printed.Contains("RAISERROR_UDF", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Builds the qualified replacement name PUBLIC.RAISERROR_UDF.
    /// </summary>
    private static SqlExprName PublicRaiserrorName()
    {
        return Sql.QualifiedNameExpr(
            Sql.SingleNameExpr(Sql.Ident("PUBLIC")),
            Sql.SingleNameExpr(Sql.Ident("RAISERROR_UDF")));
    }

    /// <summary>
    /// Used only for the fallback comment. Surrounding whitespace is trimmed so the comment starts
    /// right after its label.
    /// </summary>
    private string GetTransformedSqlAsString(AstSourceBuilder transformedSource)
    {
        using var writer = new StringWriter();
        var options = PrettyPrinterOptions.Spaced();
        SqlPrettyPrinter.Instance.Print(transformedSource.ToSource(), writer, options);
        writer.Flush();
        return writer.ToString().Trim();
    }

    /// <summary>
    /// Builds a null statement carrying TaskConversionError with the parameters [FullName, 0,
    /// FileName], then a comment with the exception message, then each nonblank original line as a
    /// "-- " comment.
    /// </summary>
    private ISqlStatement CreateFallbackStatement(
        SsisExecuteSqlTask task,
        IOrchestratorTaskTranslationContext context,
        System.Exception exception)
    {
        // Create a simple fallback statement that shows the original SQL with conversion error
        var errorComment = $"-- Execute SQL Task: {task.FullName} (SQL conversion failed: {exception.Message})";
        // The same CR/LF split as the dynamic fallback, so CRLF endings produce no empty lines.
        var sqlLines = task.SqlCommand.Split(['\r', '\n'], StringSplitOptions.RemoveEmptyEntries);

        var result = AddTaskIssue(
            Sql.NullStatement(),
            IssueName.TaskConversionError,
            task,
            context,
            [task.FullName, 0, context.FileName])
            .AddCommentInPosition(CommentPos.Before, errorComment, Sql, null);

        // Add original SQL lines as comments
        foreach (var line in sqlLines)
        {
            // Lines made only of whitespace are skipped.
            if (!string.IsNullOrWhiteSpace(line))
            {
                result = result.AddCommentInPosition(CommentPos.Before, $"-- {line.Trim()}", Sql, null);
            }
        }
        
        // Wrapped with a terminating semicolon like every other path's output.
        return Sf.Stat(result, semicolon: true);
    }
    
    /// <remarks>
    /// SSIS parameter markers are visited in source order with the task's ordinal parameters.
    /// They are never grouped by the markers' physical spelling: user SQL can legitimately
    /// mix '?' with Oracle-style ':1', ':P1', or host-identifier spellings.
    /// </remarks>
    private (AstSourceBuilder Source, bool HasUnboundPositionalMarker) ReplaceParameterBindings(
        AstSourceBuilder transformedSource,
        IReadOnlyList<EtlParameterBindingReference> parameterBindings,
        string query,
        SsisExecuteSqlTask task,
        IOrchestratorTaskTranslationContext context)
    {
        // A binding whose name starts with '@' is named; every other binding is positional.
        var positionalBindings = parameterBindings
            .Where(binding => !binding.ParameterName.StartsWith('@'))
            .ToList();
        // This list is indexed by marker position and may contain null entries. A null entry is
        // treated as unbound.
        var positionalBindingsByMarkerPosition = SsisParameterMarkerResolver.ByMarkerPosition(positionalBindings);
        // Named bindings are keyed without the '@' and compared ignoring case. Two names differing
        // only in case make ToDictionary throw, which ends in the caller's fallback statement.
        var namedBindings = parameterBindings
            .Where(binding => binding.ParameterName.StartsWith('@'))
            .ToDictionary(
                binding => binding.ParameterName.TrimStart('@'),
                StringComparer.OrdinalIgnoreCase);
        // Stays empty when there are no positional bindings. Then no parse happens, and every '?'
        // marker is counted as unbound.
        IReadOnlyDictionary<int, int> markerPositionByOffset = new Dictionary<int, int>();
        var parserHasNoErrors = false;

        // The untransformed query is parsed only when positional bindings exist. Its marker
        // offsets are what link markers in the transformed tree back to their positions.
        if (positionalBindingsByMarkerPosition.Count > 0)
        {
            (markerPositionByOffset, parserHasNoErrors) = GetSourceMarkerPositions(query, context);
        }

        // Without an origin locator, no marker offset can be found and every dynamic parameter
        // marker stays unbound.
        var locator = transformedSource.Origin?.GetLocatorToken();
        var hasUnboundPositionalMarker = false;

        // Returns the bound variable's expression for an @name, or null when no named binding
        // matches.
        SqlExpr? TransactAtNameBinding(TSqlAtNameExpr atNameNode)
        {
            return namedBindings.TryGetValue(atNameNode.Name.Text.TrimStart('@'), out var namedBinding)
                ? GetExpressionForVariableReference(namedBinding.ReferencedVariable.ConstantReference, task, context)
                : null;
        }

        (SqlExpr Count, bool IsSupported)? BindClauseRowCountVariable(SqlExpr count)
        {
            // Only @names, bare or wrapped as a host identifier, are bound. Literal counts give
            // null and leave the clause untouched.
            SqlExpr? bound = count switch
            {
                SqlHostParameterName { Identifier: TSqlAtNameExpr hostAtName } => TransactAtNameBinding(hostAtName),
                TSqlAtNameExpr atName => TransactAtNameBinding(atName),
                _ => null
            };
            if (bound is null)
            {
                return null;
            }

            // Parentheses are stripped before the shape check. A supported shape uses the
            // unwrapped expression; otherwise the original expression is kept and the clause gets
            // an issue. A result of (:N) becomes :N, while :N + 1 is flagged.
            var unwrapped = UnwrapParentheses(bound);
            return IsRowCount(unwrapped) ? (unwrapped, true) : (bound, false);
        }

        // Copies of clauses with a supported count are returned as they are. Unsupported ones get
        // UnsupportedConstruct naming LIMIT, OFFSET or FETCH.
        TClause EnsureClauseDynamicCountIsSupported<TClause>(TClause clause, string clauseName, (SqlExpr Count, bool IsSupported) count)
            where TClause : class, ISqlCompound
        {
            return count.IsSupported
                ? clause
                : AddTaskIssue(clause, IssueName.UnsupportedConstruct, task, context,
                    clauseName + " WITH A ROW COUNT THAT IS NOT AN INTEGER CONSTANT OR A BIND VARIABLE");
        }

        // The specifications are combined with '|' so a single walk handles markers, @names, host
        // names and the row-count clauses.
        ReplaceSearcher searcher = new();
        searcher.Spec = RSpec.New<SqlDynamicParameterSpecification, SqlExpr>(parameterNode =>
            {
                // All five conditions must hold: a locator, the marker's offset, a position for
                // that offset, a position within range, and a non-null binding. Any failure leaves
                // the '?' marker in place.
                if (locator is not null &&
                    SsisParameterMarkerResolver.TryGetMarkerOffset(parameterNode, locator, out var markerOffset) &&
                    markerPositionByOffset.TryGetValue(markerOffset, out var markerPosition) &&
                    markerPosition < positionalBindingsByMarkerPosition.Count &&
                    positionalBindingsByMarkerPosition[markerPosition] is { } binding)
                {
                    var variableReference = binding.ReferencedVariable.ConstantReference;
                    return GetExpressionForVariableReference(variableReference, task, context);
                }

                // This flag makes CreateStaticSqlStatement attach ParameterBindingNotSupported to
                // the first statement.
                hasUnboundPositionalMarker = true;
                return parameterNode;
            }) |
            RSpec.New<TSqlAtNameExpr, SqlExpr>(atNameNode =>
            {
                // An @name with no matching binding stays untouched.
                return TransactAtNameBinding(atNameNode) ?? atNameNode;
            }) |
            RSpec.New<SqlHostParameterName, SqlExpr>(host =>
            {
                // Sanitization rewrites a bare Transact-SQL @variable occurrence as
                // a host-parameter identifier. Bind it exactly like
                // the bare @-name the parser saw.
                return host.Identifier is TSqlAtNameExpr atNameNode
                    ? TransactAtNameBinding(atNameNode) ?? host
                    : host;
            }) |
            RSpec.New<SfLimit, SqlSelectBodyClause>(limit =>
            {
                // The count is bound only when it is an @name with a matching binding; otherwise
                // the LIMIT clause is returned as is.
                var bound = BindClauseRowCountVariable(limit.Count);
                return bound is null
                    ? limit
                    : EnsureClauseDynamicCountIsSupported(
                        limit.Copy(bound.Value.Count), "LIMIT", bound.Value);
            }) |
            RSpec.New<SqlResultOffsetClause, SqlSelectBodyClause>(offset =>
            {
                // Same rule as LIMIT, applied to OFFSET's row count.
                var bound = BindClauseRowCountVariable(offset.OffsetRowCount);
                return bound is null
                    ? offset
                    : EnsureClauseDynamicCountIsSupported(
                        offset.Copy(bound.Value.Count), "OFFSET", bound.Value);
            }) |
            RSpec.New<SqlFetchFirstClause, SqlSelectBodyClause>(fetch =>
            {
                // A FETCH with no quantity has no count to bind and is returned unchanged.
                if (!fetch.Quantity.HasValue) return fetch;

                var quantity = fetch.Quantity.Value;
                var bound = BindClauseRowCountVariable(quantity.RowCount);
                return bound is null
                    ? fetch
                    : EnsureClauseDynamicCountIsSupported(
                        fetch.Copy(quantity: quantity.Copy(bound.Value.Count)), "FETCH", bound.Value);
            });

        // @variable row counts bind to their referenced variables; a name
        // with no matching binding stays untouched.
        var root = transformedSource.Root;
        // The root is passed by reference because the search may replace it.
        searcher.Execute(ref root);

        // Only tasks whose FullName places them inside an OnError handler get declared bindings
        // inlined.
        if (SsisPackageEventHandlerSql.IsInsideErrorEventHandler(task.FullName))
        {
            root = InlineOnErrorDeclaredBindings(
                root, positionalBindingsByMarkerPosition, task, context);
        }

        // This check is made only when the parse had no errors. It flags ordinal bindings that
        // have no matching marker, given the number of markers found.
        if (parserHasNoErrors && SsisParameterMarkerResolver.HasOrdinalWithoutMarker(positionalBindings, markerPositionByOffset.Count))
        {
            hasUnboundPositionalMarker = true;
        }

        // The builder is modified in place and also returned.
        transformedSource.Root = root;
        return (transformedSource, hasUnboundPositionalMarker);
    }

    /// <summary>
    /// Whether a row count is an integer constant or a bind variable, i.e. a
    /// shape Snowflake accepts; variable arithmetic or casts are not valid there.
    /// </summary>
    private static bool IsRowCount(SqlExpr expr)
    {
        // Accepted shapes: a host parameter, a name starting with ':', or an integer literal made
        // only of ASCII digits. "10" and ":ROWS" qualify; "10.5" or a cast do not.
        return expr is SqlHostParameterName ||
               (expr is SqlSingleNameExpr name && name.Name.Text.StartsWith(':')) ||
               (expr is SqlLiteralExpr { Literal.Kind: Miberia.AnsiSql.AST.LiteralKind.Integer } literal &&
                literal.Literal.Text.All(char.IsAsciiDigit));
    }

    /// <summary>
    /// Strips the parentheses wrapped around a single expression, keeping their comments.
    /// </summary>
    private static SqlExpr UnwrapParentheses(SqlExpr expr)
    {
        // Only parentheses around exactly one expression are stripped; anything else is returned
        // unchanged.
        if (expr is not SqlParenthesizedExpr { Expr.Count: 1 } wrapper) return expr;

        // The wrapper's own comments are read from its start and end positions so they can be
        // moved onto the inner expression.
        var start = wrapper.GetStart();
        var end = wrapper.GetEnd();

        // Leading comments go ahead of the inner expression's own, in order; trailing comments follow them.
        return wrapper.Expr.First.ApplyToComments(
            builder => InsertLeadingComments(builder, start[CommentPos.Above]),
            builder => InsertLeadingComments(builder, start[CommentPos.Left]),
            builder => AppendTrailingComments(builder, end[CommentPos.Right]),
            builder => AppendTrailingComments(builder, end[CommentPos.Below]));
    }

    private static void InsertLeadingComments(Sequence.Builder<IComment> builder, Sequence<IComment>? comments)
    {
        // Inserting at a rising index keeps the moved comments in their original order, ahead of
        // the ones already there.
        var index = 0;
        foreach (var comment in comments ?? Sequence<IComment>.Empty)
        {
            builder.Insert(index++, comment);
        }
    }

    private static void AppendTrailingComments(Sequence.Builder<IComment> builder, Sequence<IComment>? comments)
    {
        // Trailing comments go after the existing ones, Right before Below.
        foreach (var comment in comments ?? Sequence<IComment>.Empty)
        {
            builder.Add(comment);
        }
    }

    /// <summary>
    /// Maps the query's parameter markers to their source positions and tells
    /// whether the parse had no errors.
    /// </summary>
    private (IReadOnlyDictionary<int, int> MarkerPositions, bool HasNoErrors) GetSourceMarkerPositions(
        string query,
        IOrchestratorTaskTranslationContext context)
    {
        // A null result or a missing root gives an empty map and false, so the marker-count check
        // is skipped.
        var sourceAst = sqlProcessor.ParseSqlQueryWithoutSemantics(query, context.FileName);
        if (sourceAst?.Root is { } root)
        {
            return (
                SsisParameterMarkerResolver.MarkerPositionsByOffset(root, sourceAst.GetLocatorToken()),
                sourceAst.Errors.Count == 0);
        }

        return (new Dictionary<int, int>(), false);
    }

    /// <summary>
    /// Inlines declared parameter bindings that are embedded *inside* an OnError
    /// handler body.
    /// </summary>
    private Compound InlineOnErrorDeclaredBindings(
        Compound root,
        IReadOnlyList<EtlParameterBindingReference> positionalBindings,
        SsisExecuteSqlTask task,
        IOrchestratorTaskTranslationContext context)
    {
        // Each declared variable is mapped to the ConstantReference of the binding at its ordinal.
        // Out-of-range ordinals and null entries are skipped, a repeated name keeps its last
        // binding, and names match ignoring case.
        var constantReferenceByVariable = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        foreach (var (namedVariable, positionalOrdinal) in SsisPackageEventHandlerSql.DeclaredParameterBindings(task.SqlCommandSanitized))
        {
            // The ordinal indexes the marker-ordered list, so ordinal 0 is the first '?' in the
            // command.
            if (positionalOrdinal < 0 || positionalOrdinal >= positionalBindings.Count)
            {
                continue;
            }

            if (positionalBindings[positionalOrdinal] is { } binding)
            {
                constantReferenceByVariable[namedVariable] = binding.ReferencedVariable.ConstantReference;
            }
        }

        // When no declaration maps to a binding, the root is returned without a search.
        if (constantReferenceByVariable.Count == 0)
        {
            return root;
        }

        var searcher = new ReplaceSearcher();
        searcher.Spec = RSpec.New<SqlHostParameterName, SqlExpr>(host =>
        {
            // `@` is also the Transact-SQL parameter sigil (`@exec_id int = ?`).
            var name = host.GetName(NameFormat.Original).TrimStart(':', '@').Trim('"');
            // Host names are normalized by trimming leading ':' and '@', then surrounding quotes,
            // so :"exec_id" looks up exec_id. Unmatched names stay as they are.
            if (!constantReferenceByVariable.TryGetValue(name, out var constantReference))
            {
                return host;
            }

            return GetExpressionForVariableReference(constantReference, task, context);
        });
        // The root is passed by reference so replacements reach the returned tree.
        searcher.Execute(ref root);
        return root;
    }

    /// <summary>
    /// Builds the EXECUTE ... USING translation for a parameterized, statement-source task.
    /// </summary>
    /// <param name="task">The orchestration task being translated.</param>
    /// <param name="context">Translation context used to resolve variable references.</param>
    /// <param name="sqlSourceExpr">Expression yielding the SQL to execute.</param>
    /// <param name="prependStatements">Statements emitted ahead of the EXECUTE IMMEDIATE. Null when none apply.</param>
    private IEnumerable<ISqlStatement> CreateExecuteImmediateStatement(
        SsisExecuteSqlTask task,
        IOrchestratorTaskTranslationContext context,
        SqlExpr sqlSourceExpr,
        List<ISqlStatement>? prependStatements = null)
    {
        // Prepended statements, such as the dynamic_sql declaration, come before the EXECUTE and
        // any assignments for writable bindings.
        if (prependStatements != null)
        {
            foreach (var preStmt in prependStatements)
            {
                yield return preStmt;
            }
        }

        // Each bound marker becomes a USING argument, in marker order.
        var executeBodyOptions = new List<SqlExecuteBodyOption>();
        // Read-only bindings become string locals named by how many locals exist so far. For
        // bindings read-only A, writable B, read-only C, USING gets ssis_using_0, B, ssis_using_1.
        var usingLocals = new List<SqlDeclarationItemWithSemiColon>();
        var hasUnboundPositionalMarker = false;
        if (task.ParameterBindings.Count > 0)
        {
            var usingItems = new List<ISqlUsingItem>();
            // All parameter bindings, named ones included, are ordered by marker position. A null
            // entry marks an unbound marker, which is skipped, so USING omits it.
            foreach (var binding in SsisParameterMarkerResolver.ByMarkerPosition(task.ParameterBindings))
            {
                if (binding is null)
                {
                    hasUnboundPositionalMarker = true;
                    continue;
                }

                var parameterName = binding.ReferencedVariable.ConstantReference;
                var bindingExpression = GetExpressionForVariableReference(
                    parameterName,
                    task,
                    context,
                    out var readOnly);
                // readOnly comes back from the variable lookup and decides between a declared
                // local and passing the variable by name.
                if (readOnly)
                {
                    // Per-marker local: USING arguments must be bind variables.
                    var paramVariableName = $"ssis_using_{usingLocals.Count}";
                    // Each local is declared as a string and initialized from the binding
                    // expression.
                    usingLocals.Add(Sql.DeclarationItemWithSemiColon(Sql.LocalVariableDeclare(
                        Sql.NameList(new SqlName[] {
                            Sql.SimpleName(Sql.Ident(paramVariableName)) }),
                        Sql.DataTypeAttribute(Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.String))),
                        Sql.LocalVariableAssignExpression(
                            Sql.AssignEqual(Sql.AssignOperator(AssignOperators.Equal)),
                            bindingExpression))));
                    usingItems.Add(Sql.UsingItem(Sql.SingleNameExpr(Sql.Ident(paramVariableName))));
                }
                else
                {
                    // Writable binding: assign the variable ahead of the EXECUTE unless the
                    // expression is a bare read of it, then pass the variable by name.
                    if (!IsBareVariableRead(bindingExpression, parameterName))
                    {
                        // The assignment is yielded immediately, so it comes before the EXECUTE in
                        // the output.
                        var assignment = Sf.AssignStat(
                            Sql.SimpleName(Sql.Ident(parameterName)),
                            bindingExpression);
                        yield return Sql.StatementWithTermination(Sf.Stat(assignment, semicolon: false), semicolon: true);
                    }
                    // The USING item names the raw ConstantReference without a colon.
                    usingItems.Add(Sql.UsingItem(Sql.SingleNameExpr(Sql.Ident(parameterName))));
                }
            }

            // The clause is built only when bindings exist, from the items collected in marker
            // order.
            var usingClause = Sql.Using(true, usingItems, true);
            executeBodyOptions.Add(Sql.ExecuteBodyUsing(usingClause));
        }

        // With no bindings, null is passed, so no USING clause appears.
        var executeImmediate = Sql.ExecuteBodyExpr(
            sqlSourceExpr,
            executeBodyOptions.Count > 0 ? executeBodyOptions.ToArray() : null);
        // The EXECUTE IMMEDIATE statement, which may be wrapped and annotated below.
        SfStat apresStatement = Sf.Stat(Sql.Execute(Sql.ExecuteImmediate(), executeImmediate), semicolon: true);

        // Read-only bindings are declared as locals in a block wrapping the
        // EXECUTE, which passes them as its USING params.
        if (usingLocals.Count > 0)
        {
            // The locals exist only inside a DECLARE block that wraps the EXECUTE, so their names
            // do not leak into the task's other statements.
            var compound = Sf.CompoundStat(
                Sql.DeclareStatement(
                    true,
                    Sql.DeclarationItemList(usingLocals.ToArray())),
                new ISqlStatement[] { apresStatement });
            apresStatement = Sf.Stat(compound, semicolon: true);
        }

        // Markers without a matching binding are flagged.
        if (hasUnboundPositionalMarker)
        {
            // The issue goes on the EXECUTE, or on its wrapping block when locals were declared.
            apresStatement = AddTaskIssue(apresStatement, IssueName.ParameterBindingNotSupported, task, context);
        }


        // The EXECUTE comes after any prepended statements and assignments, and before any
        // result-binding loads.
        yield return apresStatement;

        // Emit the statements that load the result bindings
        if (task.ResultBindings.Count > 0)
        {
            // The result-binding loads come after the EXECUTE, and their issues are attached
            // through the same helper.
            var resultBindingStatements = SingleRowResultBindingProcessor.CreateResultBindingStatementsForDynamicSql(task, context, (statement, issue) => AddTaskIssueToStatement(statement, issue, task, context));
            foreach (var stmt in resultBindingStatements)
            {
                yield return stmt;
            }
        }
    }

    /// <summary>
    /// A binding expression counts as a bare read only when it is a single name spelled exactly ":"
    /// plus the reference, with no comments on any atom. With reference V, ":V" qualifies and needs
    /// no assignment, while ":W" or a commented ":V" does.
    /// </summary>
    private static bool IsBareVariableRead(SqlExpr expr, string constantReference)
    {
        return expr is SqlSingleNameExpr name &&
            name.Name.Text == ":" + constantReference &&
            !name.DescendentAtoms().Any(atom => atom.HasComments);
    }

    /// <summary>
    /// Builds a declaration or assignment of dynamic_sql from the converted expression, adds the
    /// system-variable issues to it, then runs it through EXECUTE IMMEDIATE with the task's
    /// bindings.
    /// </summary>
    private IEnumerable<ISqlStatement> CreateDynamicSqlStatement(SsisExecuteSqlTask task, IOrchestratorTaskTranslationContext context)
    {
        // Use the converted expression from DynamicSqlConversion
        // The conversion already contains the parameterized expression (e.g., 'SELECT * FROM ' + :table)
        var convertedExpression = task.DynamicSqlConversion?.ConvertedExpression ?? task.SqlCommand;
        
        // Parse the expression to preserve proper operator spacing and formatting
        var dynamicSqlExpr = ParseDynamicSqlExpression(convertedExpression);
        
        // Declare the dynamic_sql variable on first use, assign it afterwards
        ISqlStatement dynamicSqlStatement;
        // The flag lives on the context and is shared by every task translated with it. Only the
        // first dynamic task declares the variable; the rest assign to it.
        if (!context.DynamicSqlVariableDeclared)
        {
            // Declared inline as a string local initialized with the expression.
            var declareStatement = Sql.LocalVariableAssignExpression(Sql.AssignEqual(Sql.AssignOperator(AssignOperators.Equal)), dynamicSqlExpr);
            var localVariableDeclare = Sql.LocalVariableDeclare(Sql.NameList(new SqlName[] { Sql.SimpleName(Sql.Ident(DynamicSqlVariableName)) }), Sql.DataTypeAttribute(Sf.StringType()), declareStatement);
            dynamicSqlStatement = Sql.StatementWithTermination(Sf.InlineDeclaration(localVariableDeclare), semicolon: true);
            // Set right after the declaration is built so later tasks emit an assignment instead.
            context.DynamicSqlVariableDeclared = true;
        }
        else
        {
            // A plain assignment reuses the local declared by an earlier task.
            var assignStatement = Sf.AssignStat(
                Sql.SimpleName(Sql.Ident(DynamicSqlVariableName)),
                dynamicSqlExpr);
            dynamicSqlStatement = Sql.StatementWithTermination(Sf.Stat(assignStatement, semicolon: false), semicolon: true);
        }
        
        // Create issues for system variable references that might cause issues
        foreach (var (issueName, errorValue) in task.DynamicSqlConversion?.SystemVariableIssues ?? [])
        {
            dynamicSqlStatement = AddTaskIssue(dynamicSqlStatement, issueName, task, context, errorValue);
        }
        
        // Read as a bind variable, hence the colon.
        var executeBody = Sql.SingleNameExpr(Sql.Ident(":dynamic_sql"));
        // The declaration or assignment is passed as the prepended statement. ToList forces the
        // iterator so errors surface in the caller's try block.
        var statements = CreateExecuteImmediateStatement(task, context, executeBody, [dynamicSqlStatement]).ToList();
        return ReportUnsupportedPropertyExpressionsOnList(task, context, statements);
    }

    /// <summary>
    /// Flags property expressions other than SqlStatementSource that were not applied. Without any,
    /// the list is returned unchanged.
    /// </summary>
    private IEnumerable<ISqlStatement> ReportUnsupportedPropertyExpressionsOnList(SsisExecuteSqlTask task,
        IOrchestratorTaskTranslationContext context,
        List<ISqlStatement> statements)
    {
        if (!task.PropertyExpressions.Any(kvp =>
                !kvp.Key.Equals("SqlStatementSource", StringComparison.OrdinalIgnoreCase) &&
                !SsisOrchestratorTask.IsAppliedPropertyExpression(kvp.Key, kvp.Value)))
        {
            return statements;
        }

        // One statement is annotated directly. Several are wrapped into one compound so a single
        // issue covers the batch.
        return statements.Count == 1
            ? [AddTaskIssue(statements[0], IssueName.EwiSsisExpressionNotSupported, task, context)]
            : [AddTaskIssue(Sf.Stat(Sql.CompoundStat(statements), semicolon: true), IssueName.EwiSsisExpressionNotSupported, task, context)];
    }

    /// <summary>
    /// Parses a dynamic SQL expression (e.g., 'SELECT * FROM ' + :table) into an AST expression
    /// to preserve proper operator spacing and formatting.
    /// </summary>
    private SqlExpr ParseDynamicSqlExpression(string sqlCommand)
    {
        // A new parser is created on each call.
        var sqlParser = new SqlParser();
        var parsed = sqlParser.ParseExpr(sqlCommand);

        // Fall back to a single raw identifier when the
        // expression cannot be parsed.
        return parsed ?? Sql.SingleNameExpr(Sql.IdentMultipleLinesRaw(sqlCommand));
    }
}
