using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Variables;

/// <summary>
/// Extracts the session-side definitions of mapping variables.
/// </summary>
public interface IInfPcSessionMappingVariableDefinitionSource
{
    /// <summary>
    /// Extracts definitions from the full mapping AST. Workflow, session, instance and scope are
    /// optional, and a null session yields definitions without session-side overrides for the
    /// caller to merge.
    /// </summary>
    IReadOnlyList<EtlVariableDefinition> Extract(
        InfPcMapping mapping,
        string fileName,
        InfPcWorkflow? workflow = null,
        InfPcSession? session = null,
        string? instanceName = null,
        string[]? scopeChain = null);

    /// <summary>
    /// <see cref="Extract(InfPcMapping, string, InfPcWorkflow, InfPcSession, string, string[])"/>
    /// over the compressed <see cref="InfPcMappingRecord"/>.
    /// </summary>
    IReadOnlyList<EtlVariableDefinition> Extract(
        InfPcMappingRecord mapping,
        string fileName,
        InfPcWorkflow? workflow = null,
        InfPcSession? session = null,
        string? instanceName = null,
        string[]? scopeChain = null);

    /// <summary>
    /// Resolves the mapping a session will execute.
    /// </summary>
    InfPcMappingRecord? ResolveMapping(
        string repositoryName, InfPcSession session, InfPcFolder folder);
}
