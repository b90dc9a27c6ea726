using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Variables;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Variables;

/// <summary>
/// Extracts the variable definitions of a mapplet used by a session's mapping.
/// </summary>
public interface IInfPcMappletVariableDefinitionSource
{
    /// <summary>
    /// The optional instanceName and scopeChain narrow which mapplet instance the definitions are
    /// scoped to. When they are omitted, they default to null.
    /// </summary>
    IReadOnlyList<EtlVariableDefinition> Extract(
        string fileName,
        InfPcWorkflow workflow,
        InfPcSession session,
        InfPcMappingRecord mapping,
        InfPcFolder folder,
        IEnumerable<InfPcFolder> allFolders,
        string? instanceName = null,
        string[]? scopeChain = null);
}
