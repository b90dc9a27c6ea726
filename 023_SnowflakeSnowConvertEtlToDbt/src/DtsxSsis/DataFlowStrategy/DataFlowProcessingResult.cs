using System;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.OutputSerialization.Models;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis.DataFlowStrategy;

/// <summary>
/// Result of data flow output processing.
/// Contains the file path and content ready to be added to DbtProjectContext.
/// </summary>
public class DataFlowProcessingResult
{
    /// <summary>
    /// Gets the DBT project artifacts produced by a data-flow strategy that materializes a DBT project.
    /// </summary>
    public EtlDbtProjectContents? DbtArtifacts { get; init; }

    /// <summary>
    /// Gets the native Snowflake Scripting statement produced when the data flow is folded into a direct script.
    /// </summary>
    public ISqlStatement? SnowflakeScript { get; init; }

    /// <summary>
    /// Gets the Snowflake FILE FORMAT DDL scripts the data flow references. Empty when none are needed.
    /// </summary>
    public IReadOnlyList<string> FileFormatScripts { get; init; } = Array.Empty<string>();

    /// <summary>
    /// Gets the synthetic procedure-local variables the data flow needs to exist at compile time.
    /// </summary>
    public IReadOnlyList<Snowflake.SnowConvert.EtlToDbt.Variables.EtlVariableDefinition> SyntheticVariables { get; init; } =
        Array.Empty<Snowflake.SnowConvert.EtlToDbt.Variables.EtlVariableDefinition>();

    /// <summary>
    /// Gets the statements that run after the Snowflake Scripting target statement.
    /// </summary>
    public IReadOnlyList<ISqlStatement> SnowflakePostStatements { get; init; } =
        Array.Empty<ISqlStatement>();

    /// <summary>
    /// Gets whether this result represents a native Snowflake Scripting script rather than a DBT project.
    /// </summary>
    public bool IsSnowflakeScript => SnowflakeScript != null;

    /// <summary>
    /// Gets whether this result carries DBT project artifacts.
    /// </summary>
    public bool IsDbtProject => DbtArtifacts != null;

    /// <summary>
    /// Gets the RefId of the enclosing ForEach container collapsed into this script, if any.
    /// </summary>
    public string? CollapsedForEachContainerRefId { get; init; }

    public string? ForEachContainerRefId { get; init; }

    /// <summary>
    /// Gets the stage path of the ForEach file iteration that feeds this data flow, if any.
    /// </summary>
    public string? ForEachFileStagePath { get; init; }

    /// <summary>
    /// Gets whether this result represents a callable Snowflake procedure
    /// rather than an executable per-iteration body.
    /// </summary>
    public bool EmitsCallableProcedure { get; init; }

    /// <summary>
    /// Creates a DataFlowProcessingResult from DBT project artifacts.
    /// </summary>
    /// <param name="artifacts">The dbt artifacts produced by strategy.</param>
    /// <param name="fileFormatScripts">
    /// Optional Snowflake FILE FORMAT DDL scripts the data flow references by name. Nullable.
    /// </param>
    /// <param name="forEachContainerRefId">
    /// The RefId of the enclosing ForEach container, if any.
    /// </param>
    public static DataFlowProcessingResult FromDbt(
        Snowflake.SnowConvert.EtlToDbt.OutputSerialization.Models.EtlDbtProjectContents artifacts,
        IReadOnlyList<string>? fileFormatScripts = null,
        IReadOnlyList<Snowflake.SnowConvert.EtlToDbt.Variables.EtlVariableDefinition>? syntheticVariables = null,
        string? forEachContainerRefId = null,
        string? forEachFileStagePath = null)
    {
        // Null optional lists become empty arrays, so callers never need a null check on these
        // collections.
        return new DataFlowProcessingResult
        {
            DbtArtifacts = artifacts,
            FileFormatScripts = fileFormatScripts ?? Array.Empty<string>(),
            SyntheticVariables = syntheticVariables ?? Array.Empty<Snowflake.SnowConvert.EtlToDbt.Variables.EtlVariableDefinition>(),
            ForEachContainerRefId = forEachContainerRefId,
            ForEachFileStagePath = forEachFileStagePath,
        };
    }

    /// <summary>
    /// Factory method to create a DataFlowProcessingResult from a Snowflake Scripting script result.
    /// </summary>
    /// <param name="script">The SQL statement containing the native Snowflake script.</param>
    /// <param name="fileFormatScripts">
    /// Optional Snowflake FILE FORMAT DDL scripts the data flow references by name. Nullable.
    /// </param>
    /// <param name="forEachContainerRefId">
    /// The RefId of the enclosing ForEach container, if any.
    /// </param>
    public static DataFlowProcessingResult FromSnowflakeScript(
        ISqlStatement script,
        IReadOnlyList<string>? fileFormatScripts = null,
        IReadOnlyList<Snowflake.SnowConvert.EtlToDbt.Variables.EtlVariableDefinition>? syntheticVariables = null,
        IReadOnlyList<ISqlStatement>? postStatements = null,
        string? collapsedForEachContainerRefId = null,
        string? forEachContainerRefId = null,
        string? forEachFileStagePath = null,
        bool emitsCallableProcedure = false)
    {
        // A script result leaves DbtArtifacts null, so IsSnowflakeScript and IsDbtProject never
        // both hold for the results these factories build.
        return new DataFlowProcessingResult
        {
            SnowflakeScript = script,
            FileFormatScripts = fileFormatScripts ?? Array.Empty<string>(),
            SyntheticVariables = syntheticVariables ?? Array.Empty<Snowflake.SnowConvert.EtlToDbt.Variables.EtlVariableDefinition>(),
            SnowflakePostStatements = postStatements ?? Array.Empty<ISqlStatement>(),
            CollapsedForEachContainerRefId = collapsedForEachContainerRefId,
            ForEachContainerRefId = forEachContainerRefId,
            ForEachFileStagePath = forEachFileStagePath,
            EmitsCallableProcedure = emitsCallableProcedure,
        };
    }
}
