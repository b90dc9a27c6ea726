/*
 * Each ETL technology names its project folder and writes the consolidated dbt output from
 * per-data-flow artifacts, variables, package references and optional location overrides.
 */
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;
using Snowflake.SnowConvert.EtlToDbt.OutputSerialization.Models;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.OutputSerialization;

/// <summary>
/// Per-technology shape of the consolidated DBT writer.
/// Selected by <see cref="Technology"/> from the injected writer set.
/// </summary>
public interface IConsolidatedDbtTechnologyWriter
{
    EtlTechnology Technology { get; }

    string ProjectFolderName(string packageName);

    /// <summary>
    /// The per-data-flow variables, package references, base path and override metadata are
    /// nullable, so each implementation has to handle them being absent.
    /// </summary>
    bool Write(
        IConsolidatedDbtProjectGenerator generator,
        IReadOnlyDictionary<string, EtlDbtProjectContents> artifactsByDataFlow,
        string packageName,
        string outputPath,
        IEnumerable<EtlVariableDefinition> variables,
        IReadOnlyDictionary<string, IEnumerable<EtlVariableDefinition>>? variablesByDataFlow,
        ISet<string>? packageReferences,
        string? etlBasePath,
        IReadOnlyDictionary<string, MappingLocationOverrideMetadata>? overrideMetadataByDataFlow
    );
}
