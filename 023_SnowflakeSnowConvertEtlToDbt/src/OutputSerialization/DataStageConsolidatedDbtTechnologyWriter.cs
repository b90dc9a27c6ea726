/*
 * Hands one DataStage package to the project generator, which does the writing and whose boolean
 * result is returned. The writer passes the package's per-job artifacts and the variables of those
 * jobs, and names the project folder after the package unchanged.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;
using Snowflake.SnowConvert.EtlToDbt.OutputSerialization.Models;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.OutputSerialization;

/// <summary>Writes one DataStage package as a folder-level dbt project.</summary>
[Export(typeof(IConsolidatedDbtTechnologyWriter))]
public sealed class DataStageConsolidatedDbtTechnologyWriter : IConsolidatedDbtTechnologyWriter
{
    /// <inheritdoc />
    public EtlTechnology Technology => EtlTechnology.DataStage;

    /// <inheritdoc />
    public string ProjectFolderName(string packageName) => packageName;

    /// <inheritdoc />
    public bool Write(
        IConsolidatedDbtProjectGenerator generator,
        IReadOnlyDictionary<string, EtlDbtProjectContents> artifactsByDataFlow,
        string packageName,
        string outputPath,
        IEnumerable<EtlVariableDefinition>? variables,
        IReadOnlyDictionary<string, IEnumerable<EtlVariableDefinition>> variablesByDataFlow,
        ISet<string> packageReferences,
        string etlBasePath,
        IReadOnlyDictionary<string, MappingLocationOverrideMetadata> overrideMetadataByDataFlow)
    {
        _ = variables;
        _ = packageReferences;
        _ = etlBasePath;
        _ = overrideMetadataByDataFlow;
        // Only jobs that have artifacts contribute variables, and the ContainsKey filter means a
        // job with no variables entry is skipped instead of throwing on the indexer. Variables
        // that appear in several jobs are all kept. The sequence is lazy, so the generator
        // enumerates it.
        var allVariables = artifactsByDataFlow.Keys
            .Where(variablesByDataFlow.ContainsKey)
            .SelectMany(jobName => variablesByDataFlow[jobName]);
        return generator.AddDataStageProjectArtifacts(
            artifactsByDataFlow,
            packageName,
            outputPath,
            allVariables);
    }
}
