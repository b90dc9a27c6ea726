/*
 * Holds the state that one input file's orchestration conversion builds up: paths, variable and
 * parameter definitions, the assessment builder, the orchestrator name, top-level task names,
 * extra procedures, and lookup tables for ForEach file containers. Callers push and pop container
 * ids as they enter and leave nested containers, so CurrentContainerId names the innermost open
 * one. All path work goes through the injected file system service.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.FileSystem;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.Context;

public abstract class OrchestrationConversionContext : IOrchestrationConversionContext, IContextWithVariables, IProcedureGenerationContext, IOrchestrationContextMutator
{
    private readonly HashSet<string> topLevelTaskNames;
    private IFileSystemService fileSystemService;
    public string EtlInputPath { get; }
    private bool UseFileNameAsSubfolder { get; }

    /// <summary>
    /// Builds the output folder with DbtUtils.CalculateOutputElementPath from this input path under
    /// the ETL input root. It then adds the file name with its extension replaced by .sql, so a
    /// file name of Load.dtsx becomes Load.sql inside that folder.
    /// </summary>
    public string GetRelativeOutputFileName()
    {
        var fileName = fileSystemService.GetFileNameWithoutExtension(FileName);

        var outputFolder = DbtUtils.CalculateOutputElementPath(InputFilePath, EtlInputPath, fileSystemService, UseFileNameAsSubfolder);
        return fileSystemService.PathCombine(outputFolder, fileName + ".sql");
    }

    /// <summary>
    /// Variables and Parameters split AllDefinitions on IsParameter and are re-evaluated on each
    /// enumeration, so they reflect any later reassignment of AllDefinitions.
    /// </summary>
    public IEnumerable<EtlVariableDefinition> Variables => AllDefinitions.Where(d => !d.IsParameter);

    public IEnumerable<EtlVariableDefinition> Parameters => AllDefinitions.Where(d => d.IsParameter);

    public IEnumerable<Miberia.AnsiSql.AST.ISqlStatement> VariableStatements { get; set; }

    public IReadOnlyList<EtlVariableDefinition> AllDefinitions { get; set; } = [];

    public string InputFilePath { get; }
    public string OutputPath { get; }
    public string FileName { get; }
    public IReadOnlySet<string> TopLevelTaskNames => topLevelTaskNames;
    public IEtlAssessmentBuilderForFile AssessmentInfoBuilder { get; }
    public string OrchestratorName { get; private set; }
    public List<ICompound> AdditionalProcedures { get; set; } = new List<ICompound>();
    private readonly Stack<string> containerStack = new();

    public string CurrentContainerId
    {
        // Returns null when no container is open.
        get => containerStack.TryPeek(out var id) ? id : null;
    }

    public IDecorated DecoratedSource { get; }
    public ISet<string> CollapsedForEachFileContainers { get; } =
        new HashSet<string>(System.StringComparer.OrdinalIgnoreCase);

    public IDictionary<string, string> ForEachFileStagePaths { get; } =
        new Dictionary<string, string>(System.StringComparer.OrdinalIgnoreCase);

    public IDictionary<string, string> ForEachCurrentFileStagePaths { get; } =
        new Dictionary<string, string>(System.StringComparer.OrdinalIgnoreCase);

    protected OrchestrationConversionContext(string inputFilePath, MigrationPathInfo paths, IEtlAssessmentBuilderForFile assessmentBuilder, string fileName, IFileSystemService fileSystemService, IDecorated decoratedSource)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(inputFilePath);
        // The output path must be non-blank, but the ETL input path is not checked here.
        ArgumentException.ThrowIfNullOrWhiteSpace(paths.OutputPath, nameof(paths.OutputPath));
        InputFilePath = inputFilePath;
        OutputPath = paths.OutputPath;
        EtlInputPath = paths.EtlInputPath;
        UseFileNameAsSubfolder = paths.UseFileNameAsSubfolder;
        AssessmentInfoBuilder = assessmentBuilder;
        FileName = fileName;
        OrchestratorName = string.Empty;
        // Task names compare case-insensitively, so registering the same name twice in different
        // casing keeps a single entry.
        topLevelTaskNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        DecoratedSource = decoratedSource;
        this.fileSystemService = fileSystemService;
    }

    public void PushContainerId(string id)
    {
        containerStack.Push(id);
    }

    public void PopContainerId()
    {
        // TryPop makes popping an empty stack a no-op instead of throwing.
        containerStack.TryPop(out _);
    }

    public void SetOrchestratorName(string orchestratorName)
    {
        OrchestratorName = orchestratorName;
    }

    public void RegisterTopLevelTaskName(string taskName)
    {
        topLevelTaskNames.Add(taskName);
    }

    /// <summary>
    /// Falls back to "." when the directory name comes back null.
    /// </summary>
    public string CurrentFilePath => fileSystemService.GetDirectoryName(InputFilePath) ?? ".";
}
