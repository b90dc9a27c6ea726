/*
 * Declares a single extraction call for worklet-scoped variables. Unlike the session mapping
 * source, every argument is required, including the scope chain, the full folder list and the
 * repository name.
 */
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Variables;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Variables;

/// <summary>
/// Extracts reusable worklet/mapplet-scoped variable definitions for a concrete worklet subject.
/// </summary>
public interface IInfPcWorkletVariableDefinitionSource
{
    IReadOnlyList<EtlVariableDefinition> Extract(
        InfPcWorklet worklet,
        string fileName,
        string workflowName,
        string[] scopeChain,
        InfPcFolder folder,
        IEnumerable<InfPcFolder> allFolders,
        string repositoryName
    );
}
