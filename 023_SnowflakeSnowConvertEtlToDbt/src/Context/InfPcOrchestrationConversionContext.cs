/*
 * Extends the shared orchestration conversion context with folder-level state. It holds the folder
 * being converted, all folders and the repository name, an optional workflow parameter file name,
 * and a list of mapping procedure units. The base constructor receives every argument except the
 * current folder, which is stored here and cannot change afterwards.
 */
using Snowflake.SnowConvert.EtlToDbt.FileSystem;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.InfPc.AST;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Context;

public class InfPcOrchestrationConversionContext : OrchestrationConversionContext, IInfPcOrchestrationConversionContext
{
    public IEnumerable<InfPcFolder> AllFolders { get; init; } = Array.Empty<InfPcFolder>();

    public string RepositoryName { get; init; } = string.Empty;

    public InfPcOrchestrationConversionContext(
        string inputFilePath,
        MigrationPathInfo paths,
        IEtlAssessmentBuilderForFile assessmentBuilder,
        InfPcFolder currentFolder,
        string fileName,
        IFileSystemService fileSystemService,
        IDecorated decoratedSource) : base(inputFilePath, paths, assessmentBuilder, fileName, fileSystemService,
        decoratedSource)
    {
        CurrentFolder = currentFolder;
    }

    public InfPcFolder CurrentFolder { get; }

    public string? WorkflowParameterFileName { get; set; }

    /// <summary>
    /// The list is created once and has no setter, so callers add units to this same collection.
    /// </summary>
    public ICollection<ISnowflakeEtlOrchestrationUnit> MappingProcedureUnits { get; } = new List<ISnowflakeEtlOrchestrationUnit>();

    /// <summary>
    /// False for a null, empty or whitespace-only name, so a blank name counts as no parameter
    /// file.
    /// </summary>
    public bool HasWorkflowParameterFile => !string.IsNullOrWhiteSpace(WorkflowParameterFileName);

    public bool IsGeneratingStoredProcedure { get; init; }

    public bool SeedWorkflowRunId { get; set; }
}
