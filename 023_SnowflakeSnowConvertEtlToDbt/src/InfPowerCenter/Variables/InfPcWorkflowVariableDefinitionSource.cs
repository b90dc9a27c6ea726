/*
 * Turns the user-defined variables declared on one workflow into variable definitions for the
 * converted output. Extract walks the workflow's variable list, skips built-ins, strips the name
 * prefix, resolves the type and default through the shared utilities, and maps the type to a
 * Snowflake type. Each definition is scoped to the workflow name, with an empty namespace and no
 * scope hierarchy. Errors are logged rather than thrown, so the caller always receives a list.
 */
using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Variables;

/// <summary>
/// Extracts workflow-scoped persistent variables declared directly on a
/// <see cref="InfPcWorkflow"/> as <c>&lt;WORKFLOWVARIABLE&gt;</c> elements.
/// </summary>
[Export("InfPcToDbtAndSnowflakeScripting", typeof(IInfPcWorkflowVariableDefinitionSource))]
public class InfPcWorkflowVariableDefinitionSource : IInfPcWorkflowVariableDefinitionSource
{
    private readonly ILogger logger;

    /// <summary>
    /// The composition container supplies the logger when it builds this exported source.
    /// </summary>
    [ImportingConstructor]
    public InfPcWorkflowVariableDefinitionSource(ILogger logger)
    {
        this.logger = logger;
    }

    public IReadOnlyList<EtlVariableDefinition> Extract(InfPcWorkflow workflow, string fileName)
    {
        // Filled in place, so if an entry throws, the definitions built before it are still
        // returned.
        var result = new List<EtlVariableDefinition>();

        try
        {
            foreach (var variable in workflow.WorkflowVariables)
            {
                // UserDefined=NO is an Integration Service built-in, not a project-level
                // declaration to carry forward in extracted state.
                if (string.Equals(variable.UserDefined.Value?.AsString(), "NO", StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                // Recomputed for every variable, but the value is the same on each pass.
                var workflowName = InfPcVariableDefinitionSourceUtilities.Clean(workflow.Name.Value.AsString());
                var variableName = InfPcNameUtilities.StripVariablePrefix(
                    InfPcVariableDefinitionSourceUtilities.Clean(variable.Name.Value.AsString())
                );
                // A missing data type becomes unknown, which then also drives the default lookup
                // and the Snowflake type mapping.
                var sourceType = InfPcVariableDefinitionSourceUtilities.Clean(
                    variable.DataType.Value?.Value.AsString() ?? InfPcVariableDefinitionSourceUtilities.UnknownValue
                );
                // A blank declared default falls back to the per-type default, and date/time
                // values are normalized by GetDefaultValue.
                var defaultValue = InfPcVariableDefinitionSourceUtilities.GetDefaultValue(
                    variable.DefaultValue.Value?.Value.AsString(),
                    sourceType,
                    logger
                );

                // Id joins file, workflow and variable name; for example, file f.xml, workflow
                // WF_A and variable CNT give f.xml.WF_A.CNT. IsPersistent is true only for a YES
                // value, in any case.
                result.Add(
                    new EtlVariableDefinition
                    {
                        Name = variableName,
                        Id = $"{fileName}.{workflowName}.{variableName}",
                        DataType = InfPcVariableDefinitionSourceUtilities.TypeMapper.MapToSnowflakeType(sourceType),
                        SourceDataType = sourceType,
                        Value = defaultValue,
                        Scope = workflowName,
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
                        ScopeHierarchy = [],
                    }
                );
            }
        }
        catch (Exception ex)
        {
            // The exception stops the loop, but the partial list is still returned below.
            logger.LogError(ex, "Error extracting workflow variables from workflow: {ErrorMessage}", ex.Message);
        }

        logger.LogDebug("Extracted {Count} workflow variables from workflow", result.Count);
        return result;
    }
}
