using System.Collections.Generic;
using Snowflake.SnowConvert.EtlToDbt.Bindings;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.Dbt;

/// <summary>
/// Writes consolidated projects that aggregate multiple DataFlows into one workspace.
/// </summary>
public interface IDbtConsolidatedProjectStructureWriter
{
    /// <summary>
    /// Writes project structure scaffolding for a consolidated project.
    /// </summary>
    /// <param name="outputPath">The project path to create.</param>
    /// <param name="packageName">The original package name.</param>
    /// <param name="folderHooksByDataFlow">Folder-level pre/post hooks per DataFlow.</param>
    /// <param name="martsOnSchemaChangeByDataFlow">MartsOnSchemaChange value per DataFlow.</param>
    /// <param name="dataFlowNames">Ordered list of DataFlow names for dag.py generation.</param>
    /// <param name="variables">Project-level variable definitions.</param>
    /// <returns>True when the writer succeeded, false when it skipped writing.</returns>
    bool InitializeProjectStructure(
        string outputPath,
        string packageName,
        IReadOnlyDictionary<string, IEnumerable<DbtFolderHook>> folderHooksByDataFlow,
        IReadOnlyDictionary<string, string> martsOnSchemaChangeByDataFlow,
        IReadOnlyList<string> dataFlowNames,
        IEnumerable<EtlVariableDefinition> variables)
        => InitializeProjectStructure(
            outputPath,
            packageName,
            folderHooksByDataFlow,
            dataFlowNames,
            variables,
            null,
            string.Empty,
            null /*binding*/,
            null /*user*/,
            null /*validationError*/);

    /// <summary>
    /// Writes project structure scaffolding with optional override metadata.
    /// </summary>
    bool InitializeProjectStructure(
        string outputPath,
        string packageName,
        IReadOnlyDictionary<string, IEnumerable<DbtFolderHook>> folderHooksByDataFlow,
        IReadOnlyList<string> dataFlowNames,
        IEnumerable<EtlVariableDefinition> variables,
        ISet<string> packageReferences,
        string etlBasePath,
        DbtBindingResolution binding,
        string user,
        DbtOutputBindingsValidationError validationError);
}
