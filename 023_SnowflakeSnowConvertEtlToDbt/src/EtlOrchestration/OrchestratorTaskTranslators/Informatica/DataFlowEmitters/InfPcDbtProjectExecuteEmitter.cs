/*
 * Builds the statements that run one Informatica session task when the output target is dbt. When
 * the orchestration context is Informatica's, EmitTaskBody first looks up plans registered for the
 * repository, folder and mapping. A direct-copy plan yields one copy statement. Otherwise an
 * insert-select plan yields one insert-select statement, which is annotated when its target lands
 * elsewhere. If neither plan exists, it builds a dbt project execute statement, deciding whether
 * session-scoped variables are passed and which selectors apply. Every path adds an issue comment
 * when the task carries connection overrides.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.DatabaseIngestion;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Utilities;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Composition;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators.Informatica.DataFlowEmitters;

/// <summary>dbt session-task body.</summary>
[Export(typeof(IInfPcDataFlowTaskBodyEmitter))]
[ExportMetadata("OutputTarget", EtlOutputTarget.Dbt)]
public class InfPcDbtProjectExecuteEmitter : IInfPcDataFlowTaskBodyEmitter
{
    private readonly IExecuteDbtProjectStatementGenerator _executeDbtProjectStatementGenerator;
    private readonly IIssueCommentGenerator _issueCommentGenerator;
    private readonly Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services.IInfPcMigrationRegistry _migrationRegistry;
    private readonly IRelationalLandingResolver _landingResolver;
    private readonly IMigrationDataService _migrationDataService;

    [ImportingConstructor]
    public InfPcDbtProjectExecuteEmitter(
        IExecuteDbtProjectStatementGenerator executeDbtProjectStatementGenerator,
        IIssueCommentGenerator issueCommentGenerator,
        Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services.IInfPcMigrationRegistry migrationRegistry,
        IRelationalLandingResolver landingResolver,
        IMigrationDataService migrationDataService)
    {
        ArgumentNullException.ThrowIfNull(migrationRegistry);
        ArgumentNullException.ThrowIfNull(landingResolver);
        ArgumentNullException.ThrowIfNull(migrationDataService);
        _executeDbtProjectStatementGenerator = executeDbtProjectStatementGenerator;
        _issueCommentGenerator = issueCommentGenerator;
        _migrationRegistry = migrationRegistry;
        _landingResolver = landingResolver;
        _migrationDataService = migrationDataService;
    }

    /// <summary>
    /// Shorthand for the shared SfEmit instance, used to wrap the execute call as a statement that
    /// ends in a semicolon.
    /// </summary>
    private static SfEmit Sf => SfEmit.Instance;

    /// <summary>The scope preamble is unnecessary for this output target.</summary>
    public bool RequiresScopePreamble => false;

    public IReadOnlyCollection<ISqlStatement> EmitTaskBody(
        InfPcDataPipelineTask task,
        string mappingName,
        IOrchestratorTaskTranslationContext context)
    {
        if (context.OrchestrationContext is InfPcOrchestrationConversionContext infContext)
        {
            // The direct-copy plan wins over insert-select. Because of the null test, a true
            // return with a null plan still falls through to the next check.
            if (_migrationRegistry.TryGetDirectCopyPlan(
                    infContext.RepositoryName,
                    task.FolderName,
                    task.MappingName,
                    out var directCopyPlan) &&
                directCopyPlan is not null)
            {
                var copyStatement = directCopyPlan.BuildCopyStatement();
                copyStatement = AddConnectionOverrideNorvevex(copyStatement, task, context);
                return new List<ISqlStatement> { copyStatement };
            }

            if (_migrationRegistry.TryGetRelationalInsertSelectPlan(
                    infContext.RepositoryName,
                    task.FolderName,
                    task.MappingName,
                    out var insertSelectPlan) &&
                insertSelectPlan is not null)
            {
                ISqlStatement insertSelectStatement = insertSelectPlan.BuildInsertSelectStatement(_landingResolver);
                // When the target is redirected to another landing, the issue comment records both
                // the original target display name and the resolved landing name.
                if (insertSelectPlan.TryResolveTargetLanding(_landingResolver, out var targetLanding))
                {
                    object[] landingArgs =
                    [
                        insertSelectPlan.GetTargetDisplayName(),
                        RelationalLandingSqlNames.FormatDisplayName(targetLanding)
                    ];
                    insertSelectStatement = _issueCommentGenerator.AddIssueCommentToSqlNode(
                        insertSelectStatement,
                        (IssueName.InformaticaPcRelationalTargetLandingRedirected, landingArgs));
                }

                insertSelectStatement = AddConnectionOverrideNorvevex(insertSelectStatement, task, context);
                return new List<ISqlStatement> { insertSelectStatement };
            }
        }

        // These defaults, an empty name and false, stay unchanged when the context carries no
        // variables, and the execute call then gets no session scope.
        string sessionScopeVariableName = string.Empty;
        bool hasSessionOverrideVariables = false;

        InfPcOrchestrationConversionContext? infPcContextForWorklet = context.OrchestrationContext as InfPcOrchestrationConversionContext;
        // Worklet mode means the Informatica context is currently generating a stored procedure. A
        // context of any other type counts as false.
        bool isInsideWorkletProcedure = infPcContextForWorklet is { IsGeneratingStoredProcedure: true };

        if (context is IContextWithVariables contextWithVariables)
        {
            // For example, orchestrator WF_Load and task s_Orders give the scope WF_Load_s_Orders.
            string sessionScope = $"{task.OrchestratorName}_{task.Name}";
            // Inside a worklet procedure, a variable belongs to this session if its scope
            // hierarchy starts with the mapping name and its scope ends with _ plus the task name.
            // At workflow level, its scope must equal the session scope. Both comparisons ignore
            // case.
            hasSessionOverrideVariables = contextWithVariables.AllDefinitions
                .Where(v => isInsideWorkletProcedure
                    ? v.ScopeHierarchy.Any()
                        && string.Equals(v.ScopeHierarchy.First(), task.MappingName, StringComparison.OrdinalIgnoreCase)
                        && v.Scope.EndsWith($"_{task.Name}", StringComparison.OrdinalIgnoreCase)
                    : string.Equals(v.Scope, sessionScope, StringComparison.OrdinalIgnoreCase))
                .Any();
            // Session SQ overrides, target overrides, location seeds or any referenced built-in
            // variable also cause the scope to be passed, even when no variable definition
            // matches. These checks run only for contexts that carry variables.
            hasSessionOverrideVariables = hasSessionOverrideVariables ||
                task.SessionSqOverrides.Any() ||
                task.SessionTargetOverrides.Any() ||
                task.SessionLocationSeeds.Count > 0 ||
                task.ReferencedBuiltInVariables.Count > 0;
            sessionScopeVariableName = hasSessionOverrideVariables ? sessionScope : string.Empty;
        }

        // Only a worklet procedure binds the execute result to a variable, named from the task in
        // its stored-procedure form.
        bool capturesVariableResult = isInsideWorkletProcedure;
        string? resultVariableName = capturesVariableResult
            ? InfPcNameUtilities.GetScopeVariableName(task.Name, isInsideStoredProcedure: true)
            : null;
        var selectClauses = BuildSelectClauses(task);

        var executeStatement = _executeDbtProjectStatementGenerator.GenerateExecuteDbtProjectStatement(
            mappingName,
            context,
            hasSessionOverrideVariables,
            sessionScopeVariableName,
            "dev",
            capturesVariableResult,
            resultVariableName,
            selectClauses);

        ISqlStatement executeStmtStatement = Sf.Stat(executeStatement, semicolon: true);
        executeStmtStatement = AddConnectionOverrideNorvevex(executeStmtStatement, task, context);

        var executeStatements = new List<ISqlStatement>();
        // In a worklet procedure without session variables, a set-run-context call is placed ahead
        // of the execute statement.
        if (isInsideWorkletProcedure && !hasSessionOverrideVariables)
        {
            executeStatements.Add(VariableCodeGenerationHelper.CreateSetRunContextCall());
        }

        executeStatements.Add(executeStmtStatement);
        return executeStatements;
    }

    /// <summary>
    /// Chooses dbt select clauses by project layout. A single consolidated project uses
    /// workload-group selectors. Consolidated per-mapping projects intersect the mapping selector
    /// with each target. Separate projects select targets alone, and return null when there are no
    /// ordered targets; that null is passed to the generator unchanged.
    /// </summary>
    private IReadOnlyList<string> BuildSelectClauses(InfPcDataPipelineTask task)
    {
        if (_migrationDataService.ConsolidateAsSingleDbtProject)
        {
            return BuildWorkloadSelectors(task);
        }
        if (_migrationDataService.ConsolidateDbtProjects)
        {
            string mappingSelect = ConsolidatedDbtProjectNaming.DataFlowSelectClause(task.MappingName);
            if (task.OrderedTargetInstanceNames.Count == 0)
            {
                // With no ordered targets, the whole mapping's data flow is selected.
                return [mappingSelect];
            }
            return BuildTargetSelectors(task.OrderedTargetInstanceNames, mappingSelect);
        }

        if (task.OrderedTargetInstanceNames.Count == 0)
        {
            return null;
        }
        return BuildTargetSelectors(task.OrderedTargetInstanceNames, mappingSelect: null);
    }

    /// <summary>
    /// The workload group is derived from the folder name. There is one selector per ordered
    /// target, in order, with each target first sanitized to a dbt model name. With no targets, a
    /// single data-flow selector covers the mapping.
    /// </summary>
    private static IReadOnlyList<string> BuildWorkloadSelectors(InfPcDataPipelineTask task)
    {
        string workloadGroup = InfPcWorkloadDbtProjectNaming.GroupName(task.FolderName);
        if (task.OrderedTargetInstanceNames.Count == 0)
        {
            return [WorkloadDbtProjectNaming.DataFlowSelectClause(workloadGroup, task.MappingName)];
        }
        return task.OrderedTargetInstanceNames
            .Select(name => WorkloadDbtProjectNaming.TargetSelectClause(
                workloadGroup,
                task.MappingName,
                InfPcNameUtilities.SanitizeForDbtModelName(name)))
            .ToList();
    }

    private static IReadOnlyList<string> BuildTargetSelectors(IReadOnlyList<string> targetNames, string? mappingSelect)
    {
        return targetNames
            .Select(InfPcNameUtilities.SanitizeForDbtModelName)
            .Select(sanitized =>
            {
                // The + prefix is dbt's syntax for a model plus its upstream ancestors, and the
                // comma intersects selectors. For example, a target sanitized to orders gives
                // +orders, or M,+orders with mapping selector M.
                string targetClause = $"+{sanitized}";
                return mappingSelect is null ? targetClause : $"{mappingSelect},{targetClause}";
            })
            .ToList();
    }

    /// <summary>
    /// Returns the statement untouched unless the task has connection override info with at least
    /// one display entry. In that case the issue is registered and its comment is attached.
    /// </summary>
    private ISqlStatement AddConnectionOverrideNorvevex(
        ISqlStatement executeStatement,
        InfPcDataPipelineTask task,
        IOrchestratorTaskTranslationContext context)
    {
        SessionConnectionOverrideInfo? overrideInfo = task.ConnectionOverrideInfo;
        if (overrideInfo is null || overrideInfo.Displays.Count == 0)
        {
            return executeStatement;
        }

        return AddTaskIssue(
            executeStatement,
            IssueName.InformaticaPcConnectionOverrideRequiresMigrationNorvevex,
            task,
            context);
    }

    private ISqlStatement AddTaskIssue(
        ISqlStatement statement,
        IssueName issue,
        InfPcDataPipelineTask task,
        IOrchestratorTaskTranslationContext context,
        params object[] args)
    {
        // The issue is recorded in the assessment under the task's full name and also attached as
        // a comment to the emitted SQL. The override path passes no args.
        context.OrchestratorAssessmentBuilder.RegisterEwi(task.FullName, issue, args);
        return _issueCommentGenerator.AddIssueCommentToSqlNode(statement, (issue, args));
    }
}
