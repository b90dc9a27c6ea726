using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;
using Snowflake.SnowConvert.EtlToDbt.OutputSerialization.Models;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.EtlToDbt.Dbt;

/// <summary>
/// Null-safe dispatcher interface for consolidated DBT project generation.
/// Routes to next implementation if available, otherwise no-op.
/// </summary>
public interface IConsolidatedDbtProjectGenerator
{
    /// <summary>
    /// Adds package-level artifacts to the consolidated project.
    /// </summary>
    /// <param name="artifactsByDataFlow">Dictionary mapping DataFlow names to their artifacts.</param>
    /// <param name="packageName">The original package name.</param>
    /// <param name="outputPath">The output directory path.</param>
    /// <param name="variables">Package-level variables (Parameters and Variables scopes).</param>
    /// <returns>True if artifacts were added or silently skipped; false on fatal error.</returns>
    bool AddPackageArtifacts(
        IReadOnlyDictionary<string, EtlDbtProjectContents> artifactsByDataFlow,
        string packageName,
        string outputPath,
        IEnumerable<EtlVariableDefinition> variables);

    /// <summary>
    /// Adds DataStage project-level artifacts to the consolidated project.
    /// Creates subdirectories for each job with aggregated property YAML files.
    /// </summary>
    /// <param name="artifactsByJob">Dictionary mapping job names to their artifacts.</param>
    /// <param name="projectName">The DataStage project name.</param>
    /// <param name="outputPath">The output directory path.</param>
    /// <param name="variables">Project-level variable definitions.</param>
    /// <returns>True if artifacts were added or silently skipped; false on fatal error.</returns>
    bool AddDataStageProjectArtifacts(
        IReadOnlyDictionary<string, EtlDbtProjectContents> artifactsByJob,
        string projectName,
        string outputPath,
        IEnumerable<EtlVariableDefinition> variables);

    /// <summary>
    /// Adds folder-level artifacts to the consolidated project.
    /// </summary>
    /// <param name="artifactsByMapping">Dictionary mapping mapping/flow names to their artifacts.</param>
    /// <param name="folderName">The original folder name (InformaticaFolder).</param>
    /// <param name="outputPath">The output directory path.</param>
    /// <param name="variablesByMapping">Per-mapping variable definitions.</param>
    /// <param name="packageReferences">Package references from all mappings.</param>
    /// <param name="etlBasePath">Base path for relative resolution.</param>
    /// <param name="overrideMetadataByMapping">Per-mapping override metadata, keyed by mapping name.</param>
    /// <returns>True if artifacts were added or silently skipped; false on fatal error.</returns>
    bool AddFolderArtifacts(
        IReadOnlyDictionary<string, EtlDbtProjectContents> artifactsByMapping,
        string folderName,
        string outputPath,
        IReadOnlyDictionary<string, IEnumerable<EtlVariableDefinition>> variablesByMapping,
        ISet<string> packageReferences,
        string etlBasePath,
        IReadOnlyDictionary<string, MappingLocationOverrideMetadata> overrideMetadataByMapping);
}
