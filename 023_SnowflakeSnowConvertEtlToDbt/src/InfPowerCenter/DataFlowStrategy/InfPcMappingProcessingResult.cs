using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.OutputSerialization.Models;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.DataFlowStrategy;

/// <summary>
/// Result of processing an Informatica PC mapping transformation DAG.
/// At most one of <see cref="DbtArtifacts"/> or <see cref="InlineStatement"/> is non-null.
/// </summary>
public sealed class InfPcMappingProcessingResult
{
    /// <summary>DBT artifacts when the mapping is DBT-artifact-shaped.</summary>
    public EtlDbtProjectContents? DbtArtifacts { get; init; }

    /// <summary>Inline SQL statement when the mapping is SQL-shaped.</summary>
    public ISqlStatement? InlineStatement { get; init; }

    /// <summary>Extra orchestration units carried alongside an inline statement.</summary>
    public IReadOnlyCollection<ISnowflakeEtlOrchestrationUnit> ExtraScriptingUnits { get; init; } = System.Collections.ObjectModel.ReadOnlyCollection<ISnowflakeEtlOrchestrationUnit>.Empty;

    /// <summary>Synthetic variables required by the mapping.</summary>
    public IReadOnlyList<EtlVariableDefinition> SyntheticVariables { get; init; } = System.Array.Empty<EtlVariableDefinition>();

    /// <summary>FILEFORMAT DDL required by the mapping.</summary>
    public IReadOnlyList<string> FileFormatScripts { get; init; } = System.Array.Empty<string>();

    /// <summary>
    /// DDL required before the main inline statement in the deployment output.
    /// </summary>
    public IReadOnlyList<ISqlStatement> DeploymentPreamble { get; init; } = System.Array.Empty<ISqlStatement>();

    /// <summary>
    /// Private so that results can only come from the factories, which keep at most one of the two
    /// outputs set.
    /// </summary>
    private InfPcMappingProcessingResult() { }

    /// <summary>True when the mapping produced DBT artifacts.</summary>
    public bool IsDbtProject => DbtArtifacts != null;

    /// <summary>True when the mapping produced an inline SQL statement.</summary>
    public bool IsInlineScript => InlineStatement != null;

    /// <summary>True when neither output is set.</summary>
    public bool IsEmpty => DbtArtifacts == null && InlineStatement == null;

    /// <summary>Builds a DBT-shaped result.</summary>
    public static InfPcMappingProcessingResult FromDbt(
        EtlDbtProjectContents artifacts,
        IReadOnlyList<EtlVariableDefinition>? syntheticVariables = null,
        IReadOnlyList<string>? fileFormatScripts = null) => new()
        {
            DbtArtifacts = artifacts,
            SyntheticVariables = syntheticVariables ?? System.Array.Empty<EtlVariableDefinition>(),
            FileFormatScripts = fileFormatScripts ?? System.Array.Empty<string>(),
        };

    /// <summary>Builds a SQL-shaped result. Callers may attach extra orchestration units, deployment-preamble DDL, and FILEFORMAT DDL.</summary>
    public static InfPcMappingProcessingResult FromInlineStatement(
        ISqlStatement statement,
        IReadOnlyCollection<ISnowflakeEtlOrchestrationUnit>? extraDecls = null,
        IReadOnlyList<ISqlStatement>? deploymentPreamble = null,
        IReadOnlyList<string>? fileFormatScripts = null) => new()
        {
            InlineStatement = statement,
            ExtraScriptingUnits = extraDecls ?? System.Collections.ObjectModel.ReadOnlyCollection<ISnowflakeEtlOrchestrationUnit>.Empty,
            DeploymentPreamble = deploymentPreamble ?? System.Array.Empty<ISqlStatement>(),
            FileFormatScripts = fileFormatScripts ?? System.Array.Empty<string>(),
        };

    /// <summary>Builds an empty result for mappings that produced neither artifacts nor SQL.</summary>
    public static InfPcMappingProcessingResult Empty() => new();
}
