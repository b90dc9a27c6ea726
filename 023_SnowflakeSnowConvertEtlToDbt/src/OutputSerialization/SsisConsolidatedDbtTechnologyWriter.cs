using System.Collections.Generic;
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;
using Snowflake.SnowConvert.EtlToDbt.OutputSerialization.Models;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.OutputSerialization;

/// <summary>
/// Writer contribution for a consolidated SSIS package workload.
/// </summary>
[Export(typeof(IConsolidatedDbtTechnologyWriter))]
public sealed class SsisConsolidatedDbtTechnologyWriter : IConsolidatedDbtTechnologyWriter
{
    /// <summary>
    /// The SSIS technology handled by this writer.
    /// </summary>
    public EtlTechnology Technology => EtlTechnology.Ssis;

    /// <summary>
    /// SSIS package workloads use the existing prefixed project naming strategy.
    /// </summary>
    public string ProjectFolderName(string packageName) => ConsolidatedDbtProjectNaming.ProjectFolderName(packageName);

    /// <summary>
    /// Records a package's generated dbt artifacts.
    /// </summary>
    public bool Write(
        IConsolidatedDbtProjectGenerator generator,
        IReadOnlyDictionary<string, EtlDbtProjectContents> artifactsByDataFlow,
        string packageName,
        string outputPath,
        IEnumerable<EtlVariableDefinition> variables,
        IReadOnlyDictionary<string, IEnumerable<EtlVariableDefinition>> variablesByDataFlow,
        ISet<string> packageReferences,
        string etlBasePath,
        IReadOnlyDictionary<string, MappingLocationOverrideMetadata> overrideMetadataByDataFlow)
        => generator.AddPackageArtifacts(artifactsByDataFlow, packageName, outputPath, variables);
}
