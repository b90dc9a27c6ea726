using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;
using Miberia.Snow.Common;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis.Enums;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis.FullReplace;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis.Variables;
using Snowflake.SnowConvert.EtlToDbt.FileSystem;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorConfigurators.SSIS;

/// <summary>
/// Configurator that creates SSIS execute SQL tasks for DAG orchestration
/// </summary>
[Export(typeof(IOrchestratorTaskConfigurator<DtsxControlFlowExecutable, SsisControlFlowDagProjectionContext>))]
public class SsisExecuteSqlTaskConfigurator : IOrchestratorTaskConfigurator<
    DtsxControlFlowExecutable, SsisControlFlowDagProjectionContext>
{
    /// <summary>
    /// Prefix for the component key under which issues from transforming a variable's SQL are
    /// registered, e.g. "[Variables].X" for a variable whose ConstantReference is "X".
    /// </summary>
    private const string VariablesComponentPrefix = "[Variables]";

    private readonly IEtlVariableReferenceExtractionService variableReferenceService;
    private readonly IFileSystemService fileSystemService;
    private readonly ISsisDynamicSqlConverter dynamicSqlConverter;
    private readonly ISsisConnectionManagerService connectionManagerService;
    private readonly ILogger logger;
    private readonly IEtlSqlProcessor sqlProcessor;

    /// <summary>
    /// Initializes a new instance of the <see cref="SsisExecuteSqlTaskConfigurator"/> class.
    /// </summary>
    /// <param name="variableReferenceService">Service for finding variable references in SSIS components</param>
    /// <param name="fileSystemService">File system abstraction used by SSIS name resolution</param>
    /// <param name="dynamicSqlConverter">Service that converts SSIS dynamic SQL expressions into dbt templates</param>
    /// <param name="connectionManagerService">Service for resolving SSIS connection manager properties</param>
    /// <param name="logger">Logger instance for logging operations</param>
    /// <param name="sqlProcessor">SQL processor for transforming variable SQL during Execute SQL task conversion</param>
    [ImportingConstructor]
    public SsisExecuteSqlTaskConfigurator(
        [Import("SsisToDbt")] IEtlVariableReferenceExtractionService variableReferenceService,
        IFileSystemService fileSystemService,
        ISsisDynamicSqlConverter dynamicSqlConverter,
        ISsisConnectionManagerService connectionManagerService,
        ILogger logger,
        IEtlSqlProcessor sqlProcessor
    )
    {
        this.variableReferenceService = variableReferenceService;
        this.fileSystemService = fileSystemService;
        this.dynamicSqlConverter = dynamicSqlConverter;
        this.connectionManagerService = connectionManagerService;
        this.logger = logger;
        this.sqlProcessor = sqlProcessor;
    }

    /// <summary>
    /// Gets the task type identifier for SSIS execute SQL tasks
    /// </summary>
    public string TaskType => "Microsoft.ExecuteSQLTask";

    /// <summary>
    /// Determines whether this configurator should handle the specified control flow element
    /// </summary>
    /// <param name="pipelineElement">Control flow element to check</param>
    /// <param name="context">Context containing control flow conversion information</param>
    /// <returns>True if this configurator should handle the element, false otherwise</returns>
    public bool ShouldConfigure(DtsxControlFlowExecutable pipelineElement,
        SsisControlFlowDagProjectionContext context)
    {
        // A task that carries no usable SQL statement is emitted as an unsupported task instead.
        if (pipelineElement.HasUsableSqlStatement())
        {
            return true;
        }

        // Returning false leaves the element to another handler; the warning records which task
        // was passed over and in which file.
        logger.LogWarning(
            "Execute SQL Task '{RefId}' carries no translatable SQL statement (SqlTaskData absent, or present " +
            "with no SqlStatementSource and no property expression supplying one); emitting it as an " +
            "unsupported task. PackagePath: {PackagePath}",
            pipelineElement.RefId.Value.AsString(),
            context.InputFileName ?? "(none)");
        return false;
    }

    /// <summary>
    /// Creates and configures an Execute SQL Task from the provided SSIS control flow element
    /// </summary>
    /// <param name="pipelineElement">Control flow element containing SQL task information</param>
    /// <param name="context">Context containing control flow conversion information</param>
    /// <returns>Configured Execute SQL Task ready for orchestration</returns>
    public IOrchestratorTask CreateAndConfigure(
        DtsxControlFlowExecutable pipelineElement,
        SsisControlFlowDagProjectionContext context)
    {
        var taskName = pipelineElement.RefId.Value.AsString();
        // Without a scoped package name the name is derived from the input file; otherwise it
        // comes from the scoped name.
        var packageName = context.ScopedPackageName is null
            ? SsisNameUtilities.GetPackageNameFromFileName(context.InputFileName, fileSystemService)
            : SsisNameUtilities.ObjectPackageName(context.ScopedPackageName);
        var sqlTaskData = pipelineElement.GetSqlTaskData();

        if (sqlTaskData is null)
        {
            // ShouldConfigure normally filters out tasks without SQL task data, but if one arrives
            // anyway it is emitted as a platform-unsupported task carrying its serialized XML.
            return SsisUnsupportedTask.CreatePlatformUnsupportedTask(
                pipelineElement,
                pipelineElement is Etl.AST.IEtlXmlSerializableCompound compound ? EtlCompoundXmlSerializer.Serialize(compound) : string.Empty,
                packageName);
        }

        var taskDescription = pipelineElement.Description.Value?.Value.AsString() ?? string.Empty;
        var propertyExpressions = pipelineElement.PropertyExpressions.ToPropertyExpressionDictionary();
        var variablesVsExpressions = pipelineElement.Variables.ToVariablesVsExpressionsDictionary();
        var dtsxCompoundWrapper = new DtsxCompoundWrapper(pipelineElement);
        // Parameters are searched alongside variables, so a reference to either kind can be
        // resolved.
        var allAvailableVariables = context.Variables.Concat(context.Parameters).ToList();
        var referencesResult = variableReferenceService.FindVariableReferences(dtsxCompoundWrapper, allAvailableVariables, context.InputFileName);
        // Only an EtlVariableReferenceExtractionResult can report failure; any other result type
        // counts as successful extraction.
        var variableReferenceExtractionFailed = referencesResult is EtlVariableReferenceExtractionResult extractionResult && extractionResult.Failed;
        var allReferences = referencesResult.ToList();

        // Flags for determining what conversions to apply
        // Determine dynamic SQL conversion based on resolved SQL command source semantics.
        var sqlTaskDataSourceType = sqlTaskData.SqlStmtSourceType.Value?.Value.AsString() ?? string.Empty;
        // When no statement text exists this yields a placeholder comment, not an empty string, so
        // later steps always get non-empty SQL.
        var sqlCommand = GetSqlCommand(sqlTaskData);

        // Sanitize SQL placeholders early so downstream analysis (heuristics, dynamic detection)
        // sees normalized SQL.
        var sqlCommandSanitized = SqlPlaceholderUtils.SanitizeSqlForParsing(sqlCommand, SourceLanguage.SSIS);
        // This is computed from the sanitized command so that placeholder syntax does not hide a
        // direct variable reference.
        var hasSqlCommandSemantics = HasVariableSemantics(sqlTaskData, sqlTaskDataSourceType, sqlCommandSanitized, propertyExpressions, context.AllDefinitions);
        DynamicSqlConversionResult? dynamicSqlConversion = null;
        EtlVariableReference? sqlSourceVariable = null;
        // The resolved kind decides which path produces dynamic SQL; only one branch runs, and if
        // none matches both results stay null and the static command is used.
        var commandResolution = SsisExecuteSqlCommandResolver.Resolve(pipelineElement, context.AllDefinitions);

        if (commandResolution.Kind == SsisExecuteSqlSourceKind.PropertyExpression)
        {
            // If the expression path is chosen but no SqlStatementSource expression exists, the
            // result is null.
            dynamicSqlConversion = GetDynamicSqlFromPropertyExpression(propertyExpressions, allReferences, context, taskName);
        }
        else if (commandResolution.Kind == SsisExecuteSqlSourceKind.Variable)
        {
            sqlSourceVariable = GetSqlSourceVariable(sqlTaskData, allReferences);
            dynamicSqlConversion = GetDynamicSqlFromVariable(sqlSourceVariable, allReferences, context, taskName);
        }
        else if (SsisVariableReferenceUtils.TryExtractDirectInputExecVariableName(sqlCommandSanitized, out var directSqlVariableName))
        {
            // Defensive fallback: the source is not flagged as a variable but the command
            // directly names a variable reference.
            sqlSourceVariable = ResolveSqlSourceVariable(allReferences, directSqlVariableName!);
            // The name is resolved without a scope, so the first matching definition by name alone
            // is used.
            dynamicSqlConversion = GetDynamicSqlFromVariable(sqlSourceVariable, allReferences, context, taskName);
        }

        var databaseName = GetDatabaseNameIfAvailable(pipelineElement, context.InputFileName);
        var eventHandlerTasks = SsisEventHandlerHelper.ConfigureEventHandlers(pipelineElement, context);

        var taskToExecute = new SsisExecuteSqlTask(
            taskName,
            sqlCommand,
            taskName,
            packageName,
            databaseName,
            eventHandlerTasks,
            propertyExpressions,
            variablesVsExpressions,
            taskDescription,
            pipelineElement.GetResultSetType().GetValueOrDefault())
        {
            DynamicSqlConversion = dynamicSqlConversion,
            SqlSourceVariable = sqlSourceVariable,
            SqlCommandSanitized = sqlCommandSanitized,
            IsDisabled = pipelineElement.IsDisabled(),
            VariableReferenceExtractionFailed = variableReferenceExtractionFailed && hasSqlCommandSemantics
        };

        // Populate parameter and result bindings using a single enumeration of allReferences
        PopulateBindings(allReferences, taskToExecute);

        // Track rowset result bindings as source queries for downstream data-flow lookups.
        if (taskToExecute.ResultSetType == SsisResultSetType.Rowset)
        {
            // Each rowset result variable is mapped to the query that fills it, so a later
            // data-flow lookup can find it; a later task binding the same variable overwrites the
            // earlier entry.
            foreach (var resultBinding in taskToExecute.ResultBindings)
            {
                // A binding with a blank variable name is skipped, as is any blank command, though
                // ExtractSqlCommand never returns blank.
                if (!string.IsNullOrWhiteSpace(resultBinding.VariableName) &&
                    !string.IsNullOrWhiteSpace(sqlCommand))
                {
                    context.RowsetSourceQueries[resultBinding.VariableName] =
                        new RowsetSourceInfo(sqlCommand, taskToExecute.ParameterBindings, false);
                }
            }
        }

        return taskToExecute;
    }

    /// <summary>
    /// Task has variable semantics if it has parameter bindings, result bindings, SqlStatementSource is variable,
    /// or the command directly names a local variable reference (the defensive [Variables]/@[User::] fallback).
    /// </summary>
    private static bool HasVariableSemantics(
        DtsxSqlTaskData sqlTaskData,
        string sourceType,
        string sqlCommand,
        IReadOnlyDictionary<string, string> propertyExpressions,
        IReadOnlyList<EtlVariableDefinition> availableVariables)
    {
        // These checks are cheap and run first; the expression scan below runs only when none of
        // them matches.
        if (sqlTaskData.ParameterBinding.Any()
            || sqlTaskData.ResultBinding.Any()
            || sourceType == "Variable"
            || SsisVariableReferenceUtils.TryExtractDirectInputExecVariableName(sqlCommand, out _))
        {
            return true;
        }

        // A SqlStatementSource expression counts only if it references a known variable or
        // parameter, so a constant expression does not add variable semantics.
        return propertyExpressions.TryGetValue("SqlStatementSource", out var expression)
               && SsisVariableReferenceUtils.ExtractVariableReferencesFromExpression(expression, availableVariables).Any();
    }

    /// <summary>
    /// Gets database name from SSIS connection manager properties
    /// </summary>
    /// <param name="pipelineElement">Control flow element containing SQL task information</param>
    /// <returns>Database name if found, null otherwise</returns>
    private string? GetDatabaseNameIfAvailable(DtsxControlFlowExecutable pipelineElement, string? packagePath)
    {
        string? databaseName = null;

        var sqlTaskData = pipelineElement.GetSqlTaskData();
        // Without a connection reference no lookup is attempted and the name stays null.
        if (sqlTaskData?.Connection.HasValue == true)
        {
            // Get connection manager ID from DTSID and connection reference from SqlTaskData
            var connectionManagerId = pipelineElement.DTSID.Value?.Value.AsString() ?? string.Empty;
            var connectionReference = sqlTaskData.Connection.Value.AsString();

            // Use SSIS connection manager service to resolve database name
            connectionManagerService.TryGetInitialCatalog(
                connectionReference,
                connectionManagerId,
                packagePath,
                out databaseName);
        }

        // This also covers the case where the connection exists but its initial catalog cannot be
        // resolved.
        if (databaseName == null)
        {
            logger.LogWarning(
                "Cannot resolve database name for executable: {RefId}, PackagePath: {PackagePath}",
                pipelineElement.RefId.Value.AsString(),
                packagePath ?? "(none)");
        }

        return databaseName;
    }

    /// <summary>
    /// Gets SQL command from SqlTaskData, properly handling embedded SSIS variable expressions
    /// </summary>
    /// <param name="sqlTaskData">SSIS SQL task data</param>
    /// <returns>SQL command text with embedded expressions preserved</returns>
    private string GetSqlCommand(DtsxSqlTaskData sqlTaskData)
    {
        return ExtractSqlCommand(sqlTaskData);
    }

    /// <summary>
    /// Gets dynamic SQL conversion if SQL is an expression
    /// </summary>
    /// <param name="propertyExpressions">Dictionary of property expressions</param>
    /// <param name="allReferences">All found variable references</param>
    /// <param name="context">Context containing control flow conversion information</param>
    /// <param name="taskRefId">Task reference identifier for lineage tracking</param>
    /// <returns>Dynamic SQL conversion result if applicable</returns>
    private DynamicSqlConversionResult? GetDynamicSqlFromPropertyExpression(
        IReadOnlyDictionary<string, string> propertyExpressions,
        List<EtlVariableReference> allReferences,
        SsisControlFlowDagProjectionContext context,
        string taskRefId)
    {
        if (propertyExpressions.TryGetValue("SqlStatementSource", out var expression))
        {
            return ConvertDynamicSqlExpression(expression, allReferences, context, taskRefId);
        }

        return null;
    }

    /// <summary>
    /// Gets dynamic SQL conversion from variable
    /// </summary>
    /// <param name="sqlSourceVariable">SQL source variable if found</param>
    /// <param name="allReferences">All found variable references</param>
    /// <param name="context">Context containing control flow conversion information</param>
    /// <param name="taskRefId">Task reference identifier for lineage tracking</param>
    /// <returns>Dynamic SQL conversion result if variable has expression</returns>
    private DynamicSqlConversionResult? GetDynamicSqlFromVariable(
        EtlVariableReference? sqlSourceVariable,
        List<EtlVariableReference> allReferences,
        SsisControlFlowDagProjectionContext context,
        string taskRefId)
    {
        // An unresolved reference or one without a definition yields no dynamic SQL.
        var sqlSourceVariableDefinition = sqlSourceVariable?.ReferencedVariable;
        if (sqlSourceVariableDefinition is null)
        {
            return null;
        }

        // Case 1: The variable is a direct expression
        if (sqlSourceVariableDefinition.HasExpression)
        {
            // Expressions are converted at the call site and passed to the converter as variable
            // expressions, unlike task property expressions.
            return ConvertDynamicSqlExpression(sqlSourceVariableDefinition.Expression, allReferences, context, taskRefId, isVariableExpression: true);
        }

        // Case 2: The variable is a static value but might have an inner expression (SQL)
        // We need to TRANSFORM it here because this is a variable...
        // and those variables could be used by other tasks.
        // We want to avoid reprocessing it multiple times.
        if (sqlSourceVariableDefinition.Value is string sqlValue &&
            !string.IsNullOrWhiteSpace(sqlValue))
        {
            // The variable definition is changed in place, so every task that reads it sees the
            // transformed SQL; this path always returns null.
            TransformVariableSqlIfNeeded(sqlSourceVariableDefinition, context, taskRefId);
        }

        return null;
    }

    /// <summary>
    /// Transforms SQL from a variable if needed, using cache to avoid redundant processing.
    /// </summary>
    /// <param name="variable">The variable containing SQL</param>
    /// <param name="context">Context containing control flow conversion information and the transformation cache</param>
    /// <param name="taskRefId">Task reference identifier for lineage tracking</param>
    private void TransformVariableSqlIfNeeded(
        EtlVariableDefinition variable,
        SsisControlFlowDagProjectionContext context,
        string taskRefId)
    {
        // Check cache first - O(1) lookup
        if (context.TransformedSqlCache.TryGetValue(variable.Id, out var cachedValue))
        {
            // A cache hit reapplies the stored SQL to the definition and skips the processor and
            // its issue registration.
            variable.Value = cachedValue;
            return;
        }

        try
        {
            // The cast is safe because callers only reach this with a non-blank string value.
            var (astSql, issues) = sqlProcessor.TransformOutputOnlySqlQuery(
                (string)variable.Value!,
                $"Variable_{variable.Name}.sql",
                LineageContextForTask(context, taskRefId));
            var outputToRegisterEWI = $"{VariablesComponentPrefix}.{variable.ConstantReference}";
            foreach (var issue in issues)
            {
                // Issues go under the variable's component key, not the task's, because the SQL
                // belongs to the variable.
                context.AssessmentBuilder.RegisterEwiEntry(outputToRegisterEWI, issue.Item1, issue.Item2);
            }

            var transformedSql = CommonUtils.PrettyPrint(astSql.Root, null)
                .Trim();

            // Cache the transformed SQL
            context.TransformedSqlCache[variable.Id] = transformedSql;
            variable.Value = transformedSql;

            logger.LogDebug("Transformed SQL variable '{VariableName}'", variable.Name);
        }
        catch (Exception exception)
        {
            // Don't cache failures - will retry on next access
            logger.LogError(
                exception,
                "Failed to transform SQL in variable '{VariableName}'",
                variable.Name);
        }
    }

    private DynamicSqlConversionResult? ConvertDynamicSqlExpression(
        string? expression,
        List<EtlVariableReference> allReferences,
        SsisControlFlowDagProjectionContext context,
        string taskRefId,
        bool isVariableExpression = false)
    {
        return dynamicSqlConverter.TryConvert(
            expression,
            allReferences,
            taskRefId,
            LineageContextForTask(context, taskRefId),
            isVariableExpression);
    }

    /// <summary>
    /// Dynamic expression conversion and variable SQL transformation both use this id, so lineage
    /// for one task stays consistent.
    /// </summary>
    private string LineageContextForTask(SsisControlFlowDagProjectionContext context, string taskRefId)
    {
        return SsisNameUtilities.FormatLineageIdForSourceAndId(context.DecoratedInstance, context.InputFileName, taskRefId);
    }

    /// <summary>
    /// Gets SQL source variable if the SQL source is a variable
    /// </summary>
    /// <param name="sqlTaskData">SQL task data from SSIS</param>
    /// <param name="allReferences">All found variable references</param>
    /// <returns>SQL source variable if found</returns>
    private EtlVariableReference? GetSqlSourceVariable(DtsxSqlTaskData sqlTaskData, List<EtlVariableReference> allReferences)
    {
        var sqlStatementSource = sqlTaskData.SqlStatementSource.Value?.Value.AsString();
        // A blank statement source means there is no variable name to parse.
        if (string.IsNullOrWhiteSpace(sqlStatementSource))
        {
            return null;
        }
        var (parsedScope, parsedName) = SsisVariableReferenceUtils.ParseVariableReference(sqlStatementSource);

        return ResolveSqlSourceVariable(allReferences, parsedName, parsedScope);
    }

    /// <summary>
    /// Resolves a variable reference as a candidate dynamic-SQL source, restricted to actual variable
    /// declarations (excluding parameter and result bindings) and disambiguated by scope when the
    /// reference is scope-qualified and the matching definition is present.
    /// </summary>
    private static EtlVariableReference? ResolveSqlSourceVariable(
        List<EtlVariableReference> allReferences,
        string name,
        string? scope = null)
    {
        // Bindings are excluded because a parameter or result binding to the same variable is not
        // a declaration and must not be taken as the SQL source.
        return allReferences
            .Where(r => r is not EtlParameterBindingReference and not EtlResultBindingReference)
            .FindByNameAndNamespace(name, scope);
    }

    /// <summary>
    /// Populates parameter and result bindings from extracted variable references.
    /// Separates variable references by type in a single enumeration.
    /// </summary>
    /// <param name="allReferences">All found variable references</param>
    /// <param name="executeSqlTask">Task to populate bindings on</param>
    private void PopulateBindings(
        List<EtlVariableReference> allReferences,
        SsisExecuteSqlTask executeSqlTask)
    {
        var parameterBindings = new List<EtlParameterBindingReference>();
        var resultBindings = new List<EtlResultBindingReference>();
        var dynamicSqlVariableReferences = new List<EtlVariableReference>();

        foreach (var reference in allReferences)
        {
            // Each reference falls into exactly one list; anything that is not a binding counts as
            // a dynamic SQL variable reference.
            switch (reference)
            {
                case EtlParameterBindingReference parameterBinding:
                    parameterBindings.Add(parameterBinding);
                    break;
                case EtlResultBindingReference resultBinding:
                    resultBindings.Add(resultBinding);
                    break;
                default:
                    dynamicSqlVariableReferences.Add(reference);
                    break;
            }
        }

        executeSqlTask.ParameterBindings = parameterBindings;
        executeSqlTask.ResultBindings = resultBindings;
        executeSqlTask.DynamicSqlVariableReferences = dynamicSqlVariableReferences;
    }

    /// <summary>
    /// Extract SQL command from SSIS component, preserving embedded variable expressions
    /// </summary>
    /// <param name="sqlTaskData">SSIS SQL task data</param>
    /// <returns>SQL command text with embedded SSIS expressions preserved</returns>
    private string ExtractSqlCommand(DtsxSqlTaskData sqlTaskData)
    {
        var sql =
            sqlTaskData.SqlStatementSource.Value?.Value
                .AsString()
                .Trim()
            ?? string.Empty;
        // Whitespace-only statements are trimmed to empty first, so they also get the placeholder.
        if (string.IsNullOrEmpty(sql))
        {
            return "-- SQL command not found in SSIS task";
        }

        return sql;
    }
}
