/*
 * Carries a folder, its input file name and the variable definitions into DAG projection. The
 * definitions are split into variables and parameters by the IsParameter flag. Both views are
 * re-filtered from AllDefinitions on every read, so assigning a new AllDefinitions list changes
 * both of them.
 */
using Snowflake.SnowConvert.EtlToDbt.FileSystem;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using Snowflake.SnowConvert.InfPc.AST;
using Miberia.AnsiSql.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Context;

public class InfPcWorkflowDagProjectionContext : IInfPcDagProjectionContext, IContextWithVariables
{
    public InfPcWorkflowDagProjectionContext(
        string inputFileName,
        InfPcFolder folder,
        IReadOnlyList<EtlVariableDefinition> allDefinitions)
    {
        // Only the folder is null-checked; the file name and definitions are stored as given.
        ArgumentNullException.ThrowIfNull(folder);

        Folder = folder;
        InputFileName = inputFileName;
        AllDefinitions = allDefinitions;
    }

    public string InputFileName { get; }

    public InfPcFolder Folder { get; }

    public InfPcOrchestrationConversionContext? ConversionContext { get; init; }

    /// <summary>
    /// Being required, the orchestrator must be supplied in the object initializer alongside the
    /// constructor call.
    /// </summary>
    public required IInfPcOrchestrator Orchestrator { get; init; }

    public IEnumerable<InfPcFolder> AllFolders { get; init; } = Array.Empty<InfPcFolder>();

    public string RepositoryName { get; init; } = string.Empty;

    public IReadOnlyList<EtlVariableDefinition> AllDefinitions { get; set; } = Array.Empty<EtlVariableDefinition>();

    public IEnumerable<EtlVariableDefinition> Variables =>
        AllDefinitions.Where(d => !d.IsParameter);

    public IEnumerable<EtlVariableDefinition> Parameters =>
        AllDefinitions.Where(d => d.IsParameter);

    /// <summary>
    /// Has no initializer, so it is null until something assigns it.
    /// </summary>
    public IEnumerable<ISqlStatement> VariableStatements { get; set; }
}
