using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;
using Snowflake.SnowConvert.EtlToDbt.OutputSerialization.Models;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.EtlToDbt.Dbt;

/// <summary>
/// Overloads add parameters step by step; each longer one adds variables, then package references
/// with a base path, then override metadata.
/// </summary>
public interface IDbtProjectGenerator
{
    /// <summary>
    /// Adds artifacts to the DBT project
    /// </summary>
    /// <param name="artifacts">The set of SQL queries to transform and add</param>
    /// <param name="dataPipelineName">The transformation name</param>
    /// <param name="outputPath">The output path, usually the original package path</param>
    /// <returns>True if artifacts were added with no issue, or false if there's an error.</returns>
    bool AddDataPipelineArtifacts(EtlDbtProjectContents artifacts, string dataPipelineName, string outputPath);
    
    /// <summary>
    /// Adds artifacts to the DBT project with option to only initialize the DBT project
    /// </summary>
    /// <param name="artifacts">The set of SQL queries to transform and add</param>
    /// <param name="dataPipelineName">The transformation name</param>
    /// <param name="outputPath">The output path, usually the original package path</param>
    /// <param name="variables">The variable definitions for environment configuration</param>
    /// <returns>True if artifacts were added with no issue, or false if there's an error.</returns>
    bool AddDataPipelineArtifacts(EtlDbtProjectContents artifacts, string dataPipelineName, string outputPath, IEnumerable<EtlVariableDefinition> variables);
    
    /// <summary>
    /// Adds artifacts to the DBT project with option to only initialize the DBT project,
    /// with optional package references and base path for package specification
    /// </summary>
    /// <param name="artifacts">The set of SQL queries to transform and add</param>
    /// <param name="dataPipelineName">The transformation name</param>
    /// <param name="outputPath">The output path, usually the original package path</param>
    /// <param name="variables">The variable definitions for environment configuration</param>
    /// <param name="packageReferences">Set of package names to include in packages.yml dependencies</param>
    /// <param name="etlBasePath">Base path for resolving relative package references</param>
    /// <returns>True if artifacts were added with no issue, or false if there's an error.</returns>
    bool AddDataPipelineArtifacts(EtlDbtProjectContents artifacts, string dataPipelineName, string outputPath, IEnumerable<EtlVariableDefinition> variables, ISet<string> packageReferences, string etlBasePath);

    /// <summary>
    /// Adds artifacts to the DBT project with option to only initialize the DBT project,
    /// with optional package references, base path, and override metadata
    /// </summary>
    /// <param name="artifacts">The set of SQL queries to transform and add</param>
    /// <param name="dataPipelineName">The transformation name</param>
    /// <param name="outputPath">The output path, usually the original package path</param>
    /// <param name="variables">The variable definitions for environment configuration</param>
    /// <param name="packageReferences">Set of package names to include in packages.yml dependencies</param>
    /// <param name="etlBasePath">Base path for resolving relative package references</param>
    /// <param name="overrideMetadata">Override metadata for bindings</param>
    /// <returns>True if artifacts were added with no issue, or false if there's an error.</returns>
    bool AddDataPipelineArtifacts(EtlDbtProjectContents artifacts, string dataPipelineName, string outputPath, IEnumerable<EtlVariableDefinition> variables, ISet<string> packageReferences, string etlBasePath, MappingLocationOverrideMetadata overrideMetadata);
}
