using System.Collections.Generic;
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;
using Snowflake.SnowConvert.EtlToDbt.OutputSerialization.Models;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.OutputSerialization;

/// <summary>
/// Writer contribution for a consolidated Informatica PowerCenter (INFPC) folder workload.
/// </summary>
[Export(typeof(IConsolidatedDbtTechnologyWriter))]
public sealed class InfPcConsolidatedDbtTechnologyWriter : IConsolidatedDbtTechnologyWriter
{
    /// <summary>
    /// The PowerCenter technology handled by this writer.
    /// </summary>
    public EtlTechnology Technology => EtlTechnology.InformaticaPowerCenter;

    /// <summary>
    /// INFPC uses raw folder names as consolidated project roots.
    /// </summary>
    public string ProjectFolderName(string packageName) => packageName;

    /// <summary>
    /// Records a PowerCenter folder's generated dbt artifacts.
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
        => generator.AddFolderArtifacts(
            artifactsByDataFlow,
            packageName,
            outputPath,
            variablesByDataFlow,
            packageReferences,
            etlBasePath,
            overrideMetadataByDataFlow);
}
