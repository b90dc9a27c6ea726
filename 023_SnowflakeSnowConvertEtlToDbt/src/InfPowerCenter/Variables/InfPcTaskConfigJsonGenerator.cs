using System.ComponentModel.Composition;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Variables;

/// <summary>
/// Generates the task_config.json for InfPc-to-DBT migrations, using the
/// register-call structure with per-variable execution scopes as keys.
/// </summary>
[Export("InfPcToDbtAndSnowflakeScripting", typeof(ITaskConfigJsonGenerator))]
public class InfPcTaskConfigJsonGenerator : ITaskConfigJsonGenerator
{
    /// <inheritdoc />
    public string BuildConfigJson(IOrchestrationConversionContext context)
    {
        // Definitions carrying an expression never reach the JSON; only literal values are
        // written, so an orchestrator whose variables are all expressions yields no config at all.
        var allDefinitions = context.AllDefinitions.Where(v => !v.HasExpression).ToList();

        if (allDefinitions.Count == 0)
        {
            // Callers receive null rather than an empty object when there is nothing to configure.
            return null;
        }

        var config = new Dictionary<string, object>();

        // Step 1: Build param_file config
        var infPcContext = context as InfPcOrchestrationConversionContext;
        if (infPcContext != null && infPcContext.HasWorkflowParameterFile)
        {
            string paramFilename =
                InfPcParameterFileUtils.ExtractParameterFilename(infPcContext.WorkflowParameterFileName);
            // The stage part stays a placeholder; only the file name taken from the workflow's
            // parameter file path is kept.
            config["param_file"] = "@<STAGE_PLACEHOLDER>/" + paramFilename;
        }

        // Step 2: Classify variables into execution scopes based on ScopeHierarchy
        var workflowVariables = allDefinitions
            .FindByScopeEmptyHierarchy(context.OrchestratorName)
            .ToList();

        // Per-task-call variables: each register call has its own scope, keyed by ConfigOuterKey
        var perCallVariables = allDefinitions
            .Where(v => v.ConfigOuterKey != null
                        && string.Equals(v.OrchestratorScope, context.OrchestratorName, StringComparison.OrdinalIgnoreCase))
            .ToList();

        // Step 3: Build config entries
        if (workflowVariables.Count > 0)
        {
            // Workflow-level variables are keyed by ConstantReference, the same inner key used for
            // the flat parameter-file sections below.
            config["workflow"] = BuildSection(
                workflowVariables,
                v => v.ConstantReference);
        }

        // Scoped variables without an outer key are grouped by their parent scope class.
        // Section key = first element of ScopeHierarchy;
        // inner key = ConstantReference.
        var flatParameterFileSections = allDefinitions
            .Where(v => v.ScopeHierarchy.Any() && v.ConfigOuterKey == null
                                               && string.Equals(v.OrchestratorScope, context.OrchestratorName,
                                                   StringComparison.OrdinalIgnoreCase))
            .GroupBy(v => v.ScopeHierarchy.First());

        // Sections are assigned by key, so a group whose first scope element equals "workflow",
        // "param_file" or an earlier key overwrites that section; the last one written wins.
        foreach (var paramGroup in flatParameterFileSections)
        {
            config[paramGroup.Key] = BuildSection(paramGroup, v => v.ConstantReference);
        }

        // Per-task-call scope classes.
        // Key:        ConfigOuterKey (= C# property name on the scope class, e.g., "Controls", "Repository")
        // Inner key:  Name of the variable definition
        // Each scope has different register values and must produce a separate section.
        foreach (var scopeGroup in perCallVariables.GroupBy(v => v.ConfigOuterKey))
        {
            // Per-call sections are written after the flat ones, so an outer key matching a scope
            // name replaces that flat section entirely.
            config[scopeGroup.Key] = BuildSection(scopeGroup, v => v.Name);
        }

        // Reached when every definition belongs to another orchestrator or has an empty hierarchy
        // without an outer key, so nothing was classified.
        if (config.Count <= 0)
        {
            return null;
        }

        return JsonConvert.SerializeObject(config, Formatting.Indented);
    }

    /// <summary>
    /// Inner keys are made unique with DistinctBy before ToDictionary, which would otherwise throw
    /// on a repeated key. The first definition in input order wins, so for two entries with key "X"
    /// the later value is dropped silently. Key comparison is ordinal and case-sensitive.
    /// </summary>
    private static Dictionary<string, VariableConfigEntry> BuildSection(
        IEnumerable<EtlVariableDefinition> variables,
        Func<EtlVariableDefinition, string> innerKeySelector)
    {
        return variables
            .DistinctBy(innerKeySelector)
            .ToDictionary(innerKeySelector,
                v => new VariableConfigEntry { Value = v.Value, Type = v.DataType, IsParameter = v.IsParameter, IsPersistent = v.IsPersistent });
    }
}
