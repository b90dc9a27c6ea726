/*
 * Adds PowerCenter entry points to the general variable-extraction service. These cover
 * workflow-level, mapping-level and whole-folder extraction, and each returns a read-only list of
 * definitions tied to a file name.
 */
using Snowflake.SnowConvert.EtlToDbt.Variables;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Variables;

public interface IInfPcVariableDefinitionExtractionService
    : IEtlVariableDefinitionExtractionService
{
    IReadOnlyList<EtlVariableDefinition> ExtractWorkflowVariables(
        InfPcWorkflow workflow,
        string fileName
    );
    /// <summary>
    /// Only the mapping and file name are required; workflow, session, instance name and scope
    /// chain default to null.
    /// </summary>
    IReadOnlyList<EtlVariableDefinition> ExtractMappingVariables(
        InfPcMapping mapping,
        string fileName,
        InfPcWorkflow? workflow = null,
        InfPcSession? session = null,
        string? instanceName = null,
        string[]? scopeChain = null
    );
    IReadOnlyList<EtlVariableDefinition> ExtractAllDefinitions(
        InfPcFolder folder,
        string fileName,
        IEnumerable<InfPcFolder> allFolders
    );
    /// <summary>
    /// Same as the overload above, with a repository name added first.
    /// </summary>
    IReadOnlyList<EtlVariableDefinition> ExtractAllDefinitions(
        string repositoryName,
        InfPcFolder folder,
        string fileName,
        IEnumerable<InfPcFolder> allFolders
    );
}
