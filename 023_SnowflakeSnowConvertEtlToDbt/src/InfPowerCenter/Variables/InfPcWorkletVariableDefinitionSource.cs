/*
 * Collects every variable that runs under one worklet instance. This covers the worklet's own
 * user-defined variables, the mapping and mapplet variables of each session it contains, and, by
 * calling itself, those of worklets it launches as tasks. The scope chain passed in names the path
 * from the workflow down to this instance, and each level appends an instance name to it. That
 * chain becomes both the runtime scope and the Id prefix, while the outer workflow name stays the
 * orchestrator scope at every depth.
 */
using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Variables;

/// <summary>
/// Extracts worklet-scoped variables declared inside a
/// <see cref="InfPcWorklet"/>: its own <c>&lt;WORKFLOWVARIABLE&gt;</c> entries,
/// the embedded session mapping variables that fire under the worklet's
/// (nested) scope, and — recursively — any nested worklet referenced via
/// a <c>&lt;TASK TYPE="Worklet"&gt;</c> task-instance.
/// </summary>
[Export("InfPcToDbtAndSnowflakeScripting", typeof(IInfPcWorkletVariableDefinitionSource))]
public class InfPcWorkletVariableDefinitionSource : IInfPcWorkletVariableDefinitionSource
{
    private readonly ILogger logger;
    private readonly IInfPcSessionMappingVariableDefinitionSource sessionMappingSource;
    private readonly IInfPcMappletVariableDefinitionSource mappletSource;

    /// <summary>
    /// Both collaborators are imported under the same contract name this class exports with.
    /// </summary>
    [ImportingConstructor]
    public InfPcWorkletVariableDefinitionSource(
        ILogger logger,
        [Import("InfPcToDbtAndSnowflakeScripting")]
            IInfPcSessionMappingVariableDefinitionSource sessionMappingSource,
        [Import("InfPcToDbtAndSnowflakeScripting")]
            IInfPcMappletVariableDefinitionSource mappletSource
    )
    {
        this.logger = logger;
        this.sessionMappingSource = sessionMappingSource;
        this.mappletSource = mappletSource;
    }

    /// <summary>
    /// The chain is joined as given, so an empty chain yields an empty runtime scope and Ids with
    /// an empty middle segment.
    /// </summary>
    public IReadOnlyList<EtlVariableDefinition> Extract(
        InfPcWorklet worklet,
        string fileName,
        string workflowName,
        string[] scopeChain,
        InfPcFolder folder,
        IEnumerable<InfPcFolder> allFolders,
        string? repositoryName
    )
    {
        var result = new List<EtlVariableDefinition>();
        // For example, chain [WF_A, WL_1] gives WF_A_WL_1, which is used as Scope and inside each
        // Id.
        var workletRuntimeScope = string.Join("_", scopeChain);
        // The worklet's definition name is stored only as ConfigOuterKey and is not part of the
        // scope.
        var workletName = InfPcVariableDefinitionSourceUtilities.Clean(worklet.Name.Value.AsString());
        // Only the worklet's own variables are guarded here. A failure is logged, and the session
        // and nested-worklet steps below still run.
        try
        {
            foreach (var variable in worklet.WorkflowVariables)
            {
                // UserDefined=NO is an Integration Service built-in, not a project-level
                // declaration to carry forward in extracted state.
                if (string.Equals(variable.UserDefined.Value?.AsString(), "NO", StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                var variableName = InfPcNameUtilities.StripVariablePrefix(
                    InfPcVariableDefinitionSourceUtilities.Clean(variable.Name.Value.AsString())
                );
                // A missing data type becomes unknown, which feeds both the default lookup and the
                // type mapping.
                var sourceType = InfPcVariableDefinitionSourceUtilities.Clean(
                    variable.DataType.Value?.Value.AsString() ?? InfPcVariableDefinitionSourceUtilities.UnknownValue
                );
                var defaultValue = InfPcVariableDefinitionSourceUtilities.GetDefaultValue(
                    variable.DefaultValue.Value?.Value.AsString(),
                    sourceType,
                    logger
                );

                // Id is the file, then the runtime scope, then the name, such as
                // f.xml.WF_A_WL_1.CNT. The same declaration reached through two worklet instances
                // therefore gets two distinct Ids.
                result.Add(
                    new EtlVariableDefinition
                    {
                        Name = variableName,
                        Id = $"{fileName}.{workletRuntimeScope}.{variableName}",
                        DataType = InfPcVariableDefinitionSourceUtilities.TypeMapper.MapToSnowflakeType(sourceType),
                        SourceDataType = sourceType,
                        Value = defaultValue,
                        Scope = workletRuntimeScope,
                        OrchestratorScope = workflowName,
                        Namespace = string.Empty,
                        Expression = null,
                        IsParameter = false,
                        IsPersistent = string.Equals(
                            variable.IsPersistent.Value?.Value.AsString(),
                            "YES",
                            StringComparison.OrdinalIgnoreCase
                        ),
                        IsProjectVariable = false,
                        AggregationFunction = null,
                        ScopeHierarchy = scopeChain,
                        ConfigOuterKey = workletName,
                    }
                );
            }
        }
        catch (Exception ex)
        {
            logger.LogError(ex, "Error extracting worklet variables: {ErrorMessage}", ex.Message);
        }

        // A null session list is treated as empty.
        foreach (var session in worklet.Sessions ?? Enumerable.Empty<InfPcSession>())
        {
            // A session whose mapping cannot be resolved is skipped without extracting anything.
            var mappingRecord = sessionMappingSource.ResolveMapping(repositoryName, session, folder);
            if (mappingRecord is null)
            {
                continue;
            }

            // Worklet-name is not a scope level — concat scopeChain as-is.
            var instanceName = InfPcVariableDefinitionSourceUtilities.Clean(session.Name.Value.AsString());
            // For example, [WF_A, WL_1] plus session S1 gives [WF_A, WL_1, S1].
            var sessionScopeChain = scopeChain.Concat([instanceName]).ToArray();
            // The workflow is passed as null, so the instance name and session scope chain carry
            // the placement instead.
            result.AddRange(
                sessionMappingSource.Extract(
                    mappingRecord,
                    fileName,
                    workflow: null,
                    session: session,
                    instanceName: instanceName,
                    scopeChain: sessionScopeChain
                )
            );

            // Mapplet variables are extracted with the same session, mapping, instance and chain,
            // and this call also receives allFolders.
            result.AddRange(
                mappletSource.Extract(
                    fileName,
                    workflow: null,
                    session,
                    mappingRecord,
                    folder,
                    allFolders,
                    instanceName,
                    sessionScopeChain
                )
            );
        }

        // A null task list is treated as empty.
        foreach (var taskInstance in worklet.TaskInstances ?? Enumerable.Empty<InfPcTaskInstance>())
        {
            var taskType = InfPcVariableDefinitionSourceUtilities.Clean(
                taskInstance.TaskType?.Value?.AsString() ?? string.Empty
            );

            // Only task instances of type Worklet are followed; all other task types are skipped.
            if (
                !string.Equals(
                    taskType,
                    InfPcVariableDefinitionSourceUtilities.WorkletTaskType,
                    StringComparison.OrdinalIgnoreCase
                )
            )
            {
                continue;
            }
            var taskName = InfPcVariableDefinitionSourceUtilities.Clean(taskInstance.TaskName?.Value?.AsString() ?? string.Empty);
            // The nested definition is looked up by task name in the current folder only, and a
            // task with no match is skipped.
            var nestedWorklet = InfPcVariableDefinitionSourceUtilities.FindWorkletByName(folder, taskName);
            if (nestedWorklet is null)
            {
                continue;
            }

            // The instance name, not the definition name, extends the chain; for example, instance
            // WL_2 gives [WF_A, WL_1, WL_2].
            var nestedInstanceName = InfPcVariableDefinitionSourceUtilities.Clean(
                taskInstance.Name?.Value?.AsString() ?? string.Empty
            );
            var nestedScopeChain = scopeChain.Concat([nestedInstanceName]).ToArray();
            // The recursion reuses the outer workflow name and folder, so deeper levels report the
            // same orchestrator scope.
            result.AddRange(
                Extract(nestedWorklet, fileName, workflowName, nestedScopeChain, folder, allFolders, repositoryName)
            );
        }

        // The order is own variables, then each session's mapping and mapplet variables, then
        // nested worklets.
        return result;
    }
}
