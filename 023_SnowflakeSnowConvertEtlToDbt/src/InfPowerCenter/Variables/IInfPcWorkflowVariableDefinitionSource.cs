using Snowflake.SnowConvert.EtlToDbt.Variables;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Variables;

/// <summary>
/// Extracts workflow-level variable definitions for a concrete .workflow subject.
/// </summary>
public interface IInfPcWorkflowVariableDefinitionSource
{
    /// <summary>
    /// Definitions declared at the workflow level only. fileName tags where each definition came
    /// from.
    /// </summary>
    IReadOnlyList<EtlVariableDefinition> Extract(
        InfPcWorkflow workflow,
        string fileName
    );
}
