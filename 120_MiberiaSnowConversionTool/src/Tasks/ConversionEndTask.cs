/*
 * Closes a conversion run. Before execution it notifies an optional task execution handler and
 * runs the registry workflow. When the workspace ends, it deletes the temporary workspace files
 * from the input directory and from any exported ETL sources path, notifies the handler, and then
 * lets the base class finish. The fields are task parameters, and most are marked required.
 */
using System.ComponentModel.Composition;
using Miberia.Common.Utils.Progress;
using System.Diagnostics.CodeAnalysis;
using Miberia.Common.Tasks;
using Miberia.Snow.Common;
using Miberia.Common.Tools;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Tasks;
using Miberia.Snow.Configuration;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Microsoft.Extensions.Logging.Abstractions;
namespace Miberia.Snow.ConversionTool.Tasks;

[ExcludeFromCodeCoverage]
public class ConversionEndTask : WorkspaceTask
{
    [TaskParam(Required = true)]
    private bool? SnowScript;

    [TaskParam(Required = true)]
    private string reportPath;

    [TaskParam(Required = false)]
    private long? totalProcessedLOC;

    [TaskParam(Required = true)]
    private string inputPath;

    [TaskParam(Required = true)]
    private string outputPath;

    [TaskParam(Required = true)]
    private string SessionTimestamp;

    [TaskParam(Required = true)]
    private SnowConfiguration snowConfiguration;

    [TaskParam(Required = true)]
    private bool? DashboardMode;

    [TaskParam(Required = true)]
    private SingleProgressDescriptor writeResultsProgressDescriptor;

    [TaskParam(Required = true)]
    private SnowExecutionResult snowExecutionResult;

    /// <summary>
    /// The handler is resolved on each access and may be null, so every call through it is
    /// conditional.
    /// </summary>
    private ITaskExecutionHandler? TaskExecutionHandler => this.Container.GetExportedValueOrDefault<ITaskExecutionHandler>();

    protected override Task<bool> BeforeExecuteAsync()
    {
        TaskExecutionHandler?.OnTaskStart(this);

        this.Container.GetExportedValue<IRegistryHandler>()?.ExecuteRegistryWorkflow();

        return base.BeforeExecuteAsync();
    }

    protected override async Task EndWorkspaceAsync(Workspace workspace)
    {
        // Delete WSP input file if it exists
        DeleteWSPFile();
        // The exported ETL sources path is used as a directory in which to look for the same
        // temporary files.
        DeleteEtlReplatformWSPFile();
        TaskExecutionHandler?.OnTaskEnd(this);

        await base.EndWorkspaceAsync(workspace);
    }

    private void DeleteEtlReplatformWSPFile()
    {
        var etlSourcesWspPath = this.Container.GetExportedValueOrDefault<string>("EtlReplatformSourcesPath");
        if (!string.IsNullOrEmpty(etlSourcesWspPath))
        {
            DeleteWorkspaceFileFromInputDirectory(etlSourcesWspPath);
        }
    }

    private void DeleteWSPFile()
    {
        // The input path may be a directory or a file. For a file, the text before the last
        // separator is used, so "/data/src/a.sql" gives "/data/src". With no separator, Math.Max
        // keeps the length at 0, the result is an empty string, and the file names are then
        // resolved against the current directory.
        var inputDirectory = Directory.Exists(inputPath) ?
            inputPath :
            inputPath.Substring(0, Math.Max(0, inputPath.LastIndexOf(Path.DirectorySeparatorChar)));
        DeleteWorkspaceFileFromInputDirectory(inputDirectory);
    }

    /// <summary>
    /// Three fixed file names are removed, and any that do not exist are skipped.
    /// </summary>
    private static void DeleteWorkspaceFileFromInputDirectory(string inputDirectory)
    {
        DeleteFileIfExists(Path.Combine(inputDirectory, "input.wsp"));
        DeleteFileIfExists(Path.Combine(inputDirectory, "input.full.wsp"));
        DeleteFileIfExists(Path.Combine(inputDirectory, "etl_input.etlwsp"));
    }

    private static void DeleteFileIfExists(string path)
    {
        if (File.Exists(path))
        {
            File.Delete(path);
        }
    }
}
